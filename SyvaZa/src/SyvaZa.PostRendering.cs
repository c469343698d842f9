/*
 * Turns database rows into forum HTML by filling {--Name--} placeholders in templates, and removes
 * a member's unused uploaded attachment files along with their records. Each data-access routine
 * comes as a SqlClient twin and an OleDb twin with the same logic. The readers pass each row to
 * List (topic rows) or Read (post bodies), and the results are appended to one StringBuilder that
 * is returned as object. Read decides whether the viewer may see a post, replacing its body with a
 * notice or form when not, and then calls Code2_5_Read for the per-field substitutions. The
 * windowed readers do not skip rows, so any paging offset has to be applied by strSQL itself.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using EvviTor;

namespace SyvaZa
{
    public partial class SyvaZa : System.Web.UI.Page
    {

        private void UpLoadDel_SQL(string strSQL, string dbConn)
        {
            EvviTor.Web myWeb = new EvviTor.Web();
            EvviTor.FileBelrinia myLFile = new EvviTor.FileBelrinia();
            string F3_1, F3_5; //上传的附件在服务器上的相对路径和名称，附件类型，附件目录
            string RootDir = myWeb.Path(); //答案该程序所在目录
            string Code3_3;

            // The finally block disposes this connection even when reading, deleting a file or the
            // delete statement throws.
            System.Data.SqlClient.SqlConnection Conn = new SqlConnection(dbConn);
            try
            {
                System.Data.SqlClient.SqlCommand Comm = new SqlCommand(strSQL);
                Comm.Connection = Conn;
                Comm.Parameters.AddWithValue("@U1_1", LoginName);
                Comm.Connection.Open();
                System.Data.SqlClient.SqlDataReader Reader;
                Reader = Comm.ExecuteReader();
                while (Reader.Read())
                {
                    F3_1 = Reader["F3_1"].ToString();
                    F3_5 = Reader["F3_5"].ToString();
                    Code3_3 = RootDir + @"\" + F3_5 + @"\" + F3_1 + ".QuaroLin";

                    myLFile.Del(Code3_3);
                }
                // The reader must be closed before a second command runs on the same connection,
                // because an open SqlDataReader keeps the connection busy.
                Reader.Close();
                // Files are removed before their records, so if a file deletion throws, the
                // records stay and the next call tries those files again.
                Comm = new SqlCommand(strSQL.Replace("select *", "delete"));   //删除本会员未用的附件记录
                Comm.Connection = Conn;
                // A new command object starts with no parameters, so @U1_1 has to be added again.
                Comm.Parameters.AddWithValue("@U1_1", LoginName);
                // The delete has no result set; the reader is opened only to run it and is closed
                // at once.
                Comm.ExecuteReader().Close();
                Comm.Connection.Close();
                Conn.Close();

            }
            finally
            {
                if (Conn != null) ((IDisposable)Conn).Dispose();
            }
        }

        /// <summary>
        /// Does the same as UpLoadDel_SQL through OleDb: it deletes each listed file and then
        /// rewrites "select *" to "delete" to drop the rows. OleDb binds parameters by position
        /// rather than by name, so the single value goes to the first parameter marker in the text.
        /// </summary>
        private void UpLoadDel_MDB(string strSQL, string dbConn)
        {
            EvviTor.Web myWeb = new EvviTor.Web();
            EvviTor.FileBelrinia myLFile = new EvviTor.FileBelrinia();
            string F3_1, F3_5; //上传的附件在服务器上的相对路径和名称，附件类型，附件目录
            string RootDir = myWeb.Path(); //答案该程序所在目录
            string Code3_3;

            // Disposed in the finally block whether or not any step throws.
            System.Data.OleDb.OleDbConnection Conn = new OleDbConnection(dbConn);
            try
            {
                System.Data.OleDb.OleDbCommand Comm = new OleDbCommand(strSQL);
                Comm.Connection = Conn;
                Comm.Parameters.AddWithValue("@U1_1", LoginName);
                Comm.Connection.Open();
                System.Data.OleDb.OleDbDataReader Reader;
                Reader = Comm.ExecuteReader();
                while (Reader.Read())
                {
                    F3_1 = Reader["F3_1"].ToString();
                    F3_5 = Reader["F3_5"].ToString();
                    Code3_3 = RootDir + @"\" + F3_5 + @"\" + F3_1 + ".QuaroLin";

                    myLFile.Del(Code3_3);
                }
                // The OleDb reader is closed before the delete command reuses this connection.
                Reader.Close();
                // Files first, rows second; a throwing file deletion leaves the rows in place.
                Comm = new OleDbCommand(strSQL.Replace("select *", "delete"));   //删除本会员未用的附件记录
                Comm.Connection = Conn;
                Comm.Parameters.AddWithValue("@U1_1", LoginName);
                Comm.ExecuteReader().Close();
                Comm.Connection.Close();
                Conn.Close();

            }
            finally
            {
                if (Conn != null) ((IDisposable)Conn).Dispose();
            }
        }

        /// <summary>
        /// Fills a section-header template. Each comma-separated token in Code2_5 enables one
        /// placeholder, and that placeholder is replaced everywhere it occurs. Tokens are matched
        /// exactly and case-sensitively with no trimming, so "Sort, SID" leaves " SID" unmatched.
        /// Placeholders not named in Code2_5 stay in the output. An empty Code2_5 splits into one
        /// empty token that matches nothing, leaving the template unchanged. A repeated token finds
        /// nothing left to replace.
        /// </summary>
        private string Code2_5_List(NB nb, string Code2_3, string Code2_5, string Url, string CssUrl, string SID, string NB1_ID, string NB1_1, string NB1_2, string NB1_ID_Parent, string NB1_1_Parent, string NB1_2_Parent)
        {
            string[] Code = Code2_5.Split(',');
            int Conut = Code.Length;
            for (int i = 0; i < Conut; i++)
            {
                switch (Code[i].ToString())
                {
                    case "Sort":
                        Code2_3 = Code2_3.Replace("{--Sort--}", NB1_1);
                        break;

                    case "SortName":
                        Code2_3 = Code2_3.Replace("{--SortName--}", NB1_2);
                        break;

                    case "SortID":
                        Code2_3 = Code2_3.Replace("{--SortID--}", NB1_ID);
                        break;

                    case "SID":
                        Code2_3 = Code2_3.Replace("{--SID--}", SID);
                        break;

                    case "Parent":
                        Code2_3 = Code2_3.Replace("{--Parent--}", NB1_1_Parent);
                        break;

                    case "NameParent":
                        Code2_3 = Code2_3.Replace("{--NameParent--}", NB1_2_Parent);
                        break;

                    case "ParentID":
                        Code2_3 = Code2_3.Replace("{--ParentID--}", NB1_ID_Parent);
                        break;

                    case "NameList":
                        // The surrounding dashes keep "{--NameList--}" from matching inside
                        // "{--NameListParent--}". The two lists are built for the current ID with
                        // mode "one" and for the parent ID with mode "two".
                        Code2_3 = Code2_3.Replace("{--NameList--}", nb.List(NB1_ID, Url, "one", CssUrl).ToString());
                        break;

                    case "NameListParent":
                        Code2_3 = Code2_3.Replace("{--NameListParent--}", nb.List(NB1_ID_Parent, Url, "two", CssUrl).ToString());
                        break;

                    case "RootNameList":
                        Code2_3 = Code2_3.Replace("{--RootNameList--}", nb.ListRoot(NB1_1, Url, "Root", CssUrl).ToString());
                        break;

                    case "ListMyID":
                        // The cached U2_13 value of the logged-in member is passed to ListMyNB
                        // together with the section's NB1_1.
                        EvviTor.User User = new EvviTor.User();
                        Code2_3 = Code2_3.Replace("{--ListMyID--}", nb.ListMyNB(NB1_1, User.ReadCache(LoginName, "U2_13"), Url, "MyID", CssUrl).ToString());
                        break;

                }
            }
            return Code2_3;
        }

        /// <summary>
        /// Fills a post template for a single reply using the same token scheme as Code2_5_List.
        /// Profile fields of the author U1_1 come from user.ReadCache under fixed keys, and the
        /// post's own fields come from the arguments. Matter is the already-gated body prepared by
        /// Read. Tokens are matched exactly, and placeholders that are not listed are left
        /// untouched.
        /// </summary>
        private string Code2_5_Read(EvviTor.Str str, NB nb, EvviTor.User user, string HTM, string Code2_5, string NewSet, string CssUrl, string Matter, string U1_1, string B2_1, string B2_14, string B2_16, string B2_17, string B2_18)
        {
            string[] Code = Code2_5.Split(',');
            int Conut = Code.Length;
            for (int i = 0; i < Conut; i++)
            {
                string aa = Code[i].ToString();
                switch (aa)
                {
                    case "Author":
                        HTM = HTM.Replace("{--Author--}", U1_1);
                        break;

                    case "CName":
                        HTM = HTM.Replace("{--CName--}", user.ReadCache(U1_1, "U2_2"));
                        break;

                    case "Sex":
                        // Maps the cached U3_2 value "1" to 男 and "2" to 女; any other value,
                        // including an empty one, shows 保密.
                        string a = "保密";
                        a = user.ReadCache(U1_1, "U3_2");
                        if (a == "1") a = "男";
                        else if (a == "2") a = "女";
                        else a = "保密";
                        HTM = HTM.Replace("{--Sex--}", a);
                        break;

                    case "Degree":
                        HTM = HTM.Replace("{--Degree--}", user.ReadCache(U1_1, "U2_10"));
                        break;

                    case "Level":
                        // Convert.ToInt16 turns null into 0, but throws FormatException for an
                        // empty or non-numeric cache value and OverflowException beyond the Int16
                        // range.
                        int LevelC = Convert.ToInt16(user.ReadCache(U1_1, "U3_11"));
                        HTM = HTM.Replace("{--Level--}", user.LevelName(LevelC, NewSet));
                        break;

                    case "SendBBS":
                        HTM = HTM.Replace("{--SendBBS--}", user.ReadCache(U1_1, "U3_6"));
                        break;

                    case "Point":
                        HTM = HTM.Replace("{--Point--}", user.ReadCache(U1_1, "U3_3"));
                        break;

                    case "Prime":
                        HTM = HTM.Replace("{--Prime--}", user.ReadCache(U1_1, "U3_7"));
                        break;

                    case "IP":
                        // The cached U3_16 value goes through str.IP_Hidden before it is placed in
                        // the page.
                        HTM = HTM.Replace("{--IP--}", str.IP_Hidden(user.ReadCache(U1_1, "U3_16")));
                        break;

                    case "RegTime":
                        HTM = HTM.Replace("{--RegTime--}", user.ReadCache(U1_1, "U3_18"));
                        break;

                    case "Idiograph":
                        HTM = HTM.Replace("{--Idiograph--}", user.ReadCache(U1_1, "U2_8"));
                        break;

                    case "Subject":
                        // A non-empty B2_17 is treated as an opening tag and closed with
                        // "</font>". Example: B2_17 "<font color=red>" and B2_18 "Hi" give "<font
                        // color=red>Hi</font>". A non-empty B2_16 such as "3" then puts an image
                        // CssUrl/img/face/face3.gif in front.
                        string aaa;
                        if (B2_17 == "") aaa = B2_18;
                        else aaa = B2_17 + B2_18 + "</font>";
                        if (B2_16 != "")
                        {
                            aaa = "<img src=" + CssUrl + "/img/face/face" + B2_16 + ".gif align=absmiddle> " + aaa;
                        }
                        HTM = HTM.Replace("{--Subject--}", aaa);
                        break;

                    case "Matter":
                        HTM = HTM.Replace("{--Matter--}", Matter);
                        break;

                    case "Revert":
                        HTM = HTM.Replace("{--Revert--}", B2_14);
                        break;

                    case "SendTime":
                        HTM = HTM.Replace("{--SendTime--}", B2_1);
                        break;

                    case "UserShow":
                        HTM = HTM.Replace("{--UserShow--}", user.Face(U1_1));
                        break;
                }
            }
            return HTM;
        }

        /// <summary>
        /// Fills one topic-row template. It always sets SortName, NB1_ID, B1_ID, B1_TB and the
        /// status icon code ZT, then the placeholders enabled by Code2_5. B1_4 must parse as an int
        /// and B1_1 as a date, or the conversions throw.
        /// </summary>
        private string List(string HTM, string Code2_5, string NB1_ID, string U1_1, string U1_1_2, string B1_TB, string B1_ID, string B1_1, string B1_2, string B1_3, string B1_4, string B1_5, string B1_7, string B1_9, string B1_12, string B1_13, string B1_14, string B1_15, string B1_16)
        {
            // Defaults to "1" when no rule below applies.
            string ZT = "1"; //图片字符串
            DateTime Time2 = DateTime.Now;
            int Conut;
            string[] Code;
            Conut = (Code = Code2_5.Split(',')).Length;

            int myRever = Convert.ToInt32(B1_4);
            DateTime myTime1 = Convert.ToDateTime(B1_1);
            TimeSpan TS = Time2 - myTime1;
            // The cast truncates, so a topic 23 hours old counts as 0 days and one 7.9 days old
            // counts as 7.
            int myDay = (int)TS.TotalDays;

            // A B1_7 value of "1"–"4" sets a fixed icon and skips every other test. Otherwise the
            // first match wins in this order: closed, locked, more than 100 replies, more than 50,
            // under a day old, over 7 days old. Example: B1_7 "0", B1_9 "0", 60 replies and 3 days
            // old give "6"; 10 replies and 10 days give "5"; 10 replies and 3 days leave "1".
            switch (B1_7)
            {
                case "1":
                    ZT = "2";
                    break;

                case "2":
                    ZT = "3";
                    break;

                case "3":
                    ZT = "8";
                    break;

                case "4":
                    ZT = "4";
                    break;

                default:
                    if (B1_9 == "1") ZT = "Close";
                    else if (B1_9 == "2") ZT = "Lock";
                    else if (myRever > 100) ZT = "7";
                    else if (myRever > 50) ZT = "6";
                    else if (myDay < 1) ZT = "0";
                    else if (myDay > 7) ZT = "5";
                    break;
            }

            NB NB = new NB();

            // These five replacements run on every row whatever Code2_5 holds, and the sort name
            // is read again for each row.
            HTM = HTM.Replace("{--SortName--}", NB.Read(NB1_ID, "NB1_2"));
            HTM = HTM.Replace("{--NB1_ID--}", NB1_ID);
            HTM = HTM.Replace("{--B1_ID--}", B1_ID);
            HTM = HTM.Replace("{--B1_TB--}", B1_TB);
            HTM = HTM.Replace("{--ZT--}", ZT);

            for (int i = 0; i < Conut; i++)
            {
                switch (Code[i].ToString())
                {
                    case "Author":
                        HTM = HTM.Replace("{--Author--}", U1_1);
                        break;

                    case "Author2":
                        HTM = HTM.Replace("{--Author2--}", U1_1_2);
                        break;

                    case "Subject":
                        string bz;
                        if (B1_13 == "") bz = B1_14;
                        else bz = B1_13 + B1_14 + "</font>";

                        // The prefixes are applied inside-out, so the output order is face image,
                        // then img/bt icon, then subject. Example: B1_12 "2" and B1_16 "1" give
                        // face2.gif, then bt1.gif, then the text.
                        if (B1_16 != "") bz = "<img src=img/bt" + B1_16 + ".gif align=absmiddle> " + bz;

                        if (B1_12 != "") bz = "<img src=" + CssUrl + "/img/face/face" + B1_12 + ".gif align=absmiddle> " + bz;
                        HTM = HTM.Replace("{--Subject--}", bz);
                        break;

                    case "Hit":
                        HTM = HTM.Replace("{--Hit--}", B1_3);
                        break;

                    case "Revert":
                        HTM = HTM.Replace("{--Revert--}", B1_4);
                        break;

                    case "SendTime":
                        HTM = HTM.Replace("{--SendTime--}", B1_1);
                        break;

                    case "LastTime":
                        HTM = HTM.Replace("{--LastTime--}", B1_2);
                        break;

                    case "GoodType":
                        string aa = "";
                        // Only the values "3" and "4" produce an image; any other B1_5 clears the
                        // placeholder.
                        if (B1_5 == "3" || B1_5 == "4") aa = "<img src=" + CssUrl + "/img/good" + B1_5 + ".gif>";
                        HTM = HTM.Replace("{--GoodType--}", aa);
                        break;

                }//swith
            }
            return HTM;
        }

        /// <summary>
        /// Renders topic rows through List, reading at most EndDr − BeginDr rows from the start of
        /// the result. Example: BeginDr 20 and EndDr 40 render the first 20 rows returned, not rows
        /// 21–40. A zero or negative span renders nothing.
        /// </summary>
        private object List_SQL(string HTM, string Code2_5, string strSQL, int BeginDr, int EndDr, string dbConn)
        {
            System.Text.StringBuilder Content = new System.Text.StringBuilder();

            using (System.Data.SqlClient.SqlConnection Conn = new SqlConnection(dbConn))
            {
                System.Data.SqlClient.SqlCommand Comm = new SqlCommand(strSQL);
                Comm.Connection = Conn;
                Comm.Connection.Open();
                System.Data.SqlClient.SqlDataReader Reader;
                Reader = Comm.ExecuteReader();
                for (int i = BeginDr; i < EndDr; i++)
                {
                    // When the result has fewer rows than the span, the remaining iterations do
                    // nothing, so short pages need no special case.
                    if (Reader.Read())
                    {
                        Content.Append(List(HTM, Code2_5, Reader["NB1_ID"].ToString(), Reader["U1_1"].ToString(), Reader["U1_1_2"].ToString(), Reader["B1_TB"].ToString(), Reader["B1_ID"].ToString(), Reader["B1_1"].ToString(), Reader["B1_2"].ToString(), Reader["B1_3"].ToString(), Reader["B1_4"].ToString(), Reader["B1_5"].ToString(), Reader["B1_7"].ToString(), Reader["B1_9"].ToString(), Reader["B1_12"].ToString(), Reader["B1_13"].ToString(), Reader["B1_14"].ToString(), Reader["B1_15"].ToString(), Reader["B1_16"].ToString()));
                    }
                }
                Comm.Connection.Close();
                Conn.Close();
            }
            return Content;
        }

        /// <summary>
        /// OleDb counterpart of List_SQL: it reads at most EndDr − BeginDr rows from the first row
        /// of strSQL's result and renders each through List.
        /// </summary>
        private object List_MDB(string HTM, string Code2_5, string strSQL, int BeginDr, int EndDr, string dbConn)
        {
            System.Text.StringBuilder Content = new System.Text.StringBuilder();

            using (System.Data.OleDb.OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                System.Data.OleDb.OleDbCommand Comm = new OleDbCommand(strSQL);
                Comm.Connection = Conn;
                Comm.Connection.Open();
                System.Data.OleDb.OleDbDataReader Reader;
                Reader = Comm.ExecuteReader();
                // Only the span size matters here; no rows are skipped to reach BeginDr.
                for (int i = BeginDr; i < EndDr; i++)
                {
                    if (Reader.Read())
                    {
                        Content.Append(List(HTM, Code2_5, Reader["NB1_ID"].ToString(), Reader["U1_1"].ToString(), Reader["U1_1_2"].ToString(), Reader["B1_TB"].ToString(), Reader["B1_ID"].ToString(), Reader["B1_1"].ToString(), Reader["B1_2"].ToString(), Reader["B1_3"].ToString(), Reader["B1_4"].ToString(), Reader["B1_5"].ToString(), Reader["B1_7"].ToString(), Reader["B1_9"].ToString(), Reader["B1_12"].ToString(), Reader["B1_13"].ToString(), Reader["B1_14"].ToString(), Reader["B1_15"].ToString(), Reader["B1_16"].ToString()));
                    }
                }
                Comm.Connection.Close();
                Conn.Close();

            }
            return Content;
        }

        /// <summary>
        /// Renders every row strSQL returns through List, with no window, and suits queries that
        /// already limit their own size.
        /// </summary>
        private object ListTop_SQL(string HTM, string Code2_5, string strSQL, string dbConn)
        {
            System.Text.StringBuilder Content = new System.Text.StringBuilder();

            using (System.Data.SqlClient.SqlConnection Conn = new SqlConnection(dbConn))
            {
                System.Data.SqlClient.SqlCommand Comm = new SqlCommand(strSQL);
                Comm.Connection = Conn;
                Comm.Connection.Open();
                System.Data.SqlClient.SqlDataReader Reader;
                Reader = Comm.ExecuteReader();
                while (Reader.Read())
                {
                    Content.Append(List(HTM, Code2_5, Reader["NB1_ID"].ToString(), Reader["U1_1"].ToString(), Reader["U1_1_2"].ToString(), Reader["B1_TB"].ToString(), Reader["B1_ID"].ToString(), Reader["B1_1"].ToString(), Reader["B1_2"].ToString(), Reader["B1_3"].ToString(), Reader["B1_4"].ToString(), Reader["B1_5"].ToString(), Reader["B1_7"].ToString(), Reader["B1_9"].ToString(), Reader["B1_12"].ToString(), Reader["B1_13"].ToString(), Reader["B1_14"].ToString(), Reader["B1_15"].ToString(), Reader["B1_16"].ToString()));
                }
                Comm.Connection.Close();
                Conn.Close();

            }
            return Content;
        }

        /// <summary>
        /// OleDb counterpart of ListTop_SQL: it renders all returned rows through List.
        /// </summary>
        private object ListTop_MDB(string HTM, string Code2_5, string strSQL, string dbConn)
        {
            System.Text.StringBuilder Content = new System.Text.StringBuilder();

            using (System.Data.OleDb.OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                System.Data.OleDb.OleDbCommand Comm = new OleDbCommand(strSQL);
                Comm.Connection = Conn;
                Comm.Connection.Open();
                System.Data.OleDb.OleDbDataReader Reader;
                Reader = Comm.ExecuteReader();
                while (Reader.Read())
                {
                    Content.Append(List(HTM, Code2_5, Reader["NB1_ID"].ToString(), Reader["U1_1"].ToString(), Reader["U1_1_2"].ToString(), Reader["B1_TB"].ToString(), Reader["B1_ID"].ToString(), Reader["B1_1"].ToString(), Reader["B1_2"].ToString(), Reader["B1_3"].ToString(), Reader["B1_4"].ToString(), Reader["B1_5"].ToString(), Reader["B1_7"].ToString(), Reader["B1_9"].ToString(), Reader["B1_12"].ToString(), Reader["B1_13"].ToString(), Reader["B1_14"].ToString(), Reader["B1_15"].ToString(), Reader["B1_16"].ToString()));
                }
                Comm.Connection.Close();
                Conn.Close();

            }
            return Content;
        }

        /// <summary>
        /// Builds one post. It decides what a viewer other than the author may see, adds board-wide
        /// notices, fills the template through Code2_5_Read, and then inserts vote, activity,
        /// survey and code blocks. B2_ID_Root is passed by ref and set whenever SubID is "0".
        /// Across the rows of Read_SQL, replies therefore take the ID of the most recent root row,
        /// so roots must come before their replies in the result.
        /// </summary>
        private string Read(bool IsNull68, bool IsBZ, bool IsAD, string NewSet, string VoteHTML, string ActHTML, string AgHTML, string CodeHTML, string HTM, string Code2_5, ref string B2_ID_Root,
            string U1_1, string B1_ID, string B1_TB, string T1_ID, string T1_TB, string F1_ID, string F1_TB, string A1_ID, string A1_TB, string NB1_ID, string B2_ID, string SubID, string B2_1, string B2_2, string B2_3, string B2_4, string B2_5, string B2_6, string B2_9, string B2_13, string B2_14, string B2_16, string B2_17, string B2_18, string B2_19, string B2_20)
        {
            if (SubID == "0") B2_ID_Root = B2_ID;

            EvviTor.User User = new EvviTor.User();
            DB DB = new DB();
            EvviTor.Show Show = new EvviTor.Show();
            EvviTor.Potence Potence = new EvviTor.Potence();
            EvviTor.Config Config = new EvviTor.Config();
            EvviTor.Str Str = new EvviTor.Str();

            string aa;
            string SHOW = "";
            string Stra, Strb, Code1_SQL;
            string IfCan = "";
            string UserName = this.LoginName;
            string rType = "Y";
            string RewardForm;
            DateTime TodayTime = System.DateTime.Now;

            int ConutI, i = 1;

            // B2_5 packs "type,currency,points,slot3,allow list". Unfilled slots default to "" for
            // the type and the allow list and to "0" for the rest. Example: "1,3,20,150,u1|u2"
            // gives type "1", currency "3", cost "20", slot3 "150" and allowed accounts "u1,u2".
            // More than five tokens throw IndexOutOfRangeException.
            string[] B2_5a = new string[5];
            for (ConutI = 0; ConutI < 5; ConutI++) B2_5a[ConutI] = "0";
            B2_5a[0] = ""; B2_5a[4] = "";
            string[] Code = B2_5.Split(',');
            int Conut = Code.Length;
            for (int u = 0; u < Conut; u++)
            {
                B2_5a[u] = Code[u];
            }

            B2_5 = B2_5a[0].ToString();
            string MoneyKind = B2_5a[1].ToString();
            string MoneyPoint = B2_5a[2].ToString(); //观看需要的积分
            // Slot 3 is shown as an accumulated total for types 1 and 2 and parsed as a closing
            // time for type 3.
            string B2_19_SJ = B2_5a[3].ToString(); // 贴结束时间
            // The pipes become commas so the list can be split, and it is also shown as text in
            // the reward form.
            string B2_19_Allow = B2_5a[4].ToString().Replace("|", ","); // 帐号
            string[] Allow = B2_19_Allow.Split(',');
            aa = "";
            // aa becomes the header label for {--Type--}; a type outside 0–3 leaves it empty.
            switch (B2_5)
            {
                case "0":
                    aa = LookType(B2_5);
                    break;
                case "1":
                    aa = LookType(B2_5) + " ( 累积收入" + MoneyType(MoneyKind) + " : " + B2_5a[3] + " )";
                    break;
                case "2":
                    aa = LookType(B2_5) + " ( 累积赏出" + MoneyType(MoneyKind) + " : " + B2_5a[3] + " )";
                    break;
                case "3":
                    aa = "时间贴 ( 关闭时间: " + B2_19_SJ + " )";
                    break;
            }


            // The author always sees the post unchanged; the checks below apply only to other
            // viewers.
            if (U1_1 != UserName)
            {
                // The reward form is built for every type but is used only when the type is "2".
                RewardForm = "";

                RewardForm = "<form name=LL method=post action=SyvaZa.aspx><center><div class=NeedMsg>";
                RewardForm = RewardForm + "回复本贴有机会得到奖赏" + MoneyType(MoneyKind) + " : " + MoneyPoint + "<br><br>";
                RewardForm = RewardForm + "<input type=hidden name=A value='D2_1'>";
                RewardForm = RewardForm + "<input type=hidden name=Do value='4'>";
                RewardForm = RewardForm + "<input type=hidden name=NB1_ID value='" + NB1_ID + "'>";
                RewardForm = RewardForm + "<input type=hidden name=B1_ID value='" + B1_ID + "'>";
                RewardForm = RewardForm + "<input type=hidden name=B2_ID value='" + B2_ID_Root + "'>";
                RewardForm = RewardForm + "<input type=hidden name=B2_ID_Do4 value='" + B2_ID + "'>";
                RewardForm = RewardForm + "<input type=hidden name=B1_TB value='" + B1_TB + "'>";
                RewardForm = RewardForm + "<input type=submit value=' 马 上 参 与 ' class=NeedInput >";
                RewardForm = RewardForm + "</div></center></form>";
                RewardForm = RewardForm + "获得奖赏者: " + B2_19_Allow;
                // Full gating applies only when IsNull68 is true and the viewer is neither IsBZ
                // nor IsAD. Otherwise only the reward form is shown, and only for type "2".
                if (IsNull68 == true && IsBZ == false && IsAD == false)
                {

                    BBS BBS = new BBS();
                    // CK may change rType from "Y"; in that case its IfCan text is shown and none
                    // of the type rules run.
                    BBS.CK(this.LoginName, "", B2_2, B2_3, B2_4, ref rType, ref IfCan);
                    if (rType == "Y")
                    {
                        switch (B2_5)
                        {
                            case "0":
                                // A viewer who is offline is blocked right away, and break leaves
                                // the switch without running the reply query.
                                if (User.Online(LoginName, "") == false) { SHOW = "<center><div align=center class=NeedMsg>阅读本贴需要先回复</div></center>"; rType = "N"; break; }
                                Strb = "QuaroLin_B2_" + B1_TB;
                                // Looks for a reply (SubID<>0) by this viewer in the topic's own
                                // table. Doubling single quotes keeps a quote in LoginName inside
                                // the string literal, and DB.IsNull being true means no reply
                                // exists, which blocks the viewer.
                                Code1_SQL = "select SubID from " + Strb + " where B1_ID=" + B1_ID + " and U1_1='" + (LoginName ?? "").Replace("'", "''") + "' and SubID<>0";
                                if (DB.IsNull(Code1_SQL, Strb))
                                {
                                    SHOW = "<center><div align=center class=NeedMsg>阅读本贴需要先回复</div></center>";
                                    rType = "N";
                                }
                                break;

                            case "1":

                                // Accounts in the allow list have already paid and pass through;
                                // everyone else gets a payment form that posts A=D3_2.
                                if (Str.IsIn(LoginName, Allow) == true) break;

                                SHOW = "<form name=LL method=post action=SyvaZa.aspx><center><div class=NeedMsg>";
                                SHOW = SHOW + "阅读本贴需要花费" + MoneyType(MoneyKind) + " : " + MoneyPoint + "<br><br>";
                                SHOW = SHOW + "<input type=hidden name=A value='D3_2'>";
                                SHOW = SHOW + "<input type=hidden name=B1_ID value='" + B1_ID + "'>";
                                SHOW = SHOW + "<input type=hidden name=B2_ID value='" + B2_ID + "'>";
                                SHOW = SHOW + "<input type=hidden name=B1_TB value='" + B1_TB + "'>";
                                SHOW = SHOW + "<input type=submit value=' 马 上 付 费 ' class=NeedInput >";
                                SHOW = SHOW + "</div></center></form>";
                                rType = "N";
                                break;

                            case "2":
                                // A reward post stays readable, because rType stays "Y", and the
                                // form is appended after the body.
                                SHOW = RewardForm;
                                break;

                            case "3":
                                // The closing time must parse as a date or this throws. Once the
                                // current time is past it, the body is hidden.
                                DateTime Today = System.Convert.ToDateTime(B2_19_SJ);
                                if (TodayTime > Today)
                                {
                                    SHOW = "<center><div align=center class=NeedMsg>阅读本贴的有效时间已过</div></center>";
                                    rType = "N";
                                }
                                break;

                        }
                    }
                    else SHOW = IfCan;
                }
                else
                {
                    if (B2_5 == "2") SHOW = RewardForm;
                }


            }

            // When the viewer is blocked, the body and every attached-block ID are cleared, so the
            // sections further down render as empty strings.
            if (rType == "N")
            {
                B2_19 = "";
                B2_20 = ""; //代码
                T1_ID = ""; //投票
                T1_TB = "";
                A1_ID = ""; //活动报名
                A1_TB = "";
                F1_ID = ""; //问卷调查
                F1_TB = "";
            }

            // For a blocked viewer B2_19 is empty here, so the notice or form becomes the whole
            // body; otherwise it is appended after the body.
            if (SHOW != "") B2_19 = B2_19 + SHOW;  //判断显示

            NB NB = new NB();
            Stra = "18";
            // Section setting "18" controls delayed reading: NB2_4 "Y" turns it on, NB2_3 gives
            // the minutes and NB2_5 lists exempt accounts. The author is also exempt. Example: a
            // delay of "30" on a post made 10 minutes ago gives 10 < 30, so the wait notice is
            // shown.
            string NBTime = NB.Read2(NB1_ID, Stra, "NB2_3");
            string NBTimeIf = NB.Read2(NB1_ID, Stra, "NB2_4");
            string NBTimeCode = NB.Read2(NB1_ID, Stra, "NB2_5");
            if (NBTimeIf == "Y")
            {
                if (Str.IsIn(LoginName, NBTimeCode) == false && LoginName != U1_1)
                {
                    int RevNBTime = Convert.ToInt16(NBTime);
                    TimeSpan TS = TodayTime - System.Convert.ToDateTime(B2_1);
                    int ReadNBTime = (int)TS.TotalMinutes;
                    if (ReadNBTime < RevNBTime)
                    {
                        SHOW = "<center><div align=center class=NeedMsg>本版开启了延时贴功能，在新贴发出以后你需要等" + NBTime + "分钟后才能阅读！</div></center>";
                        // Under full gating the notice replaces the body; for IsBZ or IsAD
                        // viewers, or when IsNull68 is false, it is put in front so the body stays
                        // visible.
                        if (IsNull68 == true && IsBZ == false && IsAD == false) B2_19 = SHOW;
                        else B2_19 = SHOW + B2_19;
                    }
                }
            }

            // The global blocked-account list from config "77" is extended with section setting
            // "24" when that setting is enabled. Posts by any listed author get a notice.
            Stra = "24";
            NBTimeIf = NB.Read2(NB1_ID, Stra, "NB2_4");
            NBTimeCode = NB.Read2(NB1_ID, Stra, "NB2_5");
            SHOW = Config.Read("77");
            if (NBTimeIf == "Y")
            {
                SHOW = SHOW + "," + NBTimeCode;
            }
            if (Str.IsIn(U1_1, SHOW) == true)
            {
                SHOW = "<center><div align=center class=NeedMsg>此帐号所发贴已被屏蔽！</div></center>";
                if (IsNull68 == true && IsBZ == false && IsAD == false) B2_19 = SHOW;
                else B2_19 = SHOW + B2_19;
            }

            // B2_6 "0" (deleted) and "1" (hidden) add notices in the same replace-or-prefix way.
            // "3" and "4" put a good image in front of the header label instead.
            switch (B2_6)
            {
                case "0":
                    SHOW = "<center><div align=center class=NeedMsg>此贴已被删除！</div></center>";
                    if (IsNull68 == true && IsBZ == false && IsAD == false) B2_19 = SHOW;
                    else B2_19 = SHOW + B2_19;
                    break;

                case "1":
                    SHOW = "<center><div align=center class=NeedMsg>此贴已被屏蔽！</div></center>";
                    if (IsNull68 == true && IsBZ == false && IsAD == false) B2_19 = SHOW;
                    else B2_19 = SHOW + B2_19;
                    break;

                case "3":
                case "4":
                    aa = "<img src=" + CssUrl + "/img/good" + B2_6 + ".gif> &nbsp;&nbsp;&nbsp;&nbsp;" + aa;
                    break;
            }

            // When B2_13 is "Y", the output of Read_SJ for this post is appended to the body.
            if (B2_13 == "Y") B2_19 = B2_19 + Read_SJ(B2_ID, B1_TB);

            HTM = HTM.Replace("{--Type--}", aa);
            HTM = HTM.Replace("{--B1_ID--}", B1_ID);
            HTM = HTM.Replace("{--B2_ID--}", B2_ID);
            HTM = HTM.Replace("{--B1_TB--}", B1_TB);
            // i is a local that starts at 1 on each call, so {--CssNo--} receives "1" for every
            // post, and the toggle that follows does not reach the next row.
            HTM = HTM.Replace("{--CssNo--}", i.ToString());
            i = i + 1;
            if (i > 2) i = 1;

            // The gated B2_19 is passed as the body, so blocked viewers get the notice in place of
            // {--Matter--}.
            HTM = Code2_5_Read(Str, NB, User, HTM, Code2_5, NewSet, CssUrl, B2_19, U1_1, B2_1, B2_14, B2_16, B2_17, B2_18);

            aa = "";
            // Each attached block is rendered only when both its ID and its table are non-empty.
            // Otherwise its placeholder becomes an empty string, which is also the result after
            // blocking.
            if (T1_ID != "" && T1_TB != "")
            {
                aa = VotePage(T1_ID, T1_TB, VoteHTML, LoginName, NB1_ID);
            }
            HTM = HTM.Replace("{--VoteHTML--}", aa);

            aa = "";
            if (F1_ID != "" && F1_TB != "")
            {
                aa = ActPage(F1_ID, F1_TB, ActHTML, LoginName, NB1_ID);
            }
            HTM = HTM.Replace("{--ActHTML--}", aa);

            aa = "";
            if (A1_ID != "" && A1_TB != "")
            {
                aa = AgPage(A1_ID, A1_TB, AgHTML, LoginName, NB1_ID);
            }
            HTM = HTM.Replace("{--AgHTML--}", aa);

            aa = "";
            // The stored code is inserted into CodeHTML at {--Code--}.
            if (B2_20 != "")
            {
                aa = CodeHTML.Replace("{--Code--}", B2_20);
            }
            HTM = HTM.Replace("{--CodeHTML--}", aa);
            return HTM;
        }

        /// <summary>
        /// Maps post type codes "0"–"3" to their labels: reply required, paid, points giveaway and
        /// timed. Any other code gives "", which leaves the header label empty.
        /// </summary>
        private string LookType(string B2_5_1)
        {
            string aa = "";
            switch (B2_5_1)
            {
                case "0":
                    aa = "回复贴";
                    break;

                case "1":
                    aa = "收费贴";
                    break;

                case "2":
                    aa = "散分贴";
                    break;

                case "3":
                    aa = "时间贴";
                    break;
            }
            return aa;
        }

        /// <summary>
        /// Maps currency codes "0"–"6" to display names such as points, gold or online minutes.
        /// Unknown codes give "", so the surrounding text shows no currency name.
        /// </summary>
        private string MoneyType(string B2_5_1)
        {
            string aa = "";
            switch (B2_5_1)
            {
                case "0":
                    aa = "积分";
                    break;

                case "1":
                    aa = "体力";
                    break;

                case "2":
                    aa = "魅力";
                    break;

                case "3":
                    aa = "金币";
                    break;

                case "4":
                    aa = "捐赠值";
                    break;

                case "5":
                    aa = "在线时间(分钟)";
                    break;

                case "6":
                    aa = "积分池";
                    break;
            }
            return aa;
        }

        /// <summary>
        /// Renders posts through Read, reading at most EndDr − BeginDr rows from the start of
        /// strSQL's result with no offset skipped. B2_ID_Root is shared by reference across all
        /// rows and with the caller, which afterwards holds the ID of the last root row rendered.
        /// </summary>
        private object Read_SQL(bool IsNull68, bool IsBZ, bool IsAD, string NewSet, string VoteHTML, string ActHTML, string AgHTML, string CodeHTML, string HTM, string Code2_5, ref string B2_ID_Root, string strSQL, int BeginDr, int EndDr, string dbConn)
        {
            System.Text.StringBuilder Content = new System.Text.StringBuilder();

            using (System.Data.SqlClient.SqlConnection Conn = new SqlConnection(dbConn))
            {
                System.Data.SqlClient.SqlCommand Comm = new SqlCommand(strSQL);
                Comm.Connection = Conn;
                Comm.Connection.Open();
                System.Data.SqlClient.SqlDataReader Reader;
                Reader = Comm.ExecuteReader();
                for (int i = BeginDr; i < EndDr; i++)
                {
                    // A short result simply ends the output early, and the remaining iterations do
                    // nothing.
                    if (Reader.Read())
                    {
                        Content.Append(Read(IsNull68, IsBZ, IsAD, NewSet, VoteHTML, ActHTML, AgHTML, CodeHTML, HTM, Code2_5, ref B2_ID_Root, Reader["U1_1"].ToString(), Reader["B1_ID"].ToString(), Reader["B1_TB"].ToString(), Reader["T1_ID"].ToString(), Reader["T1_TB"].ToString(), Reader["F1_ID"].ToString(), Reader["F1_TB"].ToString(), Reader["A1_ID"].ToString(), Reader["A1_TB"].ToString(), Reader["NB1_ID"].ToString(), Reader["B2_ID"].ToString(), Reader["SubID"].ToString(), Reader["B2_1"].ToString(), Reader["B2_2"].ToString(), Reader["B2_3"].ToString(), Reader["B2_4"].ToString(), Reader["B2_5"].ToString(), Reader["B2_6"].ToString(), Reader["B2_9"].ToString(), Reader["B2_13"].ToString(), Reader["B2_14"].ToString(), Reader["B2_16"].ToString(), Reader["B2_17"].ToString(), Reader["B2_18"].ToString(), Reader["B2_19"].ToString(), Reader["B2_20"].ToString()));
                    }
                }
                Comm.Connection.Close();
                Conn.Close();
            }

            return Content;
        }
    }
}
