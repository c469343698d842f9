/*
 * Serves a search page that, depending on the request value A, either shows the bare search form
 * or lists matching entries with paging. Page_Load builds CssUrl, records the start time and calls
 * c.Login before it dispatches to D1_1 or D1_2. Both read a Search template, splice shared
 * fragments into it and split it on the {--List--} marker. Both then write the header from Begin,
 * the filled template and a.End stamped with the page's start time. D1_2 also builds a LIKE filter
 * from the search words, counts matches across numbered tables and sets up PageBelrinia for the
 * requested page. It renders each row through ListB2_SQL or ListB2_MDB, which share ListB2 for
 * placeholder substitution.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using EvviTor;

namespace LanlaTia
{
    /// <summary>
    /// 搜索
    /// </summary>
    public class LanlaTia : System.Web.UI.Page
    {
        /// <summary>
        /// Filled by reference in Page_Load through c.Login; Begin later writes LoginName and Guest
        /// into an inline script, so Login must run before any rendering.
        /// </summary>
        string LoginName = "";
        string Hidden;
        string Guest;

        //语言
        lanType lan_Type = lanType.GB2312;
        //风格
        string Style = "1";

        /// <summary>
        /// Set once at the start of Page_Load; Begin and both render methods read it, so it has to
        /// be built before D1_1 or D1_2 runs.
        /// </summary>
        string CssUrl;
        //模板目录
        string DirName = "Search";

        /// <summary>
        /// Page start time handed to a.End; D1_1 and D1_2 declare int locals with the same name,
        /// which is why they write this.BeginTime there.
        /// </summary>
        System.DateTime BeginTime;
        protected void Page_Load(object sender, EventArgs e)
        {
            // With the defaults this gives "style/1/GB2312/Search", because the enum value turns
            // into its name.
            CssUrl = "style/" + Style + "/" + lan_Type + "/" + DirName;
            BeginTime = System.DateTime.Now;

            User c = new User();
            c.Login(mbType.Search, ref LoginName, ref Hidden, ref Guest);

            Web b = new Web();
            // Only "D1_2" shows the result list; "D1_1" and any other or missing value fall back
            // to the search form.
            switch (b.ck("A"))
            {
                case "D1_1":
                    D1_1();
                    break;
                case "D1_2":
                    D1_2();
                    break;
                default:
                    D1_1();
                    break;
            }

        }
        /// <summary>
        /// 页面开始
        /// </summary>
        Object Begin(string PageEnd)
        {
            Web a = new Web();
            System.Text.StringBuilder b = new System.Text.StringBuilder();
            // The PowerBy output comes first, then the stylesheet link built from CssUrl.
            b.Append(a.PowerBy(PageEnd));

            b.Append("<link rel=stylesheet href=" + CssUrl + "\\style.css type=text/css>");

            // Publishes LoginName, CssUrl and Guest as script globals, inserted between single
            // quotes as they stand.
            b.Append("<script>");
            b.Append("LoginName='" + LoginName + "';");
            // Doubles every backslash so it survives inside the single-quoted script string.
            b.Append("CssUrl='" + CssUrl.Replace(@"\", @"\\") + "';");
            b.Append("Guest='" + Guest + "';");
            b.Append("</script>");

            return b;
        }

        void D1_1()
        {
            Web a = new Web();
            Str b = new Str();
            MB c = new MB();
            DB d = new DB();
            System.Text.StringBuilder Buffer = new System.Text.StringBuilder();
            System.Text.StringBuilder NewSQL = new System.Text.StringBuilder();

            string SearchWord = a.ckm("SearchWord");
            string SearchNB = a.ckm("SearchNB");

            //1、ABC D 无关 EFG 相关
            string Key = "";
            // Splitting on single spaces leaves empty entries for repeated spaces; these are
            // skipped, so "ab  cd" becomes Key "ab,cd,".
            string[] KeyList = SearchWord.Split(' ');
            for (int i = KeyList.Length, k = 0; k < i; k++)
            {
                Key = KeyList[k].ToString();
                if (Key.Replace(" ", "") == "") { continue; }
                NewSQL.Append("" + Key + ",");
            }
            Key = NewSQL.ToString();

            Config Conn = new Config();
            string Celection = "24";
            int EndTime = 200000;
            int BeginTime = 0;
            int ExeType = 0;
            // Fills EndTime, ExeType and the local BeginTime by reference; the starting values are
            // what is passed in.
            Conn.TableRead(Celection, ref EndTime, ref ExeType, ref BeginTime);

            //2、模版
            string TypeValue1 = "1";
            string Value = "";
            string t = "";
            // The type string t returned with the template decides which shared fragments get
            // spliced in below.
            c.Read(mbType.Search, TypeValue1, lan_Type, Style, ref Value, ref t);
            if (b.IsIn("Share_All", t))
            {
                string Share_Value1 = "";
                string t1 = "";
                c.Read(mbType.Share, "1", lan_Type, Style, ref Share_Value1, ref t1);
                Value = Value.Replace("{--Share_All--}", Share_Value1);
            }
            if (b.IsIn("Share", t))
            {
                string Share_SkinType1 = "";
                string Share_SkinValue1 = "";
                c.Read(mbType.Search, "0", lan_Type, Style, ref Share_SkinValue1, ref Share_SkinType1);
                Value = Value.Replace("{--Share--}", Share_SkinValue1);

            }
            // Splits the template on the literal {--List--} marker; a template with two markers
            // yields head, row template and tail.
            System.Text.RegularExpressions.Regex xx = new System.Text.RegularExpressions.Regex("{--List--}");
            string[] SplitArray = xx.Split(Value);
            // The search form has no list, so only head and tail are kept and the row template in
            // the middle is dropped; with fewer than three pieces the template is left as read.
            if (SplitArray.Length > 2)
            {
                //添加头部
                Buffer.Length = 0;
                Buffer.Append(SplitArray[0]);
                Buffer.Append(SplitArray[2]);
                Value = Buffer.ToString();

                //PageCode也为空
                Value = Value.Replace("{--PageCode--}", "");
            }
            string STYLE_HTML_HEAD = "";
            string Share_SkinType00 = "";

            c.Read(mbType.Share, "0", lan_Type, Style, ref STYLE_HTML_HEAD, ref Share_SkinType00);
            a.Write(Begin(STYLE_HTML_HEAD));

            Value = Value.Replace("{--CssUrl--}", CssUrl);
            // The raw search text is passed through b.ConvertToHTM10 before it goes into the page.
            Value = Value.Replace("{--SearchWord--}", b.ConvertToHTM10(SearchWord));

            a.Write(Value);
            a.Write(a.End(this.BeginTime));
        }

        void D1_2()
        {
            Web a = new Web();
            Str b = new Str();
            MB c = new MB();
            DB d = new DB();
            System.Text.StringBuilder Buffer = new System.Text.StringBuilder();
            System.Text.StringBuilder NewSQL = new System.Text.StringBuilder();

            string SearchWord = a.ckm("SearchWord");
            string SearchNB = a.ckm("SearchNB");

            //1、ABC D 无关 EFG 相关
            string Key = "";
            string[] KeyList = SearchWord.Split(' ');
            int ListNum = KeyList.Length;
            for (int k = 0; k < ListNum; k++)
            {
                Key = KeyList[k].ToString();
                if (Key.Replace(" ", "") == "") { continue; }
                NewSQL.Append("" + Key + ",");
            }
            Key = NewSQL.ToString();
            // An empty or all-space search sends the visitor back to the form through a.GoTo.
            if (Key == "") { a.GoTo("LanlaTia.aspx"); }

            Config Conn = new Config();

            string Celection = "24";
            int EndTime = 200000;
            int BeginTime = 0;
            int ExeType = 0;
            Conn.TableRead(Celection, ref EndTime, ref ExeType, ref BeginTime);

            //3、模版
            string TypeValue1 = "1";
            string STYLE_HTML_LIST = "";
            string Share_SkinType1 = "";
            string Share_SkinValue1;
            string Share_SkinType2;
            c.Read(mbType.Search, TypeValue1, lan_Type, Style, ref STYLE_HTML_LIST, ref Share_SkinType1);
            if (b.IsIn("Share_All", Share_SkinType1))
            {
                Share_SkinValue1 = "";
                Share_SkinType2 = "";
                c.Read(mbType.Share, "1", lan_Type, Style, ref Share_SkinValue1, ref Share_SkinType2);
                STYLE_HTML_LIST = STYLE_HTML_LIST.Replace("{--Share_All--}", Share_SkinValue1);
            }
            if (b.IsIn("Share", Share_SkinType1))
            {

                Share_SkinValue1 = "";
                Share_SkinType2 = "";
                c.Read(mbType.Search, "0", lan_Type, Style, ref Share_SkinValue1, ref Share_SkinType2);
                STYLE_HTML_LIST = STYLE_HTML_LIST.Replace("{--Share--}", Share_SkinValue1);

            }
            System.Text.RegularExpressions.Regex xx = new System.Text.RegularExpressions.Regex("{--List--}");
            string[] SplitArray = xx.Split(STYLE_HTML_LIST);
            // Only a template with at least two {--List--} markers gets a list; otherwise it is
            // written with its markers in place.
            if (SplitArray.Length > 2)
            {
                //添加头部
                Buffer.Length = 0;
                Buffer.Append(SplitArray[0]);

                //循环显示各个子站区
                string STYLE_HTML_HEAD, url;
                // The middle piece is the per-row template that ListB2 fills for each record.
                STYLE_HTML_HEAD = SplitArray[1].ToString();
                //SQL查询语句
                string strSQL;

                // Row link template; ListB2 fills in {--B1_TB--} and {--B2_ID--} for each record.
                url = "SyvaZa.aspx?A=D6_1&B1_TB={--B1_TB--}&B2_ID={--B2_ID--}";

                string B2_TB1 = "QuaroLin_B2";
                string dbConn1 = "";
                dbType idbType1 = dbType.Stop;
                Road ga = new Road();
                // Fills the database type and connection string for the table; they choose the
                // reader used below.
                ga.Read(B2_TB1, ref idbType1, ref dbConn1);

                PageBelrinia Page = new PageBelrinia();
                //返回类型
                int get, i;
                //字符串累计变量
                get = 1;

                //下一页（从Request[]中取出的字符）
                string get_str = a.ck("NextPage");
                // Text that is not a valid Int16 throws, is caught and leaves get at 1; a negative
                // number such as "-3" is then raised to 0.
                try
                {
                    get = Convert.ToInt16(get_str);
                }
                catch (Exception)
                {
                }
                if (get < 0)
                {
                    get = 0;
                }

                System.Text.StringBuilder USQL = new System.Text.StringBuilder();
                int SearchNum = 0;

                string s = Key;
                // Each word adds a clause that requires it in B2_18 or B2_19, joined by "and", so
                // every word must match; "ab,cd," gives two clauses and the trailing empty piece
                // is skipped.
                foreach (string x in s.Split(','))
                {
                    if (x != "")
                    {
                        // Doubles single quotes so a word such as O'Neil stays inside the SQL
                        // string literal.
                        string Word = x.Replace("'", "''");
                        USQL.Append(" ( B2_18 like '%" + Word + "%' or B2_19 like '%" + Word + "%' ) ");
                        USQL.Append(" and ");
                    }
                }

                //B2_6 审核状态 B2_7 是否推荐
                string WhereSQL = " where " + USQL + " B2_6<>'0' and B2_6<>'1' and B2_7<>1 ";
                string OrderSQL = " order by B2_1 ";
                // Counts run over tables numbered 0 to ExeType inclusive; with ExeType 2 they hit
                // QuaroLin_B2_0, QuaroLin_B2_1 and QuaroLin_B2_2, and the counts are added.
                for (i = 0; i <= ExeType; i++)
                {
                    strSQL = "select count(*) as c from " + B2_TB1 + "_" + i + WhereSQL;
                    SearchNum += d.Max(strSQL, B2_TB1);
                }

                Page.MaxDr = SearchNum;
                // Paging links carry the action, the URL-encoded search text and SearchNB, so the
                // next page repeats the same search.
                Page.Url = "D1_2&SearchWord=" + a.UrlEncode(SearchWord) + "&SearchNB=" + SearchNB + "";
                Page.PageNum = Conn.Read("33", 30);
                //获取当前页 
                //下一页（从Request[]中取出的字符）
                get_str = a.ck("NextPageInput");
                int NextPageInput = 1;
                // Same fallback as NextPage: unparsable text keeps the value 1.
                try
                {
                    NextPageInput = Convert.ToInt16(get_str);
                }
                catch (Exception)
                {
                }
                string NextPageInputYN = a.ck("NextPageInputYN");
                //传来的NextPage
                Page.NextPage = get;
                //传来的NextPageInput
                Page.NextPageInput = NextPageInput;
                Page.NextPageInputYN = NextPageInputYN;
                // Init runs after MaxDr, Url, PageNum and the three page inputs are set; BeginDr
                // and EndDr are read after it.
                Page.Init();

                strSQL = Page.Get_strSQL(ExeType, B2_TB1, WhereSQL, OrderSQL);

                // Only Access and MSSQL produce rows; for any other type the head and tail are
                // still written with no entries between them.
                switch (idbType1)
                {
                    case dbType.Access:
                        Buffer.Append(ListB2_MDB(STYLE_HTML_HEAD, url, strSQL, Page.BeginDr, Page.EndDr, dbConn1).ToString());
                        break;
                    case dbType.MSSQL:
                        Buffer.Append(ListB2_SQL(STYLE_HTML_HEAD, url, strSQL, Page.BeginDr, Page.EndDr, dbConn1).ToString());
                        break;
                }

                Buffer.Append(SplitArray[2]);
                STYLE_HTML_LIST = Buffer.ToString();

                // Page.Code("Down") supplies the page navigation for {--PageCode--}.
                STYLE_HTML_LIST = STYLE_HTML_LIST.Replace("{--PageCode--}", Page.Code("Down"));


            }
            string STYLE_HTML_HEAD00 = "";
            string Share_SkinType00 = "";

            c.Read(mbType.Share, "0", lan_Type, Style, ref STYLE_HTML_HEAD00, ref Share_SkinType00);
            a.Write(Begin(STYLE_HTML_HEAD00));

            STYLE_HTML_LIST = STYLE_HTML_LIST.Replace("{--CssUrl--}", CssUrl);
            STYLE_HTML_LIST = STYLE_HTML_LIST.Replace("{--SearchWord--}", b.ConvertToHTM10(SearchWord));

            a.Write(STYLE_HTML_LIST);
            a.Write(a.End(this.BeginTime));
        }

        /// <summary>
        /// 目录
        /// </summary>
        string ListB2(string HTM, string Url, string B1_TB, string B2_ID, string BT, string Txt)
        {
            Str a = new Str();

            // Txt goes through a.Sub with 250 and then a.ConvertToHTM before insertion, while BT
            // is inserted as passed.
            Txt = a.ConvertToHTM(a.Sub(Txt, 250));

            //替换文本,频道表,否
            HTM = HTM.Replace("{--B1_TB--}", B1_TB);
            HTM = HTM.Replace("{--B2_ID--}", B2_ID);
            HTM = HTM.Replace("{--BT--}", BT);
            HTM = HTM.Replace("{--Txt--}", Txt);

            //URL
            Url = Url.Replace("{--B1_TB--}", B1_TB);
            Url = Url.Replace("{--B2_ID--}", B2_ID);

            // The link is filled separately and then placed into {--Url--}, after the other
            // placeholders.
            HTM = HTM.Replace("{--Url--}", Url);

            //输出
            return HTM;

        }
        /// <summary>
        /// Runs the page query on SQL Server and returns a StringBuilder of rendered rows, which
        /// the caller turns into a string.
        /// </summary>
        object ListB2_SQL(string HTM, string Url, string strSQL, int BeginDr, int EndDr, string dbConn)
        {
            //变量
            System.Text.StringBuilder HT = new System.Text.StringBuilder();
            using (System.Data.SqlClient.SqlConnection Conn = new System.Data.SqlClient.SqlConnection(dbConn))
            {
                System.Data.SqlClient.SqlCommand cmdSQL = new System.Data.SqlClient.SqlCommand(strSQL);

                //查询语句
                cmdSQL.Connection = Conn;
                cmdSQL.Connection.Open();
                System.Data.SqlClient.SqlDataReader dr = cmdSQL.ExecuteReader();


                int i;
                // Reads one row per step from the start of the result set, so at most EndDr −
                // BeginDr rows are emitted; BeginDr 30 and EndDr 60 allow up to 30. Once the
                // reader is exhausted, the remaining steps add nothing.
                for (i = BeginDr; i < EndDr; i++)
                {
                    if (dr.Read())
                    {
                        HT.Append(ListB2(HTM, Url, dr["B1_TB"].ToString(), dr["B2_ID"].ToString(), dr["B2_18"].ToString(), dr["B2_19"].ToString()));
                    }
                }

                cmdSQL.Connection.Close();
                Conn.Close();
            }
            return HT;

        }
        /// <summary>
        /// OleDb counterpart of ListB2_SQL for Access, with the same row loop and the same columns
        /// read.
        /// </summary>
        object ListB2_MDB(string HTM, string Url, string strSQL, int BeginDr, int EndDr, string dbConn)
        {
            //变量
            System.Text.StringBuilder HT = new System.Text.StringBuilder();

            //这是MDB的代码
            using (System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(dbConn))
            {
                System.Data.OleDb.OleDbCommand cmdSQL = new System.Data.OleDb.OleDbCommand(strSQL);

                //查询语句
                cmdSQL.Connection = Conn;
                cmdSQL.Connection.Open();
                System.Data.OleDb.OleDbDataReader dr = cmdSQL.ExecuteReader();

                int i;
                // As in ListB2_SQL, this gives up to EndDr − BeginDr rows taken from the first
                // rows the query returns.
                for (i = BeginDr; i < EndDr; i++)
                {
                    if (dr.Read())
                    {
                        HT.Append(ListB2(HTM, Url, dr["B1_TB"].ToString(), dr["B2_ID"].ToString(), dr["B2_18"].ToString(), dr["B2_19"].ToString()));
                    }
                }

                cmdSQL.Connection.Close();
                Conn.Close();
            }
            return HT;

        }
    }
}
