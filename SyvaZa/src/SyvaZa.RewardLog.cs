/*
 * Lists and moderates the records of the QuaroLin_B3 table. Each record carries a review status in
 * B3_4 (0 pending, 1 passed, 2 not passed), a kind in B3_1 and, for kinds 5 and 6, a money kind in
 * B3_2 and an amount in B3_3. BuildPage fills an HTML template with one paged row per record,
 * choosing an SQL Server or Access reader by the table's configured database type, and ListB3
 * renders each row. ReviewSelected hands one record to Admin_SJ, which checks rights, applies a
 * passed record's effect through Admin_SJ_Update and then stores the new status; DeleteSelected2
 * removes a list of records through Admin_SJ_Del, and Read_SJ renders every record tied to one
 * B2_ID and B1_TB pair. The methods share the page members LoginName, lan_Type, Style, CssUrl and
 * BeginTime, and the session key "SJ" keeps the pending-only filter across requests.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvviTor;

namespace SyvaZa
{
    #region SyvaZa主程序处理
    public partial class SyvaZa : System.Web.UI.Page
    {
        #region 区域6.7

        /// <summary>
        /// Builds the whole listing page in order: the shared header from Begin, then the BBS
        /// template "2" with its placeholders filled, the current page of records between the
        /// {--List--} markers and the pager, and finally the footer from Web.End.
        /// </summary>
        void BuildPage()
        {
            MB MB = new MB();
            NB NB = new NB();
            DB DB = new DB();
            Web Web = new Web();
            Config Config = new Config();
            StringBuilder StrBui = new StringBuilder();
            StringBuilder StrBuiAll = new StringBuilder();
            Potence Potence = new Potence();
            Str Str = new Str();

            string NB1_ID;
            string NB1_1;
            string NB1_2;
            string PNB1_1;
            string PNB1_2;
            string SubID_All;
            string strSQL;

            string HTM;
            string sHTM;
            string Code2_5;
            string Code1_2;
            string Share_AllHTML;
            string ShareHTML;
            string SelPassHTML;
            string SelNoHTML;
            string AdminSelHTML;
            string DBTable;
            string Where;
            string SID;
            string PID;

            PageBelrinia PageBelrinia;
            int PageNum;

            string NPI;
            int NextPage;
            int NextPageInput;

            string tbName;
            string dbConn;
            dbType dbType;
            Road Road;

            // A request value of "1" turns the pending-only filter on and stores it in session
            // "SJ", and "2" turns it off. Any other value falls back to the stored session value,
            // so the filter stays in force while the user pages through the list.
            Where = Web.ck("Where");
            if (Where == "1")
            {
                Web.SessionWrite("SJ", Where);
            }
            else if (Where == "2")
            {
                Web.SessionClear("SJ");
            }
            else
            {
                Where = Web.SessionRead("SJ");
            }
            if (Where == "1")
            {
                // This clause is appended to both the count query and the paging query below, so
                // both see the same filtered set and the page count matches the rows.
                Where = " Where B3_4='0' ";
            }
            else
            {
                Where = "";
            }

            NB1_ID = "";
            NB1_1 = NB.Read(NB1_ID, "NB1_1");
            NB1_2 = NB.Read(NB1_ID, "NB1_2");

            StrBui.Append(NB1_ID).Append(",").Append(NB.SubID_All(NB1_ID));
            SubID_All = StrBui.ToString().TrimEnd(',');

            SID = NB.SID(NB1_ID);
            PID = NB.ParentID(NB1_ID);
            PNB1_1 = NB.Read(PID, "NB1_1");
            PNB1_2 = NB.Read(PID, "NB1_2");

            //读取菜单
            Code2_5 = "";
            Code1_2 = "";
            // Only Code2_5 from this read feeds the header; both variables are reused for other
            // values further down.
            MB.Read(mbType.Share, "0", lan_Type, Style, ref Code2_5, ref Code1_2);
            Web.Write(Begin(Code2_5));

            //读取主题
            Code2_5 = "2";
            HTM = "";
            sHTM = "";
            MB.Read(mbType.BBS, Code2_5, lan_Type, Style, ref HTM, ref sHTM);
            // Text between the first two {--IsRoot--} markers is kept only when NB1_ID differs
            // from SID. When at least two markers exist, only the first three segments are joined
            // back, so anything after a third marker is left out.
            Regex Regex = new Regex("{--IsRoot--}");
            string[] HTMArr_IsRoot = Regex.Split(HTM);
            if (HTMArr_IsRoot.Length > 2)
            {
                StrBuiAll.Length = 0;
                StrBuiAll.Append(HTMArr_IsRoot[0]);
                if (NB1_ID != SID) { StrBuiAll.Append(HTMArr_IsRoot[1]); }
                StrBuiAll.Append(HTMArr_IsRoot[2]);
                HTM = StrBuiAll.ToString();
            }


            Code1_2 = "SyvaZa.aspx?A=D2_3";
            HTM = Code2_5_List(NB, HTM, sHTM, Code1_2, CssUrl, SID, NB1_ID, NB1_1, NB1_2, PID, PNB1_1, PNB1_2);

            HTM = HTM.Replace("{--NB1_ID--}", NB1_ID);

            // Each share block is loaded only when the row template sHTM mentions it, so pages
            // that do not use it skip that template read.
            if (Str.IsIn("Share_All", sHTM))
            {
                Share_AllHTML = "";
                ShareHTML = "";
                MB.Read(mbType.Share, "1", lan_Type, Style, ref Share_AllHTML, ref ShareHTML);
                HTM = HTM.Replace("{--Share_All--}", Share_AllHTML);
            }

            if (Str.IsIn("Share", sHTM))
            {
                Share_AllHTML = "";
                ShareHTML = "";
                MB.Read(mbType.BBS, "0", lan_Type, Style, ref Share_AllHTML, ref ShareHTML);
                HTM = HTM.Replace("{--Share--}", Share_AllHTML);
            }

            HTM = HTM.Replace("{--CssUrl--}", CssUrl);

            // The text between the {--SelPass--} markers is cut out and kept as a per-row
            // fragment, leaving {--SelPassHTML--} in its place. When the markers lie inside the
            // {--List--} section, ListB3 fills that placeholder in each row with the fragment or
            // with nothing. The {--SelNo--} block below is handled the same way.
            SelPassHTML = "";
            Regex = new Regex("{--SelPass--}");
            string[] HTMArr = Regex.Split(HTM);
            if (HTMArr.Length > 2)
            {
                SelPassHTML = HTMArr[1].ToString();
                HTM = HTMArr[0] + "{--SelPassHTML--}" + HTMArr[2];
            }

            SelNoHTML = "";
            Regex = new Regex("{--SelNo--}");
            HTMArr = Regex.Split(HTM);
            if (HTMArr.Length > 2)
            {
                SelNoHTML = HTMArr[1].ToString();
                HTM = HTMArr[0] + "{--SelNoHTML--}" + HTMArr[2];
            }

            AdminSelHTML = "";
            Regex = new Regex("{--AdminSel--}");
            HTMArr = Regex.Split(HTM);
            if (HTMArr.Length > 2)
            {
                AdminSelHTML = HTMArr[1].ToString();
                // Unlike the per-row fragments, the admin block is resolved once for the whole
                // page. It is dropped when Potence.IsNull is true for LoginName and right "68".
                if (Potence.IsNull(LoginName, "68")) { AdminSelHTML = ""; }
                HTM = HTMArr[0] + AdminSelHTML + HTMArr[2];
            }

            //读取列表
            Regex = new Regex("{--List--}");
            // Only the text between the first two {--List--} markers is the row template; segments
            // 0 and 2 frame the rendered rows.
            string[] HTMArr_List = Regex.Split(HTM);
            if (HTMArr_List.Length > 2)
            {
                Code1_2 = NB1_ID + "," + NB.SubID_All(NB1_ID);
                Code1_2 = Code1_2.TrimEnd(',');

                StrBuiAll.Length = 0;
                StrBuiAll.Append(HTMArr_List[0]);
                sHTM = HTMArr_List[1].ToString();
                DBTable = "QuaroLin_B3";
                tbName = DBTable;
                PageBelrinia = new PageBelrinia();

                strSQL = "select count(*) as c from " + tbName + Where;
                int Max_dr = DB.Max(strSQL, tbName);
                PageBelrinia.MaxDr = Max_dr;
                PageBelrinia.Url = "D6_7";
                // Config key "33" supplies the rows per page, with 30 passed as the second
                // argument.
                PageNum = Config.Read("33", 30);
                PageBelrinia.PageNum = PageNum;

                NextPage = 1;
                NPI = Web.ck("NextPage");
                // Convert.ToInt16 throws on empty or non-numeric text and on values above 32767,
                // and the empty catch then keeps the default of 1. For example, "abc" and "40000"
                // both give page 1.
                try { NextPage = Convert.ToInt16(NPI); }
                catch (Exception) { }

                NextPageInput = 1;
                NPI = Web.ck("NextPageInput");
                try { NextPageInput = Convert.ToInt16(NPI); }
                catch (Exception) { }

                // HTM is borrowed here to carry NextPageInputYN. The page template is not lost,
                // because segment 0 already sits in StrBuiAll and segment 2 is still in
                // HTMArr_List, and HTM is rebuilt from them below.
                HTM = Web.ck("NextPageInputYN");

                PageBelrinia.NextPage = NextPage;
                PageBelrinia.NextPageInput = NextPageInput;
                PageBelrinia.NextPageInputYN = HTM;

                // Init is called only after MaxDr, PageNum and the page inputs are assigned, and
                // EndDr, TopNum, BeginDr and Code are read only after it.
                PageBelrinia.Init();

                // Paging uses three nested TOP queries. The innermost takes the newest EndDr rows,
                // the middle one takes the oldest TopNum of those, and the outer one restores
                // newest-first order. For example, with EndDr 60 and TopNum 30 the result is the
                // 31st to 60th newest rows, listed newest first.
                strSQL = "select top " + PageBelrinia.EndDr + " * from " + tbName + Where + " order by B3_ID DESC";
                strSQL = "select top " + PageBelrinia.TopNum + " * from (" + strSQL + ")a order by B3_ID ";
                strSQL = "select top " + PageBelrinia.TopNum + " * from (" + strSQL + ")b order by B3_ID Desc";

                dbConn = "";
                dbType = new dbType();
                Road = new Road();
                // Road.Read supplies the connection string and database type for the table. Only
                // "Access" and "MSSQL" are handled; any other type leaves the list section empty,
                // but the template around it is still written.
                Road.Read(tbName, ref dbType, ref dbConn);
                switch (dbType.ToString())
                {
                    case "Access":
                        StrBuiAll.Append(ListB3_MDB(sHTM, SelPassHTML, SelNoHTML, Code1_2, strSQL, PageBelrinia.BeginDr, PageBelrinia.EndDr, dbConn));
                        break;
                    case "MSSQL":
                        StrBuiAll.Append(ListB3_SQL(sHTM, SelPassHTML, SelNoHTML, Code1_2, strSQL, PageBelrinia.BeginDr, PageBelrinia.EndDr, dbConn));
                        break;
                }

                // 显示记录
                StrBuiAll.Append(HTMArr_List[2]);
                HTM = StrBuiAll.ToString();
                // The pager HTML replaces {--PageCode--} only after the rows are joined, so the
                // placeholder may sit either before or after the list.
                HTM = HTM.Replace("{--PageCode--}", PageBelrinia.Code("Down"));
            }

            // 输出所有记录
            Web.Write(HTM);
            // When the template has no {--List--} section, the HTML written just above carries no
            // rows and no pager. The footer from Web.End is built from BeginTime.
            Web.Write(Web.End(BeginTime));
        }

        // List和ListRS合并到一起
        string ListB3(string HTM, string SelPassHTML, string SelNoHTML, string U1_1, string U1_1_2, string B1_TB, string NB1_ID, string B2_ID, string B3_ID, string B3_1, string B3_2, string B3_3, string B3_4, string B3_5
        , string B3_6, string B3_7, string B3_8)
        {
            // B3_4 picks the status text and the buttons. "0" shows 待批 (pending) with both
            // buttons, and "1" shows 通过 (passed) and removes both. "2" shows 未通过 (not passed) and
            // keeps only the pass button. Any other value shows no status text and keeps both
            // buttons.
            string AdStr = "";
            switch (B3_4)
            {
                case "0":
                    AdStr = "待批"; break;
                case "1":
                    AdStr = "通过"; SelPassHTML = ""; SelNoHTML = ""; break;
                case "2":
                    AdStr = "未通过"; SelNoHTML = ""; break;
            }
            Potence Potence = new Potence();
            // The buttons are also removed when Potence.IsNull is true for right "68" and the user
            // is neither IsBZ nor IsAD for the record's NB1_ID; such users see only the status.
            if (Potence.IsNull(LoginName, "68"))
            {
                if (!Potence.IsBZ(LoginName, NB1_ID))
                {
                    if (!Potence.IsAD(LoginName, NB1_ID))
                    {
                        SelPassHTML = "";
                        SelNoHTML = "";
                    }
                }
            }
            // The button fragments are inserted before the field placeholders below are replaced,
            // so any {--B3_ID--} or other field placeholder inside a fragment is filled for this
            // row as well.
            HTM = HTM.Replace("{--ZT--}", AdStr);
            HTM = HTM.Replace("{--SelNoHTML--}", SelNoHTML);
            HTM = HTM.Replace("{--SelPassHTML--}", SelPassHTML);

            AdStr = AdminType(B3_1);
            HTM = HTM.Replace("{--AdType--}", AdStr);

            AdStr = "";
            // For kinds 5 and 6 the amount line shows the money kind, an up arrow for 5 or a down
            // arrow for 6, and the amount. For example, B3_1 "6" with B3_3 "20" gives the
            // MoneyType name followed by ": ↓ 20". Other kinds leave {--AdNum--} empty.
            if ((B3_1 == "5") || (B3_1 == "6"))
            {
                AdStr = " ↓ ";
                if (B3_1 == "5") { AdStr = " ↑ "; }
                AdStr = MoneyType(B3_2) + ": " + AdStr + B3_3;
            }
            HTM = HTM.Replace("{--AdNum--}", AdStr);

            HTM = HTM.Replace("{--CssNo--}", B3_4);
            HTM = HTM.Replace("{--B3_ID--}", B3_ID);
            HTM = HTM.Replace("{--B2_ID--}", B2_ID);
            HTM = HTM.Replace("{--B1_TB--}", B1_TB);
            HTM = HTM.Replace("{--U1_1--}", U1_1);
            HTM = HTM.Replace("{--U1_1_2--}", U1_1_2);
            HTM = HTM.Replace("{--Subject--}", B3_5);
            // Only the time of day is shown. B3_6 must parse as a date, because Convert.ToDateTime
            // throws on text it cannot read, including the empty string that a NULL column gives
            // through ToString.
            HTM = HTM.Replace("{--DateTime--}", Convert.ToDateTime(B3_6).ToShortTimeString().ToString());
            HTM = HTM.Replace("{--AdTxt--}", B3_7);
            HTM = HTM.Replace("{--Admin--}", B3_8);

            return HTM;
        }
        /// <summary>
        /// Runs the paging query against SQL Server and renders each row with ListB3. It returns
        /// the StringBuilder itself, which BuildPage's Append turns into text.
        /// </summary>
        object ListB3_SQL(string HTM, string SelPassHTML, string SelNoHTML, string Code2_5, string strSQL, int BeginDr, int EndDr, string dbConn)
        {
            StringBuilder StrBuiAll = new StringBuilder();

            using (SqlConnection con = new SqlConnection(dbConn))
            {
                SqlCommand com = new SqlCommand(strSQL);
                com.Connection = con;
                com.Connection.Open();
                SqlDataReader rdr = com.ExecuteReader();

                // The loop calls Read at most EndDr minus BeginDr times. With BeginDr 30 and EndDr
                // 60, no more than 30 rows are rendered even if the query returns more; once the
                // rows run out, the remaining iterations do nothing.
                for (int i = BeginDr; i < EndDr; i++)
                {
                    if (rdr.Read())
                    {
                        StrBuiAll.Append(ListB3(HTM, SelPassHTML, SelNoHTML, rdr["U1_1"].ToString(), rdr["U1_1_2"].ToString(), rdr["B1_TB"].ToString(), rdr["NB1_ID"].ToString(), rdr["B2_ID"].ToString(), rdr["B3_ID"].ToString(), rdr["B3_1"].ToString(), rdr["B3_2"].ToString(), rdr["B3_3"].ToString(), rdr["B3_4"].ToString(), rdr["B3_5"].ToString(), rdr["B3_6"].ToString(), rdr["B3_7"].ToString(), rdr["B3_8"].ToString()));
                    }
                }
                com.Connection.Close();
                con.Close();
            }
            return StrBuiAll;
        }
        /// <summary>
        /// Does the same work as ListB3_SQL but through OleDb for an Access database. Both pass the
        /// columns to ListB3 by position, so the two must stay in step.
        /// </summary>
        object ListB3_MDB(string HTM, string SelPassHTML, string SelNoHTML, string Code2_5, string strSQL, int BeginDr, int EndDr, string dbConn)
        {
            StringBuilder StrBuiAll = new StringBuilder();

            using (OleDbConnection con = new OleDbConnection(dbConn))
            {
                OleDbCommand com = new OleDbCommand(strSQL);
                com.Connection = con;
                com.Connection.Open();
                OleDbDataReader rdr = com.ExecuteReader();

                for (int i = BeginDr; i < EndDr; i++)
                {
                    if (rdr.Read())
                    {
                        StrBuiAll.Append(ListB3(HTM, SelPassHTML, SelNoHTML, rdr["U1_1"].ToString(), rdr["U1_1_2"].ToString(), rdr["B1_TB"].ToString(), rdr["NB1_ID"].ToString(), rdr["B2_ID"].ToString(), rdr["B3_ID"].ToString(), rdr["B3_1"].ToString(), rdr["B3_2"].ToString(), rdr["B3_3"].ToString(), rdr["B3_4"].ToString(), rdr["B3_5"].ToString(), rdr["B3_6"].ToString(), rdr["B3_7"].ToString(), rdr["B3_8"].ToString()));
                    }
                }
                com.Connection.Close();
                con.Close();
            }
            return StrBuiAll;
        }

        #endregion

        #region 区域6.8

        /// <summary>
        /// Reviews one record: B3_ID and Sel come from the request and Admin_SJ does the work. The
        /// browser is always sent back to the D6_7 listing, whether or not anything changed.
        /// </summary>
        void ReviewSelected()
        {
            Web Web = new Web();
            string Sel;

            string B3_ID = Web.ck("B3_ID");
            Sel = Web.ck("Sel");
            Admin_SJ(B3_ID, Sel);
            Web.GoTo("SyvaZa.aspx?A=D6_7");
        }

        void Admin_SJ(string B3_ID, string Sel)
        {
            // Empty input, or an id that is not a single integer, ends the call before the id is
            // concatenated into SQL.
            if ((B3_ID == "") || (Sel == "")) { return; }
            if (!IsId(B3_ID)) { return; }

            DB DB = new DB();
            string SQL, tbName;
            string[] arr = new string[8];

            int i;
            // Every slot starts as an empty string, so a slot that DB.Read does not fill reads
            // back as "" and trips the empty checks below.
            for (i = 0; i < 8; i++)
            {
                arr[i] = "";
            }

            tbName = "QuaroLin_B3";
            SQL = "select * from " + tbName + " where B3_ID=" + B3_ID;
            // The column list is read into arr in this order, which fixes the indexes 0 to 7 used
            // just below.
            DB.Read(SQL, tbName, "U1_1_2, B3_1, B3_2, B3_3,B3_4,B2_ID,B1_TB,NB1_ID", ref arr);

            string U1_1_2 = arr[0].ToString();
            string B3_1 = arr[1].ToString();
            string B3_2 = arr[2].ToString();
            string B3_3 = arr[3].ToString();
            string B3_4 = arr[4].ToString();
            string B2_ID = arr[5].ToString();
            string B1_TB = arr[6].ToString();
            string NB1_ID = arr[7].ToString();
            // A record that has already passed is not processed again, so its effect on user
            // totals is not applied twice. A record without B2_ID, B1_TB or NB1_ID is skipped as
            // well.
            if ((B3_4 == "1") || (B2_ID == "") || (B1_TB == "") || (NB1_ID == "")) { return; }

            Potence Potence = new Potence();
            // When IsNull is true for right "68", the user must be IsAD for the record's NB1_ID.
            // Unlike the button check in ListB3, IsBZ is not accepted here.
            if (Potence.IsNull(LoginName, "68"))
            {
                if (!Potence.IsAD(LoginName, NB1_ID)) { return; }
            }

            // Only Sel "1" applies the record's effect. The status update runs after it, so if
            // Admin_SJ_Update throws, the record keeps its old status. Any other non-empty Sel,
            // such as "2", only writes the status.
            if (Sel == "1")
            {
                Admin_SJ_Update(B3_1, B3_2, B3_3, U1_1_2, B1_TB, B2_ID);
            }

            tbName = "QuaroLin_B3";
            // Sel and LoginName are embedded with single quotes doubled, and B3_8 records who
            // reviewed the record. B3_ID was checked by IsId above.
            SQL = "update " + tbName + " set B3_4='" + (Sel ?? "").Replace("'", "''") + "',B3_8='" + (LoginName ?? "").Replace("'", "''") + "' where B3_ID=" + B3_ID;
            DB.Write(SQL, tbName);
        }

        /// <summary>
        /// Applies a passed record. For kinds 5 and 6 it adds the signed amount B3_3 to the user
        /// balance column picked by B3_2. For any other kind it writes B3_1 into B2_6 of row B2_ID
        /// in QuaroLin_B2_ followed by B1_TB.
        /// </summary>
        void Admin_SJ_Update(string B3_1, string B3_2, string B3_3, string U1_1_2, string B1_TB, string B2_ID)
        {
            User User = new User();
            DB DB = new DB();
            string SQL, tbName;

            string U3_3 = "0";
            string U3_4 = "0";
            string U3_12 = "0";
            string U3_9 = "0";
            string U3_10 = "0";
            string U3_22 = "0";

            // If User.IsNull is true for U1_1_2, every balance stays "0" and the update writes
            // just the signed amount.
            if (!User.IsNull(U1_1_2))
            {
                U3_3 = User.ReadCache(U1_1_2, "U3_3");
                U3_4 = User.ReadCache(U1_1_2, "U3_4");
                U3_12 = User.ReadCache(U1_1_2, "U3_12");
                U3_9 = User.ReadCache(U1_1_2, "U3_9");
                U3_10 = User.ReadCache(U1_1_2, "U3_10");
                U3_22 = User.ReadCache(U1_1_2, "U3_22");
            }

            int Num3_3, Num, i;
            int iAB = 1;
            if (B3_1 == "6") { iAB = -1; }
            // B3_3 is converted before the kind is tested, so it must be an integer for every kind
            // or Convert.ToInt32 throws. For example, kind "6", amount "20", money kind "2" and a
            // U3_9 of 100 store 80 in U3_9.
            Num3_3 = Convert.ToInt32(B3_3) * iAB;

            if ((B3_1 == "5") || (B3_1 == "6"))
            {
                // Money kinds map to columns as 0 to U3_3, 1 to U3_22, 2 to U3_9, 3 to U3_4, 4 to
                // U3_10 and 5 to U3_12. Any other value changes nothing but still returns before
                // the B2 update.
                switch (B3_2)
                {
                    case "0":
                        Num = Convert.ToInt32(U3_3); i = Num + Num3_3; User.Update(U1_1_2, "U3_3", i, "QuaroLin_U3"); break;
                    case "1":
                        Num = Convert.ToInt32(U3_22); i = Num + Num3_3; User.Update(U1_1_2, "U3_22", i, "QuaroLin_U3"); break;
                    case "2":
                        Num = Convert.ToInt32(U3_9); i = Num + Num3_3; User.Update(U1_1_2, "U3_9", i, "QuaroLin_U3"); break;
                    case "3":
                        Num = Convert.ToInt32(U3_4); i = Num + Num3_3; User.Update(U1_1_2, "U3_4", i, "QuaroLin_U3"); break;
                    case "4":
                        Num = Convert.ToInt32(U3_10); i = Num + Num3_3; User.Update(U1_1_2, "U3_10", i, "QuaroLin_U3"); break;
                    case "5":
                        Num = Convert.ToInt32(U3_12); i = Num + Num3_3; User.Update(U1_1_2, "U3_12", i, "QuaroLin_U3"); break;
                    default:
                        break;
                }
                return;
            }

            tbName = "QuaroLin_B2_" + B1_TB;
            SQL = "update " + tbName + " set B2_6='" + B3_1 + "' where B2_ID=" + B2_ID;
            DB.Write(SQL, tbName);
        }

        #endregion

        #region 区域6.9

        /// <summary>
        /// Deletes the records named in the posted B3_ID list, read through Web.cfm, then returns
        /// to the D6_7 listing.
        /// </summary>
        void DeleteSelected2()
        {
            Web Web = new Web();
            string Sel;

            string B3_ID = Web.cfm("B3_ID");
            Sel = Web.cfm("Sel");
            Admin_SJ_Del(B3_ID, Sel);
            Web.GoTo("SyvaZa.aspx?A=D6_7");
        }

        void Admin_SJ_Del(string B3_ID, string Sel)
        {
            if ((B3_ID == "") || (Sel == "")) { return; }
            // IsIdList accepts only a comma list of integers, which is then placed inside the IN
            // clause. Deleting is refused when Potence.IsNull is true for right "68", and there is
            // no per-board check.
            if (!IsIdList(B3_ID)) { return; }
            if (new Potence().IsNull(LoginName, "68")) { return; }

            DB DB = new DB();
            string SQL;

            string tbName = "QuaroLin_B3";
            // Only Sel "1" deletes; "2" and any other value leave the table untouched.
            switch (Sel)
            {
                case "1":
                    SQL = "delete from " + tbName + " where B3_ID in(" + B3_ID + ")";
                    DB.Write(SQL, tbName);
                    break;
                case "2":
                    break;
            }
            return;
        }

        /// <summary>
        /// Accepts digits with one optional leading minus sign and optional surrounding whitespace.
        /// For example, " 42 " and "-5" pass, while "4a", "" and null fail.
        /// </summary>
        static bool IsId(string Value)
        {
            return Value != null && Regex.IsMatch(Value, @"^\s*-?\d+\s*$");
        }

        /// <summary>
        /// Works like IsId but for a comma list: "1,2, 3" passes, while "1,,2", "1," and "" fail.
        /// </summary>
        static bool IsIdList(string Value)
        {
            return Value != null && Regex.IsMatch(Value, @"^\s*-?\d+(\s*,\s*-?\d+)*\s*$");
        }

        /// <summary>
        /// Renders the BBS template "11" with every QuaroLin_B3 record for one B2_ID and B1_TB,
        /// newest first. Without a {--List--} section the template is returned unchanged.
        /// </summary>
        string Read_SJ(string B2_ID, string B1_TB)
        {
            MB MB = new MB();
            StringBuilder StrBuiAll = new StringBuilder();
            string dbConn;
            string Code2_5 = "11";
            string HTM = "";
            string sHTM = "";
            MB.Read(mbType.BBS, Code2_5, lan_Type, Style, ref HTM, ref sHTM);

            Regex Regex = new Regex("{--List--}");
            string[] HTMArr_List = Regex.Split(HTM);
            if (HTMArr_List.Length > 2)
            {
                StrBuiAll.Length = 0;
                StrBuiAll.Append(HTMArr_List[0]);
                string ListItem = HTMArr_List[1].ToString();

                string strSQL;

                string DBTable = "QuaroLin_B3";

                strSQL = "select * from " + DBTable + " where B2_ID=" + B2_ID + " and B1_TB=" + B1_TB + " order by B3_ID Desc";
                // PageBelrinia is created here without Init; the readers below render every row
                // the query returns.
                PageBelrinia PageBelrinia = new PageBelrinia();
                dbConn = "";
                dbType dbType = new dbType();
                Road Road = new Road();
                Road.Read(DBTable, ref dbType, ref dbConn);
                // The query runs only when both ids are single integers. Otherwise the list
                // section renders empty, but the text around it is still returned.
                if (IsId(B2_ID) && IsId(B1_TB))
                {
                    switch (dbType.ToString())
                    {
                        case "Access":
                            StrBuiAll.Append(ReadSJ_MDB(ListItem, strSQL, PageBelrinia.BeginDr, PageBelrinia.EndDr, dbConn));
                            break;
                        case "MSSQL":
                            StrBuiAll.Append(ReadSJ_SQL(ListItem, strSQL, PageBelrinia.BeginDr, PageBelrinia.EndDr, dbConn));
                            break;
                    }
                }
                StrBuiAll.Append(HTMArr_List[2]);
                HTM = StrBuiAll.ToString();
            }

            return HTM;

        }

        /// <summary>
        /// Renders one record like ListB3 but without review buttons or rights checks. B3_6 is
        /// inserted as stored rather than reduced to a time.
        /// </summary>
        string ReadSJ(string HTM, string U1_1, string B3_1, string B3_2, string B3_3, string B3_4, string B3_6, string B3_7, string B3_8)
        {
            string AdStr = "";
            switch (B3_4)
            {
                case "0":
                    AdStr = "待批"; break;
                case "1":
                    AdStr = "通过"; break;
                case "2":
                    AdStr = "未通过"; break;
            }

            HTM = HTM.Replace("{--ZT--}", AdStr);

            AdStr = AdminType(B3_1);
            HTM = HTM.Replace("{--AdType--}", AdStr);

            AdStr = "";
            if ((B3_1 == "5") || (B3_1 == "6"))
            {
                AdStr = " ↓ ";
                if (B3_1 == "5") { AdStr = " ↑ "; }
                AdStr = MoneyType(B3_2) + ": " + AdStr + B3_3;
            }
            HTM = HTM.Replace("{--AdNum--}", AdStr);

            HTM = HTM.Replace("{--U1_1--}", U1_1);
            HTM = HTM.Replace("{--DateTime--}", B3_6);
            HTM = HTM.Replace("{--AdTxt--}", B3_7);
            HTM = HTM.Replace("{--Admin--}", B3_8);
            HTM = HTM.Replace("{--CssNo--}", B3_4);

            return HTM;
        }

        /// <summary>
        /// Reads every row of the query from SQL Server and renders each with ReadSJ, returning the
        /// StringBuilder for Read_SJ to append.
        /// </summary>
        object ReadSJ_SQL(string HTM, string strSQL, int BeginDr, int EndDr, string dbConn)
        {
            StringBuilder StrBuiAll = new StringBuilder();

            using (SqlConnection con = new SqlConnection(dbConn))
            {
                SqlCommand com = new SqlCommand(strSQL);
                com.Connection = con;
                com.Connection.Open();
                SqlDataReader rdr = com.ExecuteReader();

                while (rdr.Read())
                {
                    StrBuiAll.Append(ReadSJ(HTM, rdr["U1_1"].ToString(), rdr["B3_1"].ToString(), rdr["B3_2"].ToString(), rdr["B3_3"].ToString(), rdr["B3_4"].ToString(), rdr["B3_6"].ToString(), rdr["B3_7"].ToString(), rdr["B3_8"].ToString()));
                }
                com.Connection.Close();
                con.Close();
            }
            return StrBuiAll;
        }

        /// <summary>
        /// Does the same work as ReadSJ_SQL through OleDb for Access, passing the columns to ReadSJ
        /// in the same order.
        /// </summary>
        object ReadSJ_MDB(string HTM, string strSQL, int BeginDr, int EndDr, string dbConn)
        {
            StringBuilder StrBuiAll = new StringBuilder();

            using (OleDbConnection con = new OleDbConnection(dbConn))
            {
                OleDbCommand com = new OleDbCommand(strSQL);
                com.Connection = con;
                com.Connection.Open();
                OleDbDataReader rdr = com.ExecuteReader();

                while (rdr.Read())
                {
                    StrBuiAll.Append(ReadSJ(HTM, rdr["U1_1"].ToString(), rdr["B3_1"].ToString(), rdr["B3_2"].ToString(), rdr["B3_3"].ToString(), rdr["B3_4"].ToString(), rdr["B3_6"].ToString(), rdr["B3_7"].ToString(), rdr["B3_8"].ToString()));
                }
                com.Connection.Close();
                con.Close();
            }
            return StrBuiAll;
        }

        #endregion

    }
    #endregion
}
