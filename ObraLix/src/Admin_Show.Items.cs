/*
 * Renders the admin page that lists the garments (rows of QuaroLin_Show4) under one Show3 record,
 * and changes their two layer-order numbers. The public List_Show looks up the parent Show3, Show2
 * and Show1 records, writes a breadcrumb, the add form from Add_Show and a preview box sized from
 * Show1's dimensions. It then counts the matching Show4 rows and sets up the pager. It picks
 * List_Show_MDB or List_Show_SQL from the table's database type; both skip to the page start and
 * call the private List_Show overload for each row, sharing a counter with it so items pair up
 * into table rows. Index_4 and Index_4B add a step to Show4_5 or Show4_15 and then call
 * Show.Clear4, and the three static helpers shape values before they go into SQL text or HTML
 * attributes.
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

namespace ObraLix
{
    /// <summary>
    /// 服装管理
    /// </summary>
    public partial class Admin_Show
    {
        #region 服装系列管理
        /// <summary>
        /// Builds the whole list page for one Show3 record; M and the two IDs are echoed into every
        /// link and hidden field, so follow-up requests keep the same context.
        /// </summary>
        public void List_Show(string Show2_ID, string Show3_ID, string M)
        {
            // Only an empty string stops here; a null Show3_ID goes on, and SafeSqlNumber turns it
            // into 0 in the lookup below.
            if (Show3_ID == "")
            {
                return;
            }
            EvviTor.DB DB = new EvviTor.DB();
            EvviTor.Web Web = new EvviTor.Web();
            string Show1_ID, Show1_1, Show1_3, Show1_4;
            string strSQL;
            // One buffer is shared by the three DB.Read calls below; the code takes each read's
            // columns from DR[0] onward in the order of its column list, so DR[0] means a
            // different column after each call. The slots start as empty strings.
            string[] DR = new string[7];
            for (int DrRun = 0; DrRun < 7; DrRun++)
            {
                DR[DrRun] = "";
            }

            // SafeSqlNumber turns any non-numeric ID into 0, so a malformed Show3_ID looks up ID 0
            // instead of changing the query text.
            strSQL = "select * from QuaroLin_Show3 where Show3_ID=" + SafeSqlNumber(Show3_ID);
            DB.Read(strSQL, "QuaroLin_Show3", "Show1_2,Show2_2,Show3_2,Show3_1,Show3_6,Show3_7", ref DR);
            string Show1_2 = DR[0].ToString();
            string Show2_2 = DR[1].ToString();
            string Show3_2 = DR[2].ToString();
            string Show3_1 = DR[3].ToString();
            string Show3_6 = DR[4].ToString();
            string Show3_7 = DR[5].ToString();

            // Only the Show2 name comes from this read; the Show2_2 code used later to filter
            // garments came from the Show3 row above.
            strSQL = "select * from QuaroLin_Show2 where Show2_ID=" + SafeSqlNumber(Show2_ID);
            DB.Read(strSQL, "QuaroLin_Show2", "Show2_1", ref DR);
            string Show2_Name = DR[0].ToString();

            // Show1 is found by the Show1_2 code stored on the Show3 row, not by ID; its ID and
            // name feed the breadcrumb, and Show1_3 and Show1_4 give the preview size.
            strSQL = "select * from QuaroLin_Show1 where Show1_2='" + SafeSqlText(Show1_2) + "'";
            DB.Read(strSQL, "QuaroLin_Show1", "Show1_ID,Show1_1,Show1_3,Show1_4", ref DR);
            Show1_ID = DR[0].ToString();
            Show1_1 = DR[1].ToString();
            Show1_3 = DR[2].ToString();
            Show1_4 = DR[3].ToString();

            Web.Write("<script src=js/quarolin.js></script>");

            //添加链接
            Web.Write("<table width=100% class=bg1 cellspacing=1>");
            Web.Write("<tr>");
            Web.Write("<td>当前位置 > ");
            // Breadcrumb back up the hierarchy: the list, then Show1, Show2 and this Show3, each
            // link carrying the URL-encoded M.
            Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_3&M=" + HttpUtility.UrlEncode(M) + ">型象列表</a> > ");
            Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_6&M=" + HttpUtility.UrlEncode(M) + "&Show1_ID=" + Show1_ID + ">" + Show1_1 + "</a> > ");
            Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_1&M=" + HttpUtility.UrlEncode(M) + "&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + ">" + Show2_Name + "</a> > ");
            Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_4&M=" + HttpUtility.UrlEncode(M) + "&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + "&Show3_ID=" + HttpUtility.UrlEncode(Show3_ID) + ">" + Show3_1 + "</a> > ");
            Web.Write("<span onclick=Co('Add') style=cursor:hand;color:red>添加服装</span>");
            Web.Write("</td>");
            Web.Write("</tr>");
            Web.Write("<tr>");
            // The add form from Add_Show is written into the cell with ID Add; the red link above
            // calls Co('Add') on it.
            Web.Write("<td ID=Add style=display:none9>");
            Add_Show(Show2_ID, Show3_ID, M);
            Web.Write("</td>");
            Web.Write("</tr>");
            Web.Write("</table>");

            //大小比例
            int height = 100;
            // The preview box defaults to 150 wide by 100 high. When stored dimensions are wider
            // than 150, the width stays 150 and the height is scaled in integer math, e.g. 300x400
            // gives 400*150/300 = 200; a narrower size is used as is, and if either value is empty
            // the defaults stay.
            int width = 150;
            if (Show1_3 != "" && Show1_4 != "")
            {
                // Precondition: Show1_3 and Show1_4 hold whole numbers in Int16 range, since
                // Convert.ToInt16 throws otherwise and nothing in this method catches it.
                int Width1 = System.Convert.ToInt16(Show1_3);
                int Height1 = System.Convert.ToInt16(Show1_4);
                if (Width1 > 150)
                {
                    height = Height1 * width / Width1;
                }
                else
                {
                    width = Width1;
                    height = Height1;
                }
            }

            //表单
            Web.Write("<form name=Reg method=post action='ObraLix.aspx' onsubmit=return(Ck2())>");
            Web.Write("<table width=100% class=bg1 cellspacing=1>");
            Web.Write("<tr class=bg5>");
            Web.Write("<td align=center valign=top>");
            Web.Write("<table>");
            Web.Write("<tr>");
            // The preview cell takes the computed size even when Show3_6 is empty, so the layout
            // keeps its shape without an image.
            Web.Write("<td align=center width=" + width + " height=" + height + " class=3d>");
            if (Show3_6 != "")
            {
                Web.Write("<img src=" + Show3_6 + " width=" + width + " height=" + height + " >");
            }
            Web.Write("</td>");
            Web.Write("</tr>");

            Web.Write("</table>");
            Web.Write("</td>");
            Web.Write("<td>");

            Web.Write("<table width=100% class=bg1 cellspacing=1>");
            // strSQL4 holds a table name, not a query: Road.Read gets the database type and
            // connection string for it, and the name is also spliced into the count and select
            // below.
            string strSQL4 = "QuaroLin_Show4";
            Web.Write("<link rel=stylesheet href=" + CssUrl + "/Page.css type=text/css>");
            string dbConn = "";
            EvviTor.dbType dbType = new EvviTor.dbType();
            EvviTor.Road Road = new EvviTor.Road();
            Road.Read(strSQL4, ref dbType, ref dbConn);
            //页数
            EvviTor.PageBelrinia PageBelrinia = new EvviTor.PageBelrinia();
            // The count filters on the same three codes as the row query, so the pager's total
            // matches the rows that can be listed.
            strSQL = "select count(*) as c from " + strSQL4 + "  where Show1_2='" + SafeSqlText(Show1_2) + "' and Show2_2='" + SafeSqlText(Show2_2) + "' and Show3_2='" + SafeSqlText(Show3_2) + "'";
            int Max = DB.Max(strSQL, strSQL4);
            PageBelrinia.MaxDr = Max;
            // Pager links return to action D2_4 with the same M and IDs.
            PageBelrinia.Url = "D2_4&We=Admin_Show&M=" + HttpUtility.UrlEncode(M) + "&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + "&Show3_ID=" + HttpUtility.UrlEncode(Show3_ID);
            PageBelrinia.PageNum = 16;

            // Page numbers come from the request; when the text does not convert to an Int16 the
            // exception is swallowed and the default of 1 stays.
            int NextPage = 1;
            string Str = Web.ck("NextPage");
            try
            {
                NextPage = System.Convert.ToInt16(Str);
            }
            catch (System.Exception)
            {
            }
            int NextPageInput = 1;
            Str = Web.ck("NextPageInput");
            try
            {
                NextPageInput = System.Convert.ToInt16(Str);
            }
            catch (System.Exception)
            {
            }
            // Passed to the pager as raw text, with no parsing.
            string NextPageInputYN = Web.ck("NextPageInputYN");
            PageBelrinia.NextPage = NextPage;
            PageBelrinia.NextPageInput = NextPageInput;
            PageBelrinia.NextPageInputYN = NextPageInputYN;
            // Init runs only after MaxDr, Url, PageNum and the three page inputs are set, and
            // BeginDr and EndDr are read from the pager only after it.
            PageBelrinia.Init();

            // The query fetches the first EndDr rows, newest Show4_ID first, and the list methods
            // then skip the first BeginDr of them; e.g. BeginDr 16 and EndDr 32 fetch 32 rows and
            // show rows 17 to 32.
            strSQL = "select top " + PageBelrinia.EndDr + " * from " + strSQL4 + "  where Show1_2='" + SafeSqlText(Show1_2) + "' and Show2_2='" + SafeSqlText(Show2_2) + "' and Show3_2='" + SafeSqlText(Show3_2) + "' order by Show4_ID DESC";
            //检查数据库类型
            switch (dbType)
            {
                // A dbType other than Access or MSSQL matches neither case, so no garment cells
                // are written and the inner table stays empty.
                case EvviTor.dbType.Access:
                    List_Show_MDB(width, height, Show2_ID, Show3_ID, M, strSQL, dbConn, PageBelrinia.BeginDr, PageBelrinia.EndDr);
                    break;
                case EvviTor.dbType.MSSQL:
                    List_Show_SQL(width, height, Show2_ID, Show3_ID, M, strSQL, dbConn, PageBelrinia.BeginDr, PageBelrinia.EndDr);
                    break;
            }

            Web.Write("</table>");
            Web.Write("</td>");
            Web.Write("</tr>");

            Web.Write("<tr class=bg5><td align=right colspan=2>");
            Web.Write("<table width=50%>");
            Web.Write("<tr align=center>");
            // The select-all box targets the Show4_ID checkboxes that the private List_Show
            // writes, one per item.
            Web.Write("<td><input type=checkbox name=chkall onclick=CheckAll('Reg','Show4_ID')>全选</td>");
            Web.Write("<td><input type=radio name=SelDo value='1'>删除</td>");

            Web.Write("<td>");
            // HtmlAttr keeps a quote in these values from ending the single-quoted attribute.
            Web.Write("<input type=hidden name=M value='" + HtmlAttr(M) + "'>");
            Web.Write("<input type=hidden name=Show2_ID value='" + HtmlAttr(Show2_ID) + "'>");
            Web.Write("<input type=hidden name=Show3_ID value='" + HtmlAttr(Show3_ID) + "'>");
            // A=D2_9 and We=Admin_Show route the post; SelDo value 1, delete, is the only action
            // offered.
            Web.Write("<input type=hidden name=A value='D2_9'>");
            Web.Write("<input type=hidden name=We value='Admin_Show'>");
            Web.Write("</td>");
            Web.Write("<td width=50% align=right><input type=submit value=' 执 行 '></td>");
            Web.Write("</table>");
            Web.Write("</td></tr>");


            Web.Write("</table>");
            Web.Write("</form>");

            // The pager links are written below the form.
            Web.Write(PageBelrinia.Code("Down"));
            Web.Write("<script>");
            Web.Write("function Ck2()");
            Web.Write("{");
            // Ck2 counts checked Show4_ID boxes and then checked SelDo radios; if either count is
            // zero it alerts d6 or d7 and returns false, which cancels the submit through
            // onsubmit=return(Ck2()). Otherwise it returns nothing and the form posts.
            Web.Write("n=Reg.elements.length;S=0;");
            Web.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='Show4_ID'){if(Reg.elements[i].checked==true){S++;}}}");
            Web.Write("if(S<1){alert(d6);return false;}");
            Web.Write("S=0;");
            Web.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='SelDo'){if(Reg.elements[i].checked==true){S++;}}}");
            Web.Write("if(S<1){alert(d7);return false;}");
            Web.Write("}");
            Web.Write("</script>");
        }
        /// <summary>
        /// Writes one garment as two table cells: the image with its checkbox and edit link, then a
        /// details table. ii is shared with the caller's loop to pair items into rows: with ii at 0
        /// it opens a row and leaves ii at 1; with ii at 1 it sets ii to 2, closes the row and
        /// resets ii to 0. So each row holds two items, four cells in all.
        /// </summary>
        private void List_Show(ref int ii, int width, int height, string Show2_ID, string Show3_ID, string Show4_ID, string Show4_1, string Show4_2, string Show4_3, string Show4_4, string Show4_5, string Show4_6, string Show4_7, string Show4_8, string Show4_9, string Show4_10, string Show4_11, string Show4_12, string Show4_13, string Show4_14, string Show4_15, string Show4_16, string Show4_17, string Show4_18, string Show4_19, string Show4_20, string Show4_21, string Show4_22, string Show4_23, string Show4_24, string M)
        {
            EvviTor.Web Web = new EvviTor.Web();
            if (ii < 1)
            {
                Web.Write("<tr align=center class=bg5>");
            }
            ii = ii + 1;
            Web.Write("<td valign=top >");
            Web.Write("<table width=100%>");
            Web.Write("<tr>");
            Web.Write("<td align=center >");
            // The box uses the list's width and height, while the garment picture inside it is
            // written with no size attributes.
            Web.Write("<div class=3d style=height:" + height + ";width:" + width + ";  >");
            if (Show4_3 != "")
            {
                Web.Write("<table height=" + height + "><td><img src=" + Show4_3 + " ></td></table>");
            }
            Web.Write("</div>");
            Web.Write("<table cellspacing=6 cellpadding=0>");
            Web.Write("<td>");
            // The checkbox value is the row ID; these boxes are what the D2_9 post sends and what
            // Ck2 counts.
            Web.Write("<input type=checkbox name=Show4_ID value='" + Show4_ID + "'>");
            Web.Write("</td>");
            Web.Write("<td>");
            Web.Write("[ <a href=ObraLix.aspx?We=Admin_Show&A=D2_7&M=" + HttpUtility.UrlEncode(M) + "&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + "&Show3_ID=" + HttpUtility.UrlEncode(Show3_ID) + "&Show4_ID=" + Show4_ID + ">修改</a> ]");
            Web.Write("</td>");
            Web.Write("</table>");
            Web.Write("</td>");
            Web.Write("<td valign=top>");

            Web.Write("<table width=100%>");
            Web.Write("<tr>");
            Web.Write("<td align=right>名称:</td>");
            Web.Write("<td>" + Show4_1 + "</td>");
            Web.Write("</tr>");
            Web.Write("<tr><td align=right>品牌:</td><td>" + Show4_11 + "</td></tr>");
            string ShowStr = "";
            // Only codes 0 and 1 map to a label; any other value leaves the cell empty.
            switch(Show4_4)
            {
                case "0":
                    ShowStr = "否";
                    break;
                case "1":
                    ShowStr = "是";
                    break;

            }
            Web.Write("<tr><td align=right>对外开放:</td><td>" + ShowStr + "</td></tr>" );
            ShowStr = "";
            // Codes 1 and 2 name the currency shown after the original price; the current price
            // instead uses a span bound to the MoneyType field for that code, e.g. MoneyType2.
            switch (Show4_13)
            {
                case "1":
                    ShowStr = "积分";
                    break;
                case "2":
                    ShowStr = "金币";
                    break;
            }
            Web.Write("<tr><td align=right>原价:</td><td>" + Show4_6 + " " + ShowStr + "</td></tr>");
            Web.Write("<tr><td align=right>现价:</td><td>" + Show4_18 + " <span DataSrc='#Language_Data_Page' DataFld='MoneyType" + Show4_13 + "'></span></td></tr>");
            // Condition type 2 shows 在线 and any other value 等级. The row shows 无 when the required
            // value Show4_20 is 0 or the type is empty, otherwise the label followed by the value,
            // e.g. 等级5; Show4_23 becomes the label's tooltip.
            string Show4_19_Name = "等级";
            if (Show4_19 == "2")
            {
                Show4_19_Name = "在线";
            }
            if (Show4_20 == "0" || Show4_19=="")
            {
                Web.Write("<tr><td align=right title='"+ Show4_23 +"'>使用条件:</td><td>无</td></tr>");
            }
            else
            {
                Web.Write("<tr><td align=right title='" + Show4_23 + "'>使用条件:</td><td><img src=" + CssUrl + "/show/12/Up.gif >" + Show4_19_Name + Show4_20 + "</td></tr>");
            }
            // The same pattern for the use: type 2 is 魅力 and anything else 积分, with Show4_22 as
            // the amount and Show4_24 as the tooltip; a zero amount or empty type leaves the value
            // cell blank.
            string Show4_21_Name = "积分"; 
            if (Show4_21 == "2")
            {
                Show4_21_Name = "魅力";
            }
            if (Show4_22 == "0" || Show4_21 == "")
            {
                Web.Write("<tr><td align=right title='"+ Show4_24 +"'>功能用途:</td><td></td></tr>");
            }
            else
            {
                Web.Write("<tr><td align=right title='" + Show4_24 + "'>功能用途:</td><td><img src=" + CssUrl + "/show/12/Up.gif >" + Show4_21_Name + Show4_22 + "</td></tr>");
            }
            ShowStr = "";
            // Codes 1 to 3 give the gender label; any other code prints nothing.
            switch(Show4_14)
            {
                case "1":
                    ShowStr = "男装";
                    break;
                case "2":
                    ShowStr = "女装";
                    break;
                case "3":
                    ShowStr = "通用";
                    break;
            }
            Web.Write("<tr><td align=right>适用性别:</td><td>" + ShowStr + "</td></tr>");
            Web.Write("<tr><td align=right>耐用度:</td><td>"+  Show4_7 +"</td></tr>");
            Web.Write("<tr><td align=right>魅力值:</td><td>" + Show4_8 + "</td></tr>");
            Web.Write("<tr><td align=right>销量/库存:</td><td>" + Show4_9 + " / " + Show4_10 + "</td></tr>");
            Web.Write("<tr>");
            Web.Write("<td align=right>A图层叠顺序:</td>");
            Web.Write("<td>");
            // The down and up arrows send A=D2_6 with Show4_5 set to -1 or 1, the kind of step
            // Index_4 adds to the stored order. They carry the current NextPage so the list
            // reopens on the same page.
            Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_6&M=" + HttpUtility.UrlEncode(M) + "&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + "&Show3_ID=" + HttpUtility.UrlEncode(Show3_ID) + "&Show4_ID=" + Show4_ID + "&Show4_5=-1&NextPage=" + HttpUtility.UrlEncode(Web.ck("NextPage")) + "><img src=" + CssUrl + "/show/12/Down.gif onmouseover=this.src='" + CssUrl + "/show/12/Down_on.gif' onmouseout=this.src='" + CssUrl + "/show/12/Down.gif'></a>");
            Web.Write(" " + Show4_5 + " ");
            Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_6&M=" + HttpUtility.UrlEncode(M) + "&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + "&Show3_ID=" + HttpUtility.UrlEncode(Show3_ID) + "&Show4_ID=" + Show4_ID + "&Show4_5=1&NextPage=" + HttpUtility.UrlEncode(Web.ck("NextPage")) + "><img src=" + CssUrl + "/show/12/Up.gif onmouseover=this.src='" + CssUrl + "/show/12/Up_on.gif' onmouseout=this.src='" + CssUrl + "/show/12/Up.gif'></a>");
            Web.Write("</td>");
            Web.Write("</tr>");

            Web.Write("<tr>");
            Web.Write("<td align=right>B图层叠顺序:</td>");
            Web.Write("<td>");
            // The B order works the same way through A=D2_6B and Show4_15, the step Index_4B
            // applies.
            Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_6B&M=" + HttpUtility.UrlEncode(M) + "&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + "&Show3_ID=" + HttpUtility.UrlEncode(Show3_ID) + "&Show4_ID=" + Show4_ID + "&Show4_15=-1&NextPage=" + HttpUtility.UrlEncode(Web.ck("NextPage")) + "><img src=" + CssUrl + "/show/12/Down.gif onmouseover=this.src='" + CssUrl + "/show/12/Down_on.gif' onmouseout=this.src='" + CssUrl + "/show/12/Down.gif'></a>");
            Web.Write(" " + Show4_15 + " ");
            Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_6B&M=" + HttpUtility.UrlEncode(M) + "&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + "&Show3_ID=" + HttpUtility.UrlEncode(Show3_ID) + "&Show4_ID=" + Show4_ID + "&Show4_15=1&NextPage=" + HttpUtility.UrlEncode(Web.ck("NextPage")) + "><img src=" + CssUrl + "/show/12/Up.gif onmouseover=this.src='" + CssUrl + "/show/12/Up_on.gif' onmouseout=this.src='" + CssUrl + "/show/12/Up.gif'></a>");
            Web.Write("</td>");
            Web.Write("</tr>");

            Web.Write("</table>"); 
            Web.Write("</td>");
            Web.Write("</tr>");
            Web.Write("</table>");
            Web.Write("</td>");
            if (ii > 1)
            {
                Web.Write("</tr>");
                ii = 0;
            }
        }
        /// <summary>
        /// SQL
        /// </summary>
        private void List_Show_SQL(int w, int h, string Show2_ID, string Show3_ID, string M, string strSQL, string dbConn, int BeginDr, int EndDr)
        {
            // Reads one page of garments through SqlClient. The query already returns at most
            // EndDr rows; the reader discards the first BeginDr and hands each remaining row to
            // List_Show, sharing I1 so the items pair into rows.
            EvviTor.Web Web = new EvviTor.Web();

            string Show4_ID, Show4_1, Show4_2, Show4_3, Show4_4, Show4_5, Show4_6, Show4_7, Show4_8, Show4_9, Show4_10, Show4_11, Show4_12, Show4_13, Show4_14, Show4_15, Show4_16, Show4_17, Show4_18, Show4_19, Show4_20, Show4_21, Show4_22, Show4_23, Show4_24;

            int I1 = 0;
            int C1 = 0;

            // The finally block disposes the connection even when the query or a column lookup
            // throws; the exception is not caught here and reaches the caller.
            SqlConnection objConn = new SqlConnection(dbConn);
            try
            {
                SqlCommand myCommand = new SqlCommand(strSQL);
                myCommand.Connection = objConn;
                myCommand.Connection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                // The skip loop stops early if the reader runs out, e.g. when BeginDr is past the
                // last row, and the next loop then finds nothing to read.
                for (int ii = 0; ii < BeginDr && myReader.Read(); ii++) { }

                // At most EndDr - BeginDr further rows are written; once Read returns false the
                // remaining passes do nothing.
                for (int ii = BeginDr; ii < EndDr; ii++)
                {
                    if (myReader.Read())
                    {
                        // Each column is read by name and turned into a string, so a NULL value
                        // becomes an empty string and a column absent from the result makes the
                        // indexer throw.
                        Show4_ID = myReader["Show4_ID"].ToString();
                        Show4_1 = myReader["Show4_1"].ToString();
                        Show4_2 = myReader["Show4_2"].ToString();
                        Show4_3 = myReader["Show4_3"].ToString();
                        Show4_4 = myReader["Show4_4"].ToString();
                        Show4_5 = myReader["Show4_5"].ToString();
                        Show4_6 = myReader["Show4_6"].ToString();
                        Show4_7 = myReader["Show4_7"].ToString();
                        Show4_8 = myReader["Show4_8"].ToString();
                        Show4_9 = myReader["Show4_9"].ToString();
                        Show4_10 = myReader["Show4_10"].ToString();
                        Show4_11 = myReader["Show4_11"].ToString();
                        Show4_12 = myReader["Show4_12"].ToString();
                        Show4_13 = myReader["Show4_13"].ToString();
                        Show4_14 = myReader["Show4_14"].ToString();
                        Show4_15 = myReader["Show4_15"].ToString();
                        Show4_16 = myReader["Show4_16"].ToString();
                        Show4_17 = myReader["Show4_17"].ToString();
                        Show4_18 = myReader["Show4_18"].ToString();
                        Show4_19 = myReader["Show4_19"].ToString();
                        Show4_20 = myReader["Show4_20"].ToString();
                        Show4_21 = myReader["Show4_21"].ToString();
                        Show4_22 = myReader["Show4_22"].ToString();
                        Show4_23 = myReader["Show4_23"].ToString();
                        Show4_24 = myReader["Show4_24"].ToString();

                        List_Show(ref I1, w, h, Show2_ID, Show3_ID, Show4_ID, Show4_1, Show4_2, Show4_3, Show4_4, Show4_5, Show4_6, Show4_7, Show4_8, Show4_9, Show4_10, Show4_11, Show4_12, Show4_13, Show4_14, Show4_15, Show4_16, Show4_17, Show4_18, Show4_19, Show4_20, Show4_21, Show4_22, Show4_23, Show4_24, M);

                    }
                }

                myCommand.Connection.Close(); 
                objConn.Close();
                int Run1 = 0;
                // I1 is 0 or 1 after the loop, so this branch always runs. With one unpaired item
                // it writes two empty cells, bringing the row to the four cells of a full row, and
                // closes it; with 0 it writes three empty cells and a closing tag.
                if (I1 < 3)
                {
                    C1 = 3 - I1;
                    for (Run1 = 0; Run1 < C1; Run1++)
                    {
                        Web.Write("<td></td>");
                    }
                    Web.Write("</tr>");
                }

                
            }
            finally
            {
                if (objConn != null) ((IDisposable)objConn).Dispose();
            } 
            
           
        }
        /// <summary>
        /// MDB
        /// </summary>
        private void List_Show_MDB(int w, int h, string Show2_ID, string Show3_ID, string M, string strSQL, string dbConn, int BeginDr, int EndDr)
        {
            // Reads one page of garments through OleDb for an Access database; the skipping, the
            // per-row call to List_Show and the trailing padding follow the same steps as
            // List_Show_SQL.
            EvviTor.Web Web = new EvviTor.Web();

            string Show4_ID, Show4_1, Show4_2, Show4_3, Show4_4, Show4_5, Show4_6, Show4_7, Show4_8, Show4_9, Show4_10, Show4_11, Show4_12, Show4_13, Show4_14, Show4_15, Show4_16, Show4_17, Show4_18, Show4_19, Show4_20, Show4_21, Show4_22, Show4_23, Show4_24;

            int I1 = 0;
            int C1 = 0;

            // As in the SqlClient version, the finally block disposes the connection whether or
            // not reading throws.
            OleDbConnection objConn = new OleDbConnection(dbConn);
            try
            {
                OleDbCommand myCommand = new OleDbCommand(strSQL);
                myCommand.Connection = objConn;
                myCommand.Connection.Open();
                OleDbDataReader myReader = myCommand.ExecuteReader();
                // Discards the first BeginDr rows, stopping early if the reader runs out.
                for (int ii = 0; ii < BeginDr && myReader.Read(); ii++) { }
                for (int ii = BeginDr; ii < EndDr; ii++)
                {
                    if (myReader.Read())
                    {
                        Show4_ID = myReader["Show4_ID"].ToString();
                        Show4_1 = myReader["Show4_1"].ToString();
                        Show4_2 = myReader["Show4_2"].ToString();
                        Show4_3 = myReader["Show4_3"].ToString();
                        Show4_4 = myReader["Show4_4"].ToString();
                        Show4_5 = myReader["Show4_5"].ToString();
                        Show4_6 = myReader["Show4_6"].ToString();
                        Show4_7 = myReader["Show4_7"].ToString();
                        Show4_8 = myReader["Show4_8"].ToString();
                        Show4_9 = myReader["Show4_9"].ToString();
                        Show4_10 = myReader["Show4_10"].ToString();
                        Show4_11 = myReader["Show4_11"].ToString();
                        Show4_12 = myReader["Show4_12"].ToString();
                        Show4_13 = myReader["Show4_13"].ToString();
                        Show4_14 = myReader["Show4_14"].ToString();
                        Show4_15 = myReader["Show4_15"].ToString();
                        Show4_16 = myReader["Show4_16"].ToString();
                        Show4_17 = myReader["Show4_17"].ToString();
                        Show4_18 = myReader["Show4_18"].ToString();
                        Show4_19 = myReader["Show4_19"].ToString();
                        Show4_20 = myReader["Show4_20"].ToString();
                        Show4_21 = myReader["Show4_21"].ToString();
                        Show4_22 = myReader["Show4_22"].ToString();
                        Show4_23 = myReader["Show4_23"].ToString();
                        Show4_24 = myReader["Show4_24"].ToString();
                        
                        List_Show(ref I1, w, h, Show2_ID, Show3_ID, Show4_ID, Show4_1, Show4_2, Show4_3, Show4_4, Show4_5, Show4_6, Show4_7, Show4_8, Show4_9, Show4_10, Show4_11, Show4_12, Show4_13, Show4_14, Show4_15, Show4_16, Show4_17, Show4_18, Show4_19, Show4_20, Show4_21, Show4_22, Show4_23, Show4_24, M);
                    }
                }
                
                myCommand.Connection.Close();
                objConn.Close();
                int Run1 = 0;
                // I1 is 0 or 1 here: one leftover item gets two empty cells before the row is
                // closed, and none gets three.
                if (I1 < 3)
                {
                    C1 = 3 - I1;
                    for (Run1 = 0; Run1 < C1; Run1++)
                    {
                        Web.Write("<td></td>");
                    }
                    Web.Write("</tr>");
                }

            }
            finally
            {
                if (objConn != null) ((IDisposable)objConn).Dispose();
            }      

        }
        #endregion
        //服装叠顺序
        public void Index_4(string Show4_ID, string Show4_5)
        {
            // Adds the signed step in Show4_5 to the garment's A-layer order in a single UPDATE,
            // e.g. an order of 3 with a step of -1 becomes 2. A non-numeric step or ID becomes 0,
            // so the update adds nothing or targets ID 0; Show.Clear4 runs after the write.
            EvviTor.DB DB = new EvviTor.DB();         
            string strSQL;
            strSQL = "update QuaroLin_Show4 set Show4_5=Show4_5 + " + SafeSqlNumber(Show4_5) + " where Show4_ID=" + SafeSqlNumber(Show4_ID);
            DB.Write(strSQL, "QuaroLin_Show4");

            EvviTor.Show Show = new EvviTor.Show();
            Show.Clear4();
        }
        public void Index_4B(string Show4_ID, string Show4_15)
        {
            // Does the same as Index_4 for the B-layer order, adding the step in Show4_15 to that
            // column and then calling Show.Clear4.
            EvviTor.DB DB = new EvviTor.DB();
            string strSQL;
            strSQL = "update QuaroLin_Show4 set Show4_15=Show4_15 + " + SafeSqlNumber(Show4_15) + " where Show4_ID=" + SafeSqlNumber(Show4_ID);
            DB.Write(strSQL, "QuaroLin_Show4");

            EvviTor.Show Show = new EvviTor.Show();
            Show.Clear4();
        }
        /// <summary>
        /// Returns the value written back out as a long, or "0" when it does not parse, so only
        /// digits and an optional sign reach the SQL text; e.g. " 42 " gives 42 and "5;x" gives 0.
        /// </summary>
        private static string SafeSqlNumber(string Value)
        {
            long Number;
            if (long.TryParse(Value, out Number))
            {
                return Number.ToString();
            }
            return "0";
        }
        /// <summary>
        /// Returns an empty string for null; otherwise it HTML-encodes the value and turns every
        /// apostrophe into &amp;#39;, since the values are written inside single-quoted attributes.
        /// </summary>
        private static string HtmlAttr(string Value)
        {
            if (Value == null)
            {
                return "";
            }
            return HttpUtility.HtmlEncode(Value).Replace("'", "&#39;");
        }
        /// <summary>
        /// Doubles each apostrophe for use inside a single-quoted SQL literal, e.g. O'Ray becomes
        /// O''Ray; null becomes an empty string.
        /// </summary>
        private static string SafeSqlText(string Value)
        {
            if (Value == null)
            {
                return "";
            }
            return Value.Replace("'", "''");
        }
    }
}
