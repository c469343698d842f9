/*
 * Renders admin pages for third-level item categories and for the items filed under a category
 * tree, writing HTML straight to the response through Web.Write. The category listers open a SQL
 * Server or OleDb reader on a query they are given, skip to the requested page, and for each
 * record look up its parent-layer ID and name before List_Show_All writes one table row.
 * Index_Show_All and Show_All_3 move a category's sort value up or down and then call Show.Clear3.
 * The public List_NB builds the breadcrumb, works out the image box size from the root category,
 * counts and pages the items, and picks List_NB_SQL or List_NB_MDB from the configured database
 * type. Those readers hand each record to the private List_NB, which lays items out two per row
 * inside a form for removing the checked items.
 */
using EvviTor;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Data.SqlClient ;
using System.Text;
namespace ObraLix
{
    public partial class Admin_Show
    {
        #region 三级与四级物品(道具)分类

        #region 列表显示 所有三级物品分类
        /// <summary>
        /// Writes one table row for a third-level category: a checkbox named Show3_ID, Show3_5, the
        /// parent layer name, a title link to the D2_4 page, the sort value between down and up
        /// arrows, male and female image markers, Show3_10 and an edit link. Show3_2, Show3_3,
        /// Show3_7, Show3_9 and Show3_11 are accepted but not written.
        /// </summary>
        void List_Show_All(string Show1_ID, string Show2_ID, string Show2_1, string M,
                string Show3_1, string Show3_2, string Show3_3, string Show3_4, string Show3_5, string Show3_6, string Show3_7,
                    string Show3_8, string Show3_9, string Show3_10, string Show3_11, string Show3_ID)
        {
            Web Web = new Web();
            Web.Write("<tr align=center class=bg5 height=20>");

            Web.Write("<td>");
            // Every row's checkbox has the same name, so a submitted form carries all the ticked
            // Show3_ID values under one field.
            Web.Write("<input type=checkbox name=Show3_ID value='" + Show3_ID + "'>");
            Web.Write("</td>");

            Web.Write("<td>" + Show3_5 + "</td>");

            Web.Write("<td align=left>" + Show2_1 + "</td>");

            Web.Write("<td align=left><a href=ObraLix.aspx?We=Admin_Show&A=D2_4&M=" + M + "&Show2_ID=" + Show2_ID + "&Show3_ID=" + Show3_ID + " style=color:#f00 target=_blank>" + Show3_1 + "</a></td>");



            Web.Write("<td>");
            // The down and up arrows both link to action D3_1 with Show3_4 set to -1 or 1; that
            // value is the step added to the stored sort value, not the new value itself.
            Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D3_1&M=" + M + "&Show1_ID=" + Show1_ID + "&Show3_ID=" + Show3_ID + "&Show3_4=-1><img src=" + CssUrl + "/show/12/Down.gif onmouseover=this.src='" + CssUrl + "/show/12/Down_on.gif' onmouseout=this.src='" + CssUrl + "/show/12/Down.gif'></a>");
            Web.Write(" " + Show3_4 + " ");
            Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D3_1&M=" + M + "&Show1_ID=" + Show1_ID + "&Show3_ID=" + Show3_ID + "&Show3_4=1><img src=" + CssUrl + "/show/12/Up.gif onmouseover=this.src='" + CssUrl + "/show/12/Up_on.gif' onmouseout=this.src='" + CssUrl + "/show/12/Up.gif'></a>");
            Web.Write("</td>");

            Web.Write("<td>");
            // A marker is shown only when the image field is non-empty; the image path itself is
            // not written.
            if (Show3_6 != "") { Web.Write("男图"); }
            Web.Write("</td>");

            Web.Write("<td>");
            if (Show3_8 != "") { Web.Write("女图"); }
            Web.Write("</td>");

            Web.Write("<td align=left>" + Show3_10 + "</td>");

            Web.Write("<td>");
            Web.Write("[ <a href=ObraLix.aspx?We=Admin_Show&A=D2_2&M=" + M + "&Show2_ID=" + Show2_ID + "&Show3_ID=" + Show3_ID + "&SelDo=2 style=color:#f00 target=_blank>修改</a> ]");
            Web.Write("</td>");


            Web.Write("</tr>");


        }
        #endregion

