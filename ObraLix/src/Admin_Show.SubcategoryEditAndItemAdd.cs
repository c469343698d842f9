/*
 * Admin pages for a third-level category (a QuaroLin_Show3 row) and for adding an item (a
 * QuaroLin_Show4 row) under it, mostly as overload pairs: one writes an HTML form through
 * Web.Write, the other takes the posted values and runs SQL through DB.Write. Each form posts to
 * ObraLix.aspx with hidden We=Admin_Show, an A action code and the IDs, and its field names match
 * the parameters of the save overload. Items are tied to a category by the three codes Show1_2,
 * Show2_2 and Show3_2 rather than by ID, and the same codes name the category's folder under
 * W.Path()\Show. Each save ends with Show.Clear3 or Show.Clear4 after its write.
 */
#region 引用

using System;
using System.Globalization;
using System.IO;
using EvviTor;

#endregion

namespace ObraLix
{
    public partial class Admin_Show
    {
        #region 类别编辑
        /// <summary>
        /// Dispatches on SelDo: "2" shows the edit form for one category and "1" deletes every
        /// category listed in Show3_ID; any other value does nothing. Show2_ID is the parent row,
        /// used for the edit form and for the redirect back to its list after a delete.
        /// </summary>
        public void Admin_Sub(string SelDo, string Show2_ID, string Show3_ID, string M)
        {
            DB Data = new DB();
            Web W = new Web();

            // Show3_ID may be a comma-separated list, e.g. "5,7," splits into "5", "7" and "", so
            // a trailing comma yields an empty entry, which the delete loop skips.
            string tmpShow3_ID = Show3_ID;
            string[] xID = tmpShow3_ID.Split(','); //返回组
            string wSql, Show1_2, Show2_2, Show3_2, Path;
            string Where;
            string[] xFile = new string[4];

            // Starts every slot as an empty string, so any slot Data.Read leaves unset reads back
            // as "" rather than null when ToString is called on it below.
            for (int i = 0; i < 4; i++)
            {
                xFile[i] = "";
            }
            DirectoryInfo s;
            Show Show;

            switch (SelDo)
            {
                case "2": //编辑资料
                    // Editing works on one category, so only the first entry of the list is used;
                    // "5,7" edits 5 only.
                    Edit_Sub(Show2_ID, Convert.ToString(xID[0]), M);
                    break;
                case "1": //删除						
                    Where = "QuaroLin_Show2"; //指定表名
                    foreach (string x in xID)
                    {
                        if (x != "")
                        {
                            // Data.Read fills xFile in the order of the listed columns, so slot 0
                            // is Show1_2, slot 1 Show2_2 and slot 2 Show3_2.
                            wSql = "select Show1_2,Show2_2,Show3_2 from QuaroLin_Show3 where Show3_ID=" + SqlNumber(x);
                            Data.Read(wSql, "QuaroLin_Show3", "Show1_2,Show2_2,Show3_2", ref xFile);
                            Show1_2 = xFile[0].ToString();
                            Show2_2 = xFile[1].ToString();
                            Show3_2 = xFile[2].ToString();

                            // Looks for items carrying all three codes of this category; the
                            // delete below runs only when Data.IsNull returns true for this query.
                            wSql = "select Show4_ID from QuaroLin_Show4 where Show1_2='" + SqlText(Show1_2) + "' and Show2_2='" + SqlText(Show2_2) + "' and Show3_2='" + SqlText(Show3_2) + "'";
                            if (Data.IsNull(wSql, "QuaroLin_Show4") == true)
                            {
                                wSql = "delete from QuaroLin_Show3 where Show3_ID =" + SqlNumber(x);
                                Data.Write(wSql, Where);

                                // The category folder is
                                // W.Path()\Show\<Show1_2>\<Show2_2>\<Show3_2>, built from the
                                // codes just read.
                                Path = W.Path() + "\\Show\\" + Show1_2 + "\\" + Show2_2 + "\\" + Show3_2;
                                // All three codes must be non-empty: with Show3_2 empty the path
                                // would end at the parent's folder and the recursive delete would
                                // remove the whole parent branch.
                                if (Show1_2 != "" && Show2_2 != "" && Show3_2 != "")
                                {
                                    // Any failure while removing the folder is swallowed, so the
                                    // row is already gone and the loop goes on to the next ID.
                                    try
                                    {
                                        s = new DirectoryInfo(Path);
                                        s.Delete(true);
                                    }
                                    catch (Exception) { };
                                }
                            };
                        }
                    }
                    // Runs once after the whole loop, before redirecting to the D2_1 list of the
                    // parent Show2_ID.
                    Show = new Show();
                    Show.Clear3();
                    W.GoTo("ObraLix.aspx?We=Admin_Show&A=D2_1&M=" + M + "&Show2_ID=" + Show2_ID);
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region 类别资料编辑
        /// <summary>
        /// Renders the edit form for one category, or nothing when Show2_ID is empty. Three reads
        /// fill the breadcrumb and fields: the parent Show2 row gives Show1_2 and its name, Show1_2
        /// finds the top-level Show1 row, then the Show3 row itself. The form posts A=D2_3 to the
        /// eight-argument Edit_Sub.
        /// </summary>
        public void Edit_Sub(string Show2_ID, string Show3_ID, string M)
        {
            if (Show2_ID == "")
            {
                return;
            }
            Web Web = new Web();
            DB Data = new DB();

            string Show1_ID, Show1_1, Show1_2, Show2_1, Show2_2;
            string Where = "QuaroLin_Show2";//指定表名
            // Sized for the eight Show3 columns read last; the two earlier reads reuse the first
            // slots.
            string[] xFile = new string[8];
            string wSql;

            string Show3_1, Show3_2, Show3_3, Show3_4, Show3_5, Show3_9, Show3_10, Show3_11;

            for (int i = 0; i < 8; i++)
            {
                xFile[i] = "";
            }
            wSql = "select * from QuaroLin_Show2 where Show2_ID=" + SqlNumber(Show2_ID);
            Data.Read(wSql, Where, "Show1_2,Show2_1,Show2_2", ref xFile);
            Show1_2 = xFile[0].ToString();
            Show2_1 = xFile[1].ToString();
            Show2_2 = xFile[2].ToString();

            // The top level is found by its code Show1_2, not by an ID.
            Where = "QuaroLin_Show1";//指定表名
            wSql = "select * from QuaroLin_Show1 where Show1_2='" + SqlText(Show1_2) + "'";
            Data.Read(wSql, Where, "Show1_ID,Show1_1", ref xFile);

            Show1_ID = xFile[0].ToString();
            Show1_1 = xFile[1].ToString();

            Where = "QuaroLin_Show2";//指定表名
            wSql = "select * from QuaroLin_Show3 where Show3_ID=" + SqlNumber(Show3_ID);
            Data.Read(wSql, Where, "Show3_1,Show3_2,Show3_3,Show3_4,Show3_5,Show3_9,Show3_10,Show3_11", ref xFile);
            Show3_1 = xFile[0].ToString();
            Show3_2 = xFile[1].ToString();
            Show3_3 = xFile[2].ToString();
            Show3_4 = xFile[3].ToString();
            Show3_5 = xFile[4].ToString();
            Show3_9 = xFile[5].ToString();
            Show3_10 = xFile[6].ToString();
            Show3_11 = xFile[7].ToString();


            Web.Write("<script src=js/quarolin.js></script>");
            Web.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>"); //指定由那个页面来处理
            Web.Write("<table width=100% class=bg5 >");

            Web.Write("<tr>");
            Web.Write("<td>当前位置 > ");
            Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_3&M=" + UrlPart(M) + ">型象列表</a> > ");
            Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_6&M=" + UrlPart(M) + "&Show1_ID=" + Show1_ID + ">" + Show1_1 + "</a> > ");
            Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_1&M=" + UrlPart(M) + "&Show2_ID=" + UrlPart(Show2_ID) + ">" + Show2_1 + "</a>  ");
            Web.Write("</td>");
            Web.Write("</tr>");

            Web.Write("<tr class=bg5><td>");
            Web.Write("<table width=100% >");

            Web.Write("<tr><td align=right>小类名称</td><td><input name=Show3_1 size=30 maxlength=50 value='" + HtmlAttr(Show3_1) + "' ></td></tr>");
            Web.Write("<tr><td align=right>备注</td><td><input name=Show3_10 size=30 maxlength=50 value='" + HtmlAttr(Show3_10) + "' ></td></tr>");
            // The code Show3_2 is shown as plain text, not as an input, so the update never
            // changes it; it is part of the folder path that Admin_Sub deletes.
            Web.Write("<tr><td align=right>编码</td><td>" + HtmlText(Show3_2) + "</td></tr>");

            Web.Write("<tr><td align=right>排拆</td><td>");
            Web.Write("<input name=Show3_3 size=80 maxlength=250  value='" + HtmlAttr(Show3_3) + "'>");
            Web.Write("</td></tr>");

            Web.Write("<tr><td align=right>层叠顺序</td><td><input name=Show3_4 size=8 maxlength=8 onKeyPress=isnum()  value='" + Show3_4 + "'></td></tr>");

            Web.Write("<tr><td align=right>启用状态</td><td>");
            // Web.Checked compares the stored value with each option to decide which radio button
            // starts selected.
            Web.Write("<input name=Show3_5 type=radio value=Y " + Web.Checked(Show3_5, "Y") + ">启用&nbsp;&nbsp;");
            Web.Write("<input name=Show3_5 type=radio value=N " + Web.Checked(Show3_5, "N") + ">停用&nbsp;&nbsp;");
            Web.Write("</td></tr>");

            Web.Write("<tr><td align=right>换装方式</td><td>");
            Web.Write("<input name=Show3_9 type=radio value=1 " + Web.Checked(Show3_9, "1") + ">替换&nbsp;&nbsp;");
            Web.Write("<input name=Show3_9 type=radio value=2 " + Web.Checked(Show3_9, "2") + ">层叠&nbsp;&nbsp;");
            Web.Write("（本类别下面的图与默认裸图是什么关系）</td></tr>");

            Web.Write("<tr><td align=right>显示顺序</td><td><input name=Show3_11 size=8 maxlength=8 onKeyPress=isnum()  value='" + Show3_11 + "'></td></tr>");



            Web.Write("<tr><td height=4 colspan=8></td></tr>");
            Web.Write("<tr><td height=4 colspan=8><hr></td></tr>");
            Web.Write("<tr><td align=center colspan=2>");

            Web.Write("<input type=hidden name=A value='D2_3'>");//指定什么动作
            Web.Write("<input type=hidden name=We value='Admin_Show'>");//指定那个公共类

            Web.Write("<input type=hidden name=M value='" + HtmlAttr(M) + "'>");
            // The IDs travel back as hidden fields, so the save step knows which row to update and
            // the breadcrumb page to return to.
            Web.Write("<input type=hidden name=Show3_ID value='" + HtmlAttr(Show3_ID) + "'>");
            Web.Write("<input type=hidden name=Show2_ID value='" + HtmlAttr(Show2_ID) + "'>");
            Web.Write("<input type=submit value=' 确 定 '>");
            Web.Write("</td></tr>");

            Web.Write("</table>");
            Web.Write("</td></tr>");

            Web.Write("</table>");
            Web.Write("</form>");

            // Client-side check run on submit: each failing test selects the field and returns
            // false to block the post. Txt2 and Num come from js/quarolin.js, loaded at the top of
            // the form; the display order Show3_11 must pass both the text and the number test.
            Web.Write("<script>");
            Web.Write("function ck()");//判断资料是否录入正确
            Web.Write("{");
            Web.Write("if(Txt2(document.L.Show3_1.value)==0) {document.L.Show3_1.select(); return false;}");
            Web.Write("if(Num(document.L.Show3_4.value)==0) {document.L.Show3_4.select(); return false;}");
            Web.Write("if(Txt2(document.L.Show3_11.value)==0) {document.L.Show3_11.select(); return false;}");
            Web.Write("if(Num(document.L.Show3_11.value)==0) {document.L.Show3_11.select(); return false;}");
            Web.Write("}");
            Web.Write("</script>");
        }
        /// <summary>
        /// Saves the D2_3 form: seven columns of one Show3 row, keyed by Show3_ID. The layer order
        /// Show3_4 and display order Show3_11 go in unquoted through SqlNumber; the text fields go
        /// in quoted through SqlText.
        /// </summary>
        public void Edit_Sub(
            string Show3_ID, string Show3_1, string Show3_3, string Show3_4,
            string Show3_5, string Show3_9, string Show3_10, string Show3_11)
        {

            DB Data = new DB();
            string wSql;

            string Where = "QuaroLin_Show3";//指定表名
            wSql = "update QuaroLin_Show3 set " +
            "Show3_1='" + SqlText(Show3_1) + "'," +
            "Show3_3='" + SqlText(Show3_3) + "'," +
            "Show3_4=" + SqlNumber(Show3_4) + "," +
            "Show3_5='" + SqlText(Show3_5) + "'," +
            "Show3_9='" + SqlText(Show3_9) + "'," +
            "Show3_10='" + SqlText(Show3_10) + "'," +
            "Show3_11=" + SqlNumber(Show3_11) + "" +
            " where Show3_ID=" + SqlNumber(Show3_ID) + "";
            Data.Write(wSql, Where);
            Show Show = new Show();
            // Called after the update, as in the other category saves.
            Show.Clear3();
        }
        #endregion
        #region 类别上传
        /// <summary>
        /// Renders the image form for one category, or nothing when Show2_ID is empty, with the
        /// same three-step lookup as the edit form. Four upload frames and four path fields cover
        /// the main and base images for male and female; the form posts A=D2_2_3 to the
        /// eight-argument UpLoad.
        /// </summary>
        public void UpLoad(string Show2_ID, string Show3_ID, string M)
        {
            if (Show2_ID == "")
            {
                return;
            }
            DB Data = new DB();
            Web W = new Web();

            string Show1_ID, Show1_1, Show1_2, Show2_1, Show2_2;
            string Where = "QuaroLin_Show2";//指定表名
            // Fourteen slots hold the twelve Show3 columns read last; the earlier reads use only
            // the first few.
            string[] xFile = new string[14];
            string wSql;

            string Show3_1, Show3_2, Show3_3, Show3_4, Show3_5, Show3_6, Show3_7, Show3_8, Show3_9, Show3_12, Show3_13, Show3_14;
            int i;
            for (i = 0; i < 14; i++)
            {
                xFile[i] = "";
            }
            wSql = "select * from QuaroLin_Show2 where Show2_ID=" + SqlNumber(Show2_ID);
            Data.Read(wSql, Where, "Show1_2,Show2_1,Show2_2", ref xFile);
            Show1_2 = xFile[0].ToString();
            Show2_1 = xFile[1].ToString();
            Show2_2 = xFile[2].ToString();

            Where = "QuaroLin_Show1";//指定表名
            wSql = "select * from QuaroLin_Show1 where Show1_2='" + SqlText(Show1_2) + "'";
            Data.Read(wSql, Where, "Show1_ID,Show1_1", ref xFile);
            Show1_ID = xFile[0].ToString();
            Show1_1 = xFile[1].ToString();

            Where = "QuaroLin_Show2";//指定表名
            wSql = "select * from QuaroLin_Show3 where Show3_ID=" + SqlNumber(Show3_ID);
            Data.Read(wSql, Where, "Show3_1,Show3_2,Show3_3,Show3_4,Show3_5,Show3_6,Show3_7,Show3_8,Show3_9,Show3_12,Show3_13,Show3_14", ref xFile);
            Show3_1 = xFile[0].ToString();
            Show3_2 = xFile[1].ToString();
            Show3_3 = xFile[2].ToString();
            Show3_4 = xFile[3].ToString();
            Show3_5 = xFile[4].ToString();
            Show3_6 = xFile[5].ToString();
            Show3_7 = xFile[6].ToString();
            Show3_8 = xFile[7].ToString();
            Show3_9 = xFile[8].ToString();
            Show3_12 = xFile[9].ToString();
            Show3_13 = xFile[10].ToString();
            Show3_14 = xFile[11].ToString();
            // With no stored base-image layer order, the field starts at the category's own layer
            // order, e.g. Show3_4 = 20 shows 20 in Show3_12.
            if (Show3_12 == "")
            {
                Show3_12 = Show3_4;
            }



            W.Write("<script src=js/quarolin.js></script>");
            W.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>"); //指定由那个页面来处理
            W.Write("<table width=100% class=bg5 >");

            W.Write("<tr>");
            W.Write("<td>当前位置 > ");
            W.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_6&M=" + M + "&Show1_ID=" + Show1_ID + ">" + Show1_1 + "</a> > ");
            W.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_1&M=" + M + "&Show2_ID=" + Show2_ID + ">" + Show2_1 + "</a>  ");
            W.Write("</td>");
            W.Write("</tr>");

            W.Write("<tr class=bg5><td>");
            W.Write("<table width=100% >");

            W.Write("<tr><td align=right>小类名称</td><td>" + Show3_1 + "</td></tr>");
            W.Write("<tr><td align=right>编码</td><td>" + Show3_2 + "</td></tr>");


            //男

            W.Write("<tr>");
            W.Write("<td align=right>选择图片（男）</td>");
            W.Write("<td colspan=2>");
            // In the upload frames, A=D1_3 is used for the male images and D1_3_2 for the female
            // ones, while AB=A marks the main image and AB=B the base image; all four frames pass
            // Show2_ID and Show3_ID.
            W.Write("<iframe name=UpLoad taret=UpLoad src=QuaroLin_UpLoad.aspx?A=D1_3&Show2_ID=" + Show2_ID + "&Show3_ID=" + Show3_ID + "&AB=A marginwidth=0 marginheight=0 scrolling=no width=480 height=20 frameborder=0></iframe>");
            W.Write("</td>");
            W.Write("</tr>");

            W.Write("<tr><td align=right>路径</td><td><input name=Show3_6 size=80 value='" + Show3_6 + "'></td></tr>");

            W.Write("<tr><td height=24 colspan=8></td></tr>");

            //女
            W.Write("<tr>");
            W.Write("<td align=right>选择图片（女）</td>");
            W.Write("<td colspan=2>");
            W.Write("<iframe name=UpLoad taret=UpLoad src=QuaroLin_UpLoad.aspx?A=D1_3_2&Show2_ID=" + Show2_ID + "&Show3_ID=" + Show3_ID + "&AB=A marginwidth=0 marginheight=0 scrolling=no width=480 height=20 frameborder=0></iframe>");
            W.Write("</td>");
            W.Write("</tr>");

            W.Write("<tr><td align=right>路径</td><td><input name=Show3_8 size=80 value='" + Show3_8 + "'></td></tr>");

            W.Write("<tr class=bg7><td align=center height=24 colspan=8>底图</td></tr>");

            W.Write("<tr><td align=right>底图层叠顺序</td><td><input name=Show3_12 value='" + Show3_12 + "' onKeyPress=isnum()></td></tr>");

            //底图图片 
            W.Write("<tr>");
            W.Write("<td align=right>选择图片（男底）</td>");
            W.Write("<td colspan=2>");
            W.Write("<iframe name=UpLoad taret=UpLoad src=QuaroLin_UpLoad.aspx?A=D1_3&Show2_ID=" + Show2_ID + "&Show3_ID=" + Show3_ID + "&AB=B marginwidth=0 marginheight=0 scrolling=no width=480 height=20 frameborder=0></iframe>");
            W.Write("</td>");
            W.Write("</tr>");

            W.Write("<tr><td align=right>底图路径</td><td><input name=Show3_13 size=80 value='" + Show3_13 + "'></td></tr>");

            W.Write("<tr><td height=24 colspan=8></td></tr>");


            //底图图片 女
            W.Write("<tr>");
            W.Write("<td align=right>选择图片（女底）</td>");
            W.Write("<td colspan=2>");
            W.Write("<iframe name=UpLoad taret=UpLoad src=QuaroLin_UpLoad.aspx?A=D1_3_2&Show2_ID=" + Show2_ID + "&Show3_ID=" + Show3_ID + "&AB=B marginwidth=0 marginheight=0 scrolling=no width=480 height=20 frameborder=0></iframe>");
            W.Write("</td>");
            W.Write("</tr>");

            W.Write("<tr><td align=right>底图路径</td><td><input name=Show3_14 size=80 value='" + Show3_14 + "'></td></tr>");

            W.Write("<tr><td height=4 colspan=8></td></tr>");
            W.Write("<tr><td height=4 colspan=8><hr></td></tr>");
            W.Write("<tr><td align=center colspan=2>");

            W.Write("<input type=hidden name=A value='D2_2_3'>");//指定什么动作

            W.Write("<input type=hidden name=We value='Admin_Show'>");//指定那个公共类
            W.Write("<input type=hidden name=M value='" + M + "'>");
            W.Write("<input type=hidden name=Show3_ID value='" + Show3_ID + "'>");
            W.Write("<input type=hidden name=Show2_ID value='" + Show2_ID + "'>");

            // Show3_7 has no visible field but goes back as a hidden value, so the save writes the
            // stored value back unchanged.
            W.Write("<input type=hidden name=Show3_7 value='" + Show3_7 + "'>");
            W.Write("<input type=submit value=' 确 定 '>");
            W.Write("</td></tr>");

            W.Write("</table>");
            W.Write("</td></tr>");

            W.Write("</table>");
            W.Write("</form>");


            W.Write("<script>");
            W.Write("function ck()");//判断资料是否录入正确
            W.Write("{");
            // The base-image layer order must pass both the text and the number test before the
            // form posts.
            W.Write("if(Txt2(document.L.Show3_12.value)==0) {document.L.Show3_12.select(); return false;}");
            W.Write("if(Num(document.L.Show3_12.value)==0) {document.L.Show3_12.select(); return false;}");
            W.Write("}");
            W.Write("</script>");
        }

        /// <summary>
        /// Saves the D2_2_3 form: the four image paths, Show3_7 and the base-image layer order, all
        /// written as quoted text through SqlText, in one update keyed by Show3_ID. M is accepted
        /// but not used here.
        /// </summary>
        public void UpLoad(
            string Show3_ID,
            string Show3_6, string Show3_7, string Show3_8,
            string Show3_12, string Show3_13, string Show3_14, string M)
        {

            DB Data = new DB();
            string wSql;

            string Where = "QuaroLin_Show3";//指定表名
            wSql = "update QuaroLin_Show3 set " +

            "Show3_6='" + SqlText(Show3_6) + "'," +
            "Show3_7='" + SqlText(Show3_7) + "'," +
            "Show3_8='" + SqlText(Show3_8) + "'," +

            "Show3_12='" + SqlText(Show3_12) + "'," +
            "Show3_13='" + SqlText(Show3_13) + "'," +
            "Show3_14='" + SqlText(Show3_14) + "'" +

            " where Show3_ID=" + SqlNumber(Show3_ID);
            Data.Write(wSql, Where);
            Show Show = new Show();
            Show.Clear3();
        }
        #endregion
        #region 服装添加
        /// <summary>
        /// 添加服装
        /// </summary>
        public void Add_Show(string Show2_ID, string Show3_ID, string M)
        {
            Web W = new Web();
            W.Write("<script src=js/quarolin.js></script>");
            W.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>"); //指定由那个页面来处理
            W.Write("<table width=100% class=bg5 >");
            //页面位置区
            W.Write("<tr class=bg1><td><table width=100% ><tr><td>&nbsp;当前操作 > 添加服装</td></tr></table></td></tr>");

            W.Write("<tr class=bg5><td>");
            W.Write("<table width=100% >"); //信息区...

            W.Write("<tr><td align=right>服装名称</td><td><input name=Show4_1 size=30 maxlength=50 ></td></tr>");
            W.Write("<tr><td height=4 colspan=8></td></tr>");
            W.Write("<tr><td height=4 colspan=8><hr></td></tr>");
            W.Write("<tr><td align=center colspan=2>");
            W.Write("<input type=hidden name=A value='D2_5'>");//指定什么动作
            W.Write("<input type=hidden name=We value='Admin_Show'>");//指定那个公共类
            W.Write("<input type=hidden name=M value='" + M + "'>");
            W.Write("<input type=hidden name=Show2_ID value='" + Show2_ID + "'>");
            W.Write("<input type=hidden name=Show3_ID value='" + Show3_ID + "'>");
            W.Write("<input type=submit value=' 确 定 '>");
            W.Write("</td></tr>");
            W.Write("</table>");
            W.Write("</td></tr>");
            W.Write("</table>");
            W.Write("</form>");

            W.Write("<script>");
            W.Write("function ck()");//判断资料是否录入正确
            W.Write("{");
            W.Write("if(Txt2(document.L.Show4_1.value)==0) {document.L.Show4_1.select(); return false;}");
            W.Write("}");
            W.Write("</script>");
        }

        /// <summary>
        /// 添加服装
        /// </summary>
        /// <param name="Show3_ID">小类编号</param>
        /// <param name="Show4_1">服装名称</param>
        public void Add_Show(string Show3_ID, string Show4_1)
        {
            DB Data = new DB();
            string wSql;
            string Where = "QuaroLin_Show3";
            // NB1_ID is always written as 0 for a new item.
            string Show1_2, Show2_2, Show3_2, Show3_4, NB1_ID = "0";
            string xx, yy, zz, aa, bb, cc, dd, ee, ff, gg, hh, ii, jj, kk, ll, mm, nn, oo, pp, qq, rr;
            string[] xFile = new string[4];
            int i;
            for (i = 0; i < 4; i++)
            {
                xFile[i] = "";
            }

            // Reads the codes and the layer order Show3_4 that the new item inherits.
            wSql = "select * from QuaroLin_Show3 where Show3_ID=" + SqlNumber(Show3_ID);
            Data.Read(wSql, "QuaroLin_Show3", "Show1_2,Show2_2,Show3_2,Show3_4", ref xFile);
            Show1_2 = xFile[0].ToString();
            Show2_2 = xFile[1].ToString();
            Show3_2 = xFile[2].ToString();
            Show3_4 = xFile[3].ToString();

            xx = "";
            yy = "";
            zz = "0";
            // aa and kk both copy the category's layer order, so a category with Show3_4 = 20
            // gives a new item 20 in Show4_5 and Show4_15.
            aa = Show3_4;
            bb = "0";
            cc = "100"; //(排序值)
            dd = "0";
            ee = "0";
            ff = "100";
            gg = "QuaroLin";
            hh = "";
            ii = "1";
            jj = "3";
            kk = Show3_4;
            ll = "";
            mm = "";
            nn = "0";
            oo = "";
            pp = "0";
            qq = ""; //备注
            rr = "0"; //(显示顺序)
            Show Show;

            // Values line up with the column list by position: after Show4_1, xx through rr fill
            // Show4_2 to Show4_22 in order, e.g. cc (100) lands in Show4_7, gg ("QuaroLin") in
            // Show4_11, jj ("3") in Show4_14 and rr (0) in Show4_22. Some values are quoted and
            // others are not, so a new column has to be added at the same place in the list, in
            // the values and with the matching quotes.
            wSql = " insert into QuaroLin_Show4("
                   + " NB1_ID,"
                   + "Show1_2,"
                   + "Show2_2,"
                   + "Show3_2,"
                   + "Show4_1,"
                   + "Show4_2,"
                   + "Show4_3,"
                   + "Show4_4,"
                   + "Show4_5,"
                   + "Show4_6,"
                   + "Show4_7,"
                   + "Show4_8,"
                   + "Show4_9,"
                   + "Show4_10,"
                   + "Show4_11,"
                   + "Show4_12,"
                   + "Show4_13,"
                   + "Show4_14,"
                   + "Show4_15,"
                   + "Show4_16,"
                   + "Show4_17,"
                   + "Show4_18,"
                   + "Show4_19,"
                   + "Show4_20,"
                   + "Show4_21,"
                   + "Show4_22) values( "
                   + NB1_ID + ",'"
                   + SqlText(Show1_2) + "','"
                   + SqlText(Show2_2) + "','"
                   + SqlText(Show3_2) + "','"
                   + SqlText(Show4_1) + "','"
                   + xx + "','"
                   + yy + "',"
                   + zz + ","
                   + aa + ","
                   + bb + ","
                   + cc + ","
                   + dd + ","
                   + ee + ","
                   + ff + ",'"
                   + gg + "','"
                   + hh + "','"
                   + ii + "','"
                   + jj + "',"
                   + kk + ",'"
                   + ll + "','"
                   + mm + "',"
                   + nn + ",'"
                   + oo + "',"
                   + pp + ",'"
                   + qq + "',"
                   + rr + ")";

            Data.Write(wSql, Where);
            Show = new Show();
            // Called after the insert, as the category saves do with Clear3.
            Show.Clear4();
        }
        #endregion
    }
}
