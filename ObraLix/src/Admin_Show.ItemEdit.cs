/*
 * Builds the admin screens for single items stored in QuaroLin_Show4, which hang under rows of
 * QuaroLin_Show3, QuaroLin_Show2 and QuaroLin_Show1. The reading overload of Edit_Show looks up
 * the item and its parent rows, then writes an HTML edit form with upload frames and a preview
 * column; that form posts back with A=D2_8. The saving overload takes the posted fields and
 * rewrites the whole item row in one UPDATE. Admin deletes a comma-separated batch of items along
 * with their image files, and List_Show_All writes a paged checkbox list of the QuaroLin_Show3
 * rows under one QuaroLin_Show1 row. All SQL is assembled as strings, with SqlText for quoted text
 * values and SqlNumber for unquoted numeric ones, and every piece of HTML goes out through
 * EvviTor.Web.Write in page order.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;

namespace ObraLix
{
    public partial class Admin_Show
    {

        /// <summary>
        /// 物品资料编辑(获取).
        /// </summary>
        /// <param name="Show2_ID">
        /// 一级类编号.
        /// </param>
        /// <param name="Show3_ID">
        /// 二级类编号.
        /// </param>
        /// <param name="Show4_ID">
        /// 物品编号.
        /// </param>
        public void Edit_Show(string Show2_ID, string Show3_ID, string Show4_ID, string M)
        {
            // If any of the three IDs is an empty string, nothing is written, so the page shows no
            // form. A null ID is not caught by this test, because null == "" is false.
            if (Show2_ID == "" || Show3_ID == "" || Show4_ID == "")
            {
                return;
            }
            EvviTor.DB ls_DB = new EvviTor.DB();
            EvviTor.Web ls_Web = new EvviTor.Web();

            string Show1_ID;
            string Show1_1;
            string Show1_2;
            string Show1_3;
            string Show1_4;

            string Show2_1;
            string Show2_2;

            string Show3_1;
            string Show3_2;
            string Show3_3;
            string Show3_4;
            string Show3_5;


            string Show4_1;
            string Show4_2;
            string Show4_3;
            string Show4_4;
            string Show4_5;
            string Show4_6;
            string Show4_7;
            string Show4_8;
            string Show4_9;
            string Show4_10;
            string Show4_11;
            string Show4_12;
            string Show4_13;
            string Show4_14;
            string Show4_15;
            string Show4_16;
            string Show4_17;
            string Show4_18;
            string Show4_19;
            string Show4_20;
            string Show4_21;
            string Show4_22;
            string Show4_23;
            string Show4_24;

            string SQL;
            string Table = "QuaroLin_Show2";
            // One 25-slot buffer is shared by every Read below. Each Read fills slots from index 0
            // in the order of its column list, so the values have to be copied into named locals
            // before the next Read reuses the slots. Twenty-five slots cover the largest read,
            // which has 24 Show4 columns.
            string[] ls_Data = new string[25];

            int i;
            // Every slot starts as "" so that the first ToString calls below run on strings rather
            // than on null.
            for (i = 0; i < 25; i++)
            {
                ls_Data[i] = "";
            }
            SQL = "select * from QuaroLin_Show2 where Show2_ID=" + SqlNumber(Show2_ID) + "";
            // The QuaroLin_Show2 row gives Show1_2, the text key used to find the parent
            // QuaroLin_Show1 row, and Show2_1, the label for the second breadcrumb link.
            ls_DB.Read(SQL, Table, "Show1_2,Show2_1,Show2_2", ref ls_Data);
            Show1_2 = ls_Data[0].ToString();
            Show2_1 = ls_Data[1].ToString();
            Show2_2 = ls_Data[2].ToString();

            Table = "QuaroLin_Show1";
            // The parent is matched on the text value Show1_2, not on an ID. Show1_3 and Show1_4
            // from this row later size the A preview image and appear in the upload labels.
            SQL = "select * from QuaroLin_Show1 where Show1_2='" + SqlText(Show1_2) + "'";
            ls_DB.Read(SQL, Table, "Show1_ID,Show1_1,Show1_3,Show1_4", ref ls_Data);
            Show1_ID = ls_Data[0].ToString();
            Show1_1 = ls_Data[1].ToString();
            Show1_3 = ls_Data[2].ToString();
            Show1_4 = ls_Data[3].ToString();


            Table = "QuaroLin_Show2";
            SQL = "select * from QuaroLin_Show3 where Show3_ID=" + SqlNumber(Show3_ID) + "";
            // Show3_1 from this read becomes the label of the third breadcrumb link.
            ls_DB.Read(SQL, Table, "Show3_1,Show3_2,Show3_3,Show3_4,Show3_5", ref ls_Data);
            Show3_1 = ls_Data[0].ToString();
            Show3_2 = ls_Data[1].ToString();
            Show3_3 = ls_Data[2].ToString();
            Show3_4 = ls_Data[3].ToString();
            Show3_5 = ls_Data[4].ToString();

            SQL = "select * from QuaroLin_Show4 where Show4_ID=" + SqlNumber(Show4_ID) + "";
            // The order of this column list fixes the slot positions: Show4_1 lands in ls_Data[0]
            // and so on through Show4_24 in ls_Data[23]. Adding a column means extending the list,
            // the buffer size and the copy lines together.
            ls_DB.Read(SQL, Table, "Show4_1,Show4_2,Show4_3,Show4_4,Show4_5,Show4_6,Show4_7,Show4_8,Show4_9,Show4_10,Show4_11,Show4_12,Show4_13,Show4_14,Show4_15,Show4_16,Show4_17,Show4_18,Show4_19,Show4_20,Show4_21,Show4_22,Show4_23,Show4_24", ref ls_Data);

            Show4_1 = ls_Data[0].ToString();
            Show4_2 = ls_Data[1].ToString();
            Show4_3 = ls_Data[2].ToString();
            Show4_4 = ls_Data[3].ToString();
            Show4_5 = ls_Data[4].ToString();
            Show4_6 = ls_Data[5].ToString();
            Show4_7 = ls_Data[6].ToString();
            Show4_8 = ls_Data[7].ToString();
            Show4_9 = ls_Data[8].ToString();
            Show4_10 = ls_Data[9].ToString();
            Show4_11 = ls_Data[10].ToString();
            Show4_12 = ls_Data[11].ToString();
            Show4_13 = ls_Data[12].ToString();
            Show4_14 = ls_Data[13].ToString();
            Show4_15 = ls_Data[14].ToString();
            Show4_16 = ls_Data[15].ToString();
            Show4_17 = ls_Data[16].ToString();
            Show4_18 = ls_Data[17].ToString();
            Show4_19 = ls_Data[18].ToString();
            Show4_20 = ls_Data[19].ToString();
            Show4_21 = ls_Data[20].ToString();
            Show4_22 = ls_Data[21].ToString();
            Show4_23 = ls_Data[22].ToString();
            Show4_24 = ls_Data[23].ToString();

            //图片换算
            int IMG = 100;
            // IMG is the preview height and IMGW the preview width. When either parent dimension
            // is empty they keep their defaults of 100 high by 150 wide.
            int IMGW = 150;
            int Show4_3_A;
            int Show4_4_A;

            // With both dimensions present, a width over 150 is scaled to 150 and the height
            // shrinks in proportion. For example, 300x200 gives IMG = 200*150/300 = 100. Integer
            // division truncates, so 400x250 gives 37500/400 = 93. A width of 150 or less is used
            // as-is, so 120x90 stays 120x90. Convert.ToInt16 throws on non-numeric text or on
            // values outside -32768..32767, and that ends the method before any HTML is written.
            if (Show1_3 != "" && Show1_4 != "")
            {
                Show4_3_A = System.Convert.ToInt16(Show1_3);
                Show4_4_A = System.Convert.ToInt16(Show1_4);

                if (Show4_3_A > 150)
                {
                    IMG = Show4_4_A * IMGW / Show4_3_A;
                }
                else
                {
                    IMGW = Show4_3_A;
                    IMG = Show4_4_A;
                }

            }

            // The form below calls isnum, Txt2 and Num, and none of them is written by this
            // method. This script tag is the only script source the method emits.
            ls_Web.Write("<script src=js/quarolin.js></script>");

            // The outer table holds a breadcrumb row, then one row with two cells: the edit form
            // on the left and the image previews on the right.
            ls_Web.Write("<table width=100% cellspacing=1 cellpadding=2 class=bg1 >");
            ls_Web.Write("<tr class=bg5>");
            // The breadcrumb links lead back to actions D1_6, D2_1 and D2_4 and always carry M.
            // IDs are URL-encoded inside the hrefs, and the display names are HTML-encoded.
            ls_Web.Write("<td colspan=8>当前位置 > " + "<a href=ObraLix.aspx?We=Admin_Show&A=D1_6&M=" + HttpUtility.UrlEncode(M) + "&Show1_ID=" + HttpUtility.UrlEncode(Show1_ID) + ">" + HttpUtility.HtmlEncode(Show1_1) + "</a> > " + "<a href=ObraLix.aspx?We=Admin_Show&A=D2_1&M=" + HttpUtility.UrlEncode(M) + "&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + ">" + HttpUtility.HtmlEncode(Show2_1) + "</a> > " + "<a href=ObraLix.aspx?We=Admin_Show&A=D2_4&M=" + HttpUtility.UrlEncode(M) + "&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + "&Show3_ID=" + HttpUtility.UrlEncode(Show3_ID) + ">" + HttpUtility.HtmlEncode(Show3_1) + "</a> ");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");

            ls_Web.Write("<tr class=bg5>");
            ls_Web.Write("<td valign=top>");
            // onsubmit=return(ck()) lets ck cancel the post by returning false. ck is written
            // after the form at the end of this method, which is enough because it is only called
            // when the form is submitted.
            ls_Web.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
            ls_Web.Write("<table width=100% cellspacing=1 cellpadding=2 class=bg1 style='border:1 solid #656578'>");

            ls_Web.Write("<tr class=bg2 align=center><td colspan=2 height=24>物品资料编辑</td></tr>");
            // Each stored value goes back into its input HTML-encoded, because the attribute is
            // single-quoted. Input names equal the column names and the parameter names of the
            // saving overload.
            ls_Web.Write("<tr class=bg5><td align=right>名称</td><td><input name=Show4_1 value='" + HttpUtility.HtmlEncode(Show4_1) + "'></td></tr>");
            ls_Web.Write("<tr class=bg5><td align=right>品牌</td><td><input name=Show4_11 value='" + HttpUtility.HtmlEncode(Show4_11) + "'></td></tr>");

            ls_Web.Write("<tr class=bg5>");
            ls_Web.Write("<td align=right>适用性别</td>");
            ls_Web.Write("<td>");
            // For each radio option, Checked is called with the stored column value and that
            // option's own value to decide which option is preset.
            ls_Web.Write("<input name=Show4_14 type=radio value=1 " + ls_Web.Checked(Show4_14, "1") + ">男&nbsp;&nbsp;");
            ls_Web.Write("<input name=Show4_14 type=radio value=2 " + ls_Web.Checked(Show4_14, "2") + ">女&nbsp;&nbsp;");
            ls_Web.Write("<input name=Show4_14 type=radio value=3 " + ls_Web.Checked(Show4_14, "3") + ">通用&nbsp;&nbsp;");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");

            ls_Web.Write("<tr class=bg5>");
            ls_Web.Write("<td align=right>对外开放</td>");
            ls_Web.Write("<td>");
            // Show4_4 uses the codes 1 and 0. The saving overload writes it as quoted text through
            // SqlText, not through SqlNumber.
            ls_Web.Write("<input name=Show4_4 type=radio value=1 " + ls_Web.Checked(Show4_4, "1") + ">是&nbsp;&nbsp;");
            ls_Web.Write("<input name=Show4_4 type=radio value=0 " + ls_Web.Checked(Show4_4, "0") + ">否&nbsp;&nbsp;");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");

            ls_Web.Write("<tr class=bg5>");
            ls_Web.Write("<td align=right>原价</td>");
            ls_Web.Write("<td>");
            // Numeric inputs carry onKeyPress=isnum() to filter keystrokes. The ck function checks
            // some of them again when the form is submitted.
            ls_Web.Write("<input name=Show4_6 value='" + HttpUtility.HtmlEncode(Show4_6) + "' onKeyPress=isnum()>");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");

            ls_Web.Write("<tr class=bg5>");
            ls_Web.Write("<td align=right>现价</td>");
            ls_Web.Write("<td>");
            ls_Web.Write("<input name=Show4_18 value='" + HttpUtility.HtmlEncode(Show4_18) + "' onKeyPress=isnum()>");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");

            ls_Web.Write("<tr class=bg5>");
            ls_Web.Write("<td align=right>币种</td>");
            ls_Web.Write("<td>");
            // Show4_13 stores the currency choice as code 1 or 2, and Show4_19 below stores the
            // usage condition the same way.
            ls_Web.Write("<input name=Show4_13 type=radio value=1 " + ls_Web.Checked(Show4_13, "1") + ">积分&nbsp;&nbsp;");
            ls_Web.Write("<input name=Show4_13 type=radio value=2 " + ls_Web.Checked(Show4_13, "2") + ">币&nbsp;&nbsp;");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");

            ls_Web.Write("<tr class=bg5>");
            ls_Web.Write("<td align=right>使用条件</td>");
            ls_Web.Write("<td>");
            ls_Web.Write("<input name=Show4_19 type=radio value=1 " + ls_Web.Checked(Show4_19, "1") + ">等级&nbsp;&nbsp;");
            ls_Web.Write("<input name=Show4_19 type=radio value=2 " + ls_Web.Checked(Show4_19, "2") + ">在线&nbsp;&nbsp;");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");

            // Show4_20 holds the numeric value for the condition chosen in Show4_19, and Show4_23
            // holds its free-text note.
            ls_Web.Write("<tr class=bg5><td align=right></td><td><input name=Show4_20 value='" + HttpUtility.HtmlEncode(Show4_20) + "'  onKeyPress=isnum()> 使用条件值</td></tr>");
            ls_Web.Write("<tr class=bg5><td align=right valign=top>使用条件备注</td><td><textarea cols=50 rows=3 name=Show4_23>" + HttpUtility.HtmlEncode(Show4_23) + "</textarea></td></tr>");

            ls_Web.Write("<tr class=bg5>");
            ls_Web.Write("<td align=right>功能用途</td>");
            ls_Web.Write("<td>");
            ls_Web.Write("<input name=Show4_21 type=radio value=1 " + ls_Web.Checked(Show4_21, "1") + ">加分&nbsp;&nbsp;");
            ls_Web.Write("<input name=Show4_21 type=radio value=2 " + ls_Web.Checked(Show4_21, "2") + ">魅力&nbsp;&nbsp;");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");

            // Show4_22 holds the numeric value for the function chosen in Show4_21. The textarea
            // that follows edits Show4_24, the note stored alongside them.
            ls_Web.Write("<tr class=bg5><td align=right></td><td><input name=Show4_22 value='" + HttpUtility.HtmlEncode(Show4_22) + "'  onKeyPress=isnum()> 功能用途值</td></tr>");
            ls_Web.Write("<tr class=bg5><td align=right valign=top>使用条件备注</td><td><textarea cols=50 rows=3 name=Show4_24>" + HttpUtility.HtmlEncode(Show4_24) + "</textarea></td></tr>");

            // Show4_7 through Show4_10 are all required, and each must pass ck's numeric check.
            ls_Web.Write("<tr class=bg5><td align=right>耐用度</td><td><input name=Show4_7 value='" + HttpUtility.HtmlEncode(Show4_7) + "' onKeyPress=isnum()></td></tr>");
            ls_Web.Write("<tr class=bg5><td align=right>魅力值</td><td><input name=Show4_8 value='" + HttpUtility.HtmlEncode(Show4_8) + "' onKeyPress=isnum()></td></tr>");
            ls_Web.Write("<tr class=bg5><td align=right>销量</td><td><input name=Show4_9 value='" + HttpUtility.HtmlEncode(Show4_9) + "' onKeyPress=isnum()></td></tr>");
            ls_Web.Write("<tr class=bg5><td align=right>库存</td><td><input name=Show4_10 value='" + HttpUtility.HtmlEncode(Show4_10) + "' onKeyPress=isnum()></td></tr>");

            // 实际物品图上传
            ls_Web.Write("<tr class=bg2 align=center><td colspan=2 height=24>实际物品图上传</td></tr>");
            // Layer order Show4_5 must be non-empty and numeric for ck to let the form submit.
            ls_Web.Write("<tr class=bg5><td align=right>A图层叠顺序</td><td><input name=Show4_5 value='" + HttpUtility.HtmlEncode(Show4_5) + "'></td></tr>");
            ls_Web.Write("<tr class=bg5>");
            // The label shows the parent's Show1_3 * Show1_4 dimensions, the same values that
            // sized the A preview.
            ls_Web.Write("<td align=right>A图实际图片" + HttpUtility.HtmlEncode(Show1_3) + " * " + HttpUtility.HtmlEncode(Show1_4) + "</td>");
            ls_Web.Write("<td>");
            // Each upload frame gets the three IDs in its query string. Real images use A=D1_4 and
            // display images use A=D1_5, and the B variants add AB=B. All four frames share the
            // name UpLoad.
            ls_Web.Write("<iframe name=UpLoad taret=UpLoad src=QuaroLin_UpLoad.aspx?A=D1_4&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + "&Show3_ID=" + HttpUtility.UrlEncode(Show3_ID) + "&Show4_ID=" + HttpUtility.UrlEncode(Show4_ID) + " marginwidth=0 marginheight=0 scrolling=no width=300 height=20 frameborder=0></iframe>");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");
            // The four path inputs are Show4_2 (A real), Show4_16 (B real), Show4_3 (A display)
            // and Show4_17 (B display). These are the same four columns that Admin reads to find
            // the files it deletes.
            ls_Web.Write("<tr class=bg5><td align=right>A图实际图片路径</td><td><input name=Show4_2 size=50 value='" + HttpUtility.HtmlEncode(Show4_2) + "'></td></tr>");
            // B
            ls_Web.Write("<tr class=bg5><td align=right>B图层叠顺序</td><td><input name=Show4_15 value='" + HttpUtility.HtmlEncode(Show4_15) + "'></td></tr>");
            ls_Web.Write("<td align=right>B图实际图片" + HttpUtility.HtmlEncode(Show1_3) + " * " + HttpUtility.HtmlEncode(Show1_4) + "</td>");
            ls_Web.Write("<td>");
            ls_Web.Write("<iframe name=UpLoad taret=UpLoad src=QuaroLin_UpLoad.aspx?A=D1_4&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + "&Show3_ID=" + HttpUtility.UrlEncode(Show3_ID) + "&Show4_ID=" + HttpUtility.UrlEncode(Show4_ID) + "&AB=B marginwidth=0 marginheight=0 scrolling=no width=300 height=20 frameborder=0></iframe>");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");
            ls_Web.Write("<tr class=bg5><td align=right>B图实际图片路径</td><td><input name=Show4_16 size=50 value='" + HttpUtility.HtmlEncode(Show4_16) + "'></td></tr>");
            ls_Web.Write("<tr class=bg5><td colspan=2 height=4></td></tr>");

            // 物品展示图上传
            ls_Web.Write("<tr class=bg2 align=center><td colspan=2 height=24>物品展示图上传</td></tr>");
            ls_Web.Write("<tr class=bg5>");
            ls_Web.Write("<td align=right>A图样图</td>");
            ls_Web.Write("<td>");
            ls_Web.Write("<iframe name=UpLoad taret=UpLoad src=QuaroLin_UpLoad.aspx?A=D1_5&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + "&Show3_ID=" + HttpUtility.UrlEncode(Show3_ID) + "&Show4_ID=" + HttpUtility.UrlEncode(Show4_ID) + " marginwidth=0 marginheight=0 scrolling=no width=300 height=20 frameborder=0></iframe>");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");
            ls_Web.Write("<tr class=bg5><td align=right>A图样图路径</td><td><input name=Show4_3 size=50 value='" + HttpUtility.HtmlEncode(Show4_3) + "'></td></tr>");
            ls_Web.Write("<tr class=bg5>");
            ls_Web.Write("<td align=right>B图样图</td>");
            ls_Web.Write("<td>");
            ls_Web.Write("<iframe name=UpLoad taret=UpLoad src=QuaroLin_UpLoad.aspx?A=D1_5&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + "&Show3_ID=" + HttpUtility.UrlEncode(Show3_ID) + "&Show4_ID=" + HttpUtility.UrlEncode(Show4_ID) + "&AB=B marginwidth=0 marginheight=0 scrolling=no width=300 height=20 frameborder=0></iframe>");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");
            ls_Web.Write("<tr class=bg5><td align=right>B图样图路径</td><td><input name=Show4_17 size=50 value='" + HttpUtility.HtmlEncode(Show4_17) + "'></td></tr>");
            ls_Web.Write("<tr class=bg5>");
            ls_Web.Write("<tr class=bg5><td colspan=2 height=4></td></tr>");

            ls_Web.Write("<tr class=bg5><td colspan=2 align=center height=40 >");
            // A=D2_8 and We=Admin_Show are posted with the form, together with M and the three
            // IDs.
            ls_Web.Write("<input type=hidden name=A value='D2_8'>");
            ls_Web.Write("<input type=hidden name=We value='Admin_Show'>");
            ls_Web.Write("<input type=hidden name=M value='" + HttpUtility.HtmlEncode(M) + "'>");
            ls_Web.Write("<input type=hidden name=Show3_ID value='" + HttpUtility.HtmlEncode(Show3_ID) + "'>");
            ls_Web.Write("<input type=hidden name=Show2_ID value='" + HttpUtility.HtmlEncode(Show2_ID) + "'>");
            ls_Web.Write("<input type=hidden name=Show4_ID value='" + HttpUtility.HtmlEncode(Show4_ID) + "'>");
            // Show4_12 has no visible input. This hidden copy carries its stored value back in the
            // post, and the saving overload writes Show4_12 along with every other column.
            ls_Web.Write("<input type=hidden name=Show4_12 value='" + HttpUtility.HtmlEncode(Show4_12) + "'>");
            ls_Web.Write("<input type=submit DataSrc='#Language_Data_Page' DataFld='d8' value=' 确 定 '>");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");

            ls_Web.Write("</table>");
            ls_Web.Write("</form>");
            ls_Web.Write("</td>");

            // The right-hand cell previews the four images using the paths stored when the page
            // was built. Edits made in the form do not change it until the page is rebuilt.
            ls_Web.Write("<td valign=top>");
            ls_Web.Write("<table width=100% >");
            ls_Web.Write("<tr class=bg2 align=center><td height=24>实际物品图</td></tr>");
            ls_Web.Write("<tr align=center>");
            ls_Web.Write("<td>");
            ls_Web.Write("<span class=3d ID=demo >");
            // Only the A real image is drawn at the computed IMG x IMGW size; the other three use
            // their natural size. An empty path leaves its span empty.
            if (Show4_2 != "")
            {
                ls_Web.Write("<img src='" + HttpUtility.HtmlEncode(Show4_2) + "' height=" + IMG + " width=" + IMGW + " >");
            }
            ls_Web.Write("</span>");
            ls_Web.Write("<br>A");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");
            ls_Web.Write("<tr class=bg5><td colspan=2 height=20></td></tr>");
            ls_Web.Write("<tr align=center>");
            ls_Web.Write("<td>");
            ls_Web.Write("<span class=3d ID=demoB >");

            if (Show4_16 != "")
            {
                ls_Web.Write("<img src='" + HttpUtility.HtmlEncode(Show4_16) + "'  >");
            }
            ls_Web.Write("</span>");
            ls_Web.Write("<br>B");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");
            ls_Web.Write("<tr class=bg5><td colspan=2 height=20></td></tr>");

            ls_Web.Write("<tr class=bg2 align=center><td height=24>样品展示图</td></tr>");
            ls_Web.Write("<tr align=center>");
            ls_Web.Write("<td>");
            ls_Web.Write("<span class=3d ID=demo2 >");
            if (Show4_3 != "")
            {
                ls_Web.Write("<img src='" + HttpUtility.HtmlEncode(Show4_3) + "'  >");
            }
            ls_Web.Write("</span>");
            ls_Web.Write("<br>A");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");
            ls_Web.Write("<tr class=bg5><td colspan=2 height=20></td></tr>");
            ls_Web.Write("<tr align=center>");
            ls_Web.Write("<td>");
            ls_Web.Write("<span class=3d ID=demoB2 >");
            if (Show4_17 != "")
            {
                ls_Web.Write("<img src='" + HttpUtility.HtmlEncode(Show4_17) + "'  >");
            }
            ls_Web.Write("</span>");
            ls_Web.Write("<br>B");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");

            ls_Web.Write("</table>");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");

            ls_Web.Write("</table>");
            // 合法性验证
            ls_Web.Write("<script>");
            // ck runs its checks in order. The first Txt2 or Num call that returns 0 selects that
            // field and returns false, which cancels the post. Show4_1, Show4_2 and Show4_3 get
            // only the Txt2 check, while Show4_5 to Show4_10 get both checks. When every check
            // passes, ck returns undefined, which does not cancel the submit. Fields not listed,
            // such as Show4_18 or Show4_20, are not checked here.
            ls_Web.Write("function ck()");
            ls_Web.Write("{");
            ls_Web.Write("if(Txt2(document.L.Show4_1.value)==0) {document.L.Show4_1.select(); return false;}");
            ls_Web.Write("if(Txt2(document.L.Show4_2.value)==0) {document.L.Show4_2.select(); return false;}");
            ls_Web.Write("if(Txt2(document.L.Show4_3.value)==0) {document.L.Show4_3.select(); return false;}");
            ls_Web.Write("if(Txt2(document.L.Show4_5.value)==0) {document.L.Show4_5.select(); return false;}");
            ls_Web.Write("if(Num(document.L.Show4_5.value)==0) {document.L.Show4_5.select(); return false;}");
            ls_Web.Write("if(Txt2(document.L.Show4_6.value)==0) {document.L.Show4_6.select(); return false;}");
            ls_Web.Write("if(Num(document.L.Show4_6.value)==0) {document.L.Show4_6.select(); return false;}");
            ls_Web.Write("if(Txt2(document.L.Show4_7.value)==0) {document.L.Show4_7.select(); return false;}");
            ls_Web.Write("if(Num(document.L.Show4_7.value)==0) {document.L.Show4_7.select(); return false;}");
            ls_Web.Write("if(Txt2(document.L.Show4_8.value)==0) {document.L.Show4_8.select(); return false;}");
            ls_Web.Write("if(Num(document.L.Show4_8.value)==0) {document.L.Show4_8.select(); return false;}");
            ls_Web.Write("if(Txt2(document.L.Show4_9.value)==0) {document.L.Show4_9.select(); return false;}");
            ls_Web.Write("if(Num(document.L.Show4_9.value)==0) {document.L.Show4_9.select(); return false;}");
            ls_Web.Write("if(Txt2(document.L.Show4_10.value)==0) {document.L.Show4_10.select(); return false;}");
            ls_Web.Write("if(Num(document.L.Show4_10.value)==0) {document.L.Show4_10.select(); return false;}");
            ls_Web.Write("}");
            ls_Web.Write("</script>");
        }

        /// <summary>
        /// 物品资料编辑(保存).
        /// </summary>
        public void Edit_Show(string Show4_ID, string Show4_1, string Show4_2, string Show4_3, string Show4_4, string Show4_5, string Show4_6, string Show4_7, string Show4_8, string Show4_9, string Show4_10, string Show4_11, string Show4_12, string Show4_13, string Show4_14, string Show4_15, string Show4_16, string Show4_17, string Show4_18, string Show4_19, string Show4_20, string Show4_21, string Show4_22, string Show4_23, string Show4_24)
        {

            EvviTor.DB ls_DB = new EvviTor.DB();
            string SQL;
            string Table;

            // SqlNumber writes Show4_5 to Show4_10, Show4_18, Show4_20 and Show4_22 unquoted;
            // every other column, including the radio codes, is quoted through SqlText. All 24
            // columns are set on every call, so each parameter, Show4_12 included, must carry the
            // value the row should end up with.
            SQL = "update QuaroLin_Show4 set Show4_1='" + SqlText(Show4_1) + "',Show4_2='" + SqlText(Show4_2) + "',Show4_3='" + SqlText(Show4_3) + "',Show4_4='" + SqlText(Show4_4) + "',Show4_5=" + SqlNumber(Show4_5) + ",Show4_6=" + SqlNumber(Show4_6) + ",Show4_7=" + SqlNumber(Show4_7) + ",Show4_8=" + SqlNumber(Show4_8) + ",Show4_9=" + SqlNumber(Show4_9) + ",Show4_10=" + SqlNumber(Show4_10) + ",Show4_11='" + SqlText(Show4_11) + "',Show4_12='" + SqlText(Show4_12) + "',Show4_13='" + SqlText(Show4_13) + "',Show4_14='" + SqlText(Show4_14) + "',Show4_15='" + SqlText(Show4_15) + "',Show4_16='" + SqlText(Show4_16) + "',Show4_17='" + SqlText(Show4_17) + "',Show4_18=" + SqlNumber(Show4_18) + ",Show4_19='" + SqlText(Show4_19) + "',Show4_20=" + SqlNumber(Show4_20) + ",Show4_21='" + SqlText(Show4_21) + "',Show4_22=" + SqlNumber(Show4_22) + ",Show4_23='" + SqlText(Show4_23) + "',Show4_24='" + SqlText(Show4_24) + "'";
            // The WHERE clause alone limits the update to one item. The ID goes through SqlNumber,
            // like the numeric columns.
            SQL = SQL + " where Show4_ID=" + SqlNumber(Show4_ID);
            Table = "QuaroLin_Show4";
            ls_DB.Write(SQL, Table);

            // Clear4 runs after the UPDATE has been written, so it works on the saved state of the
            // tables.
            EvviTor.Show ls_Show = new EvviTor.Show();
            // 清除没有实际数据的小类

            ls_Show.Clear4();

        }

        /// <summary>
        /// 物品资料管理.
        /// </summary>
        public void Admin(string SelDo, string Show2_ID, string Show3_ID, string Show4_ID, string M)
        {
            EvviTor.DB ls_DB = new EvviTor.DB();
            EvviTor.Web ls_Web = new EvviTor.Web();
            EvviTor.FileBelrinia ls_FileBelrinia= new EvviTor.FileBelrinia();
            string SQL;
            string Table;

            string[] Show4_ID_A;
            // Show4_ID is a comma-separated list. For example, "3,,7," splits into "3", "", "7",
            // "", and the empty entries are skipped both in the file loop and in the IN list.
            Show4_ID_A = Show4_ID.Split(',');

            // Only SelDo "1" (delete) and "2" (return) are handled. Any other value falls through,
            // so nothing is deleted and nothing is written.
            switch (SelDo)
            {
                case "1":
                    // 删除

                    // 表
                    Table = "QuaroLin_Show2";

                    // 获取实际图片
                    string[] ls_Data = new string[5];

                    int i;
                    // Only the first four slots are cleared because only four columns are read.
                    // The buffer is reused on every pass, so each item's paths replace the
                    // previous item's.
                    for (i = 0; i < 4; i++)
                    {
                        ls_Data[i] = "";
                    }

                    // 删除图片
                    int m;
                    int n;
                    string Show4_ID_B;
                    string Show4_2;
                    string Show4_3;
                    string Show4_16;
                    string Show4_17;
                    string path;
                    string imgurl;
                    // Files are removed before any rows because the paths exist only in the rows.
                    // Deleting the rows first would lose them.
                    m = Show4_ID_A.Length;
                    for (n = 0; n < m; n++)
                    {
                        Show4_ID_B = Show4_ID_A[n].ToString();
                        if (Show4_ID_B != "")
                        {
                            SQL = "select * from QuaroLin_Show4 where Show4_ID=" + SqlNumber(Show4_ID_B);
                            ls_DB.Read(SQL, "QuaroLin_Show4", "Show4_2,Show4_3,Show4_16,Show4_17", ref ls_Data);
                            Show4_2 = ls_Data[0].ToString();
                            Show4_3 = ls_Data[1].ToString();                            
                            Show4_16 = ls_Data[2].ToString();
                            Show4_17 = ls_Data[3].ToString();


                            // Each stored path is joined to ls_Web.Path() with a backslash. An
                            // empty column still produces a name ending in that backslash, and
                            // that name is passed to Del.
                            path = ls_Web.Path();
                            imgurl = path + "\\" + Show4_2;
                            ls_FileBelrinia.Del(imgurl);

                            imgurl = path + "\\" + Show4_3;
                            ls_FileBelrinia.Del(imgurl);

                            imgurl = path + "\\" + Show4_16;
                            ls_FileBelrinia.Del(imgurl);

                            imgurl = path + "\\" + Show4_17;
                            ls_FileBelrinia.Del(imgurl);

                        }
                    }
                    // 删除数据
                    string Show4_ID_List = string.Join(",", Show4_ID_A.Where(s => s != "").Select(s => SqlNumber(s)));
                    // The IN list joins SqlNumber of each non-empty entry. For example, entries
                    // "3", "" and "7" give SqlNumber("3") and SqlNumber("7") separated by a comma,
                    // so all selected items go in one DELETE.
                    SQL = "delete from QuaroLin_Show4 where Show4_ID in(" + Show4_ID_List + ")";
                    ls_DB.Write(SQL, Table);

                    // Clear4 runs only after the DELETE has been written.
                    EvviTor.Show ls_Show = new EvviTor.Show();

                    // 清除没有实际数据的二级类

                    ls_Show.Clear4();

                    // After deleting, the browser is sent to the D2_4 listing for the same
                    // Show2_ID and Show3_ID, with M kept.
                    ls_Web.GoTo("ObraLix.aspx?We=Admin_Show&A=D2_4&M=" + HttpUtility.UrlEncode(M) + "&Show2_ID=" + HttpUtility.UrlEncode(Show2_ID) + "&Show3_ID=" + HttpUtility.UrlEncode(Show3_ID) + "");
                    break;

                case "2":
                    // 退出
                    return;
            }
        }

        /// <summary>
        /// 小类列表查看
        /// </summary>
        /// <param name="Show1_ID">
        /// ID
        /// </param>
        /// <param name="M">
        /// 请求模式
        /// </param>
        public void List_Show_All(string Show1_ID, string M)
        {
            // An empty Show1_ID ends the method before any output.
            if (Show1_ID == "")
            {
                return;
            }

            EvviTor.DB ls_DB = new EvviTor.DB();
            EvviTor.Web ls_Web = new EvviTor.Web();

            string Show1_1;
            string Show1_2;
            string SQL;

            string Table = "QuaroLin_Show1";
            // Three slots are cleared, though this read fills only the first two.
            string[] ls_Data = new string[3];

            int i;
            for (i = 0; i < 3; i++)
            {
                ls_Data[i] = "";
            }

            // Show1_1 labels the breadcrumb. Show1_2 is the text key that ties QuaroLin_Show3 rows
            // to this QuaroLin_Show1 row in both the count and the page query.
            SQL = "select * from QuaroLin_Show1 where Show1_ID=" + SqlNumber(Show1_ID);
            ls_DB.Read(SQL, Table, "Show1_1,Show1_2", ref ls_Data);
            Show1_1 = ls_Data[0].ToString();
            Show1_2 = ls_Data[1].ToString();

            ls_Web.Write("<script src=js/quarolin.js></script>");

            ls_Web.Write("<table width=100% class=bg1 cellspacing=1>");
            ls_Web.Write("<tr>");
            ls_Web.Write("<td>当前位置 > " + "<a href=ObraLix.aspx?We=Admin_Show&A=D1_3&M=" + HttpUtility.UrlEncode(M) + ">型象列表</a>" + " > " + "<a href=ObraLix.aspx?We=Admin_Show&A=D1_6&M=" + HttpUtility.UrlEncode(M) + "&Show1_ID=" + HttpUtility.UrlEncode(Show1_ID) + ">" + HttpUtility.HtmlEncode(Show1_1) + "</a> > 小类名称");
            ls_Web.Write("</td>");
            ls_Web.Write("</tr>");
            ls_Web.Write("</table>");

            // The form is named Reg so that Ck2 and CheckAll can reach its elements by that name.
            ls_Web.Write("<form name=Reg method=post action='ObraLix.aspx' onsubmit=return(Ck2())>");

            ls_Web.Write("<table width=100% class=bg1 cellspacing=1>");
            // The header has nine columns. The MDB or SQL helper writes the data rows between this
            // header and the footer row below.
            ls_Web.Write("<tr align=center height=25 class=bg7>");
            ls_Web.Write("<td>选择</td>");
            ls_Web.Write("<td>启用状态</td>");
            ls_Web.Write("<td>大类名称</td>");
            ls_Web.Write("<td>小类名称</td>");
            ls_Web.Write("<td>层叠顺序</td>");
            ls_Web.Write("<td>缺省图(男)</td>");
            ls_Web.Write("<td>缺省图(女)</td>");
            ls_Web.Write("<td>备注</td>");
            ls_Web.Write("<td>管理员操作</td>");
            ls_Web.Write("</tr>");

            Table = "QuaroLin_Show3";
            // The page stylesheet link is written at this point, using CssUrl.
            ls_Web.Write("<link rel=stylesheet href=" + CssUrl + "/Page.css type=text/css>");
            // 测试数据库类型
            string DBInput = "";
            EvviTor.dbType dbType = new EvviTor.dbType();
            EvviTor.Road ls_Road = new EvviTor.Road();
            // Road.Read fills dbType and DBInput for QuaroLin_Show3 through its ref parameters.
            // dbType chooses the row renderer, and DBInput is handed to it.
            ls_Road.Read(Table, ref dbType, ref DBInput);

            // 分页设置
            EvviTor.PageBelrinia ls_PageBelrinia = new EvviTor.PageBelrinia();
            // The matching row count, returned by Max, becomes MaxDr, the total the pager divides
            // into pages.
            SQL = "select count(*) as c from " + Table + "   where Show1_2='" + SqlText(Show1_2) + "'";
            int ldoc1 = ls_DB.Max(SQL, Table);
            ls_PageBelrinia.MaxDr = ldoc1;
            ls_PageBelrinia.Url = "D3_0&We=Admin_Show&M=" + HttpUtility.UrlEncode(M) + "&Show1_ID=" + HttpUtility.UrlEncode(Show1_ID);
            // PageNum is set to 9800 together with the other pager settings before Init.
            ls_PageBelrinia.PageNum = 9800;

            // 页码修改
            int iNextPage;
            string ls_ck2;
            iNextPage=1;
            ls_ck2=ls_Web.ck("NextPage");
            // If the request value cannot be converted to Int16, the exception is swallowed and
            // the page stays 1. For example, "abc" or "" gives 1, and "40000" overflows and also
            // gives 1.
            try{iNextPage=System.Convert.ToInt16(ls_ck2);}catch(Exception){}

            
            // 是否输入
            int iNextPageInput;
            iNextPageInput=1;
            ls_ck2=ls_Web.ck("NextPageInput");
            // NextPageInput uses the same fallback to 1. NextPageInputYN is passed through as the
            // raw request string.
            try{iNextPageInput=System.Convert.ToInt16(ls_ck2);}catch(Exception){}
            string NextPageInputYN;
            
            NextPageInputYN = ls_Web.ck("NextPageInputYN");

            ls_PageBelrinia.NextPage = iNextPage;
            ls_PageBelrinia.NextPageInput = iNextPageInput;
            ls_PageBelrinia.NextPageInputYN = NextPageInputYN;
            // Init must run after all four pager fields are set, because BeginDr and EndDr are
            // read from it afterwards.
            ls_PageBelrinia.Init();


            // TOP EndDr fetches every row up to the end of the current page, newest Show3_4 first.
            // The helpers get BeginDr and EndDr so they can pick out that page's rows.
            SQL = "select top " + ls_PageBelrinia.EndDr + " * from " + Table + "  where Show1_2='" + SqlText(Show1_2) + "' order by Show3_4 DESC";
            
            // Only Access and MSSQL are handled. Any other dbType writes no data rows, but the
            // header, footer and pager still appear.
            switch (dbType)
            {
                case EvviTor.dbType.Access:
                    List_Show_All_MDB(Show1_ID, Show1_2, M, SQL, DBInput, ls_PageBelrinia.BeginDr, ls_PageBelrinia.EndDr);
                    break;
                case EvviTor.dbType.MSSQL:
                    List_Show_All_SQL(Show1_ID, Show1_2, M, SQL, DBInput, ls_PageBelrinia.BeginDr, ls_PageBelrinia.EndDr);
                    break;
            }


            ls_Web.Write("<tr class=bg5><td align=right colspan=18>");
            ls_Web.Write("<table width=50%>");
            ls_Web.Write("<tr align=center>");
            // The select-all box passes the form name Reg and the checkbox name Show3_ID to
            // CheckAll.
            ls_Web.Write("<td><input type=checkbox name=chkall onclick=CheckAll('Reg','Show3_ID')>全选</td>");
            ls_Web.Write("<td>");
            ls_Web.Write("<input type=hidden name=M value='" + HttpUtility.HtmlEncode(M) + "'>");
            ls_Web.Write("<input type=hidden name=Show1_ID value='" + HttpUtility.HtmlEncode(Show1_ID) + "'>");
            // The posted action is D3_1, sent with M and Show1_ID.
            ls_Web.Write("<input type=hidden name=A value='D3_1'>");
            ls_Web.Write("<input type=hidden name=We value='Admin_Show'>");
            ls_Web.Write("</td>");
            ls_Web.Write("<td width=50% align=right><input type=submit DataSrc='#Language_Data_Page' DataFld='d5' value=' 执 行 '></td>");
            ls_Web.Write("</table>");
            ls_Web.Write("</td></tr>");

            ls_Web.Write("</table>");
            ls_Web.Write("</form>");
            // The pager markup from Code("Down") is written after the form closes, not inside it.
            ls_Web.Write(ls_PageBelrinia.Code("Down"));

            // 合法性验证
            ls_Web.Write("<script>");
            // Ck2 counts the checked Show3_ID boxes in Reg. With none checked, it shows the
            // message held in d6 and cancels the post; d6 is not defined in this method's output.
            ls_Web.Write("function Ck2()");
            ls_Web.Write("{");
            ls_Web.Write("n=Reg.elements.length;S=0;");
            ls_Web.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='Show3_ID'){if(Reg.elements[i].checked==true){S++;}}}");
            ls_Web.Write("if(S<1){alert(d6);return false;}");
            ls_Web.Write("}");
            ls_Web.Write("</script>");


        }
    }
}