        #region 显示分类 & 导航按钮
        /// <summary>
        /// Adds the step in Show3_4 to the sort column of one QuaroLin_Show3 record, e.g. a stored
        /// 5 with step "-1" becomes 4, then calls Show.Clear3.
        /// </summary>
        public void Index_Show_All(string Show3_ID, string Show3_4)
        {
            DB DB = new DB();
            string SQL, DBTable;
            int Show3_ID_N, Show3_4_N;
            // Both values must parse as integers, otherwise nothing is written to the database and
            // Clear3 is not called; only the parsed numbers reach the SQL text.
            if (!int.TryParse(Show3_ID, out Show3_ID_N) || !int.TryParse(Show3_4, out Show3_4_N)) { return; }
            DBTable = "QuaroLin_Show3";
            SQL = "update QuaroLin_Show3 set Show3_4=Show3_4 + " + Show3_4_N + " where Show3_ID=" + Show3_ID_N;
            DB.Write(SQL, DBTable);

            //重置菜单分类
            Show Show = new Show();
            Show.Clear3();


        }
        #endregion
        #region 列表显示三级分类
        /// <summary>
        /// Lists one page of third-level categories from SQL Server; strSQL is the record query,
        /// dbConn the connection string, and records with index from BeginDr up to but not
        /// including EndDr are written.
        /// </summary>
        void List_Show_All_SQL(string Show1_ID, string Show1_2, string M, string strSQL, string dbConn, int BeginDr, int EndDr)
        {
            DB DB = new DB();
            string SQL, Show2_ID, Show3_1, Show3_2, Show3_3, Show3_4, Show3_5, Show3_6, Show3_7, Show3_8, Show3_9, Show3_10, Show3_11, Show3_ID;
            // Value is filled by DB.Read with Show2_ID and Show2_1 in that order; the same array
            // is reused for every record.
            string[] Value = new string[2]; Value[0] = ""; Value[1] = "";
            string Show2_1, Show2_2;
            using (SqlConnection thisConnection = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = thisConnection;
                cmd.Connection.Open();
                SqlDataReader thisDataReader = cmd.ExecuteReader();
                // Moves past the records of earlier pages; the return value of Read is ignored
                // here, so a short result simply leaves nothing for the next loop.
                for (int i = 0; i < BeginDr; i++)
                {
                    thisDataReader.Read();
                }
                // Writes at most EndDr - BeginDr rows and stops producing rows as soon as Read
                // returns false, so a last page can be shorter.
                for (int i = BeginDr; i < EndDr; i++)
                {
                    if (thisDataReader.Read())
                    {
                        Show3_ID = thisDataReader["Show3_ID"].ToString();
                        Show3_1 = thisDataReader["Show3_1"].ToString();
                        Show3_2 = thisDataReader["Show3_2"].ToString();
                        Show3_3 = thisDataReader["Show3_3"].ToString();
                        Show3_4 = thisDataReader["Show3_4"].ToString();
                        Show3_5 = thisDataReader["Show3_5"].ToString();
                        Show3_6 = thisDataReader["Show3_6"].ToString();
                        Show3_7 = thisDataReader["Show3_7"].ToString();
                        Show3_8 = thisDataReader["Show3_8"].ToString();
                        Show3_9 = thisDataReader["Show3_9"].ToString();
                        Show3_10 = thisDataReader["Show3_10"].ToString();
                        Show3_11 = thisDataReader["Show3_11"].ToString();
                        Show2_2 = thisDataReader["Show2_2"].ToString();

                        //---------------------------------------------------------------------获取 三级 菜单 图层
                        SQL = "select Show2_ID,Show2_1 from QuaroLin_Show2 where Show2_2='" + Show2_2.Replace("'", "''") + "' and Show1_2='" + (Show1_2 ?? "").Replace("'", "''") + "'";
                        // The parent layer is found by matching the record's Show2_2 and the given
                        // Show1_2; single quotes in both are doubled before being placed in the
                        // SQL string, and a null Show1_2 is treated as empty.
                        DB.Read(SQL, "QuaroLin_Show2", "Show2_ID,Show2_1", ref Value);
                        //显示 三级 菜单 图层
                        Show2_ID = Value[0].ToString();  //获取 三级 菜单 图层 ID
                        Show2_1 = Value[1].ToString();  //获取 三级 菜单 图层 名称

                        List_Show_All(Show1_ID, Show2_ID, Show2_1, M, Show3_1, Show3_2, Show3_3, Show3_4, Show3_5, Show3_6, Show3_7, Show3_8, Show3_9, Show3_10, Show3_11, Show3_ID);
                    }
                }
                cmd.Connection.Close();
                thisConnection.Close();
            }
        }
        #endregion

