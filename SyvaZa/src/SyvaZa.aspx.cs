/*
 * Builds the forum's deletion-management pages and runs per-topic operations on reply rows. The
 * listing pages split an HTML template on {--List--} markers into a header, a row template and a
 * footer. They sum row counts across the numbered shard tables for PageBelrinia paging, then fill
 * the row template once per reader row. The topic operations first check that the ids are numeric
 * and look up the backend through Road.Read. They then read every reply row of the topic in shard
 * QuaroLin_B2_{B1_TB} and either lower author counters, pass each row to TrueDel, or pass it to
 * UnDel. Every database step has an Access (OleDb) and a SQL Server variant with the same logic,
 * chosen by the dbType that Road.Read returns.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using EvviTor;
using System.Collections.Generic;

namespace SyvaZa
{
	public partial class SyvaZa : System.Web.UI.Page
	{
		#region Index_2_SQL SQL服务器连接方式 QuaroLin_B1 迭代
		/// <summary>
		/// Opens a SQL Server connection with dbConn, runs strSQL and hands up to EndDr - BeginDr
		/// rows to List, along with the row template HTM and the token list Code2_5. Each result is
		/// appended to one builder. Rows are taken from the start of the reader, and the range only
		/// sets how many are read. For example, BeginDr 30 and EndDr 60 give at most 30 rows, and
		/// if the reader runs out first the remaining iterations do nothing. The builder is
		/// returned as object, so callers get its text through Append or ToString.
		/// </summary>
		private object Index_2_SQL(string HTM, string Code2_5, string strSQL,int BeginDr,int EndDr,string dbConn)
		{
     System.Text.StringBuilder TxtList = new System.Text.StringBuilder();
            using (SqlConnection SqlCon = new SqlConnection(dbConn))
			{
                SqlCommand SqlCmd = new SqlCommand(strSQL);
				SqlCmd.Connection = SqlCon;
                SqlCmd.Connection.Open();
				SqlDataReader SqlDr = SqlCmd.ExecuteReader();
                for (int i = BeginDr; i < EndDr; i++)
				{
                    if (SqlDr.Read())
                    {
                        // The thirteenth argument is the constant "0", not a column value; the
                        // other arguments are passed positionally, so their order must match
                        // List's parameter order.
                        TxtList.Append(List(HTM, Code2_5, SqlDr["NB1_ID"].ToString(), SqlDr["U1_1"].ToString(), SqlDr["U1_1_2"].ToString(), SqlDr["B1_TB"].ToString(), SqlDr["B1_ID"].ToString(), SqlDr["B1_1"].ToString(), SqlDr["B1_2"].ToString(), SqlDr["B1_3"].ToString(), SqlDr["B1_4"].ToString(), SqlDr["B1_5"].ToString(), "0", SqlDr["B1_9"].ToString(), SqlDr["B1_12"].ToString(), SqlDr["B1_13"].ToString(), SqlDr["B1_14"].ToString(), SqlDr["B1_15"].ToString(), SqlDr["B1_16"].ToString()));
                    }
                }
                // These explicit closes are skipped if an earlier line throws, but the using block
                // still disposes the connection in that case.
                SqlCmd.Connection.Close();
                SqlCon.Close();
			}
			return TxtList;
		}
		#endregion
		#region Index_2_MDB Access连接方式 QuaroLin_B1 迭代
		/// <summary>
		/// OleDb version of Index_2_SQL with the same row loop, the same column list and the same
		/// constant "0" argument; a change of columns has to be made in both.
		/// </summary>
		private object Index_2_MDB(string HTM, string Code2_5, string strSQL, int BeginDr, int EndDr, string dbConn)
		{
     System.Text.StringBuilder TxtList = new System.Text.StringBuilder() ;

            using (System.Data.OleDb.OleDbConnection MyCN1 = new System.Data.OleDb.OleDbConnection(dbConn))
			{
                System.Data.OleDb.OleDbCommand MyCmd = new System.Data.OleDb.OleDbCommand(strSQL);
				MyCmd.Connection = MyCN1;
                MyCmd.Connection.Open();
				System.Data.OleDb.OleDbDataReader MyDR = MyCmd.ExecuteReader();
                for (int i = BeginDr; i < EndDr; i++)
				{
                    if (MyDR.Read())
                    {
                        TxtList.Append(List(HTM, Code2_5, MyDR["NB1_ID"].ToString(), MyDR["U1_1"].ToString(), MyDR["U1_1_2"].ToString(), MyDR["B1_TB"].ToString(), MyDR["B1_ID"].ToString(), MyDR["B1_1"].ToString(), MyDR["B1_2"].ToString(), MyDR["B1_3"].ToString(), MyDR["B1_4"].ToString(), MyDR["B1_5"].ToString(), "0", MyDR["B1_9"].ToString(), MyDR["B1_12"].ToString(), MyDR["B1_13"].ToString(), MyDR["B1_14"].ToString(), MyDR["B1_15"].ToString(), MyDR["B1_16"].ToString()));
                    }
                }
                MyCmd.Connection.Close();
                MyCN1.Close();
			}
			return TxtList;
		}
        #endregion
        #region List_Del 议题
        /// <summary>
        /// Renders the paged topic listing for board NB1_ID and all its sub-boards, counting only
        /// rows whose B1_5 is '0', sorted by B1_2. Output is written in three steps: the shared
        /// head through Begin, then the filled BBS template 15, then the End footer built from
        /// BeginTime.
        /// </summary>
        public void List_Del(string NB1_ID)
        {
            Potence Potence = new Potence();
            // When Potence.IsNull returns true for the login and code "70", Msg_NoPower is called
            // before any page output is written.
            if (Potence.IsNull(LoginName, "70"))
            {
                Msg_NoPower();
            }
            System.Text.StringBuilder HtmTemp = new System.Text.StringBuilder();
            System.Text.StringBuilder TxtList = new System.Text.StringBuilder();
            System.Text.StringBuilder ListTopHTML = new System.Text.StringBuilder();

            MB MB = new MB();	//选择
            Str Str = new Str();
            Web Web = new Web();
            NB NB = new NB(); //导航 (SQL) 版块
            string strSQL, strSQLid, SpaceUrl;
            string strHtm = "";
            string strHtm_Url = "";
            // Shared template "0" supplies the head passed to Begin, and it is written before the
            // main template is loaded.
            MB.Read(mbType.Share, "0", lan_Type, Style, ref strHtm, ref strHtm_Url);
            Web.Write(this.Begin(strHtm));
            string MB_No1 = "15";
            string Htm_Url = "";
            string Htm = "";
            // Htm receives BBS template 15, and Htm_Url a comma-separated list of token names;
            // that list drives every optional replacement below and is later passed to the row
            // renderer.
            MB.Read(mbType.BBS, MB_No1, lan_Type, Style, ref Htm, ref Htm_Url);
            SpaceUrl = "SyvaZa.aspx?A=D2_3";

            #region 切换导航
            // Only tokens named in Htm_Url trigger a navigation replacement, so a template that
            // does not list "ListMyID" never reads U2_13 from the user cache.
            string[] Htm_UrlArray = Htm_Url.Split(',');
            int Htm_UrlArrayLength = Htm_UrlArray.Length;
            for (int i = 0; i < Htm_UrlArrayLength; i++)
            {
                switch (Htm_UrlArray[i].ToString())
                {
                    case "RootNameList":
                        Htm = Htm.Replace("{--RootNameList--}", NB.ListRoot("1", SpaceUrl, "Root", this.CssUrl).ToString()); //NB的粗列表
                        break;
                    case "ListMyID":
                        User User = new User();
                        Htm = Htm.Replace("{--ListMyID--}", NB.ListMyNB("1", User.ReadCache(LoginName, "U2_13"), SpaceUrl, "MyID", this.CssUrl).ToString()); //个人版块选择
                        break;
                }
            }
            #endregion
            Htm = Htm.Replace("{--NB1_ID--}", NB1_ID);
            // "Share_All" and "Share" are checked separately, so both blocks can run for the same
            // template.
            if (Str.IsIn("Share_All", Htm_Url))
            {
                string strHtmX = ""; string strHtm_UrlX = "";
                MB.Read(mbType.Share, "1", lan_Type, Style, ref strHtmX,ref strHtm_UrlX);
                Htm = Htm.Replace("{--Share_All--}", strHtmX);
            }
            if (Str.IsIn("Share", Htm_Url))
            {
                string strHtmX = ""; string strHtm_UrlX = "";
                MB.Read(mbType.BBS, "0", lan_Type, Style, ref strHtmX, ref strHtm_UrlX);
                Htm = Htm.Replace("{--Share--}", strHtmX);
            }
            Htm = Htm.Replace("{--CssUrl--}", this.CssUrl);
            // Splitting on {--List--} cuts the template into header, row template and footer; for
            // example "H{--List--}R{--List--}F" gives ["H","R","F"]. With fewer than two markers
            // the whole listing block is skipped, and the template is written with no rows and no
            // paging code.
            System.Text.RegularExpressions.Regex RE_comment = new System.Text.RegularExpressions.Regex("{--List--}");
            string[] HtmArray = RE_comment.Split(Htm);
            if (HtmArray.Length > 2)
            {
                // The id list is the board itself plus every sub-board from NB.SubID_All, with all
                // trailing commas trimmed; for example NB1_ID "5" and sub ids "7,9," give "5,7,9".
                strSQLid = NB1_ID + "," + NB.SubID_All(NB1_ID);
                strSQLid = strSQLid.TrimEnd(',');
                // The list is concatenated into the SQL text, so anything other than digits,
                // commas and spaces, including an empty list, is replaced by "-1" to keep the IN
                // clause well formed.
                if (!System.Text.RegularExpressions.Regex.IsMatch(strSQLid, "^[0-9, ]+$"))
                {
                    strSQLid = "-1";
                }
                HtmTemp.Length = 0;
                HtmTemp.Append(HtmArray[0]);
                string Code2_5 = HtmArray[1].ToString();

                string DBtable = "QuaroLin_B1";
                string B1_No = "24";

                // Starting values before Config.TableRead fills them by reference from table
                // setting "24"; below, MaxTableBegin is used as the highest shard number to count.
                int MaxDrPerTable = 200000;
                int MaxDr = 0;
                int MaxTableBegin = 0;
                Config Config = new Config();
                Config.TableRead(B1_No, ref MaxDrPerTable, ref MaxTableBegin, ref MaxDr);

                DB DB = new DB();
                PageBelrinia PageBelrinia = new PageBelrinia();
                //B1_5 1表示无读取权限除非是版块发布
                int counter = 0;
                string StrSQLwhere = " where NB1_ID in(" + strSQLid + ") and B1_5='0' ";
                string Order = " order by B1_2 ";
                // The total is summed over every shard from QuaroLin_B1_0 to
                // QuaroLin_B1_{MaxTableBegin} inclusive, so MaxTableBegin 2 runs three count
                // queries. The same where clause is passed to Get_strSQL, which keeps the page
                // count and the listed rows on one filter.
                for (int i = 0; i <= MaxTableBegin; i++)
                {
                    strSQL = "select count(*) as c from " + DBtable + "_" + i + StrSQLwhere;
                    counter += DB.Max(strSQL, DBtable);
                }

                PageBelrinia.MaxDr = counter;
                // Paging links are built from action D5_4 plus the board id.
                PageBelrinia.Url = "D5_4&NB1_ID=" + NB1_ID;
                PageBelrinia.PageNum = Config.Read("33", 30);

                int NextPage = 1; ;
                string Str_Tmp = Web.ck("NextPage");
                // Convert.ToInt16 throws on text that is not a number or lies outside
                // -32768..32767, and the empty catch keeps the default 1 in those cases.
                try
                {
                    NextPage = System.Convert.ToInt16(Str_Tmp);
                }
                catch
                {}
                int NextPageInput = 1;
                Str_Tmp = Web.ck("NextPageInput");
                try
                {
                    NextPageInput = System.Convert.ToInt16(Str_Tmp);
                }
                catch
                {}
                // All three request values are assigned before Init, and BeginDr, EndDr and
                // Get_strSQL are used only after it.
                string NextPageInputYN = Web.ck("NextPageInputYN");
                PageBelrinia.NextPage = NextPage;
                PageBelrinia.NextPageInput = NextPageInput;
                PageBelrinia.NextPageInputYN = NextPageInputYN;
                PageBelrinia.Init();
                strSQL = PageBelrinia.Get_strSQL(MaxTableBegin, DBtable, StrSQLwhere, Order);

                string DBconn = "";
                dbType dbType = dbType.Stop;
                Road Road = new Road();
                // The QuaroLin_B1 route decides which reader runs; if dbType stays Stop or holds
                // another value, no rows are appended, but the header, footer and paging code are
                // still written.
                Road.Read(DBtable, ref dbType, ref DBconn);
                switch (dbType)
                {
                    case dbType.Access:
                        // The row template HtmArray[1] goes in as the HTM argument and the token
                        // list Htm_Url as the Code2_5 argument.
                        HtmTemp.Append(this.List_MDB(HtmArray[1], Htm_Url, strSQL, PageBelrinia.BeginDr, PageBelrinia.EndDr, DBconn));
                        break;
                    case dbType.MSSQL:
                        HtmTemp.Append(this.List_SQL(HtmArray[1], Htm_Url, strSQL, PageBelrinia.BeginDr, PageBelrinia.EndDr, DBconn));
                        break;
                }	//End switch
                // The footer is appended after the rows, so the result keeps header, rows and
                // footer in template order.
                HtmTemp.Append(HtmArray[2]);
                Htm = HtmTemp.ToString();
                // {--PageCode--} is replaced only after the three parts are joined, so the
                // placeholder may sit in any of them.
                Htm = Htm.Replace("{--PageCode--}", PageBelrinia.Code("Down"));
            }

            Web.Write(Htm);
            Web.Write(Web.End(this.BeginTime));
        }
        #endregion

        #region Del 根据B1_ID 删除 QuaroLin_B1 议题
        /// <summary>
        /// Soft delete of a topic: reads every reply row of the topic in shard QuaroLin_B2_{B1_TB}
        /// and lowers each author's counters. Both ids must parse as long integers before they are
        /// concatenated into the SQL.
        /// </summary>
        private void Del(string B1_ID, string B1_TB)
        {
            // Blank ids return before any database access.
            if (B1_ID == "" || B1_TB == "")
            {
                return;
            }
            long IdValue;
            // Both values must parse as long, and IdValue is simply overwritten because only
            // success matters; for example "12" passes, while "12a" or "12;" returns without
            // touching the database.
            if (!long.TryParse(B1_ID, out IdValue) || !long.TryParse(B1_TB, out IdValue))
            {
                return;
            }
            string DBtable = "QuaroLin_B1";
            string dbConn = ""; dbType dbType = dbType.Stop;
            Road Road = new Road();
            // The backend and connection are looked up for the QuaroLin_B1 group, but the query
            // runs on the reply shard over that same connection; for example B1_TB "3" and B1_ID
            // "88" select from QuaroLin_B2_3 where B1_ID=88.
            Road.Read(DBtable, ref dbType, ref dbConn);
            DBtable = "QuaroLin_B2_" + B1_TB;
            string strSQL = "select * from " + DBtable + " where B1_ID=" + B1_ID;
            // If dbType stays Stop or holds another value, neither branch runs and nothing
            // changes.
            switch (dbType)
            {
                case dbType.Access:
                    this.Del_MDB(strSQL, dbConn);
                    break;
                case dbType.MSSQL:
                    this.Del_SQL(strSQL, dbConn);
                    break;
            }	//End switch
        }//End Del

        /// <summary>
        /// For every reply row returned, updates the author's counters in QuaroLin_U3 through
        /// User.Update. U3_5 drops by the amount read from configuration entry 17, U3_6 drops by 1,
        /// and U3_7 drops by 1 more when the row's B2_6 is "4". An author with several rows is
        /// adjusted once per row, and no reply row is modified here.
        /// </summary>
        private void Del_SQL(string strSQL, string dbConn)
        {
            Config Config = new Config();
            User User = new User();
            string U1_1, CacheName, CacheName_G, GoodType, TmpStr;
            int MyDel = 0;
            int Del = Config.Read("17", 2);
            using (System.Data.SqlClient.SqlConnection MyCN1 = new System.Data.SqlClient.SqlConnection(dbConn))
            {
                System.Data.SqlClient.SqlCommand MyCmd = new System.Data.SqlClient.SqlCommand(strSQL);
                MyCmd.Connection = MyCN1;
                MyCmd.Connection.Open();
                System.Data.SqlClient.SqlDataReader MyDR = MyCmd.ExecuteReader();

                while (MyDR.Read())
                {
                    U1_1 = MyDR["U1_1"].ToString();
                    GoodType = MyDR["B2_6"].ToString();	//如果是4精华
                    // User.Flash runs for the author before that row's cached U3_5 is read.
                    User.Flash(U1_1);
                    CacheName = User.ReadCache(U1_1, "U3_5");
                    // An empty cached U3_5 skips all three counters for that author on this row.
                    if (CacheName != "")
                    {
                        // For example, a cached U3_5 of "40" with a deduction of 2 stores 38; no
                        // lower bound is applied, so a counter can go below zero.
                        MyDel = System.Convert.ToInt32(CacheName) - Del;
                        User.Update(U1_1, "U3_5", (double)MyDel, "QuaroLin_U3");

                        CacheName_G = User.ReadCache(U1_1, "U3_6");
                        // Convert.ToInt32 throws on an empty or non-numeric U3_6 or U3_7, which
                        // ends the loop and leaves the updates already made for earlier rows in
                        // place.
                        MyDel = System.Convert.ToInt32(CacheName_G) - 1;
                        User.Update(U1_1, "U3_6", (double)MyDel, "QuaroLin_U3");
                        if (GoodType == "4")
                        {
                            TmpStr = User.ReadCache(U1_1, "U3_7");
                            MyDel = System.Convert.ToInt32(TmpStr) - 1;
                            User.Update(U1_1, "U3_7", (double)MyDel, "QuaroLin_U3");
                        }

                    }
                }
                MyCmd.Connection.Close();
                MyCN1.Close();
            }
        }

        /// <summary>
        /// OleDb version of Del_SQL with the same counter rules; a change to a deduction has to be
        /// made in both.
        /// </summary>
        private void Del_MDB(string strSQL, string dbConn)
        {
            Config Config = new Config();
            User User = new User();
            string U1_1, CacheName, CacheName_G, GoodType, TmpStr;
            int MyDel = 0;
            int Del = Config.Read("17", 2);
            using (System.Data.OleDb.OleDbConnection MyCN1 = new System.Data.OleDb.OleDbConnection(dbConn))
            {
                System.Data.OleDb.OleDbCommand MyCmd = new System.Data.OleDb.OleDbCommand(strSQL);
                MyCmd.Connection = MyCN1;
                MyCmd.Connection.Open();
                System.Data.OleDb.OleDbDataReader MyDR = MyCmd.ExecuteReader();

                while (MyDR.Read())
                {
                    U1_1 = MyDR["U1_1"].ToString();
                    GoodType = MyDR["B2_6"].ToString();	//如果是4精华
                    User.Flash(U1_1);
                    CacheName = User.ReadCache(U1_1, "U3_5");
                    if (CacheName != "")
                    {
                        MyDel = System.Convert.ToInt32(CacheName) - Del;
                        User.Update(U1_1, "U3_5", (double)MyDel, "QuaroLin_U3");

                        CacheName_G = User.ReadCache(U1_1, "U3_6");
                        MyDel = System.Convert.ToInt32(CacheName_G) - 1;
                        User.Update(U1_1, "U3_6", (double)MyDel, "QuaroLin_U3");
                        if (GoodType == "4")
                        {
                            TmpStr = User.ReadCache(U1_1, "U3_7");
                            MyDel = System.Convert.ToInt32(TmpStr) - 1;
                            User.Update(U1_1, "U3_7", (double)MyDel, "QuaroLin_U3");
                        }
                    }
                }
                MyCmd.Connection.Close();
                MyCN1.Close();
            }
        }

        #endregion

        #region Del_True 根据B1_ID 彻底删除 QuaroLin_B1 议题
        /// <summary>
        /// Removes a topic's replies permanently. It applies the same "70" check as List_Del and
        /// the same id checks as Del, then passes each reply row of the topic in
        /// QuaroLin_B2_{B1_TB} to TrueDel. The reader stays open while TrueDel runs for each row.
        /// </summary>
        private void Del_True(string B1_ID, string B1_TB)
        {

            Potence Potence = new Potence();
            if (Potence.IsNull(LoginName, "70"))
            {
                Msg_NoPower();
            }
            if (B1_ID == "" || B1_TB == "")
            {
                return;
            }
            long IdValue;
            if (!long.TryParse(B1_ID, out IdValue) || !long.TryParse(B1_TB, out IdValue))
            {
                return;
            }
            string DBtable = "QuaroLin_B1";	//主题及其答复数据库
            string dbConn = ""; dbType dbType = dbType.Stop;
            Road Road = new Road();
            Road.Read(DBtable, ref dbType, ref dbConn);
            DBtable = "QuaroLin_B2_" + B1_TB;
            // The same query shape as Del; the ids were checked as long values above, so only
            // digits and an optional sign reach the SQL text.
            string strSQL = "select * from " + DBtable + " where B1_ID=" + B1_ID;
            switch (dbType)
            {
                case dbType.Access:
                    this.Del_True_MDB(strSQL, dbConn);
                    break;
                case dbType.MSSQL:
                    this.Del_True_SQL(strSQL, dbConn);
                    break;
            }	//End switch
        }//End Del_True
        /// <summary>
        /// The connection is disposed in finally rather than in a using block, so it is released
        /// even when the reader or TrueDel throws partway through the rows.
        /// </summary>
        private void Del_True_SQL(string strSQL, string dbConn)
        {
            System.Data.SqlClient.SqlConnection MyCN1 = new System.Data.SqlClient.SqlConnection(dbConn);
            try
            {
                System.Data.SqlClient.SqlCommand MyCmd = new System.Data.SqlClient.SqlCommand(strSQL);
                MyCmd.Connection = MyCN1;
                MyCmd.Connection.Open();
                System.Data.SqlClient.SqlDataReader MyDR = MyCmd.ExecuteReader();
                while (MyDR.Read())
                {
                    // The column list must stay in the order TrueDel declares.
                    TrueDel(MyDR["B2_ID"].ToString(), MyDR["B1_TB"].ToString()
                        , MyDR["F1_ID"].ToString(), MyDR["F1_TB"].ToString()
                        , MyDR["A1_ID"].ToString(), MyDR["A1_TB"].ToString()
                        , MyDR["T1_ID"].ToString(), MyDR["T1_TB"].ToString()
                        , MyDR["B1_ID"].ToString(), MyDR["SubID"].ToString()
                        , MyDR["NB1_ID"].ToString());
                }
                MyCmd.Connection.Close();
                MyCN1.Close();
            }
            finally
            {
                if (MyCN1 != null)
                {
                    MyCN1.Dispose();
                }
            }
        }

        /// <summary>
        /// OleDb version of Del_True_SQL; TrueDel receives the same eleven columns in the same
        /// order.
        /// </summary>
        private void Del_True_MDB(string strSQL, string dbConn)
        {
            System.Data.OleDb.OleDbConnection MyCN1 = new System.Data.OleDb.OleDbConnection(dbConn);
            try
            {
                System.Data.OleDb.OleDbCommand MyCmd = new System.Data.OleDb.OleDbCommand(strSQL);
                MyCmd.Connection = MyCN1;
                MyCmd.Connection.Open();
                System.Data.OleDb.OleDbDataReader MyDR = MyCmd.ExecuteReader();
                while (MyDR.Read())
                {
                    TrueDel(MyDR["B2_ID"].ToString(), MyDR["B1_TB"].ToString()
                        , MyDR["F1_ID"].ToString(), MyDR["F1_TB"].ToString()
                        , MyDR["A1_ID"].ToString(), MyDR["A1_TB"].ToString()
                        , MyDR["T1_ID"].ToString(), MyDR["T1_TB"].ToString()
                        , MyDR["B1_ID"].ToString(), MyDR["SubID"].ToString()
                        , MyDR["NB1_ID"].ToString());
                }
                MyCmd.Connection.Close();
                MyCN1.Close();
            }
            finally
            {
                if (MyCN1 != null)
                {
                    MyCN1.Dispose();
                }
            }
        }
        #endregion

        #region 根据B1_ID 恢复 QuaroLin_B1 议题
        /// <summary>
        /// Restores a topic's replies with the same id checks and the same QuaroLin_B1 route lookup
        /// as Del, then hands each reply row of QuaroLin_B2_{B1_TB} to UnDel.
        /// </summary>
        private void UnDelSubject(string B1_ID, string B1_TB)
        {
            if (B1_ID == "" || B1_TB == "")
            {
                return;
            }
            long IdValue;
            if (!long.TryParse(B1_ID, out IdValue) || !long.TryParse(B1_TB, out IdValue))
            {
                return;
            }
            string DBtable = "QuaroLin_B1";
            string dbConn = ""; dbType dbType = dbType.Stop;
            Road Road = new Road();
            Road.Read(DBtable, ref dbType, ref dbConn);
            DBtable = "QuaroLin_B2_" + B1_TB;
            string strSQL = "select * from " + DBtable + " where B1_ID=" + B1_ID;
            switch (dbType)
            {
                case dbType.Access:
                    this.UnDelSubject_MDB(strSQL, dbConn);
                    break;
                case dbType.MSSQL:
                    this.UnDelSubject_SQL(strSQL, dbConn);
                    break;
            }	//End switch
        }//End UnDelSubject

        /// <summary>
        /// Each row passes B1_TB, B2_ID, B1_ID, SubID, NB1_ID and U1_1 to UnDel in that order,
        /// which differs from the column order used in the TrueDel calls.
        /// </summary>
        private void UnDelSubject_SQL(string strSQL, string dbConn)
        {
            using (System.Data.SqlClient.SqlConnection MyCN1 = new System.Data.SqlClient.SqlConnection(dbConn))
            {
                System.Data.SqlClient.SqlCommand MyCmd = new System.Data.SqlClient.SqlCommand(strSQL);
                MyCmd.Connection = MyCN1;
                MyCmd.Connection.Open();
                System.Data.SqlClient.SqlDataReader MyDR = MyCmd.ExecuteReader();
                while (MyDR.Read())
                {
                    UnDel( MyDR["B1_TB"].ToString(), MyDR["B2_ID"].ToString(), MyDR["B1_ID"].ToString(), MyDR["SubID"].ToString(), MyDR["NB1_ID"].ToString(), MyDR["U1_1"].ToString());
                }
                MyCmd.Connection.Close();
                MyCN1.Close();
            }
        }

        /// <summary>
        /// OleDb version of UnDelSubject_SQL with the same six columns in the same order.
        /// </summary>
        private void UnDelSubject_MDB(string strSQL, string dbConn)
        {
            using (System.Data.OleDb.OleDbConnection MyCN1 = new System.Data.OleDb.OleDbConnection(dbConn))
            {
                System.Data.OleDb.OleDbCommand MyCmd = new System.Data.OleDb.OleDbCommand(strSQL);
                MyCmd.Connection = MyCN1;
                MyCmd.Connection.Open();
                System.Data.OleDb.OleDbDataReader MyDR = MyCmd.ExecuteReader();
                while (MyDR.Read())
                {
                    UnDel( MyDR["B1_TB"].ToString(), MyDR["B2_ID"].ToString(), MyDR["B1_ID"].ToString(), MyDR["SubID"].ToString(), MyDR["NB1_ID"].ToString(), MyDR["U1_1"].ToString());
                }
                MyCmd.Connection.Close();
                MyCN1.Close();
            }
        }

        #endregion

        #region List_DelRev 回帖
        /// <summary>
        /// Lists replies of a board and its sub-boards with paging; it mirrors List_Del but uses
        /// table group QuaroLin_B2 and filters on B2_6. It returns silently, writing nothing, when
        /// the user is not online.
        /// </summary>
        public void List_DelRev(string NB1_ID)
        {
            // The online check comes first, so an offline user triggers neither Msg_NoPower nor
            // the page head.
            User User = new User();
            if (!User.Online(LoginName, ""))	//判断是否在线
            {
                return;
            }

            Potence Potence = new Potence();
            if (Potence.IsNull(LoginName, "70"))
            {
                Msg_NoPower();
            }

            System.Text.StringBuilder HtmTemp = new System.Text.StringBuilder();
            System.Text.StringBuilder TxtList = new System.Text.StringBuilder();
            System.Text.StringBuilder ListTopHTML = new System.Text.StringBuilder();

            MB MB = new MB();	//选择
            NB NB = new NB(); //导航 (SQL) 版块
            Web Web = new Web();
            string strSQL, strSQLid, SpaceUrl;
            string strHtm = "";
            string strHtm_Url = "";
            MB.Read(mbType.Share, "0", lan_Type, Style, ref  strHtm, ref strHtm_Url);
            Web.Write(this.Begin(strHtm));
            string MB_No1 = "18";
            string Htm_Url = "";
            string Htm = "";
            // BBS template 18 plays the same part here that template 15 plays in List_Del.
            MB.Read(mbType.BBS, MB_No1, lan_Type, Style, ref Htm, ref Htm_Url);
            SpaceUrl = "SyvaZa.aspx?A=D2_3";

            #region 切换导航
            string[] Htm_UrlArray = Htm_Url.Split(',');
            int Htm_UrlArrayLength = Htm_UrlArray.Length;
            for (int i = 0; i < Htm_UrlArrayLength; i++)
            {
                switch (Htm_UrlArray[i].ToString())
                {
                    case "RootNameList":
                        Htm = Htm.Replace("{--RootNameList--}", NB.ListRoot("1", SpaceUrl, "Root", this.CssUrl).ToString()); //NB的粗列表
                        break;
                    case "ListMyID":
                        Htm = Htm.Replace("{--ListMyID--}", NB.ListMyNB("1", User.ReadCache(LoginName, "U2_13"), SpaceUrl, "MyID", this.CssUrl).ToString()); //个人版块选择
                        break;
                }
            }
            #endregion

            //取NB1_ID 版块
            Str Str = new Str();
            Htm = Htm.Replace("{--NB1_ID--}", NB1_ID);
            if (Str.IsIn("Share_All", Htm_Url))
            {
                string strHtmX = ""; string strHtm_UrlX = "";
                MB.Read(mbType.Share, "1", lan_Type, Style, ref strHtmX, ref strHtm_UrlX);
                Htm = Htm.Replace("{--Share_All--}", strHtmX);
            }
            if (Str.IsIn("Share", Htm_Url))
            {
                string strHtmX = ""; string strHtm_UrlX = "";
                MB.Read(mbType.BBS, "0", lan_Type, Style, ref strHtmX, ref strHtm_UrlX);
                Htm = Htm.Replace("{--Share--}", strHtmX);
            }

            Htm = Htm.Replace("{--CssUrl--}", this.CssUrl);
            System.Text.RegularExpressions.Regex RE_comment = new System.Text.RegularExpressions.Regex("{--List--}");
            string[] HtmArray = RE_comment.Split(Htm);
            // The same three-part split as List_Del; with fewer than two {--List--} markers no
            // rows, counts or paging code are produced.
            if (HtmArray.Length > 2)
            {
                strSQLid = NB1_ID + "," + NB.SubID_All(NB1_ID);
                strSQLid = strSQLid.TrimEnd(',');
                if (!System.Text.RegularExpressions.Regex.IsMatch(strSQLid, "^[0-9, ]+$"))
                {
                    strSQLid = "-1";
                }
                HtmTemp.Length = 0;
                HtmTemp.Append(HtmArray[0]);
                string Code2_5 = HtmArray[1].ToString();


                string DBtable = "QuaroLin_B2";
                string B1_No = "24";

                int MaxDrPerTable = 200000;
                int MaxDr = 0;
                int MaxTableBegin = 0;
                Config Config = new Config();
                Config.TableRead(B1_No, ref MaxDrPerTable, ref MaxTableBegin, ref MaxDr);

                DB DB = new DB();
                PageBelrinia PageBelrinia = new PageBelrinia();
                int counter = 0;
                // Only replies whose B2_6 is '0' are counted and listed, and this one where clause
                // feeds both the shard counts and Get_strSQL.
                string StrSQLwhere = " where NB1_ID in(" + strSQLid + ") and B2_6='0' ";
                string Order = " order by B2_1 ";
                // The reply shards QuaroLin_B2_0 through QuaroLin_B2_{MaxTableBegin} are counted,
                // with the shard range taken from table setting "24", the same one List_Del reads
                // for topics.
                for (int i = 0; i <= MaxTableBegin; i++)
                {
                    strSQL = "select count(*) as c from " + DBtable + "_" + i + StrSQLwhere;


                    counter += DB.Max(strSQL, DBtable);
                }
                PageBelrinia.MaxDr = counter;
                PageBelrinia.Url = "D5_6&NB1_ID=" + NB1_ID;
                PageBelrinia.PageNum = Config.Read("33", 30);
                int NextPage = 1; ;
                string Str_Tmp = Web.ck("NextPage");
                try
                {
                    NextPage = System.Convert.ToInt16(Str_Tmp);
                }
                catch
                {}
                int NextPageInput = 1;
                Str_Tmp = Web.ck("NextPageInput");
                try
                {
                    NextPageInput = System.Convert.ToInt16(Str_Tmp);
                }
                catch
                {}
                string NextPageInputYN = Web.ck("NextPageInputYN");
                PageBelrinia.NextPage = NextPage;
                PageBelrinia.NextPageInput = NextPageInput;
                PageBelrinia.NextPageInputYN = NextPageInputYN;
                PageBelrinia.Init();
                strSQL = PageBelrinia.Get_strSQL(MaxTableBegin, DBtable, StrSQLwhere, Order);
                string DBconn = "";
                dbType dbType = dbType.Stop;
                Road Road = new Road();
                // Here the backend is looked up for the QuaroLin_B2 group itself, whereas Del,
                // Del_True and UnDelSubject use the QuaroLin_B1 route for reply shards.
                Road.Read(DBtable, ref dbType, ref DBconn);
                switch (dbType)
                {
                    case dbType.Access:
                        HtmTemp.Append(this.List_DelRev_MDB( HtmArray[1], Htm_Url, strSQL, PageBelrinia.BeginDr, PageBelrinia.EndDr, DBconn));
                        break;
                    case dbType.MSSQL:
                        HtmTemp.Append(this.List_DelRev_SQL( HtmArray[1], Htm_Url, strSQL, PageBelrinia.BeginDr, PageBelrinia.EndDr, DBconn));
                        break;
                }	//End switch

                HtmTemp.Append(HtmArray[2]);
                Htm = HtmTemp.ToString();
                // ListTopHTML is never filled in this method, so {--ListTopHTML--} is replaced by
                // an empty string.
                Htm = Htm.Replace("{--ListTopHTML--}", ListTopHTML.ToString());
                Htm = Htm.Replace("{--PageCode--}", PageBelrinia.Code("Down"));
            }
            Web.Write(Htm);
            Web.Write(Web.End(this.BeginTime));
        }
        #endregion
		#region List_DelRev_SQL // 1B2 SQL服务器连接方式　{--B2_ID--},{--B1_TB--},{--ZT--},{--Author--},{--Subject--},{--Hit--},{--SendTime--}
        /// <summary>
        /// Renders up to EndDr - BeginDr reply rows, taken from the start of the reader, by copying
        /// the row template HTM for each row. {--B2_ID--}, {--B1_TB--} and {--ZT--} are always
        /// filled. Every other placeholder is filled only when its name appears in the
        /// comma-separated Code2_5 list, so a template token missing from that list stays as
        /// literal text.
        /// </summary>
        private object List_DelRev_SQL(string HTM, string Code2_5, string strSQL, int BeginDr, int EndDr, string dbConn)
		{
     System.Text.StringBuilder TxtList = new System.Text.StringBuilder();
            string HtmX;
            string B2_1, B2_14, B2_16, B2_17, ZT;
            System.DateTime LastHitDateTimeNow = System.DateTime.Now;
				string[] Code2_5Array;
        int LastHitDateTimeInt , Code2_5ArrayLength ;
        // Code2_5 is split once, outside the row loop; empty entries from doubled or trailing
        // commas match no case and are ignored.
        char[] charSeparators = new char[] { ',' };	Code2_5Array = Code2_5.Split(charSeparators);Code2_5ArrayLength = Code2_5Array.Length;
        using (System.Data.SqlClient.SqlConnection SqlCon = new System.Data.SqlClient.SqlConnection(dbConn))
			{
                System.Data.SqlClient.SqlCommand SqlCmd = new System.Data.SqlClient.SqlCommand(strSQL);
				SqlCmd.Connection = SqlCon;
                SqlCmd.Connection.Open();
				System.Data.SqlClient.SqlDataReader SqlDr = SqlCmd.ExecuteReader();
                for (int i = BeginDr; i < EndDr; i++)
				{
                    if (SqlDr.Read())
                    {
                        B2_1 = SqlDr["B2_1"].ToString();
                        B2_14 = SqlDr["B2_14"].ToString();
                        B2_16 = SqlDr["B2_16"].ToString();
                        B2_17 = SqlDr["B2_17"].ToString();

                        // B2_14 is both the value shown for Revert and the number ZT is graded on;
                        // Convert.ToInt32 throws on an empty or non-numeric value.
                        LastHitDateTimeInt = System.Convert.ToInt32(B2_14);

                        HtmX = HTM;
                        HtmX = HtmX.Replace("{--B2_ID--}", SqlDr["B2_ID"].ToString());
                        HtmX = HtmX.Replace("{--B1_TB--}", SqlDr["B1_TB"].ToString());

                        // Convert.ToDateTime parses B2_1 with the current culture, and the int
                        // cast truncates, so 23 hours gives 0 days and 7.9 days gives 7.
                        DateTime LastHitDate = System.Convert.ToDateTime(B2_1);
                        //求两个日期间的时间长
                        int TimeDifference = (int)(LastHitDateTimeNow - LastHitDate).TotalDays;
                        // ZT is graded with the first match winning: B2_14 over 100 gives "7",
                        // over 50 gives "6"; otherwise an age under one day gives "0", over seven
                        // days gives "5", and anything else gives "1". For example, B2_14 of 60
                        // gives "6" whatever the date, while B2_14 of 3 gives "5" at ten days and
                        // "1" at three days. A future B2_1 gives a negative age and therefore "0".
                        ZT = "1";
                        if (LastHitDateTimeInt > 100)
                        {
                            ZT = "7";
                        }
                        else if (LastHitDateTimeInt > 50)
                        {
                            ZT = "6";
                        }
                        else if (TimeDifference < 1)
                        {
                            ZT = "0";
                        }
                        else if (TimeDifference > 7)
                        {
                            ZT = "5";
                        }
                        HtmX = HtmX.Replace("{--ZT--}", ZT);

                        for (int j = 0; j < Code2_5ArrayLength; j++)
                        {
                            switch (Code2_5Array[j].ToString())
                            {
                                case "Author":
                                    HtmX = HtmX.Replace("{--Author--}", SqlDr["U1_1"].ToString());
                                    break;
                                case "Subject":
                                    string Subject = "";
                                    // With B2_17 empty the subject is B2_18 alone; otherwise B2_17
                                    // is put in front and a closing </font> tag after it.
                                    if (B2_17 == "")
                                    {
                                        Subject = SqlDr["B2_18"].ToString();
                                    }
                                    else
                                    {
                                        Subject = B2_17 + SqlDr["B2_18"].ToString() + "</font>";
                                    }
                                    // A non-empty B2_16 becomes part of the image file name under
                                    // CssUrl; for example "3" puts {CssUrl}/img/face/face3.gif
                                    // ahead of the subject.
                                    if (B2_16 == "")
                                    {
                                        HtmX = HtmX.Replace("{--Subject--}", Subject);
                                    }
                                    else
                                    {
                                        string tmpsubject = "<img src=" + this.CssUrl + "/img/face/face" + B2_16 + ".gif align=absmiddle> " + Subject;
                                        HtmX = HtmX.Replace("{--Subject--}", tmpsubject);
                                    }
                                    break;
                                case "Hit":
                                    HtmX = HtmX.Replace("{--Hit--}", SqlDr["B2_13"].ToString());
                                    break;
                                case "Revert":
                                    HtmX = HtmX.Replace("{--Revert--}", B2_14);
                                    break;
                                case "SendTime":
                                    HtmX = HtmX.Replace("{--SendTime--}", B2_1);
                                    break;

                                case "GoodType":
                                    HtmX = HtmX.Replace("{--GoodType--}", SqlDr["B2_6"].ToString());
                                    break;	//数字
                            }
                        }

                        // Each filled copy is appended in reader order, with no separator between
                        // rows.
                        TxtList.Append(HtmX);
                    }
                }
                SqlCmd.Connection.Close();
                SqlCon.Close();
			}
			return TxtList;
		}
		#endregion
		#region List_DelRev_MDB Access连接方式
        /// <summary>
        /// OleDb version of List_DelRev_SQL with the same ZT thresholds, subject rules and token
        /// handling.
        /// </summary>
        private object List_DelRev_MDB(string HTM, string Code2_5, string strSQL, int BeginDr, int EndDr, string dbConn)
		{
     System.Text.StringBuilder TxtList = new System.Text.StringBuilder() ;
            string HtmX;
            string B2_1, B2_14, B2_16, B2_17, ZT;
            System.DateTime LastHitDateTimeNow = System.DateTime.Now;
				string[] Code2_5Array;
        int LastHitDateTimeInt , Code2_5ArrayLength ;
        char[] charSeparators = new char[] { ',' };	Code2_5Array = Code2_5.Split(charSeparators);Code2_5ArrayLength = Code2_5Array.Length ;

        using (System.Data.OleDb.OleDbConnection MyCN1 = new System.Data.OleDb.OleDbConnection(dbConn))
			{
                System.Data.OleDb.OleDbCommand MyCmd = new System.Data.OleDb.OleDbCommand(strSQL);
				MyCmd.Connection = MyCN1;
                MyCmd.Connection.Open();
				System.Data.OleDb.OleDbDataReader MyDR = MyCmd.ExecuteReader();
                for (int i = BeginDr; i < EndDr; i++)
				{
                    if (MyDR.Read())
                    {
                        B2_1 = MyDR["B2_1"].ToString();
                        B2_14 = MyDR["B2_14"].ToString();
                        B2_16 = MyDR["B2_16"].ToString();
                        B2_17 = MyDR["B2_17"].ToString();

                        LastHitDateTimeInt = System.Convert.ToInt32(B2_14);

                        HtmX = HTM;
                        HtmX = HtmX.Replace("{--B2_ID--}", MyDR["B2_ID"].ToString());
                        HtmX = HtmX.Replace("{--B1_TB--}", MyDR["B1_TB"].ToString());

                        DateTime LastHitDate = System.Convert.ToDateTime(B2_1);
                        //求两个日期间的时间长
                        int TimeDifference = (int)(LastHitDateTimeNow - LastHitDate).TotalDays;
                        ZT = "1";
                        if (LastHitDateTimeInt > 100)
                        {
                            ZT = "7";
                        }
                        else if (LastHitDateTimeInt > 50)
                        {
                            ZT = "6";
                        }
                        else if (TimeDifference < 1)
                        {
                            ZT = "0";
                        }
                        else if (TimeDifference > 7)
                        {
                            ZT = "5";
                        }
                        HtmX = HtmX.Replace("{--ZT--}", ZT);

                        for (int j = 0; j < Code2_5ArrayLength; j++)
                        {
                            switch (Code2_5Array[j].ToString())
                            {
                                case "Author":
                                    HtmX = HtmX.Replace("{--Author--}", MyDR["U1_1"].ToString());
                                    break;
                                case "Subject":
                                    string Subject = "";
                                    if (B2_17 == "")
                                    {
                                        Subject = MyDR["B2_18"].ToString();
                                    }
                                    else
                                    {
                                        Subject = B2_17 + MyDR["B2_18"].ToString() + "</font>";
                                    }
                                    if (B2_16 == "")
                                    {
                                        HtmX = HtmX.Replace("{--Subject--}", Subject);
                                    }
                                    else
                                    {
                                        // In this version the face image path is relative,
                                        // img/bbs/face/face{B2_16}.gif, and is not built from
                                        // CssUrl as in List_DelRev_SQL.
                                        Subject = "<img src=img/bbs/face/face" + B2_16 + ".gif align=absmiddle> " + Subject;
                                        HtmX = HtmX.Replace("{--Subject--}", Subject);
                                    }
                                    break;
                                case "Hit":
                                    HtmX = HtmX.Replace("{--Hit--}", MyDR["B2_13"].ToString());
                                    break;
                                case "Revert":
                                    HtmX = HtmX.Replace("{--Revert--}", B2_14);
                                    break;
                                case "SendTime":
                                    HtmX = HtmX.Replace("{--SendTime--}", B2_1);
                                    break;

                                case "GoodType":
                                    HtmX = HtmX.Replace("{--GoodType--}", MyDR["B2_6"].ToString());
                                    break;	//数字
                            }
                        }

                        TxtList.Append(HtmX);
                    }
                }
                MyCmd.Connection.Close();
                MyCN1.Close();
			}
			return TxtList;
		}
        #endregion
	}//End Class
}//End Namespace
