/*
 * Serves a per-user private message box as one ASP.NET page. Page_Load calls U.Login to fill
 * LoginName, Hidden and Guest, then the request value "A" picks a handler. Any unrecognised or
 * missing value shows the inbox. The compose, inbox, deleted-folder and single-message views each
 * write Begin's head, then markup from msg.Read with its {--Token--} markers replaced, then
 * fw.End. The send, move-to-deleted and purge actions change rows and redirect to a list. Messages
 * sit in QuaroLin_M1_ plus the recipient's TableNo, where M1_2 '1' marks the deleted folder and
 * M1_3 '1' marks read; every change recounts unread, undeleted messages into U3_21.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Text.RegularExpressions;

using EvviTor;

namespace PelveTra
{
    /// <summary>
    /// Per-request state lives in the fields below, set in Page_Load before any handler runs, so
    /// handlers and helpers read them without parameters.
    /// </summary>
    public class QuaroLin_Msg : System.Web.UI.Page
    {
        /// <summary>
        /// Reset to empty in Page_Load and then filled by reference from U.Login; every query
        /// scopes rows to it through U1_1_2, and Begin writes it into a script variable.
        /// </summary>
        private string LoginName;
        private string Hidden;
        /// <summary>
        /// Filled by U.Login and emitted by Begin as the script variable Guest.
        /// </summary>
        private string Guest;
        lanType lan_Type;
        private string Style;
        /// <summary>
        /// Built once in Page_Load and used for the stylesheet link in Begin and for every
        /// {--CssUrl--} token.
        /// </summary>
        private string CssUrl;
        private string DirName;
        /// <summary>
        /// Taken at the start of Page_Load and handed to fw.End by each render, so the span covers
        /// login, queries and template work.
        /// </summary>
        private DateTime BeginTime;
        /// <summary>
        /// Fixed settings come first because CssUrl is derived from them, and the action switch
        /// runs last because every handler depends on LoginName from U.Login.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            LoginName = "";
            DirName = "Message";
            lan_Type = lanType.GB2312;
            Style = "1";
            // With these settings the enum name gives "style/1/GB2312/Message".
            CssUrl = "style/" + Style + "/" + lan_Type + "/" + DirName;

            // 记录开始时间
            BeginTime = DateTime.Now;

            // 标记在线
            User U = new User();
            // LoginName, Hidden and Guest are passed by reference, so their values after this call
            // are whatever U.Login leaves in them.
            U.Login(mbType.Message, ref LoginName, ref Hidden, ref Guest);

            // 读取执行类型
            Web fw = new Web();
            // Values of "A" are the D1_n action codes below; redirects and the pager Url use the
            // same codes.
            string ActionType = fw.ck("A");
            // D1_0 compose, D1_1 send, D1_2 inbox, D1_3 move to deleted, D1_4 deleted list, D1_5
            // purge, D1_6 read one message.
            switch (ActionType)
            {
                // The default label shares the D1_2 section, so an empty, missing or unknown
                // action shows the inbox.
                default:
                case "D1_2":
                    D1_2();
                    break;
                case "D1_1":
                    D1_1();
                    break;
                case "D1_0":
                    D1_0();
                    break;
                case "D1_3":
                    D1_3();
                    break;
                case "D1_4":
                    D1_4();
                    break;
                case "D1_5":
                    D1_5();
                    break;
                case "D1_6":
                    D1_6();
                    break;
            }
        }
        // 撰写短信
        private void D1_0()
        {
            Web fw = new Web();
            string U1_1_2 = fw.ckm("U1_1_2");
            // Only the subject is URL-decoded, which pairs with the fw.UrlEncode applied to
            // {--BT--} in Read when the subject is carried back here as M1_1.
            string M1_1 = Server.UrlDecode(fw.ckm("M1_1"));
            D1_0(U1_1_2, M1_1);
        }
        // 发送短信
        private void D1_1()
        {
            Web fw = new Web();
            // Actions that change data read their inputs with cfm, while display actions use ckm.
            string U1_1_2 = fw.cfm("U1_1_2");
            string M1_1 = fw.cfm("M1_1");
            string M1_5 = fw.cfm("M1_5");
            Send(U1_1_2, M1_1, M1_5);

            // Control returns to the inbox whether or not Send stored anything, since Send returns
            // without output on each early exit.
            fw.GoTo("QuaroLin_Msg.aspx?A=D1_2");
        }
        // 列出收件箱
        private void D1_2()
        {
            List();
        }
        // 移至已删除
        private void D1_3()
        {

            Web fw = new Web();
            string M1_ID = fw.cfm("M1_ID");
            // M1_ID may hold several comma-separated ids, which Rubsh puts into an in(...) list.
            Rubsh(M1_ID);

            // After moving messages out, the inbox is shown again, not the deleted folder.
            fw.GoTo("QuaroLin_Msg.aspx?A=D1_2");
        }
        // 列出已删除
        private void D1_4()
        {
            ListDel();
        }
        // 彻底删除
        private void D1_5()
        {
            Web fw = new Web();
            string M1_ID = fw.cfm("M1_ID");
            // Same comma-separated id form as D1_3, but the rows are removed outright.
            Del(M1_ID);

            // Purging happens from the deleted folder, so control goes back to D1_4.
            fw.GoTo("QuaroLin_Msg.aspx?A=D1_4");
        }
        // 读取一个短信
        private void D1_6()
        {
            Web fw = new Web();
            string M1_ID = fw.ckm("M1_ID");
            // Read returns without writing anything when M1_ID is empty or the user is not online.
            Read(M1_ID);
        }

        // SQL 字符串转义
        private string SqlText(string Value)
        {
            // Null is passed through unchanged so callers concatenating it get an empty fragment.
            if (Value == null)
            {
                return Value;
            }
            // Doubles each single quote so the value stays inside one quoted SQL literal, e.g.
            // it's becomes it''s.
            return Value.Replace("'", "''");
        }

        // SQL 编号列表校验
        private string SqlIds(string Value)
        {
            // Null is returned as is; an empty string also matches the pattern and is returned
            // unchanged, which is why Rubsh, Del and Read reject "" before calling this.
            if (Value == null)
            {
                return Value;
            }
            // Only digits, commas and spaces pass, e.g. "3, 5,7" is kept for an in(...) list.
            if (Regex.IsMatch(Value, "^[0-9, ]*$") == false)
            {
                // Anything else, e.g. "3;x", is replaced by the single id 0.
                return "0";
            }
            return Value;
        }

        /// <summary>
        /// Returns the head markup as a StringBuilder typed as object, which fw.Write receives.
        /// </summary>
        private object Begin(string PageEnd)
        {
            // Runs the periodic cleanup first, so every view that writes the head also gives
            // AutoDo a chance to run.
            AutoDo();

            Web fw = new Web();
            StringBuilder sRet = new StringBuilder();

            // PageEnd is the shared head markup read by the caller.
            sRet.Append(fw.PowerBy(PageEnd));
            // Emits a stylesheet link at CssUrl\style.css and a script defining LoginName, CssUrl
            // and Guest; backslashes in CssUrl are doubled so they survive inside the JavaScript
            // string literal.
            sRet.Append("" +
                "<link rel=stylesheet href=" + CssUrl + "\\style.css type=text/css>" +
                "<script>" +
                "LoginName='" + LoginName + "';" +
                "CssUrl='" + CssUrl.Replace("\\", "\\\\") + "';" +
                "Guest='" + Guest + "';" +
                "</script>");
            return sRet;
        }
        /// <summary>
        /// Renders message template "6" with {--Code--} replaced by the raw Code argument, framed
        /// by the shared head and fw.End.
        /// </summary>
        public void Back(string Code)
        {
            Web fw = new Web();
            MB msg = new MB();
            Str Str = new Str();

            // Head
            string HeadHTM = "";
            string HeadCode = "";
            // Shared template "0" is the head passed to Begin.
            msg.Read(mbType.Share, "0", lan_Type, Style, ref HeadHTM, ref HeadCode);
            fw.Write(Begin(HeadHTM));

            // HTM
            string i = "6";
            string HTM = "";
            string Code_ii = "";
            // Code_ii is a comma-separated list of features the template uses, checked below with
            // Str.IsIn.
            msg.Read(mbType.Message, i, lan_Type, Style, ref HTM, ref Code_ii);

            // Code is inserted without HTML encoding.
            HTM = HTM.Replace("{--Code--}", Code);

            // The Share_All fragment is inserted before the CssUrl replacement so tokens inside
            // the fragment are resolved too.
            if (Str.IsIn("Share_All", Code_ii))
            {
                // Share_All
                string Share_AllHTM = "";
                string Share_AllCode = "";
                msg.Read(mbType.Share, "1", lan_Type, Style, ref Share_AllHTM, ref Share_AllCode);
                HTM = HTM.Replace("{--Share_All--}", Share_AllHTM);
                // In this method {--CssUrl--} is replaced only when Share_All is listed; there is
                // no later catch-all replacement.
                HTM = HTM.Replace("{--CssUrl--}", CssUrl);
            }

            if (Str.IsIn("Share", Code_ii))
            {
                // Share
                string ShareHTM = "";
                string ShareCode = "";
                msg.Read(mbType.Message, "0", lan_Type, Style, ref ShareHTM, ref ShareCode);
                HTM = HTM.Replace("{--Share--}", ShareHTM);
            }

            fw.Write(HTM);

            // End
            fw.Write(fw.End(BeginTime));
            return;
        }
        /// <summary>
        /// Renders compose template "1", prefilling recipient and subject, e.g. for a reply.
        /// </summary>
        public void D1_0(string U1_1_2, string M1_1)
        {
            Web fw = new Web();
            MB msg = new MB();
            Str Str = new Str();

            // Head
            string HeadHTM = "";
            string HeadCode = "";
            msg.Read(mbType.Share, "0", lan_Type, Style, ref HeadHTM, ref HeadCode);
            fw.Write(Begin(HeadHTM));

            // HTM
            string i = "1";
            string HTM = "";
            string Code_ii = "";
            // Code_ii lists the optional shared fragments the template needs.
            msg.Read(mbType.Message, i, lan_Type, Style, ref HTM, ref Code_ii);

            // A non-empty subject gets "Re:" with no space, e.g. Hello becomes Re:Hello; an empty
            // subject stays empty.
            if (M1_1 != "")
            {
                M1_1 = "Re:" + M1_1;
            }

            // Both values come from the request, so they are HTML-encoded before entering the form
            // markup.
            HTM = HTM.Replace("{--U1_1_2--}", HttpUtility.HtmlEncode(U1_1_2));
            HTM = HTM.Replace("{--M1_1--}", HttpUtility.HtmlEncode(M1_1));

            if (Str.IsIn("Share_All", Code_ii))
            {
                // Share_All
                string Share_AllHTM = "";
                string Share_AllCode = "";
                msg.Read(mbType.Share, "1", lan_Type, Style, ref Share_AllHTM, ref Share_AllCode);
                HTM = HTM.Replace("{--Share_All--}", Share_AllHTM);
                // This branch replaces the lowercase token {--cssUrl--}; the mixed-case
                // {--CssUrl--} is handled at the end for every template.
                HTM = HTM.Replace("{--cssUrl--}", CssUrl);
            }

            if (Str.IsIn("Share", Code_ii))
            {
                // Share
                string ShareHTM = "";
                string ShareCode = "";
                msg.Read(mbType.Message, "0", lan_Type, Style, ref ShareHTM, ref ShareCode);
                HTM = HTM.Replace("{--Share--}", ShareHTM);
            }

            // Done last so that Share_All and Share fragments inserted above also get their CssUrl
            // tokens resolved.
            HTM = HTM.Replace("{--CssUrl--}", CssUrl);
            fw.Write(HTM);

            // End
            fw.Write(fw.End(BeginTime));
            return;
        }
        /// <summary>
        /// The page's own LoginName becomes the sender.
        /// </summary>
        public void Send(string U1_1_2, string M1_1, string M1_5)
        {
            // The field LoginName is passed explicitly because the four-argument overload's
            // parameter of the same name hides the field.
            Send(LoginName, U1_1_2, M1_1, M1_5);
        }
        /// <summary>
        /// Sender must be online and subject and body non-empty; otherwise nothing is stored and
        /// the method returns without output.
        /// </summary>
        public void Send(string LoginName, string U1_1_2, string M1_1, string M1_5)
        {
            User U = new User();
            Str msg = new Str();
            DB StrSql = new DB();

            // Online is checked for the sender given here, not for the recipient.
            if (U.Online(LoginName, "") == false)
            {
                return;
            }
            // The checks use the raw values before any conversion, so input that converts to empty
            // text would still be stored.
            if (M1_1 == "" || M1_5 == "")
            {
                return;
            }

            // 自动表名: 收件人的短信表
            string TableNo = U.TableNo(U1_1_2);

            string strSQL;

            // The table belongs to the recipient's TableNo, so a message is stored beside the
            // recipient's other mail, not the sender's.
            string TableName = "QuaroLin_M1_" + TableNo;

            // 切除字符串
            M1_1 = msg.Sub(M1_1, 50);
            // Sub receives 50 and 4000 with the raw text, before ConvertToHTM and ubb.Web, so
            // whatever it does acts on the text as typed.
            M1_5 = msg.Sub(M1_5, 4000);

            // HTM UBB
            Ubb ubb = new EvviTor.Ubb();
            // The subject goes through the same ConvertToHTM then ubb.Web order as the body below.
            M1_1 = ubb.Web(msg.ConvertToHTM(M1_1));

            string M1_2;
            // M1_2 '0' means not in the deleted folder; Rubsh sets it to '1'.
            M1_2 = "0";

            string M1_3;
            // M1_3 '0' means unread; Read sets it to '1' on first view.
            M1_3 = "0";

            // Date
            string M1_4;
            // Stored as text in the server's default DateTime format; AutoDo later compares it
            // with DateDiff, so both sides use the same format.
            M1_4 = DateTime.Now.ToString();

            // M1_5 ConvertToHTM & UBB
            M1_5 = ubb.Web(msg.ConvertToHTM(M1_5));

            // User-supplied values go through SqlText; M1_2, M1_3 and M1_4 are generated above.
            strSQL = " insert into " + TableName + "( U1_1,U1_1_2,M1_1,M1_2,M1_3,M1_4,M1_5 ) values( '" + SqlText(LoginName) + "','" + SqlText(U1_1_2) + "','" + SqlText(M1_1) + "','" + M1_2 + "','" + M1_3 + "','" + M1_4 + "','" + SqlText(M1_5) + "')";
            // StrSql.Write receives the table name as well as the SQL.
            StrSql.Write(strSQL, TableName);

            // 未读取短信提示
            strSQL = "select count(*) as c from " + TableName + " where U1_1_2='" + SqlText(U1_1_2) + "' and M1_3='0' and M1_2='0'";
            // Recounts the recipient's unread, undeleted messages and stores the count in U3_21 of
            // QuaroLin_U3 for that recipient.
            string U3_21;
            U3_21 = StrSql.Max(strSQL, TableName).ToString();
            // 更新
            U.Update(U1_1_2, "U3_21", U3_21, "QuaroLin_U3");
        }
        /// <summary>
        /// Inbox view with template "2": pages through the user's rows with M1_2='0', newest M1_ID
        /// first, ten per page.
        /// </summary>
        public void List()
        {
            User U = new User();

            // 是否可访问权限
            if (U.Online(LoginName, "") == false)
            {
                return;
            }

            StringBuilder sRet = new StringBuilder();
            MB msg = new MB();
            DB StrSql = new DB();
            Web fw = new Web();
            Str Str = new Str();

            // Head
            string HeadHTM = "";
            string HeadCode = "";
            msg.Read(mbType.Share, "0", lan_Type, Style, ref HeadHTM, ref HeadCode);
            fw.Write(Begin(HeadHTM));

            // HTM
            string i = "2";
            string HTM = "";
            string Code_ii = "";
            msg.Read(mbType.Message, i, lan_Type, Style, ref HTM, ref Code_ii);

            // 查看总数目
            string TableNo = U.TableNo(LoginName);
            string TableName = "QuaroLin_M1_" + TableNo;
            string strSQL;
            // Rows are those addressed to the current user and not moved to the deleted folder.
            string Where = " where M1_2='0' and U1_1_2='" + SqlText(LoginName) + "'";

            dbType db = default(dbType);
            string PathOrString = "";
            Road Road = new Road();
            // Road.Read fills the database kind and either an Access path or an SQL Server
            // connection string for this table.
            Road.Read(TableName, ref db, ref PathOrString);

            // 页码
            PageBelrinia pp = new PageBelrinia();

            // 下一页
            string g = "NextPage";
            string s = fw.ck(g);
            // The page stays 1 when conversion throws, e.g. for an empty string or a value above
            // 32767.
            int NextPage = 1;				// --当前页
            try
            {
                NextPage = Convert.ToInt16(s);
            }
            catch ( Exception e )
            {
                
            }
            // Negative pages are clamped to 0; how 0 is treated is left to PageBelrinia.
            if (NextPage < 0)
            {
                NextPage = 0;
            }

            // 总条数
            strSQL = "select count(*) as c from " + TableName + " " + Where;
            // The count query's result gives the total rows for the pager.
            int MaxDr = StrSql.Max(strSQL, TableName);
            pp.MaxDr = MaxDr;

            // 查看WebUrl
            pp.Url = "D1_2";

            // 跳转输入框
            g = "NextPageInput";
            s = fw.ck(g);
            int NextPageInput = 1;
            try
            {
                // Same fallback to 1 as NextPage when the value cannot be converted.
                NextPageInput = Convert.ToInt16(s);
            }
            catch (Exception e)
            {
                
            }

            // 是否显示跳转输入框
            g = "NextPageInputYN";
            s = fw.ck(g);
            string NextPageInputYN = s;


            pp.NextPage = NextPage;
            pp.NextPageInput = NextPageInput;
            pp.NextPageInputYN = NextPageInputYN;

            // Ten rows per page.
            pp.PageNum = 10;

            // Init must run after the properties are set, since BeginDr, EndDr and Code are read
            // after it.
            pp.Init();


            // 列出
            Regex reg = new Regex("{--List--}");

            // 分解
            string[] oStr = reg.Split(HTM);

            // The template needs at least two {--List--} markers: piece 0 is the head, piece 1 the
            // row markup repeated per message and piece 2 the tail. With fewer markers the list
            // and the pager are skipped and the raw template is written.
            if (oStr.Length > 2)
            {
                sRet.Length = 0;

                // Head HTM
                sRet.Append(oStr[0]);

                // Mid HTM
                string MidHTM;
                MidHTM = oStr[1].ToString();

                // Fetches only the first EndDr rows, newest first; the helper then skips the first
                // BeginDr, e.g. BeginDr 10 and EndDr 20 fetch 20 rows and show rows 11 to 20.
                strSQL = "select top " + pp.EndDr + " * from " + TableName + " " + Where + " order by M1_ID DESC";
                // Access uses OleDb and SQL Server uses SqlClient; any other kind writes the head
                // and tail with no rows.
                switch (db)
                {
                    case dbType.Access:
                        string PathMDB;
                        PathMDB = PathOrString;
                        sRet.Append(List_MDB(MidHTM, Code_ii, strSQL, PathMDB, pp.BeginDr, pp.EndDr));
                        break;
                    case dbType.MSSQL:
                        // PathOrString: 数据库链接
                        string DSN;
                        DSN = PathOrString;
                        sRet.Append(List_SQL(MidHTM, Code_ii, strSQL, DSN, pp.BeginDr, pp.EndDr));
                        break;
                    default:
                        break;
                }
                // End HTM
                sRet.Append(oStr[2]);

                // Page Code Down
                HTM = sRet.ToString();
                // {--PageCode--} is replaced only after the rows are in place, so a token inside
                // the row markup is filled too.
                HTM = HTM.Replace("{--PageCode--}", pp.Code("Down"));
            }

            // The fragment tokens are replaced after the list is assembled so the head and tail
            // pieces also receive them.
            if (Str.IsIn("Share_All", Code_ii))
            {
                // Share_All
                string Share_AllHTM = "";
                string Share_AllCode = "";
                msg.Read(mbType.Share, "1", lan_Type, Style, ref Share_AllHTM, ref Share_AllCode);
                HTM = HTM.Replace("{--Share_All--}", Share_AllHTM);
            }

            if (Str.IsIn("Share", Code_ii))
            {
                // Share
                string ShareHTM = "";
                string ShareCode = "";
                msg.Read(mbType.Message, "0", lan_Type, Style, ref ShareHTM, ref ShareCode);
                HTM = HTM.Replace("{--Share--}", ShareHTM);
            }

            // Final CssUrl pass covers the list pieces and any inserted fragments.
            HTM = HTM.Replace("{--CssUrl--}", CssUrl);
            fw.Write(HTM);

            // End
            fw.Write(fw.End(BeginTime));
            return;
        }
        /// <summary>
        /// Builds the inbox rows from SQL Server for rows BeginDr up to EndDr of the query,
        /// returning the StringBuilder as object; Append(object) in List writes its text.
        /// </summary>
        private object List_SQL(string HTM, string Code2_5, string strSQL, string dbConn, int BeginDr, int EndDr)
        {
            StringBuilder sRet = new StringBuilder();
            string SubHTM;

            // 代码分解
            string s = Code2_5;
            char[] sp = { ',' };
            // Code2_5 is the template's comma-separated feature list; only the names Heading,
            // Sender, SendDate and State fill row fields.
            string[] sStr = s.Split(sp);
            int sStrLengthAll = (int)sStr.Length;


            SqlConnection myConnection =
                new SqlConnection(dbConn);

            try
            {
                SqlCommand myCommand = new SqlCommand(strSQL);
                myCommand.Connection = myConnection;
                myCommand.Connection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                // Skips rows before the page; Read returning false past the end is harmless here.
                for (int i = 0; i < BeginDr; i++) myReader.Read();

                // Fewer rows than EndDr simply stop producing output once Read returns false.
                for (int i = BeginDr; i < EndDr; i++)
                {
                    if (myReader.Read() == true)
                    {
                        SubHTM = HTM;
                        // The id token is filled for every row regardless of the feature list.
                        SubHTM = SubHTM.Replace("{--M1_ID--}", myReader["M1_ID"].ToString());

                        // 列出
                        for (int i_Code = 0; i_Code < sStrLengthAll; i_Code++)
                        {
                            // Heading is M1_1, Sender is U1_1, SendDate is M1_4 and State is the
                            // read flag M1_3, all inserted as stored.
                            switch (sStr[i_Code].ToString())
                            {
                                case "Heading":
                                    SubHTM = SubHTM.Replace("{--Heading--}", myReader["M1_1"].ToString());
                                    break;
                                case "Sender":
                                    SubHTM = SubHTM.Replace("{--Sender--}", myReader["U1_1"].ToString());
                                    break;
                                case "SendDate":
                                    SubHTM = SubHTM.Replace("{--SendDate--}", myReader["M1_4"].ToString());
                                    break;
                                case "State":
                                    SubHTM = SubHTM.Replace("{--State--}", myReader["M1_3"].ToString());
                                    break;
                                default:
                                    break;
                            }
                        }

                        sRet.Append(SubHTM);
                    }
                }

                myCommand.Connection.Close();
                myConnection.Close();
            }
            finally
            {
                // Disposal in finally releases the connection even when Open or the reader throws.
                if (myConnection != null) ((IDisposable)myConnection).Dispose();
            }
            return sRet;
        }
        /// <summary>
        /// Same as List_SQL but through OleDb, with dbConn being the path-or-string Road.Read
        /// returned for an Access table.
        /// </summary>
        private object List_MDB(string HTM, string Code2_5, string strSQL, string dbConn, int BeginDr, int EndDr)
        {
            StringBuilder sRet = new StringBuilder();
            string SubHTM;

            // 代码分解
            string s = Code2_5;
            char[] sp = { ',' };
            string[] sStr = s.Split(sp);
            int sStrLengthAll = (int)sStr.Length;


            OleDbConnection myConnection =
                new OleDbConnection(dbConn);

            try
            {
                OleDbCommand myCommand = new OleDbCommand(strSQL);
                myCommand.Connection = myConnection;
                myCommand.Connection.Open();
                OleDbDataReader myReader = myCommand.ExecuteReader();
                for (int i = 0; i < BeginDr; i++) myReader.Read();

                for (int i = BeginDr; i < EndDr; i++)
                {
                    if (myReader.Read() == true)
                    {
                        SubHTM = HTM;
                        SubHTM = SubHTM.Replace("{--M1_ID--}", myReader["M1_ID"].ToString());


                        // 列出
                        for (int i_Code = 0; i_Code < sStrLengthAll; i_Code++)
                        {
                            switch (sStr[i_Code].ToString())
                            {
                                case "Heading":
                                    SubHTM = SubHTM.Replace("{--Heading--}", myReader["M1_1"].ToString());
                                    break;
                                case "Sender":
                                    SubHTM = SubHTM.Replace("{--Sender--}", myReader["U1_1"].ToString());
                                    break;
                                case "SendDate":
                                    SubHTM = SubHTM.Replace("{--SendDate--}", myReader["M1_4"].ToString());
                                    break;
                                case "State":
                                    SubHTM = SubHTM.Replace("{--State--}", myReader["M1_3"].ToString());
                                    break;
                                default:
                                    break;
                            }
                        }

                        sRet.Append(SubHTM);
                    }
                }

                myCommand.Connection.Close();
                myConnection.Close();
            }
            finally
            {
                if (myConnection != null) ((IDisposable)myConnection).Dispose();
            }
            return sRet;
        }
        /// <summary>
        /// Moves the current user's messages with the given ids to the deleted folder by setting
        /// M1_2 to '1', then recounts unread mail.
        /// </summary>
        public void Rubsh(string M1_ID)
        {
            User U = new User();

            // 是否可访问权限
            if (U.Online(LoginName, "") == false)
            {
                return;
            }

            // An empty id list would make in() invalid, so it is rejected here before SqlIds.
            if (M1_ID == "")
            {
                return;
            }

            DB StrSql = new DB();
            string TableNo = U.TableNo(LoginName);
            string TableName = "QuaroLin_M1_" + TableNo;
            string strSQL;

            // 更新短信状态
            strSQL = "update " + TableName + " set M1_2='1' where U1_1_2='" + SqlText(LoginName) + "' and M1_ID in(" + SqlIds(M1_ID) + ")";
            StrSql.Write(strSQL, TableName);

            // 未读取短信提示
            strSQL = "select count(*) as c from " + TableName + " where U1_1_2='" + SqlText(LoginName) + "' and M1_3='0' and M1_2='0'";
            // Moved messages no longer count as unread, so U3_21 is refreshed.
            string U3_21;
            U3_21 = StrSql.Max(strSQL, TableName).ToString();
            // 更新
            U.Update(LoginName, "U3_21", U3_21, "QuaroLin_U3");
        }
        /// <summary>
        /// Deleted-folder view with template "3"; same paging and rendering as List but for rows
        /// with M1_2='1' and pager Url D1_4.
        /// </summary>
        public void ListDel()
        {
            User U = new User();

            // 是否可访问权限
            if (U.Online(LoginName, "") == false)
            {
                return;
            }

            StringBuilder sRet = new StringBuilder();
            Web fw = new Web();
            MB msg = new MB();
            DB StrSql = new DB();
            Str Str = new Str();

            // HTM
            string i = "3";
            string HTM = "";
            string Code_ii = "";
            // The template is read before the head here, unlike List; nothing is written until
            // Begin below, so output order is the same.
            msg.Read(mbType.Message, i, lan_Type, Style, ref HTM, ref Code_ii);

            // Head
            string HeadHTM = "";
            string HeadCode = "";
            msg.Read(mbType.Share, "0", lan_Type, Style, ref HeadHTM, ref HeadCode);
            fw.Write(Begin(HeadHTM));

            
            // 查看总数目
            string TableNo = U.TableNo(LoginName);
            string TableName = "QuaroLin_M1_" + TableNo;
            string strSQL;
            // Only rows the user moved to the deleted folder.
            string Where = " where M1_2='1' and U1_1_2='" + SqlText(LoginName) + "'";

            dbType db = default(dbType);
            string PathOrString = "";
            Road Road = new Road();
            Road.Read(TableName, ref db, ref PathOrString);

            // 页码
            PageBelrinia pp = new PageBelrinia();

            // 下一页
            string g = "NextPage";
            string s = fw.ck(g);
            int NextPage = 1;				// --当前页
            try
            {
                NextPage = Convert.ToInt16(s);
            }
            catch( Exception e )
            {
                
            }
            if (NextPage < 0)
            {
                NextPage = 0;
            }

            // 总条数
            strSQL = "select count(*) as c from " + TableName + " " + Where;
            int MaxDr = StrSql.Max(strSQL, TableName);
            pp.MaxDr = MaxDr;

            // 查看WebUrl
            pp.Url = "D1_4";

            // 跳转输入框
            g = "NextPageInput";
            s = fw.ck(g);
            int NextPageInput = 1;
            try 
            {
                NextPageInput = Convert.ToInt16(s);
            }
            catch (Exception e)
            {
                
            }

            // 是否显示跳转输入框
            g = "NextPageInputYN";
            s = fw.ck(g);
            string NextPageInputYN = s;


            pp.NextPage = NextPage;
            pp.NextPageInput = NextPageInput;
            pp.NextPageInputYN = NextPageInputYN;

            pp.PageNum = 10;

            pp.Init();


            // 列出
            Regex reg = new Regex("{--List--}");

            // 分解
            string[] oStr = reg.Split(HTM);

            // Same three-piece {--List--} split as in List.
            if (oStr.Length > 2)
            {
                sRet.Length = 0;

                // Head HTM
                sRet.Append(oStr[0]);

                // Mid HTM
                string MidHTM;
                MidHTM = oStr[1].ToString();

                // Same top-EndDr query and client-side skip of BeginDr rows as in List.
                strSQL = "select top " + pp.EndDr + " * from " + TableName + " " + Where + " order by M1_ID DESC";
                switch (db)
                {
                    case dbType.Access:
                        string PathMDB;
                        PathMDB = PathOrString;
                        sRet.Append(ListDel_MDB(MidHTM, Code_ii, strSQL, PathMDB, pp.BeginDr, pp.EndDr));
                        break;
                    case dbType.MSSQL:
                        // PathOrString: 数据库链接
                        string DSN;
                        DSN = PathOrString;
                        sRet.Append(ListDel_SQL(MidHTM, Code_ii, strSQL, DSN, pp.BeginDr, pp.EndDr));
                        break;
                    default:
                        break;
                }
                // End HTM
                sRet.Append(oStr[2]);

                // Page Code Down
                HTM = sRet.ToString();
                HTM = HTM.Replace("{--PageCode--}", pp.Code("Down"));
            }

            if (Str.IsIn("Share_All", Code_ii))
            {
                // Share_All
                string Share_AllHTM = "";
                string Share_AllCode = "";
                msg.Read(mbType.Share, "1", lan_Type, Style, ref Share_AllHTM, ref Share_AllCode);
                HTM = HTM.Replace("{--Share_All--}", Share_AllHTM);

                // This CssUrl replacement is repeated by the final pass below.
                HTM = HTM.Replace("{--CssUrl--}", CssUrl);
            }

            if (Str.IsIn("Share", Code_ii))
            {
                // Share
                string ShareHTM = "";
                string ShareCode = "";
                msg.Read(mbType.Message, "0", lan_Type, Style, ref ShareHTM, ref ShareCode);
                HTM = HTM.Replace("{--Share--}", ShareHTM);
            }

            HTM = HTM.Replace("{--CssUrl--}", CssUrl);
            fw.Write(HTM);

            // End
            fw.Write(fw.End(BeginTime));
            return;
        }
        /// <summary>
        /// Identical row building to List_SQL, used for the deleted folder.
        /// </summary>
        private object ListDel_SQL(string HTM, string Code2_5, string strSQL, string dbConn, int BeginDr, int EndDr)
        {
            StringBuilder sRet = new StringBuilder();
            string SubHTM;

            // 代码分解
            string s = Code2_5;
            char[] sp = { ',' };
            string[] sStr = s.Split(sp);
            int sStrLengthAll = (int)sStr.Length;


            SqlConnection myConnection =
                new SqlConnection(dbConn);

            try
            {
                SqlCommand myCommand = new SqlCommand(strSQL);
                myCommand.Connection = myConnection;
                myCommand.Connection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                for (int i = 0; i < BeginDr; i++) myReader.Read();

                for (int i = BeginDr; i < EndDr; i++)
                {
                    if (myReader.Read() == true)
                    {
                        SubHTM = HTM;
                        SubHTM = SubHTM.Replace("{--M1_ID--}", myReader["M1_ID"].ToString());


                        // 列出
                        for (int i_Code = 0; i_Code < sStrLengthAll; i_Code++)
                        {
                            switch (sStr[i_Code].ToString())
                            {
                                case "Heading":
                                    SubHTM = SubHTM.Replace("{--Heading--}", myReader["M1_1"].ToString());
                                    break;
                                case "Sender":
                                    SubHTM = SubHTM.Replace("{--Sender--}", myReader["U1_1"].ToString());
                                    break;
                                case "SendDate":
                                    SubHTM = SubHTM.Replace("{--SendDate--}", myReader["M1_4"].ToString());
                                    break;
                                case "State":
                                    SubHTM = SubHTM.Replace("{--State--}", myReader["M1_3"].ToString());
                                    break;
                                default:
                                    break;
                            }
                        }

                        sRet.Append(SubHTM);
                    }
                }

                myCommand.Connection.Close();
                myConnection.Close();
            }
            finally
            {
                if (myConnection != null) ((IDisposable)myConnection).Dispose();
            }
            return sRet;
        }
        /// <summary>
        /// Identical row building to List_MDB, used for the deleted folder.
        /// </summary>
        private object ListDel_MDB(string HTM, string Code2_5, string strSQL, string dbConn, int BeginDr, int EndDr)
        {
            StringBuilder sRet = new StringBuilder();
            string SubHTM;

            // 代码分解
            string s = Code2_5;
            char[] sp = { ',' };
            string[] sStr = s.Split(sp);
            int sStrLengthAll = (int)sStr.Length;


            OleDbConnection myConnection =
                new OleDbConnection(dbConn);

            try
            {
                OleDbCommand myCommand = new OleDbCommand(strSQL);
                myCommand.Connection = myConnection;
                myCommand.Connection.Open();
                OleDbDataReader myReader = myCommand.ExecuteReader();
                for (int i = 0; i < BeginDr; i++) myReader.Read();

                for (int i = BeginDr; i < EndDr; i++)
                {
                    if (myReader.Read() == true)
                    {
                        SubHTM = HTM;
                        SubHTM = SubHTM.Replace("{--M1_ID--}", myReader["M1_ID"].ToString());


                        // 列出
                        for (int i_Code = 0; i_Code < sStrLengthAll; i_Code++)
                        {
                            switch (sStr[i_Code].ToString())
                            {
                                case "Heading":
                                    SubHTM = SubHTM.Replace("{--Heading--}", myReader["M1_1"].ToString());
                                    break;
                                case "Sender":
                                    SubHTM = SubHTM.Replace("{--Sender--}", myReader["U1_1"].ToString());
                                    break;
                                case "SendDate":
                                    SubHTM = SubHTM.Replace("{--SendDate--}", myReader["M1_4"].ToString());
                                    break;
                                case "State":
                                    SubHTM = SubHTM.Replace("{--State--}", myReader["M1_3"].ToString());
                                    break;
                                default:
                                    break;
                            }
                        }

                        sRet.Append(SubHTM);
                    }
                }

                myCommand.Connection.Close();
                myConnection.Close();
            }
            finally
            {
                if (myConnection != null) ((IDisposable)myConnection).Dispose();
            }
            return sRet;
        }
        /// <summary>
        /// Removes the given ids for the current user for good, then recounts unread mail.
        /// </summary>
        public void Del(string M1_ID)
        {
            User U = new User();

            // 是否可访问权限
            if (U.Online(LoginName, "") == false)
            {
                return;
            }

            // Rejected before SqlIds for the same reason as in Rubsh.
            if (M1_ID == "")
            {
                return;
            }

            DB StrSql = new DB();
            string TableNo = U.TableNo(LoginName);
            string TableName = "QuaroLin_M1_" + TableNo;
            string strSQL;

            // 清除短信
            strSQL = "delete from " + TableName + " where U1_1_2='" + SqlText(LoginName) + "' and M1_ID in(" + SqlIds(M1_ID) + ")";
            // Rows are removed whatever their M1_2 flag; the D1_5 action is reached from the
            // deleted-folder list.
            StrSql.Write(strSQL, TableName);

            // 未读取短信提示
            strSQL = "select count(*) as c from " + TableName + " where U1_1_2='" + SqlText(LoginName) + "' and M1_3='0' and M1_2='0'";
            string U3_21;
            U3_21 = StrSql.Max(strSQL, TableName).ToString();
            // 更新
            U.Update(LoginName, "U3_21", U3_21, "QuaroLin_U3");
        }
        /// <summary>
        /// Shows one message with template "4" and marks it read on the first view, updating the
        /// unread count.
        /// </summary>
        public void Read(string M1_ID)
        {
            User U = new User();

            // 是否可访问权限
            if (U.Online(LoginName, "") == false)
            {
                return;
            }

            if (M1_ID == "")
            {
                return;
            }

            DB StrSql = new DB();
            MB msg = new MB();
            Str Str = new Str();
            Web fw = new Web();

            // Head
            string HeadHTM = "";
            string HeadCode = "";
            msg.Read(mbType.Share, "0", lan_Type, Style, ref HeadHTM, ref HeadCode);
            fw.Write(Begin(HeadHTM));

            // HTM
            string i = "4";
            string HTM = "";
            string Code_ii = "";
            msg.Read(mbType.Message, i, lan_Type, Style, ref HTM, ref Code_ii);

            string strSQL;

            // 查看总数目
            string TableNo = U.TableNo(LoginName);
            string TableName = "QuaroLin_M1_" + TableNo;

            // Every slot starts as an empty string so the ToString calls below see empty text for
            // any slot StrSql.Read does not set.
            string[] iStr = new string[6];
            for (int ii = 0; ii < 6; ii++)
            {
                iStr[ii] = "";
            }
            // The id passes through SqlIds, so a value with other characters looks up id 0.
            strSQL = "select * from " + TableName + " where U1_1_2='" + SqlText(LoginName) + "' and M1_ID=" + SqlIds(M1_ID);
            // Column order here fixes the slots: 0 M1_ID, 1 M1_1, 2 M1_3, 3 M1_4, 4 M1_5, 5 U1_1.
            StrSql.Read(strSQL, TableName, "M1_ID,M1_1,M1_3,M1_4,M1_5,U1_1", ref iStr);
            M1_ID = iStr[0].ToString();
            string M1_1 = iStr[1].ToString();
            string M1_3 = iStr[2].ToString();
            string M1_4 = iStr[3].ToString();
            string M1_5 = iStr[4].ToString();
            // M1_6 holds the sender from column U1_1, not a table column named M1_6.
            string M1_6 = iStr[5].ToString();

            string U3_21;
            // Only an unread message triggers the update and recount; a message already read costs
            // no extra writes.
            if (M1_3 == "0")
            {
                // 更新短信状态
                strSQL = "update " + TableName + " set M1_3='1' where U1_1_2='" + SqlText(LoginName) + "' and M1_ID=" + SqlIds(M1_ID);
                // The id used here is the one read back from the row.
                StrSql.Write(strSQL, TableName);

                // 未读取短信提示
                strSQL = "select count(*) as c from " + TableName + " where U1_1_2='" + SqlText(LoginName) + "' and M1_3='0' and M1_2='0'";
                // The recount counts only undeleted messages, so opening a message from the
                // deleted folder leaves U3_21 unchanged.
                U3_21 = StrSql.Max(strSQL, TableName).ToString();
                // 更新
                U.Update(LoginName, "U3_21", U3_21, "QuaroLin_U3");
            }

            string s = Code_ii;
            char[] sp = { ',' };
            string[] sStr = s.Split(sp);
            int sStrLengthAll = (int)sStr.Length;
            // Template features map to fields: Heading subject, Sender sender, Matter body,
            // SendDate date.
            for (int ii = 0; ii < sStrLengthAll; ii++)
            {
                switch (sStr[ii].ToString())
                {
                    case "Heading":
                        HTM = HTM.Replace("{--Heading--}", M1_1);
                        break;
                    case "Sender":
                        HTM = HTM.Replace("{--Sender--}", M1_6);
                        break;
                    case "Matter":
                        HTM = HTM.Replace("{--Matter--}", M1_5);
                        break;
                    case "SendDate":
                        HTM = HTM.Replace("{--SendDate--}", M1_4);
                        break;
                    default:
                        break;
                }
            }

            // If the template puts this in a link back with A=D1_0, the UrlDecode in D1_0 turns it
            // back into the plain subject for the reply form.
            HTM = HTM.Replace("{--BT--}", fw.UrlEncode(M1_1));

            if (Str.IsIn("Share_All", Code_ii))
            {
                // Share_All
                string Share_AllHTM = "";
                string Share_AllCode = "";
                msg.Read(mbType.Share, "1", lan_Type, Style, ref Share_AllHTM, ref Share_AllCode);
                HTM = HTM.Replace("{--Share_All--}", Share_AllHTM);
                HTM = HTM.Replace("{--CssUrl--}", CssUrl);
            }

            if (Str.IsIn("Share", Code_ii))
            {
                // Share
                string ShareHTM = "";
                string ShareCode = "";
                msg.Read(mbType.Message, "0", lan_Type, Style, ref ShareHTM, ref ShareCode);
                HTM = HTM.Replace("{--Share--}", ShareHTM);
            }

            // Final pass after all fragments are inserted.
            HTM = HTM.Replace("{--CssUrl--}", CssUrl);
            fw.Write(HTM);

            // End
            fw.Write(fw.End(BeginTime));
            return;
        }

        /******
         * Auto_Do start
         ******/
        public void AutoDo()
        {
            // Periodic cleanup run from Begin: for an online user, when app.Reset allows it for
            // key Auto_3 with 36000, it deletes old rows from that user's message table.
            User U = new User();

            // 是否可访问权限
            if (U.Online(LoginName, "") == false)
            {
                return;
            }

            App app = new App();
            // A false result skips cleanup for this request.
            if (app.Reset("Auto_3", 36000) == false)
            {
                return;
            }

            DB StrSql = new DB();
            string strSQL;

            // 删除三十天之前的信息
            string TableNo = U.TableNo(LoginName);
            // Cleanup covers the table chosen by the current user's TableNo and is not filtered by
            // U1_1_2, so it applies to every row in that table.
            string TableName = "QuaroLin_M1_" + TableNo;

            // DateDiff with "d" counts days between M1_4 and now, so rows more than 30 days old
            // are removed; now is spliced in with DateTime.Now's default text form, matching how
            // Send wrote M1_4.
            strSQL = "delete from " + TableName + " where DateDiff(\"d\",M1_4,'" + DateTime.Now + "') > 30";
            StrSql.Write(strSQL, TableName);
        }
        /******
         * Auto_Do end
         ******/
    }
}