        #region 列表显示三级分类
        /// <summary>
        /// Same paging and per-record lookup as List_Show_All_SQL, but over an OleDb connection for
        /// Access databases.
        /// </summary>
        void List_Show_All_MDB(string Show1_ID, string Show1_2, string M, string strSQL, string dbConn, int BeginDr, int EndDr)
        {
            DB DB = new DB();
            string SQL, Show2_ID, Show3_1, Show3_2, Show3_3, Show3_4, Show3_5, Show3_6, Show3_7, Show3_8, Show3_9, Show3_10, Show3_11, Show3_ID;
            string[] Value = new string[2]; Value[0] = ""; Value[1] = "";
            string Show2_1, Show2_2;
            using (OleDbConnection thisConnection = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = thisConnection;
                cmd.Connection.Open();
                OleDbDataReader thisDataReader = cmd.ExecuteReader();
                for (int i = 0; i < BeginDr; i++)
                {
                    thisDataReader.Read();
                }
                for (int i = BeginDr; i < EndDr; i++)
                {
                    if (thisDataReader.Read())
                    {
                        Show3_ID = thisDataReader["Show3_ID"].ToString();
                        Show3_1 = thisDataReader["Show3_1"].ToString();
                        Show3_2 = thisDataReader["Show3_2"].ToString();
                        Show3_3 = thisDataReader["Show3_3"].ToString();
                        Show3_4 = thisDataReader["Show3_4"].ToString();
                        Show3_5 = thisDataReader["Show3_5"].ToString();
                        Show3_6 = thisDataReader["Show3_6"].ToString();
                        Show3_7 = thisDataReader["Show3_7"].ToString();
                        Show3_8 = thisDataReader["Show3_8"].ToString();
                        Show3_9 = thisDataReader["Show3_9"].ToString();
                        Show3_10 = thisDataReader["Show3_10"].ToString();
                        Show3_11 = thisDataReader["Show3_11"].ToString();
                        Show2_2 = thisDataReader["Show2_2"].ToString();

                        //---------------------------------------------------------------------获取 三级 菜单 图层
                        SQL = "select Show2_ID,Show2_1 from QuaroLin_Show2 where Show2_2='" + Show2_2.Replace("'", "''") + "' and Show1_2='" + (Show1_2 ?? "").Replace("'", "''") + "'";
                        DB.Read(SQL, "QuaroLin_Show2", "Show2_ID,Show2_1", ref Value);
                        //显示 三级 菜单 图层
                        Show2_ID = Value[0].ToString();  //获取 三级 菜单 图层 ID
                        Show2_1 = Value[1].ToString();  //获取 三级 菜单 图层 名称

                        List_Show_All(Show1_ID, Show2_ID, Show2_1, M, Show3_1, Show3_2, Show3_3, Show3_4, Show3_5, Show3_6, Show3_7, Show3_8, Show3_9, Show3_10, Show3_11, Show3_ID);
                    }
                }
                cmd.Connection.Close();
                thisConnection.Close();
            }
        }
        #endregion

        #endregion

        //------------------------------------------------各分类物品
        #region 显示分类 & 导航按钮
        //Show3_ID=外键   Show3_4=排序
        public void Show_All_3(string Show3_ID, string Show3_4)
        {
            // Identical to Index_Show_All: parses both arguments, adds the step to Show3_4 of the
            // matching QuaroLin_Show3 record and calls Clear3; a non-numeric argument returns
            // without any change.
            DB DB = new DB();
            string SQL, DBTable;
            int Show3_ID_N, Show3_4_N;
            if (!int.TryParse(Show3_ID, out Show3_ID_N) || !int.TryParse(Show3_4, out Show3_4_N)) { return; }
            DBTable = "QuaroLin_Show3";
            SQL = "update QuaroLin_Show3 set Show3_4=Show3_4 + " + Show3_4_N + " where Show3_ID=" + Show3_ID_N;
            DB.Write(SQL, DBTable);

            //重置菜单分类
            Show Show = new Show();
            Show.Clear3();


        }

