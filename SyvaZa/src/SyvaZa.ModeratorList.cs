/*
 * Renders a moderator listing of threads for one category and carries out moderator actions on
 * posts: deleting a reply or thread, removing whole threads, and marking posts as passed. The
 * listing fills one markup string by splitting it at marker pairs, then fills the marked sections
 * with pinned rows from four tiers and a page of ordinary rows. Rows are read from numbered table
 * sets (QuaroLin_B1_n, QuaroLin_B2_n), and n comes from a B1_TB value or a loop over TableNum. The
 * delete paths lower site-wide Config counters "50" and "51" and per-user U3_* counters, then set
 * B2_6 or B1_5 to '0'. Check_Pass sets B2_7=9, and CheckDelToRec skips rows with that value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;
using System.Data.OleDb;
using EvviTor;

namespace SyvaZa
{
    public partial class SyvaZa:System.Web.UI.Page
    {
        #region private object Read_MDB
        /// <summary>
        /// Runs strSQL once and calls Read for up to EndDr − BeginDr rows from the start of the
        /// reader, without skipping BeginDr rows first; with BeginDr=30 and EndDr=60 it makes at
        /// most 30 calls. When the reader runs out early, the remaining iterations find no row and
        /// append nothing. B2_ID_Root is passed by ref through every call, so a change made for one
        /// row is seen by the next. The built StringBuilder is returned typed as object.
        /// </summary>
        private object Read_MDB(Boolean IsNull68, Boolean IsBZ, Boolean IsAD, string NewSet, string VoteHTML, string ActHTML, string AgHTML, string CodeHTML, string HTM, string Code2_5, ref string B2_ID_Root, string strSQL, int BeginDr, int EndDr, string dbConn)
        {

            StringBuilder L = new StringBuilder();
            using (OleDbConnection connObj = new OleDbConnection(dbConn))
            {
                OleDbCommand com = new OleDbCommand(strSQL);
                com.Connection = connObj;
                com.Connection.Open();
                OleDbDataReader dr = com.ExecuteReader();
                for (int i = BeginDr; i < EndDr; i += 1)
                {
                    if (dr.Read())
                    {
                        // Each column named here must exist in the query result, or the indexer
                        // throws and the whole page build stops.
                        L.Append(Read(IsNull68,IsBZ,IsAD,NewSet,VoteHTML,ActHTML,AgHTML,CodeHTML,HTM,Code2_5,ref B2_ID_Root,dr["U1_1"].ToString(), dr["B1_ID"].ToString(), dr["B1_TB"].ToString(), dr["T1_ID"].ToString(), dr["T1_TB"].ToString(), dr["F1_ID"].ToString(), dr["F1_TB"].ToString(), dr["A1_ID"].ToString(), dr["A1_TB"].ToString(), dr["NB1_ID"].ToString(), dr["B2_ID"].ToString(), dr["SubID"].ToString(), dr["B2_1"].ToString(), dr["B2_2"].ToString(), dr["B2_3"].ToString(), dr["B2_4"].ToString(), dr["B2_5"].ToString(), dr["B2_6"].ToString(), dr["B2_9"].ToString(), dr["B2_13"].ToString(), dr["B2_14"].ToString(), dr["B2_16"].ToString(), dr["B2_17"].ToString(), dr["B2_18"].ToString(), dr["B2_19"].ToString(), dr["B2_20"].ToString()));
                    }
                }
                com.Connection.Close();
                connObj.Close();
            }
            return L;
        }
        #endregion

        #region public void Act
        /// <summary>
        /// Runs the three-argument Act with the page's LoginName as the acting user.
        /// </summary>
        public void Act(string F1_ID, string F1_TB)
        {
            Act(F1_ID, F1_TB, LoginName);
        }
        #endregion

        #region public void ActAdmin
        /// <summary>
        /// Forwards to the five-argument ActAdmin with the current LoginName appended.
        /// </summary>
        public void ActAdmin(string F1_ID, string F1_TB, string F2_ID, string F2_2)
        {
            ActAdmin(F1_ID, F1_TB, F2_ID, F2_2, LoginName);
        }
        #endregion

        #region public void AgreeOnRecord
        /// <summary>
        /// Forwards to Ag with the current LoginName appended.
        /// </summary>
        public void AgreeOnRecord(string A1_ID, string A1_TB)
        {
            Ag(A1_ID, A1_TB, LoginName);
        }
        #endregion

        #region public void List_Admin
        /// <summary>
        /// Builds the page in a fixed order: the opening markup, then the category section, then
        /// the closing markup with timing from BeginTime. In the category section, marker splits
        /// must happen before the List split, so that the {--ListTopHTML--} placeholder survives
        /// inside the list segments and is replaced only after B is assembled.
        /// </summary>
        public void List_Admin(string NB1_ID)
        {
            MB TemplateLoader = new MB();
            NB CategoryTree = new NB();
            DB Database = new DB();
            Web Web = new Web();
            StringBuilder L = new StringBuilder();
            StringBuilder B = new StringBuilder();
            StringBuilder T = new StringBuilder();
            if (NB1_ID == "") { Web.GoTo("SyvaZa.aspx"); }
            // Only an all-digit NB1_ID may reach the SQL strings below, because it is joined into
            // them as raw text.
            if (NB1_ID != null && NB1_ID != "" && !Regex.IsMatch(NB1_ID, "^[0-9]+$")) { Web.GoTo("SyvaZa.aspx"); return; }

            #region Begin
            string MB1_ID = "", MB1_HTML = "";
            TemplateLoader.Read(mbType.Share, "0", lan_Type, Style, ref MB1_ID, ref MB1_HTML);
            Web.Write(Begin(MB1_HTML));
            #endregion

            #region Code2_5_List
            string MB13_ID = "12";
            string MB13_ID_HTML = "", MB13_ID_Tags = "";
            TemplateLoader.Read(mbType.BBS, MB13_ID, lan_Type, Style, ref MB13_ID_HTML, ref MB13_ID_Tags);
            string NB1_1 = CategoryTree.Read(NB1_ID, "NB1_1");
            string NB1_2 = CategoryTree.Read(NB1_ID, "NB1_2");
            // Builds NB1_ID plus its descendants as a comma list, and TrimEnd drops a trailing
            // comma. For "5" with descendants "7,8," the result is "5,7,8"; with no descendants it
            // is just "5".
            L.Append(NB1_ID).Append(",").Append(CategoryTree.SubID_All(NB1_ID));
            string SubID_All = L.ToString().TrimEnd(',');
            string SID = CategoryTree.SID(NB1_ID), PaNB1_ID = CategoryTree.ParentID(NB1_ID);
            string PaNB1_1 = CategoryTree.Read(PaNB1_ID, "NB1_1");
            string PaNB1_2 = CategoryTree.Read(PaNB1_ID, "NB1_2");
            
            Regex IsRoot = new Regex("{--IsRoot--}");
            // Splitting "A{--IsRoot--}B{--IsRoot--}C" gives ["A","B","C"]. B is kept only when
            // NB1_ID differs from SID, so at the SID node the result is "AC". Segments after the
            // third are dropped, and a single marker (two parts) leaves the markup untouched.
            string[] IsRoot_S = IsRoot.Split(MB13_ID_HTML);
            if (IsRoot_S.Length > 2)
            {
                B.Length = 0;
                B.Append(IsRoot_S[0]);
                if (NB1_ID != SID) { B.Append(IsRoot_S[1]); }
                B.Append(IsRoot_S[2]);
                MB13_ID_HTML = B.ToString();
            }
            string Code = "SyvaZa.aspx?A=D2_3";
            
            MB13_ID_HTML = Code2_5_List(CategoryTree, MB13_ID_HTML, MB13_ID_Tags, Code, CssUrl, SID, NB1_ID, NB1_1, NB1_2, PaNB1_ID, PaNB1_1, PaNB1_2);
            MB13_ID_HTML = MB13_ID_HTML.Replace("{--NB1_ID--}", NB1_ID);

            Str Str = new Str();
            // Each shared fragment is fetched only when its tag name appears in MB13_ID_Tags, so
            // markup without that placeholder costs no extra read.
            if (Str.IsIn("Share_All", MB13_ID_Tags)) { string MB2_ID = "1"; string MB2_ID_HTML = "", MB2_ID_Tags = ""; TemplateLoader.Read(mbType.Share, MB2_ID, lan_Type, Style, ref MB2_ID_HTML, ref MB2_ID_Tags); MB13_ID_HTML = MB13_ID_HTML.Replace("{--Share_All--}", MB2_ID_HTML); }
            if (Str.IsIn("Share", MB13_ID_Tags)) { string MB4_ID = "0"; string MB4_ID_HTML = "", MB4_ID_Tags = ""; TemplateLoader.Read(mbType.BBS, MB4_ID, lan_Type, Style, ref MB4_ID_HTML, ref MB4_ID_Tags); MB13_ID_HTML = MB13_ID_HTML.Replace("{--Share--}", MB4_ID_HTML); }
            
            
            MB13_ID_HTML = MB13_ID_HTML.Replace("{--CssUrl--}", CssUrl);
            
            Regex ListTop = new Regex("{--ListTop--}");
            string[] ListTop_S = ListTop.Split(MB13_ID_HTML);
            // The section between the two ListTop markers is cut out and replaced by a
            // placeholder, which is filled near the end with the four pinned tiers collected in T.
            if (ListTop_S.Length > 2) { string ListTopHTML = ListTop_S[1].ToString(); MB13_ID_HTML = ListTop_S[0].ToString() + "{--ListTopHTML--}" + ListTop_S[2].ToString(); }
            

             Regex List = new Regex("{--List--}");
            string[] List_S = List.Split(MB13_ID_HTML);
            // List_S[1] is the per-row template for both pinned and paged rows. B gathers the part
            // before it, the rendered rows and the part after it.
            if (List_S.Length > 2)
            {
                string NB1_IDS = NB1_ID + "," + CategoryTree.SubID_All(NB1_ID);
                NB1_IDS = NB1_IDS.TrimEnd(',');
                B.Length = 0;
                B.Append(List_S[0]);
                string ListHTML = List_S[1].ToString();

                string TableName = "QuaroLin_B1";
                string x = " where NB1_ID in(" + NB1_IDS + ") and B1_7='' and B1_5<>'0' and B1_6=9 ";//B1_7='' 不是置顶消息，B1_5<>'0'不是删除消息
                string TablePage_24 = "TablePage_24_" + NB1_ID; //表分页缓存
                string MB24_ID = "24";
                int TableRows = 200000;
                int TableNum = 0;
                int NumCount = 0;
                Config Config = new Config();
                // TableRows, NumCount and TableNum keep the defaults shown unless TableRead
                // overwrites them through ref. TableNum is the highest table suffix, so every loop
                // below visits TableNum + 1 tables.
                Config.TableRead(MB24_ID, ref TableRows, ref NumCount, ref TableNum);
                string cs = "";
                dbType dType = default(dbType);
                Road Road = new Road();
                // Road.Read sets the database kind and the connection string cs. A kind other than
                // Access or MSSQL matches neither switch case, so T stays empty and no list rows
                // are appended.
                Road.Read(TableName, ref dType, ref cs);
                switch (dType)
                {
                    case dbType.Access:
                        {
                            L.Length = 0;
                            // Pinned rows go into T in four tiers, in this order: B1_7='4' from
                            // every category, '3' from NB1_ID plus SID's descendants, '2' from
                            // NB1_ID's descendants, and '1' from NB1_ID alone. Each tier scans
                            // every table from _0 to _TableNum.
                            for (int i = 0; i <= TableNum; i += 1)
                            {
                                string strSQL = "select * from " + TableName + "_" + i + "  where B1_5<>'0' and B1_7='4' ";
                                L.Append(ListTop_MDB(ListHTML, MB13_ID_Tags, strSQL, cs));
                            }
                            T.Append(L); L.Length = 0;
                            // This tier widens to SID's whole subtree. For NB1_ID "7" with SID "5"
                            // whose descendants are "7,8", the list becomes "7,7,8".
                            SubID_All = NB1_ID + "," + CategoryTree.SubID_All(SID);
                            SubID_All = SubID_All.TrimEnd(',');
                            for (int i = 0; i <= TableNum; i += 1)
                            {
                                string strSQL = "select * from " + TableName + "_" + i + "  where B1_5<>'0' and NB1_ID in(" + SubID_All + ") and B1_7='3' ";
                                L.Append(ListTop_MDB(ListHTML, MB13_ID_Tags, strSQL, cs));
                            }
                            T.Append(L); L.Length = 0;
                            // SubID_All is rebuilt from NB1_ID here because the previous tier
                            // replaced it with SID's subtree.
                            SubID_All = NB1_ID + "," + CategoryTree.SubID_All(NB1_ID);
                            SubID_All = SubID_All.TrimEnd(',');
                            for (int i = 0; i <= TableNum; i += 1)
                            {
                                string strSQL = "select * from " + TableName + "_" + i + "  where B1_5<>'0' and NB1_ID in(" + SubID_All + ") and B1_7='2' ";
                                L.Append(ListTop_MDB(ListHTML, MB13_ID_Tags, strSQL, cs));
                            }
                            T.Append(L); L.Length = 0;
                            for (int i = 0; i <= TableNum; i += 1)
                            {
                                string strSQL = "select * from " + TableName + "_" + i + "  where B1_5<>'0' and NB1_ID =" + NB1_ID + " and B1_7='1' ";
                                L.Append(ListTop_MDB(ListHTML, MB13_ID_Tags, strSQL, cs));
                            }
                            T.Append(L);
                            break;
                        }
                    case dbType.MSSQL:
                        {
                            L.Length = 0;
                            // Same four tiers and same order as the Access branch, rendered
                            // through ListTop_SQL.
                            for (int i = 0; i <= TableNum; i += 1)
                            {
                                string strSQL = "select * from " + TableName + "_" + i + "  where B1_5<>'0' and B1_7='4' ";
                                L.Append(ListTop_SQL(ListHTML, MB13_ID_Tags, strSQL, cs));
                            }
                            T.Append(L); L.Length = 0;
                            SubID_All = NB1_ID + "," + CategoryTree.SubID_All(SID);
                            SubID_All = SubID_All.TrimEnd(',');
                            for (int i = 0; i <= TableNum; i += 1)
                            {
                                string strSQL = "select * from " + TableName + "_" + i + "  where B1_5<>'0' and NB1_ID in(" + SubID_All + ") and B1_7='3' ";
                                L.Append(ListTop_SQL(ListHTML, MB13_ID_Tags, strSQL, cs));
                            }
                            T.Append(L); L.Length = 0;
                            SubID_All = NB1_ID + "," + CategoryTree.SubID_All(NB1_ID);
                            SubID_All = SubID_All.TrimEnd(',');
                            for (int i = 0; i <= TableNum; i += 1)
                            {
                                string strSQL = "select * from " + TableName + "_" + i + "  where B1_5<>'0' and NB1_ID in(" + SubID_All + ") and B1_7='2' ";
                                L.Append(ListTop_SQL(ListHTML, MB13_ID_Tags, strSQL, cs));
                            }
                            T.Append(L); L.Length = 0;
                            for (int i = 0; i <= TableNum; i += 1)
                            {
                                string strSQL = "select * from " + TableName + "_" + i + "  where B1_5<>'0' and NB1_ID =" + NB1_ID + " and B1_7='1' ";
                                L.Append(ListTop_SQL(ListHTML, MB13_ID_Tags, strSQL, cs));
                            }
                            T.Append(L);
                            break;
                        }
                }
                PageBelrinia PageBelrinia = new PageBelrinia(); int MaxDr = 0; string cookie;
                // The paged list counts and selects only unpinned rows (B1_7='0') that are not
                // removed and have B1_6 other than 1, within NB1_ID and its descendants.
                x = " where NB1_ID in(" + NB1_IDS + ") and B1_5<>'0' and B1_6<>1 and B1_7='0'";
                string strSQL2 = "order by B1_2";

                // The total row count is summed over every table, so paging covers all the tables
                // together.
                for (int i = 0; i <= TableNum; i += 1) { string strSQL = "select count(*) as c from " + TableName + "_" + i + x; MaxDr += Database.Max(strSQL, TableName); }
                PageBelrinia.MaxDr = MaxDr;
                PageBelrinia.Url = "D5_1&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1;

                // Config key "33" is read with 30 as the second argument, and the result sets the
                // page size.
                int NextPage = 30; PageBelrinia.PageNum = Config.Read("33", NextPage);
                // A missing, non-numeric or out-of-range cookie throws inside Convert.ToInt16. The
                // catch then keeps the default of 1.
                int iNextPage = 1; cookie = Web.ck("NextPage"); try { iNextPage = System.Convert.ToInt16(cookie); } catch (Exception e) { }
                int NextPageInput = 1; cookie = Web.ck("NextPageInput"); try { NextPageInput = System.Convert.ToInt16(cookie); } catch (Exception e) { }
                string NextPageInputYN=Web.ck("NextPageInputYN");
                PageBelrinia.NextPage = iNextPage;
                PageBelrinia.NextPageInput = NextPageInput;
                PageBelrinia.NextPageInputYN = NextPageInputYN;
                // Init must run after MaxDr, PageNum and the cookie values are set, because
                // BeginDr, EndDr and the SQL from Get_strSQL are read from the object afterwards.
                PageBelrinia.Init();
                string PageSQL = PageBelrinia.Get_strSQL(NumCount, TableName, x, strSQL2);
                switch (dType)
                {
                    case dbType.Access:
                        {
                            B.Append(List_MDB(ListHTML, MB13_ID_Tags, PageSQL, PageBelrinia.BeginDr, PageBelrinia.EndDr, cs));
                            break;
                        }
                    case dbType.MSSQL:
                        {
                            B.Append(List_SQL(ListHTML, MB13_ID_Tags, PageSQL, PageBelrinia.BeginDr, PageBelrinia.EndDr, cs));
                            break;
                        }
                }
                B.Append(List_S[2]);
                MB13_ID_HTML = B.ToString();
                // T holds the pinned tiers, and it fills the placeholder left in place of the
                // ListTop section.
                MB13_ID_HTML = MB13_ID_HTML.Replace("{--ListTopHTML--}", T.ToString());
                MB13_ID_HTML = MB13_ID_HTML.Replace("{--PageCode--}", PageBelrinia.Code("Down"));
            }
            Web.Write(MB13_ID_HTML);
            #endregion

            #region End
            Web.Write(Web.End(BeginTime));
            #endregion
        }
        #endregion

        #region public void DelText
        /// <summary>
        /// Removes one post for a logged-in user, then redirects. A first post (SubID "0") lowers
        /// counter "50"; every post lowers "51". The author loses U3_5 points (Config "16", default
        /// 2, for a first post; "17", default 1, for a reply), one U3_6, and one U3_7 when B2_6 is
        /// "4".
        /// </summary>
        public void DelText(string B1_TB, string B2_ID)
        {
            User User = new User();
            if (!User.Online(LoginName, "")) { return; }
            if (!Regex.IsMatch(B1_TB ?? "", "^[0-9]+$") || !Regex.IsMatch(B2_ID ?? "", "^[0-9]+$")) { return; }
            Config Config = new Config();
            DB Database = new DB();
            App App = new App();
            Web Web = new Web();
            int AMaxDr = 0;
            int Max1_ID = Config.Read("16", 2);
            int Max2_ID = Config.Read("17", 1);
            // Every slot starts as "" so that a column Database.Read does not fill still yields an
            // empty string when ToString is called below.
            string[] Str = new string[9]; for (int i = 0; i < 9; i += 1) { Str[i] = ""; }
            string TableName2 = "QuaroLin_B2_" + B1_TB;
            string strSQL2 = "select NB1_ID,U1_1,SubID,B1_ID,B2_6 from " + TableName2 + " where B2_ID=" + B2_ID;
            Database.Read(strSQL2, TableName2, "NB1_ID,U1_1,SubID,B1_ID,B2_6", ref Str);
            string NB1_ID = Str[0].ToString();
            string U1_1 = Str[1].ToString();
            string SubID = Str[2].ToString();
            string B1_ID = Str[3].ToString();
            string B2_6 = Str[4].ToString();
            if (SubID == "0")
            {
                AMaxDr = System.Convert.ToInt32(Config.Read("50", 0)) - 1; Config.Write("50", AMaxDr.ToString());
            }
            AMaxDr = System.Convert.ToInt32(Config.Read("51", 0)) - 1; Config.Write("51", AMaxDr.ToString());
            // For a reply, the thread starter (the U1_1 of the B1 row) loses one U3_25 if they are
            // not the reply's author. A reply by the starter does not change that counter.
            if (SubID != "0")
            {
                string TableName1 = "QuaroLin_B1_" + B1_TB;
                string strSQL1 = "select U1_1 from " + TableName1 + " where B1_ID=" + B1_ID;
                string U1_1_1 = Database.Read(strSQL1, TableName1, "U1_1");
                if (U1_1 != U1_1_1) { User.Flash(U1_1_1); User.Update(U1_1_1, "U3_25", Convert.ToInt32(User.ReadCache(U1_1_1, "U3_25")) - 1, "QuaroLin_U3"); }
                Max1_ID = Max2_ID;
            }
            User.Flash(U1_1);
            User.Update(U1_1, "U3_5", Convert.ToInt32(User.ReadCache(U1_1, "U3_5")) - Max1_ID, "QuaroLin_U3");
            User.Update(U1_1, "U3_6", Convert.ToInt32(User.ReadCache(U1_1, "U3_6")) - 1, "QuaroLin_U3");
           if (B2_6 == "4") { User.Update(U1_1, "U3_7", Convert.ToInt32(User.ReadCache(U1_1, "U3_7")) - 1, "QuaroLin_U3"); }
            string TableName2_1 = "QuaroLin_B2_" + B1_TB;
            string strSQL2_1 = "update " + TableName2_1 + " set B2_6='0' where B2_ID=" + B2_ID;
            Database.Write(strSQL2_1, TableName2_1);
            // This runs after B2_6 was set to '0', so the removed post is not counted. When no
            // post in the thread remains with B2_6<>'0', the thread itself gets B1_5='0' and the
            // user is sent back to the category list instead of the thread.
            if (SubID == "0")
            {
                string TableName2_0 = "QuaroLin_B2_" + B1_TB;
                string strSQL2_0 = "select B2_ID from " + TableName2_0 + " where B1_ID=" + B1_ID + " and B2_6<>'0' ";
                if (Database.IsNull(strSQL2_0, TableName2_0))
                {
                    string TableName1_1 = "QuaroLin_B1_" + B1_TB;
                    string strSQL1_1 = "update " + TableName1_1 + " set B1_5='0' where B1_ID=" + B1_ID;
                    Database.Write(strSQL1_1, TableName1_1);
                    App.Del("TablePage_24_DelRev_" + NB1_ID);
                    Web.GoTo("SyvaZa.aspx?A=D2_3&NB1_ID=" + NB1_ID); return;
                }
            }
            App.Del("TablePage_24_DelRev_" + NB1_ID);
            Web.GoTo("SyvaZa.aspx?A=D3_1&NB1_ID=" + NB1_ID + "&B1_ID=" + B1_ID + "&B1_TB=" + B1_TB);
        }
        #endregion

        #region private void DelSubjectToRec
        /// <summary>
        /// B1_ID is a comma list of thread ids, and entries that are not all digits are skipped.
        /// Each id's table suffix comes from Web.cf under key "B1_TB" + id, so "17" uses "B1_TB17",
        /// and a non-numeric suffix skips that id. For each thread, counter "50" falls by 1 and
        /// "51" falls by the thread's post count.
        /// </summary>
        private void DelSubjectToRec(string B1_ID)
        {
            Config Config = new Config();
            DB Database = new DB();
            Web Web = new Web();
            App App = new App();
            User User = new User();
            int AMaxDr = 0;
            int Max = 1;
            int Max1_ID = Config.Read("16", 2);
            int Max2_ID = Config.Read("17", 2);
            // The array is reused across loop iterations, and its slots start as "" so ToString
            // never sees null.
            string[] Str = new string[10]; for (int i = 0; i < 10; i += 1) { Str[i] = ""; }

            foreach (string B1_ID1 in B1_ID.Split(','))
            {
                if (!Regex.IsMatch(B1_ID1, "^[0-9]+$")) { continue; }
                string B1_TB_A = "B1_TB" + B1_ID1;
                string B1_TB = Web.cf(B1_TB_A); if (!Regex.IsMatch(B1_TB ?? "", "^[0-9]+$")) { continue; }
                string TableName2 = "QuaroLin_B2_" + B1_TB;
                string strSQL2 = "select count(*) as c from " + TableName2 + " where B1_ID=" + B1_ID1;
                Max = Database.Max(strSQL2, TableName2);
                string strSQL2_1 = "select NB1_ID,U1_1 from " + TableName2 + " where B1_ID=" + B1_ID1;
                Database.Read(strSQL2_1, TableName2, "NB1_ID,U1_1", ref Str);
                string NB1_ID = Str[0].ToString();
                string U1_1 = Str[1].ToString();
                // When the thread's category is known, that category's page cache entry is
                // removed.
                if (NB1_ID != "")
                {
                    TableName2 = "QuaroLin_NB1";
                    string strSQL_NB1 = "update QuaroLin_NB1 set NB1_6=NB1_6-1,NB1_7=NB1_7-" + Max + " where NB1_ID=" + NB1_ID;
                    App.Del("TablePage_24_" + NB1_ID);
                }
                AMaxDr = System.Convert.ToInt32(Config.Read("50", 0)) - 1; Config.Write("50", AMaxDr.ToString());
                AMaxDr = System.Convert.ToInt32(Config.Read("51", 0)) - Max; Config.Write("51", AMaxDr.ToString());
                TableName2 = "QuaroLin_B2_" + B1_TB;
                // Max is reused here for the number of SubID=0 rows in the thread written by
                // someone other than U1_1, and the author's U3_25 drops by that amount. Doubling
                // single quotes keeps a quote in the name inside the SQL literal.
                string strSQL2_2 = "select count(*) as c from " + TableName2 + " where U1_1<>'" + U1_1.Replace("'", "''") + "' and SubID=0 and B1_ID=" + B1_ID1;
                Max = Database.Max(strSQL2_2, TableName2);
                try { User.Flash(U1_1); User.Update(U1_1, "U3_25", Convert.ToInt32(User.ReadCache(U1_1, "U3_25")) - Max, "QuaroLin_U3"); }
                catch (Exception e) { }
                // Del runs before the B2 and B1 rows are flagged '0'.
                Del(B1_ID1, B1_TB);
                string strSQL2_3 = "update " + TableName2 + " set B2_6='0' where B1_ID=" + B1_ID1;
                Database.Write(strSQL2_3, TableName2);
                string TableName1 = "QuaroLin_B1_" + B1_TB;
                string strSQL1 = "update " + TableName1 + " set B1_5='0' where B1_ID=" + B1_ID1;
                Database.Write(strSQL1, TableName1);
            }
            // The cache behind NB is cleared once, after all listed threads are processed.
            NB CategoryTree = new NB(); CategoryTree.Clear();
        }
        #endregion

        #region public void CheckDelToRec
        /// <summary>
        /// Deletes one post that Check_Pass has not marked, since rows with B2_7=9 are excluded
        /// from the read. Counter "51" always falls by one. For a first post, counter "50" also
        /// falls by one, U3_25 drops by the count of SubID=0 rows by other users, and the thread
        /// gets B1_5='0'.
        /// </summary>
        public void CheckDelToRec(string B2_ID, string B1_TB)
        {
            if (!Regex.IsMatch(B2_ID ?? "", "^[0-9]+$") || !Regex.IsMatch(B1_TB ?? "", "^[0-9]+$")) { return; }
            Web Web = new Web();
            Config Config = new Config();
            DB Database = new DB();
            User User = new User();
            Str Str1 = new Str();
            Potence Potence = new Potence();
            int AMaxDr = 0;
            int Max = 1;
            int Max1_ID = Config.Read("16", 2);
            int Max2_ID = Config.Read("17", 2);
            string[] Str = new string[10]; for (int i = 0; i < 10; i += 1) { Str[i] = ""; }
            string TableName2 = "QuaroLin_B2_" + B1_TB;
            string strSQL2 = "select * from " + TableName2 + " where B2_ID=" + B2_ID + " and B2_7<>9";
            Database.Read(strSQL2, TableName2, "NB1_ID,U1_1,SubID,B1_ID", ref Str);
            string NB1_ID = Str[0].ToString();
            string U1_1 = Str[1].ToString();
            string SubID = Str[2].ToString();
            string B1_ID = Str[3].ToString();
            if (U1_1 == "") { Web.WriteEnd(); }
            // The permission test passes when LoginName appears in Config key "73"; otherwise it
            // depends on Potence.IsNull for key "68".
            if (!Str1.IsIn(LoginName, Config.Read("73")))
            { if (Potence.IsNull(LoginName, "68")) { Web.Write("<script>alert('没有权限！')</script>"); Web.GoTo("SyvaZa.aspx?A=D2_3&NB1_ID=" + NB1_ID); } }
            {
                AMaxDr = System.Convert.ToInt32(Config.Read("51", 0)) - 1; Config.Write("51", AMaxDr.ToString());
                if (SubID == "0")
                {
                    AMaxDr = System.Convert.ToInt32(Config.Read("50", 0)) - 1; Config.Write("50", AMaxDr.ToString());
                    TableName2 = "QuaroLin_B2_" + B1_TB;
                    string strSQL2_2 = "select count(*) as c from " + TableName2 + " where U1_1<>'" + U1_1.Replace("'", "''") + "' and SubID=0 and B1_ID=" + B1_ID;
                    Max = Database.Max(strSQL2_2, TableName2);
                    try { User.Flash(U1_1); User.Update(U1_1, "U3_25", Convert.ToInt32(User.ReadCache(U1_1, "U3_25")) - Max, "QuaroLin_U3"); }
                    catch (Exception e) { }
                    string TableName1 = "QuaroLin_B1_" + B1_TB;
                    string strSQL1 = "update " + TableName1 + " set B1_5='0' where B1_ID=" + B1_ID;
                    Database.Write(strSQL1, TableName1);
                }
                    // The author loses Max1_ID (Config "16", default 2) from U3_5 whether the post
                    // is a first post or a reply, together with one U3_6. Failures from reading
                    // the cached values are swallowed.
                    User.Flash(U1_1);
                try
                {
                    User.Update(U1_1, "U3_5", Convert.ToInt32(User.ReadCache(U1_1, "U3_5")) - Max1_ID, "QuaroLin_U3");
                    User.Update(U1_1, "U3_6", Convert.ToInt32(User.ReadCache(U1_1, "U3_6")) - 1, "QuaroLin_U3");
                }
                catch (Exception e) { }
                    TableName2 = "QuaroLin_B2_" + B1_TB;
                    string strSQL2_3 = "update " + TableName2 + " set B2_6='0' where B2_ID=" + B2_ID;
                    Database.Write(strSQL2_3, TableName2);

                    NB CategoryTree = new NB(); App App = new App();
                    CategoryTree.Clear();
                    // The cache key here uses the "_Del_" prefix, which differs from the keys
                    // removed by DelText and DelSubjectToRec.
                    App.Del("TablePage_24_Del_"+NB1_ID);
                    Web.Write("<script>window.close()</script>");
            }
        }
        #endregion

        #region public void Check_Pass
        /// <summary>
        /// Access is refused only when Potence.IsNull is true for both keys "72" and "68" and
        /// LoginName is not listed in Config key "73". Any one of these is enough to pass.
        /// </summary>
        public void Check_Pass(string B2_ID, string B1_TB, string B1_ID, string SubID)
        {
            Web Web = new Web();
            Str Str1 = new Str();
            Potence Potence = new Potence();
            Config Config = new Config();
            Boolean IsNull68 = Potence.IsNull(LoginName, "68");
            Boolean IsNull72 = Potence.IsNull(LoginName, "72");
            if (IsNull72)
                {
                    if (IsNull68)
                    {
                        if (!Str1.IsIn(LoginName, Config.Read("73")))
                        {
                       Web.Write("<script>alert('没有权限！')</script>");
                       Web.GoTo("SyvaZa.aspx");
                        }
                    }
                }
            if (!Regex.IsMatch(B2_ID ?? "", "^[0-9]+$") || !Regex.IsMatch(B1_TB ?? "", "^[0-9]+$")) { return; }
            string strSQL2, TableName2;
            DB Database = new DB();
            // B2_7=9 is set only on posts not already removed (B2_6<>'0'). CheckDelToRec no longer
            // finds a post once it carries this value.
            TableName2 = "QuaroLin_B2_" + B1_TB; strSQL2 = "update " + TableName2 + " set B2_7=9 where B2_ID=" + B2_ID + " and B2_6<>'0'"; Database.Write(strSQL2, TableName2);
            // Only a first post (SubID "0") with an all-digit B1_ID also marks its thread with
            // B1_6=9, and only while the thread is not removed.
            if (SubID == "0" && Regex.IsMatch(B1_ID ?? "", "^[0-9]+$"))
            {
                string TableName1 = "QuaroLin_B1_" + B1_TB; string strSQL1 = "update " + TableName1 + " set B1_6=9 where B1_ID=" + B1_ID + " and B1_5<>'0'"; Database.Write(strSQL1, TableName1);
            }
        }
        #endregion
    }
}