        #region 列表 NB1_ID-   NB1_1-
        /// <summary>
        /// Renders the item list page for one category and all of its subcategories; NB1_1 and M
        /// are passed on into links and hidden fields unchanged.
        /// </summary>
        public void List_NB(string NB1_ID, string NB1_1, string M)
        {
            // An empty or non-numeric NB1_ID writes nothing at all, not even the breadcrumb.
            if (NB1_ID == "") { return; }
            int NB1_ID_N;
            if (!int.TryParse(NB1_ID, out NB1_ID_N)) { return; }
            // Re-formats the ID from its parsed value so only digits go into the SQL and HTML
            // below, e.g. "007" becomes "7".
            NB1_ID = NB1_ID_N.ToString();
            Web Web = new Web();
            DB DB = new DB();
            NB NB = new NB();
            string SQL;
            string DBTable = "QuaroLin_Show1";
            string strSQL, strSQL0, strSQL0_1;
            StringBuilder strBLDR = new StringBuilder();
            string NB1_2, NB1_2_0, NB1_NAV, NB1_ID_root;
            Web.Write("<script src=js/quarolin.js></script>");
            strSQL = "ObraLix.aspx?We=Admin_Show&A=D3_2&M=" + M;
            string[] Value = new string[7]; for (int i = 0; i < 7; i++) { Value[i] = ""; }
            //-------------------------全部子类关系
            strBLDR.Append(NB1_ID).Append(",").Append(NB.SubID_All(NB1_ID));
            // The ID list is the category itself followed by what SubID_All returns; trailing
            // commas are trimmed, so "12," with no subcategories becomes "12", giving a valid IN
            // list.
            string strBLDRStr = strBLDR.ToString();
            // A trailing comma would break the IN (...) clause used by the count and list queries.
            strBLDRStr = strBLDRStr.TrimEnd(',');
            string Show1_3_0, Show1_4_0;
            int Width = 0; int Height = 0;

            // NB.SID gives the category the size data is read from; when it equals NB1_ID the
            // category is treated as the root and the second-level breadcrumb step is left out.
            NB1_ID_root = NB.SID(NB1_ID);

            NB1_2 = NB.Read(NB1_ID, "NB1_2");
            NB1_2_0 = NB.ParentID(NB1_ID);
            NB1_NAV = NB.Read(NB1_2_0, "NB1_2");
            Web.Write("<table width=100% class=bg1 cellspacing=6>");
            Web.Write("<tr>");
            Web.Write("<td>");
            Web.Write("<table  cellspacing=2 cellpadding=2>");
            Web.Write("<tr>");
            Web.Write("<td>当前操作 > <a href=ObraLix.aspx?We=Admin_Show&A=D1_3&M=" + M + ">型象管理</a></td>");
            Web.Write("<td> > </td>");
            Web.Write("<td><a href=ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,4&NB1_1=4>形象策划</a></td>");
            Web.Write("<td> > </td>");
            Web.Write("<td onmouseover=document.all.ListRoot.style.display='' onmouseout=document.all.ListRoot.style.display='none'  style=cursor:default>");
            Web.Write("<nobr>分类总导航</nobr>");
            Web.Write(NB.ListRoot(NB1_1, strSQL, "Root", CssUrl));
            Web.Write("</td>");
            Web.Write("<td> > </td>");

            //二级分类
            if (NB1_ID_root != NB1_ID)
            {
                // Each breadcrumb cell shows its hidden drop-down list on mouseover by the element
                // ID "List" plus a category ID, which must match the IDs NB.List writes.
                Web.Write("<td onmouseover=document.all.List" + NB1_2_0 + ".style.display='' onmouseout=document.all.List" + NB1_2_0 + ".style.display='none' >");
                Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D3_2&M=2,4&NB1_1=4&NB1_ID=" + NB1_2_0 + "><nobr>" + NB1_NAV + "</nobr></a>");
                Web.Write(NB.List(NB1_2_0, strSQL, "two", CssUrl));
                Web.Write("</td>");
                Web.Write("<td> > </td>");
            }

            //本栏目导航
            Web.Write("<td ID=SmallClassName onmouseover=document.all.List" + NB1_ID + ".style.display='' onmouseout=document.all.List" + NB1_ID + ".style.display='none' >");
            Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D3_2&M=2,4&NB1_ID=" + NB1_ID + "&NB1_1=4><nobr>" + NB1_2 + "</nobr></a>");
            Web.Write(NB.List(NB1_ID, strSQL, "one", CssUrl));
            Web.Write("</td>");
            Web.Write("<td> > </td>");


            Web.Write("<td  align=right ><a href=ObraLix.aspx?We=Admin_Show&A=D3_5&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&Search=1 style=color:red>设置物品所在前台的显示分类</a></td>");
            Web.Write("</tr>");
            Web.Write("</table>");
            Web.Write("</td>");
            Web.Write("</tr>");
            Web.Write("</table>");

            //获取物品大小
            strSQL0 = " select * from QuaroLin_Show1 where NB1_ID =" + NB1_ID_root;
            // Value receives Show1_2, Show1_3 and Show1_4 of the root category, in that order,
            // into slots 0 to 2.
            DB.Read(strSQL0, DBTable, "Show1_2,Show1_3,Show1_4", ref Value);

            // Show1_2 has its single quotes doubled here once, because it is placed inside quotes
            // in both the count query and the page query.
            strSQL0_1 = Value[0].ToString().Replace("'", "''");
            Show1_3_0 = Value[1].ToString();
            Show1_4_0 = Value[2].ToString();
            // Defaults of 100 by 150 stay in use when either size field is empty.
            Width = 100;
            Height = 150;
            // Both size fields must be non-empty; a value that is not a number within Int16 range
            // makes Convert.ToInt16 throw.
            if (Show1_3_0 != "" && Show1_4_0 != "")
            {
                int Show1_3 = Convert.ToInt16(Show1_3_0);
                int Show1_4 = Convert.ToInt16(Show1_4_0);
                // A stored height over 150 is capped at 150 and the width scaled to keep the ratio
                // with integer division, e.g. Show1_3=300, Show1_4=200 gives Width = 200 * 150 /
                // 300 = 100.
                if (Show1_3 > 150)
                {
                    Width = Show1_4 * Height / Show1_3;
                }
                else
                {
                    // At 150 or below the stored height and width are used as they are.
                    Height = Show1_3;
                    Width = Show1_4;
                }
            }


            // Ck2 runs on submit and blocks it when no item checkbox is ticked.
            Web.Write("<form name=Reg method=post action='ObraLix.aspx' onsubmit=return(Ck2())>");

            Web.Write("<table width=100% class=bg1 cellspacing=1>");
            Web.Write("<tr>");
            Web.Write("<td>");
            Web.ck("Search");
            Web.Write("<table width=100% class=bg1 cellspacing=1>");
            Web.Write("<link rel=stylesheet href=" + CssUrl + "/Page.css type=text/css>");
            DBTable = "QuaroLin_Show4";
            SQL = "";
            dbType dbType = new dbType();
            Road R = new Road();
            // R.Read fills dbType and puts into SQL the value that is later passed to the list
            // readers as their connection string.
            R.Read(DBTable, ref dbType, ref SQL);
            PageBelrinia Page = new PageBelrinia();
            int MaxDr;
            int NextPage;
            string s;
            int NextPageInput;
            string YN;

            // Counts the items in the category and all subcategories that also carry the root's
            // Show1_2, giving the total Page uses to size the pager.
            strSQL0 = "select count(*) as c from " + DBTable + "  where NB1_ID in (" + strBLDRStr + ") and Show1_2='" + strSQL0_1 + "'";
            MaxDr = DB.Max(strSQL0, DBTable);
            // Page.Url holds the action and query string used to rebuild the pager links, so the
            // category IDs survive page changes.
            Page.MaxDr = MaxDr; Page.Url = "D3_2&We=Admin_Show&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1;
            // PageNum is set to 16 items per page before Init.
            Page.PageNum = 16;
            NextPage = 1;
            // NextPage stays 1 if the submitted value cannot be converted; the same default
            // applies to NextPageInput below.
            s = Web.ck("NextPage");
            try
            {
                NextPage = Convert.ToInt16(s);
            }
            catch (Exception)
            {
            }
            NextPageInput = 1;
            s = Web.ck("NextPageInput");
            try
            {
                NextPageInput = Convert.ToInt16(s);
            }
            catch (Exception)
            {
            }
            YN = Web.ck("NextPageInputYN");
            Page.NextPage = NextPage;
            Page.NextPageInput = NextPageInput;
            Page.NextPageInputYN = YN;
            // Init must come after MaxDr and the three NextPage values are set, because BeginDr
            // and EndDr are read from it right after.
            Page.Init();


            //根据单个分类读取,并列表
            strSQL = "select top " + Page.EndDr + " * from " + DBTable + "  where NB1_ID in (" + strBLDRStr + ") and Show1_2='" + strSQL0_1 + "' order by Show4_ID DESC";

            // The query returns the first EndDr items newest first by Show4_ID and the reader
            // skips BeginDr of them; a database type other than Access or MSSQL lists no items.
            switch (dbType)
            {
                case dbType.Access: List_NB_MDB(Height, Width, M, strSQL, SQL, Page.BeginDr, Page.EndDr); break;
                case dbType.MSSQL: List_NB_SQL(Height, Width, M, strSQL, SQL, Page.BeginDr, Page.EndDr); break;
            }
            Web.Write("</table>");

            Web.Write("</td>");
            Web.Write("</tr>");

            Web.Write("<tr class=bg5>");
            Web.Write("<td align=right>");
            Web.Write("<table width=50%>");
            Web.Write("<tr align=center>");
            // The select-all box ticks every checkbox named Show4_ID inside the form named Reg.
            Web.Write("<td><input type=checkbox name=chkall onclick=CheckAll('Reg','Show4_ID')>全选</td>");
            Web.Write("<td>");
            Web.Write("<input type=hidden name=M value='" + M + "'>");
            Web.Write("<input type=hidden name=NB1_ID value='" + NB1_ID + "'>");
            Web.Write("<input type=hidden name=NB1_1 value='" + NB1_1 + "'>");
            // The hidden fields route the post to action D3_3 of Admin_Show, with the ticked
            // Show4_ID values and the current category.
            Web.Write("<input type=hidden name=A value='D3_3'>");
            Web.Write("<input type=hidden name=We value='Admin_Show'>");
            Web.Write("</td>");
            // The submit button label includes the current category name NB1_2.
            Web.Write("<td width=50% align=right><input type=submit value='扔出 [ " + NB1_2 + " ]'></td>");
            Web.Write("</table>");
            Web.Write("</td>");
            Web.Write("</tr>");

            Web.Write("</table>");
            Web.Write("</form>");
            // The pager is written again below the form, after the list is closed.
            Web.Write(Page.Code("Down"));

                        // Ck2 counts ticked Show4_ID boxes over all form elements and shows the
                        // message in d6 and cancels the post when the count is 0.
                        Web.Write("<script>");
                        Web.Write("function Ck2()");
                        Web.Write("{");
                        Web.Write("n=Reg.elements.length;S=0;");
                        Web.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='Show4_ID'){if(Reg.elements[i].checked==true){S++;}}}");
                        Web.Write("if(S<1){alert(d6);return false;}");
                        Web.Write("}");
                        Web.Write("</script>");
        }
        #endregion

        //--------------------------------局部RM列表
        #region 列表物品
        void List_NB(ref int n, int w, int h, string NB1_ID, string Show4_ID, string Show4_1, string Show4_2, string Show4_3, string Show4_4, string Show4_5,
                string Show4_6, string Show4_7, string Show4_8, string Show4_9, string Show4_10, string Show4_11, string Show4_12, string Show4_13, string Show4_14, string Show4_15,
                string Show4_16, string Show4_17, string Show4_18, string Show4_19, string Show4_20, string Show4_21, string Show4_22, string Show4_23, string Show4_24, string M)
        {
            // Writes one item cell; n counts cells in the open row and is shared with the calling
            // reader by reference, so a row opens when n is 0 and closes after the second cell.
            Web Web = new Web();
            NB NB = new NB();
            NB.Read(NB1_ID, "NB1_1");
            string str;
            // With n at 0 a new row is opened; e.g. first item: opens the row, n becomes 1; second
            // item: n becomes 2, the row closes and n resets to 0.
            if (n < 1)
            {
                Web.Write("<tr align=center class=bg5>");
            }
            n = n + 1;
            Web.Write("<td valign=top>");

            Web.Write("<table width=100% cellspacing=1 cellpadding=2 class=bg1>");
            Web.Write("<tr class=bg5>");
            Web.Write("<td align=center >");
            Web.Write("<table cellspacing=0 cellpadding=0>");
            Web.Write("<td align=center>");
            // The image is drawn inside a box whose size comes from the h and w arguments; with an
            // empty Show4_3 the box stays empty.
            Web.Write("<div class=3d style=height=" + h + ";width=" + w + "  >");
            if (Show4_3 != "")
            {
                Web.Write("<table height=100%><td><img src=" + Show4_3 + "  ></td></table>");
            }
            Web.Write("</div>");
            Web.Write("<table cellspacing=0 cellpadding=0><td><input type=checkbox name=Show4_ID value='" + Show4_ID + "'></td><td>" + Show4_1 + "</td></table>");
            Web.Write("</td>");
            Web.Write("<td valign=top>");
            Web.Write("<table width=100%>");
            Web.Write("<tr><td align=right>品牌</td><td>" + Show4_11 + "</td></tr>");

            //是否对外开放
            str = "否";
            // Only the exact value "1" shows as open; any other value, including empty, shows as
            // not open.
            if (Show4_4 == "1") { str = "是"; }
            Web.Write("<tr><td align=right>对外开放</td><td>" + str + "</td></tr>");

            str = "积分";
            // Show4_13 equal to "2" labels both prices in gold coins; any other value labels them
            // in points.
            if (Show4_13 == "2") { str = "金币"; }
            Web.Write("<tr><td align=right>原价</td><td>" + Show4_6 + " " + str + "</td></tr>");
            Web.Write("<tr><td align=right>现价</td><td>" + Show4_18 + " " + str + "</td></tr>");



            // The condition type is "online" when Show4_19 is "2", otherwise "level"; a value of
            // "0" or an empty type shows "none" instead of the arrow and value.
            str = "等级";
            if (Show4_19 == "2") { str = "在线"; }
            // Show4_23 is shown as the tooltip on the label cell in both branches.
            if (Show4_20 == "0" || Show4_19 == "")
            {
                Web.Write("<tr><td align=right title='" + Show4_23 + "'>使用条件</td><td>无</td></tr>");
            }
            else
            {
                Web.Write("<tr><td align=right title='" + Show4_23 + "'>使用条件</td><td><img src=img/admin/show/12/Up.gif >" + str + "" + Show4_20 + "</td></tr>");
            }
            //物品用途

            str = "积分";
            // The use type is charm when Show4_21 is "2", otherwise points; a value of "0" or an
            // empty type leaves the value cell blank.
            if (Show4_21 == "2") { str = "魅力"; }
            if (Show4_22 == "0" || Show4_21 == "")
            {
                Web.Write("<tr><td align=right title='" + Show4_24 + "'>功能用途</td><td></td></tr>");
            }
            else
            {
                Web.Write("<tr><td align=right title='" + Show4_24 + "'>功能用途</td><td><img src=img/admin/show/12/Up.gif >" + str + "" + Show4_22 + "</td></tr>");
            }
            // The gender text comes from client-side data binding to the Language_Data_Page
            // source, choosing field "sex" plus Show4_14.
            Web.Write("<tr><td align=right>适用性别</td><td><span DataSrc='#Language_Data_Page' DataFld='sex" + Show4_14 + "'></span></td></tr>");
            Web.Write("<tr><td align=right>耐用度</td><td>" + Show4_7 + "</td></tr>");
            Web.Write("<tr><td align=right>魅力值</td><td>" + Show4_8 + "</td></tr>");
            Web.Write("<tr><td align=right>销量/库存</td><td>" + Show4_9 + " / " + Show4_10 + "</td></tr>");

            Web.Write("<tr>");
            Web.Write("<td align=right>A图层叠顺序</td>");
            Web.Write("<td>");
            Web.Write(" " + Show4_5 + " ");
            Web.Write("</td>");
            Web.Write("</tr>");


            Web.Write("<tr>");
            Web.Write("<td align=right>B图层叠顺序</td>");
            Web.Write("<td>");
            Web.Write(" " + Show4_15 + " ");
            Web.Write("</td>");
            Web.Write("</tr>");
            Web.Write("</table>");
            Web.Write("</td>");

            Web.Write("</table>");
            Web.Write("</td>");
            Web.Write("</tr>");

            Web.Write("</table>");

            Web.Write("</td>");
            // A second cell in the row closes it and resets the counter shared with the caller.
            if (n > 1) { Web.Write("</tr>"); n = 0; }

        }

        #region 列表物品 SQL   w=物品宽度    h=物品高度
        /// <summary>
        /// Lists one page of items from SQL Server; the reader walks the query result, skipping
        /// BeginDr records and writing at most EndDr - BeginDr through the private List_NB.
        /// </summary>
        void List_NB_SQL(int w, int h, string M, string strSQL, string dbConn, int BeginDr, int EndDr)
        {
            Web Web = new Web();
            string NB1_ID, Show4_ID, Show4_1, Show4_2, Show4_3, Show4_4, Show4_5, Show4_6, Show4_7, Show4_8, Show4_9,
                    Show4_10, Show4_11, Show4_12, Show4_13, Show4_14, Show4_15, Show4_16, Show4_17, Show4_18, Show4_19, Show4_20,
                    Show4_21, Show4_22, Show4_23, Show4_24;
            // n is the cell counter passed by reference to List_NB, so after the loop it tells how
            // many cells the last row holds.
            int n = 0; int k = 0;
            using (SqlConnection thisConnection = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = thisConnection;
                cmd.Connection.Open();
                SqlDataReader thisDataReader = cmd.ExecuteReader();

                //定位开始（什么都不做）
                for (int i = 0; i < BeginDr; i++)
                {
                    // Skipped records are read and discarded to reach the start of the requested
                    // page.
                    thisDataReader.Read();
                }

                //显示
                for (int i = BeginDr; i < EndDr; i++)
                {
                    // Stops writing once the result runs out, so the last page can hold fewer
                    // items.
                    if (thisDataReader.Read())
                    {
                        NB1_ID = thisDataReader["NB1_ID"].ToString();
                        Show4_ID = thisDataReader["Show4_ID"].ToString();
                        Show4_1 = thisDataReader["Show4_1"].ToString();
                        Show4_2 = thisDataReader["Show4_2"].ToString();
                        Show4_3 = thisDataReader["Show4_3"].ToString();
                        Show4_4 = thisDataReader["Show4_4"].ToString();
                        Show4_5 = thisDataReader["Show4_5"].ToString();
                        Show4_6 = thisDataReader["Show4_6"].ToString();
                        Show4_7 = thisDataReader["Show4_7"].ToString();
                        Show4_8 = thisDataReader["Show4_8"].ToString();
                        Show4_9 = thisDataReader["Show4_9"].ToString();
                        Show4_10 = thisDataReader["Show4_10"].ToString();
                        Show4_11 = thisDataReader["Show4_11"].ToString();
                        Show4_12 = thisDataReader["Show4_12"].ToString();
                        Show4_13 = thisDataReader["Show4_13"].ToString();
                        Show4_14 = thisDataReader["Show4_14"].ToString();
                        Show4_15 = thisDataReader["Show4_15"].ToString();
                        Show4_16 = thisDataReader["Show4_16"].ToString();
                        Show4_17 = thisDataReader["Show4_17"].ToString();
                        Show4_18 = thisDataReader["Show4_18"].ToString();
                        Show4_19 = thisDataReader["Show4_19"].ToString();
                        Show4_20 = thisDataReader["Show4_20"].ToString();
                        Show4_21 = thisDataReader["Show4_21"].ToString();
                        Show4_22 = thisDataReader["Show4_22"].ToString();
                        Show4_23 = thisDataReader["Show4_23"].ToString();
                        Show4_24 = thisDataReader["Show4_24"].ToString();

                        // w, h and M are forwarded unchanged with the record's 26 column values.
                        List_NB(ref n, w, h, NB1_ID, Show4_ID, Show4_1, Show4_2, Show4_3, Show4_4, Show4_5, Show4_6, Show4_7, Show4_8, Show4_9, Show4_10, Show4_11,
                                                Show4_12, Show4_13, Show4_14, Show4_15, Show4_16, Show4_17, Show4_18, Show4_19, Show4_20, Show4_21, Show4_22, Show4_23, Show4_24, M);
                    }
                }
                cmd.Connection.Close();
                thisConnection.Close();
                // After reading ends, pads the last row with 3 - n empty cells and writes a row
                // end, using the counter left by List_NB.
                if (n < 3)
                {
                    k = 3 - n;
                    for (int i = 0; i < k; i++)
                    {
                        Web.Write("<td></td>");
                    }
                    Web.Write("</tr>");
                }
            }
        }
        #endregion

        #region 列表物品 MDB
        /// <summary>
        /// Same paging, per-record rendering and row padding as List_NB_SQL, but read through an
        /// OleDb connection for Access databases.
        /// </summary>
        void List_NB_MDB(int w, int h, string M, string strSQL, string dbConn, int BeginDr, int EndDr)
        {
            Web Web = new Web();
            string NB1_ID, Show4_ID, Show4_1, Show4_2, Show4_3, Show4_4, Show4_5, Show4_6, Show4_7, Show4_8, Show4_9,
                    Show4_10, Show4_11, Show4_12, Show4_13, Show4_14, Show4_15, Show4_16, Show4_17, Show4_18, Show4_19, Show4_20,
                    Show4_21, Show4_22, Show4_23, Show4_24;
            // n starts at 0 so the first item opens a new row in List_NB.
            int n = 0; int k = 0;
            using (OleDbConnection thisConnection = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = thisConnection;
                cmd.Connection.Open();
                OleDbDataReader thisDataReader = cmd.ExecuteReader();

                //定位开始（什么都不做）
                for (int i = 0; i < BeginDr; i++)
                {
                    thisDataReader.Read();
                }

                //显示
                for (int i = BeginDr; i < EndDr; i++)
                {
                    if (thisDataReader.Read())
                    {
                        NB1_ID = thisDataReader["NB1_ID"].ToString();
                        Show4_ID = thisDataReader["Show4_ID"].ToString();
                        Show4_1 = thisDataReader["Show4_1"].ToString();
                        Show4_2 = thisDataReader["Show4_2"].ToString();
                        Show4_3 = thisDataReader["Show4_3"].ToString();
                        Show4_4 = thisDataReader["Show4_4"].ToString();
                        Show4_5 = thisDataReader["Show4_5"].ToString();
                        Show4_6 = thisDataReader["Show4_6"].ToString();
                        Show4_7 = thisDataReader["Show4_7"].ToString();
                        Show4_8 = thisDataReader["Show4_8"].ToString();
                        Show4_9 = thisDataReader["Show4_9"].ToString();
                        Show4_10 = thisDataReader["Show4_10"].ToString();
                        Show4_11 = thisDataReader["Show4_11"].ToString();
                        Show4_12 = thisDataReader["Show4_12"].ToString();
                        Show4_13 = thisDataReader["Show4_13"].ToString();
                        Show4_14 = thisDataReader["Show4_14"].ToString();
                        Show4_15 = thisDataReader["Show4_15"].ToString();
                        Show4_16 = thisDataReader["Show4_16"].ToString();
                        Show4_17 = thisDataReader["Show4_17"].ToString();
                        Show4_18 = thisDataReader["Show4_18"].ToString();
                        Show4_19 = thisDataReader["Show4_19"].ToString();
                        Show4_20 = thisDataReader["Show4_20"].ToString();
                        Show4_21 = thisDataReader["Show4_21"].ToString();
                        Show4_22 = thisDataReader["Show4_22"].ToString();
                        Show4_23 = thisDataReader["Show4_23"].ToString();
                        Show4_24 = thisDataReader["Show4_24"].ToString();

                        List_NB(ref n, w, h, NB1_ID, Show4_ID, Show4_1, Show4_2, Show4_3, Show4_4, Show4_5, Show4_6, Show4_7, Show4_8, Show4_9, Show4_10, Show4_11,
                                                Show4_12, Show4_13, Show4_14, Show4_15, Show4_16, Show4_17, Show4_18, Show4_19, Show4_20, Show4_21, Show4_22, Show4_23, Show4_24, M);
                    }
                }
                cmd.Connection.Close();
                thisConnection.Close();
                if (n < 3)
                {
                    k = 3 - n;
                    for (int i = 0; i < k; i++)
                    {
                        Web.Write("<td></td>");
                    }
                    Web.Write("</tr>");
                }
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
