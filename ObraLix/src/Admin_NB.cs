/*
 * Builds the back-office pages for a tree of categories held in QuaroLin_NB1, plus per-category
 * settings rows in QuaroLin_NB2, and handles the forms those pages post back. GoTo writes a
 * header, dispatches on the action code A to one of the D handlers, then writes a closing block
 * that receives the construction time. Page handlers wrap their content in Admin_Menu's layout.
 * Data-changing handlers pass a SQL string to DB.Write, call NB.Clear and redirect to the D1_3
 * list. The list and the move and copy pickers walk the tree one level per query, on separate MS
 * SQL and Access paths chosen by Road.Read. Hidden We=Admin_NB and A fields in each form pick the
 * next handler, so field names and handler codes must stay in step.
 */
using System;
using EvviTor;
namespace ObraLix
{
    /// <summary>
    /// 功能：后台-栏目类型
    /// </summary>
    public class Admin_NB
    {
        /// <summary>
        /// Starts as "" and changes only through the LoginName setter. Every Check_Power call and
        /// every Admin_Menu instance reads it, so a caller that skips LoginName runs those checks
        /// and menus with an empty name.
        /// </summary>
        private string m_LoginName;
        /// <summary>
        /// Fixed to GB2312 in the constructor. It feeds the CssUrl path, the MB.Read header lookup
        /// and each Potence.Check_Power call.
        /// </summary>
        private EvviTor.lanType lan_Type;
        /// <summary>
        /// Style folder number, set to "1" in the constructor. It is used both in CssUrl and in the
        /// MB.Read header lookup, so the two stay on the same style.
        /// </summary>
        private string Style;
        /// <summary>
        /// Assigned once in the constructor. Most handlers declare a local variable with the same
        /// name, which hides this field inside them, so those methods never read the field.
        /// </summary>
        private string M;                   //页面编号
        /// <summary>
        /// Base path for the style images used by Menu_1, Menu_4, NBC and AdminMenuMB. It is built
        /// once in the constructor and is not rebuilt if Style or lan_Type change later.
        /// </summary>
        private string CssUrl;
        private string DirName;
        /// <summary>
        /// Captured when the object is created and passed to web.End at the end of GoTo.
        /// </summary>
        private DateTime BeginTime;
        /// <summary>
        /// One shared Web instance. Every method writes its HTML through it and reads request
        /// values from it, so all output of one request goes through this object in call order.
        /// </summary>
        private Web web = new Web();
        /// <summary>
        /// 构造函数
        /// </summary>
        public Admin_NB()
        {
            m_LoginName = "";
            DirName =  "Admin";
            lan_Type = EvviTor.lanType.GB2312;
            Style = "1";  
            // With the values above, this yields "style/1/GB2312/Admin". The enum value turns into
            // its name "GB2312" through string concatenation. Image paths then look like
            // "style/1/GB2312/Admin/18/run.gif".
            CssUrl = "style/" + Style + "/" + lan_Type + "/" + DirName ;
            BeginTime = DateTime.Now;
            // Read from the request at construction time. The handlers below read their own copy
            // again instead of using this field.
            M = web.ck("M");
        }

        #region 公共属性
        /// <summary>
        /// Write-only property. Set it before calling GoTo, because the handlers read m_LoginName
        /// during dispatch and there is no getter to check it afterwards.
        /// </summary>
        public string LoginName
        {
            set { m_LoginName = value; }
        }
        #endregion

        #region 导航
        /// <summary>
        /// 跳转
        /// </summary>
        /// <param name="A"></param>
        public void GoTo(string A)
        {
            // The header is written before any handler runs. Handlers that redirect therefore do
            // so after some output has already gone through web.Write.
            MB mb = new MB();
            string Info = "";
            string Title = "";
            //读MB的Title  首页
            mb.Read(mbType.Share, "0", lan_Type, Style, ref Info, ref Title);
            web.Write(web.PowerBy(Info));

            // Used only by the default branch. Each handler creates its own Admin_Menu.
            Admin_Menu Menu;

            #region 跳转
            // Maps the action code to a handler. D1_x cover category creation, the list and the
            // NB2 settings editor. D2_x cover the bulk actions posted from the list and unlocking.
            // D3_x cover the sort, show-state and open/close links in each row.
            switch (A)
            {
                case "D1_1":
                    D1_1();
                    break;
                case "D1_2":
                    D1_2();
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
                case "D2_1":
                    D2_1();
                    break;
                case "D2_2":
                    D2_2();
                    break;
                case "D2_3":
                    D2_3();
                    break;
                case "D2_4":
                    D2_4();
                    break;
                case "D2_5":
                    D2_5();
                    break;
                case "D2_6":
                    D2_6();
                    break;
                case "D3_1":
                    D3_1();
                    break;
                case "D3_2":
                    D3_2();
                    break;
                case "D3_3":
                    D3_3();
                    break;
                // Any code not listed above, including an empty one, shows the default admin menu
                // rather than an error.
                default:
                    Menu = new Admin_Menu();
                    Menu.LoginName = m_LoginName;
                    Menu.Default();
                    break;
            }
            #endregion

            // Runs after whichever handler was chosen, so the closing block follows the handler's
            // output.
            web.Write(web.End(BeginTime));
        }

        #endregion

        /******导航类型******/
        #region 导航类型

        #region 当前的URL判断
        /// <summary>
        /// 当前的URL判断
        /// </summary>
        private void Url_Check()          //检查URL是否非法
        {
            // If Safe.Url_Check returns false, a script alert is written and web.WriteEnd is
            // called. The calling handler's permission check and page follow this call in source
            // order.
            Safe safe = new Safe();
            if (safe.Url_Check() == false)
            {
                web.Write("<script>alert('网址来源不合法！')</script>");
                web.WriteEnd();
            }
        }
        #endregion

        #region 制作导航树
        /// <summary>
        /// D1_1
        /// </summary>
        private void D1_1()
        {
            // Shows the "create top-level category" form. The form posts to D1_2, which inserts
            // the row.
            Url_Check();  //当前的URL判断

            Potence potence = new Potence();
            // D1_1 to D3_3 pass permission code "23", except D1_3, which has no Check_Power call,
            // and D1_4 and D1_5, which pass "32".
            potence.Check_Power(lan_Type, m_LoginName, "23", "ObraLix.aspx");
            string M = web.ck("M");
            string NB1_1;
            // NB1_1 is the category type used throughout this class. It selects which rows are
            // listed, which header columns are drawn and which per-row tools appear.
            NB1_1 = web.ck("NB1_1");

            // The same layout is used by D1_1, D1_3, D1_4 and D2_1: Top and Begin, then a two-cell
            // table with Admin_Menu.Left in a 200-pixel cell and the page content in the other
            // cell, then End.
            Admin_Menu Menu = new Admin_Menu();
            Menu.LoginName = m_LoginName;
            Menu.Top();
            Menu.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Menu.Left();
            web.Write("</td>");
            web.Write("<td align=center width=80% valign=top class=left_td_right>");
            // Two-argument Create only renders the form. The five-argument overload does the
            // insert.
            Create(NB1_1, M);
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
            Menu.End();
        }

        /// <summary>
        /// D1_2
        /// </summary>
        private void D1_2()
        {
            // Receives the post from the Create form and inserts a new top-level category of type
            // NB1_1.
            Url_Check();  //当前的URL判断

            Potence potence = new Potence();
            potence.Check_Power(lan_Type, m_LoginName, "23", "ObraLix.aspx");
            string NB1_1, NB1_2;
            // Constant "0" values are passed as the new row's NB1_4 and NB1_5, so a new category
            // starts in show-state 0 and open/close state 0.
            string NB1_3 = "0";
            string NB1_4 = "0";
            // NumList strips the type down to digits and commas before it goes into SQL and URLs.
            // For example, "1x" becomes "1".
            NB1_1 = NumList(web.cfm("NB1_1"));
            NB1_2 = web.cfm("NB1_2");
            // The posted sort order is named NB1_3 in the form but held here as NB1_5.
            // Convert.ToInt32 throws FormatException for non-numeric text such as "abc". The
            // form's client-side Num check is meant to stop that before posting.
            int NB1_5 = Convert.ToInt32(web.cfm("NB1_3"));
            string M;
            M = web.cfm("M");
            // An empty type or an empty name sends the browser back to the create form and keeps
            // the type in the URL.
            if (NB1_1 == "" || NB1_2 == "")
            {
                web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_1&M=" + M + "&NB1_1=" + NB1_1);
            }
            // Arguments go by position. The posted sort order (NB1_5 here) becomes column NB1_3,
            // the local NB1_3 "0" becomes column NB1_4, and NB1_4 "0" becomes column NB1_5. For
            // example, sort 100 inserts NB1_3=100, NB1_4='0', NB1_5='0', SubID=0.
            Create(NB1_1, NB1_2, NB1_5, NB1_3, NB1_4);
            // After the insert, control moves to the D1_3 list for the same type.
            web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
        }
        /// <summary>
        /// D1_3
        /// </summary>
        private void D1_3()
        {
            // Shows the category list for one type. This is the page that most other handlers
            // redirect back to.
            Url_Check();  //当前的URL判断
            Admin_Menu Menu = new Admin_Menu();
            Menu.LoginName = m_LoginName;
            string M = web.ck("M");
            string NB1_1;
            // NumList on a type of "4" leaves "4". A value such as "4;x" becomes "4".
            NB1_1 = NumList(web.ck("NB1_1"));

            // Writes an opening body tag before Admin_Menu.Top. D1_4 does the same, but D1_1 and
            // D2_1 do not.
            web.Write("<body>");
            Menu.Top();
            Menu.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Menu.Left();
            web.Write("</td>");
            web.Write("<td align=center width=80% valign=top class=left_td_right>");
            // A checkbox in each row lets several categories be ticked for one bulk action. The
            // empty strForm1 makes List draw its own action bar, which posts to D2_1.
            string InputType = "checkbox";
            string strForm1 = "";
            List(NB1_1, M, InputType, strForm1);
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
            Menu.End();
        }
        /// <summary>
        /// D1_4
        /// </summary>
        private void D1_4()
        {
            // Opens the NB2 settings editor for one category. The list reaches it through the
            // type-0 "设置" link, which carries NB2_2=1.
            Url_Check();  //当前的URL判断
            Potence potence = new Potence();
            potence.Check_Power(lan_Type, m_LoginName, "32", "ObraLix.aspx");
            Admin_Menu Menu = new Admin_Menu();
            Menu.LoginName = m_LoginName;
            string NB1_ID, NB1_1, NB2_2;
            string M = web.ck("M");
            // All three IDs pass through NumList because they are spliced unquoted or into quoted
            // SQL inside AdminMenuMB.
            NB1_1 = NumList(web.ck("NB1_1"));
            NB1_ID = NumList(web.ck("NB1_ID"));
            NB2_2 = NumList(web.ck("NB2_2"));
            web.Write("<body>");
            Menu.Top();
            Menu.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Menu.Left();
            web.Write("</td>");
            web.Write("<td align=center width=80% valign=top class=left_td_right>");
            // AdminMenuMB takes the category ID first and the type second, which is the reverse of
            // the order in which they were read here.
            AdminMenuMB(NB1_ID,NB1_1, NB2_2,M);
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
            Menu.End();
        }

        /// <summary>
        /// 显示管理菜单
        /// </summary>
        /// <param name="NB1_ID">IPEN栏目ID</param>
        /// <param name="NB1_1">IPEN类型</param>
        /// <param name="NB2_2">IPEN子序</param>
        /// <param name="M">菜单项目</param>
        public void AdminMenuMB(string NB1_ID, string NB1_1, string NB2_2,  string M)
        {
            NB NB = new NB();
            Str Str = new Str();
            MB MB = new MB();
            string strSQL, dbName, Info, IsOpen, Name = "";
            string QuaroLin_Language = "";
            // Without a category ID or an NB2_2 sub-key, nothing is rendered. The browser is
            // redirected to the list with the fixed M value "2,5".
            if (NB1_ID == "" || NB2_2 == "")
            {
                web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,5&NB1_1=" + NB1_1);
                return;
            }
            strSQL = NB1_1;
            dbName = "QuaroLin_NB2";
            // All three slots are set to "" first. If no matching NB2 row exists yet, the editor
            // still opens with an empty textarea and an unticked checkbox.
            string[] Rs = new string[3];
            for (int i = 0; i < 3; i++)
            {
                Rs[i] = "";
            }
            DB db = new DB();
            // An NB2 row is identified by three keys together: NB2_1 (the type), NB2_2 (the
            // sub-key) and NB1_ID (the category). D1_5 uses the same three keys for its
            // insert-or-update.
            strSQL = "select * from " + dbName + " where NB2_1='" + strSQL + "' and NB2_2='" + NB2_2 + "' and NB1_ID=" + NB1_ID;
            // Rs[0], Rs[1] and Rs[2] receive NB2_3, NB2_4 and NB2_5 in that order, as listed in
            // the column string.
            db.Read(strSQL, dbName, "NB2_3, NB2_4, NB2_5", ref Rs);
            // Str.ConvertToHTM10 is applied to the two text values that are placed into the page,
            // but not to IsOpen, which is only compared against "Y".
            Info = Str.ConvertToHTM10(Rs[0].ToString());
            IsOpen = Rs[1].ToString();
            QuaroLin_Language = Str.ConvertToHTM10(Rs[2].ToString());
            web.Write("<script src=js/quarolin.js></script>");
            web.Write("<table width=100% class=bg1 cellspacing=1 cellpadding=4>");
            web.Write("<tr class=bg5><td colspan=8>");
            // The heading shows the category name from NB.Read(NB1_ID, "NB1_2"). The return link
            // goes to the Admin_BBS D1_1 page for the same ID.
            web.Write("<table width=100% ><tr><td>&nbsp;版块名称：" + NB.Read(NB1_ID, "NB1_2") + " &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<a href=ObraLix.aspx?We=Admin_BBS&A=D1_1&M=2,1&NB1_ID=" + NB1_ID + ">[ 返回 ]</a></td></tr></table>");
            web.Write("</td></tr>");
            web.Write("<tr class=bg5><td>");
            // The form is named L because the script functions below refer to document.L by that
            // name.
            web.Write("<form name=L method=post action=ObraLix.aspx onsubmit=return(ck())>");

            #region 如是NB2_2=1的菜单
            // Only sub-key "1" has an editor. For any other NB2_2 value, the form holds just the
            // hidden fields and the submit button.
            switch (NB2_2)
            {
                case "1":   //如是NB2_2=1的菜单
                    web.Write("<table width=100% cellspacing=1 cellpadding=2>");
                    web.Write("<tr><td><font color=red>&nbsp;设计员:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
                    web.Write("<tr><td>");
                    // web.Checked compares IsOpen with "Y". A stored "Y" from an earlier save
                    // therefore reappears as a ticked box.
                    web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' " + web.Checked(IsOpen, "Y") + "> <br><br>");
                    // The textarea's onkeydown calls save(), which is how Ctrl+S inside the editor
                    // triggers a background save.
                    web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >" + QuaroLin_Language + "</textarea>");
                    // The two arrow images call AddHeight with -100 and +100 to shrink or grow the
                    // textarea by 100 pixels per click.
                    web.Write("<div style=padding:4 ><img src=" + CssUrl + "/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src=" + CssUrl + "/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
                    web.Write("</center></td></tr>");
                    web.Write("</table>");
                    // Help text shown under the form. It tells the user to enter accounts as a
                    // comma list, for example user1,admin,user2. Name stays "" for other sub-keys.
                    Name = "帮助：设计员能在后台设计网站界面。格式：帐号,帐号,帐号 例如：user1,admin,user2 )";
                    web.Write("<script>");
                    web.Write("function ck()");
                    web.Write("{");
                    // ck only hides the button with ID Send. It returns nothing, so
                    // onsubmit=return(ck()) does not cancel the normal submit.
                    web.Write("document.getElementById('Send').style.display='none';");
                    web.Write("}");
                    web.Write("</script>");
                    break;
            }
            #endregion
            web.Write("<script>");
            web.Write("function AddHeight(obj,M)");
            web.Write("{");
            // AddHeight adds M to the element's current offsetHeight. For example, 100 plus -100
            // gives 0.
            web.Write("y=eval('parseFloat(document.all.'+obj+'.offsetHeight)+M');");
            // Negative results are clamped to 0. A second -100 click on a 0-height box leaves it
            // at 0 instead of -100.
            web.Write("if( y < 0 ){y=0}");
            web.Write("eval('document.all.'+obj+'.style.height=y');");
            web.Write("}");
            // Ctrl+Enter (keyCode 13) submits form L.
            web.Write("function ctlent(eventobject){if(event.ctrlKey && window.event.keyCode==13){this.document.L.submit();}}");
            web.Write("function save()");
            web.Write("{");
            // On Ctrl+S (keyCode 83), CtrlS is set to Y and the form is submitted into the target
            // named temp. Target and CtrlS are then reset, so a later click on the submit button
            // posts normally in the same window. msg then shows the saving notice in the MSG span.
            web.Write("if(event.ctrlKey && window.event.keyCode==83){document.L.CtrlS.value='Y';document.L.target='temp';document.L.submit();document.L.CtrlS.value='';document.L.target='_self';msg();}");
            web.Write("}");
            web.Write("function msg()");
            web.Write("{");
            web.Write("document.all.MSG.innerHTML='正在存盘...';");
            web.Write("}");
            web.Write("</script>");
            // A=D1_5 and We=Admin_NB route the post to D1_5. The hidden NB1_ID, NB2_2 and NB1_1
            // fields carry the three keys that D1_5 uses to find the NB2 row.
            web.Write("<input type=hidden name=A value='D1_5'>");
            web.Write("<input type=hidden name=We value='Admin_NB'>");
            web.Write("<input type=hidden name=NB1_ID value='" + NB1_ID + "'>");
            web.Write("<input type=hidden name=M value='" + M + "'>");
            web.Write("<input type=hidden name=NB2_2 value='" + NB2_2 + "'>");
            web.Write("<input type=hidden name=NB1_1 value='" + NB1_1 + "'>");
            // Empty by default. Only the Ctrl+S script sets it to Y, which is how D1_5 tells a
            // background save from a normal submit.
            web.Write("<input type=hidden name=CtrlS value=''>");
            web.Write("<center><br><input type=submit value=' 确 定 ' ID=Send ></center>");
            web.Write("</form>");
            // Writes the help text after the form. It is empty unless the sub-key-1 branch set it.
            web.Write("&nbsp;&nbsp;" + Name);
            web.Write("</td></tr>");
            web.Write("<tr class=bg5><td height=4 colspan=8></td></tr>");
            web.Write("</table>");
        }

        /// <summary>
        /// D1_5
        /// </summary>
        private void D1_5()
        {
            // Saves the NB2 settings form. Note that this runs before any redirect, so a
            // permission check failure stops the save.
            Potence potence = new Potence();
            potence.Check_Power(lan_Type, m_LoginName, "32", "ObraLix.aspx");
            NB NB = new NB();
            DB DB = new DB();
            Str Str = new Str();
            string  str;
            string M, NB1_ID, NB1_1, NB1_1_NB1_1, NB2_2, NB2_3, NB2_4, NB2_5, NB1_2;
            M = web.cfm("M");
            // The IDs pass through NumList, but NB2_4 and NB2_5 are taken as posted and go into
            // quoted SQL values.
            NB1_ID = NumList(web.cfm("NB1_ID"));
            NB1_1 = NumList(web.cfm("NB1_1"));
            NB1_1_NB1_1 = NB1_1;
            NB2_2 = NumList(web.cfm("NB2_2"));
            // NB2_3 is not a form field. It comes from NB.Read2 for this category and sub-key and
            // goes into both the insert and the update.
            NB2_3 = NB.Read2(NB1_ID, NB2_2, "NB2_3");
            // The checkbox posts the value Y when ticked, so the stored value is Y or whatever
            // web.cfm yields for an unticked box.
            NB2_4 = web.cfm("NB2_4");
            NB2_5 = web.cfm("NB2_5");

            //获取NB1_2名称
            NB1_2 = NB.Read(NB1_ID, "NB1_2");
            // The category name lookup works as an existence check. If NB.Read returns "" for this
            // ID, or the sub-key is empty, nothing is saved and the browser goes back to the list.
            if (NB1_2 == "" || NB2_2 == "")
            {
                web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,5&NB1_1=" + NB1_1);
                return;
            }

            #region 判断是否存在数据 存入
            // Matches on the same three keys as the AdminMenuMB read. The first save for a
            // category and sub-key inserts a row, and later saves update that row.
            str = "select * from QuaroLin_NB2 where NB2_1='" + NB1_1_NB1_1 + "' and NB2_2='" + NB2_2 + "' and NB1_ID=" + NB1_ID;
            // DB.IsNull returning true is handled as "no matching row", so the row is inserted.
            if (DB.IsNull(str, "QuaroLin_NB2") == true)
            {
                str = "insert into QuaroLin_NB2(NB1_ID,NB2_1, NB2_2, NB2_3, NB2_4, NB2_5) values(" + NB1_ID + ",'" + NB1_1_NB1_1 + "','" + NB2_2 + "','" + NB2_3 + "','" + NB2_4 + "','" + NB2_5 + "')";
                DB.Write(str, "QuaroLin_NB2");
            }
            else
            {
                str = "update QuaroLin_NB2 set NB2_3='" + NB2_3 + "',NB2_4='" + NB2_4 + "',NB2_5='" + NB2_5 + "' where NB2_1='" + NB1_1_NB1_1 + "' and NB2_2='" + NB2_2 + "' and NB1_ID=" + NB1_ID;
                DB.Write(str, "QuaroLin_NB2");
            }
            #endregion
            //写缓存
            NB.Cache2_Write(NB1_ID, NB2_2, NB2_3, NB2_4, NB2_5);
            // For a Ctrl+S save, the response lands in the temp target. The script then writes the
            // "存盘完毕" notice into the parent page's MSG span, and the try/catch ignores pages with
            // no such span. A normal submit instead goes back to the list.
            if (web.cfm("CtrlS") == "Y")
            {
                web.Write("<script>try{parent.document.all.MSG.innerHTML='<font color=blue>存盘完毕...</font>';}catch(e){};</script>");
            }
            else
            {
                web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,5&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1_NB1_1);
            }
        }
        #endregion

        #region 2栏目操作
        /// <summary>
        /// D2_1
        /// </summary>
        private void D2_1()
        {
            // Receives the list's bulk-action form. Sel holds the chosen action (1 to 6) and
            // NB1_ID holds the ticked category IDs.
            Url_Check();  //当前的URL判断

            Potence potence = new Potence();
            potence.Check_Power(lan_Type, m_LoginName, "23", "ObraLix.aspx");
            string Sel = web.cf("Sel");
            string NB1_ID, NB1_1;
            string M = web.cf("M");
            // NumList keeps the commas, so a selection such as "3,7,12" passes through unchanged,
            // while stray characters are dropped.
            NB1_ID = NumList(web.cf("NB1_ID"));
            NB1_1 = NumList(web.cf("NB1_1"));
            // With nothing ticked, the browser is sent back to the list.
            if (NB1_ID == "")
            {
                web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
            }

            Admin_Menu Menu = new Admin_Menu();
            Menu.LoginName = m_LoginName;
            Menu.Top();
            Menu.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Menu.Left();
            web.Write("</td>");
            web.Write("<td align=center width=80% valign=top class=left_td_right>");
            // Admin either redirects after a delete or lock, or renders an edit, move,
            // create-child or copy form inside this layout.
            Admin(NB1_ID, NB1_1, M, Sel);
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
            Menu.End();
        }
        /// <summary>
        /// D2_2
        /// </summary>
        private void D2_2()
        {
            // Receives the create-child form from the two-argument CreateSub and inserts the new
            // child under SubID.
            Url_Check();  //当前的URL判断

            Potence potence = new Potence();
            potence.Check_Power(lan_Type, m_LoginName, "23", "ObraLix.aspx");
            string NB1_1, NB1_2, NB1_3;
            // A new child starts with NB1_4 and NB1_5 both "0", the same as a top-level category
            // created by D1_2.
            string NB1_4 = "0";
            string NB1_5 = "0";
            NB1_1 = NumList(web.cfm("NB1_1"));
            NB1_2 = web.cfm("NB1_2");
            // Unlike D1_2, the sort order stays a string, cleaned by NumList and spliced unquoted
            // into the insert. An empty value therefore leaves a gap in the VALUES list.
            NB1_3 = NumList(web.cfm("NB1_3"));
            // SubID is the parent's NB1_ID, taken from the hidden field that CreateSub wrote into
            // its form.
            string SubID = NumList(web.cfm("SubID"));
            string M = web.cf("M");

            CreateSub(NB1_1, NB1_2, NB1_3, NB1_4, NB1_5, SubID);
            web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
        }

        /// <summary>
        /// D2_3
        /// </summary>
        private void D2_3()
        {
            // Receives the edit form from EditBBS and updates every editable column of one
            // category.
            Url_Check();  //当前的URL判断

            Potence potence = new Potence();
            potence.Check_Power(lan_Type, m_LoginName, "23", "ObraLix.aspx");
            string NB1_1, NB1_2, NB1_3, NB1_4, NB1_5, NB1_ID;
            NB1_1 = NumList(web.cfm("NB1_1"));
            NB1_2 = web.cfm("NB1_2");
            NB1_3 = NumList(web.cfm("NB1_3"));
            // The show-state and open/close radio values are digits, so NumList leaves "0" to "3"
            // unchanged.
            NB1_4 = NumList(web.cfm("NB1_4"));
            NB1_5 = NumList(web.cfm("NB1_5"));
            NB1_ID = NumList(web.cfm("NB1_ID"));
            string M = web.cf("M");
            Edit(NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5);
            web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
        }
        /// <summary>
        /// D2_4
        /// </summary>
        private void D2_4()
        {
            // Receives the move picker's post. MoveID is the comma list of categories to move, and
            // NB1_ID is the chosen new parent, with "0" meaning the root.
            Url_Check();  //当前的URL判断

            Potence potence = new Potence();
            potence.Check_Power(lan_Type, m_LoginName, "23", "ObraLix.aspx");
            string NB1_1;
            string MoveID = NumList(web.cf("MoveID"));
            string NB1_ID = NumList(web.cf("NB1_ID"));
            NB1_1 = NumList(web.cf("NB1_1"));
            string M = web.cf("M");
            // Move itself returns without writing when either ID is empty.
            Move(NB1_1, NB1_ID, MoveID);
            web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
        }
        /// <summary>
        /// D2_5
        /// </summary>
        private void D2_5()
        {
            // Receives the copy picker's post. CopyID is the source category, and NB1_ID is the
            // target category that receives the copied children.
            Url_Check();  //当前的URL判断

            Potence potence = new Potence();
            potence.Check_Power(lan_Type, m_LoginName, "23", "ObraLix.aspx");
            string NB1_ID;
            string NB1_1;
            string CopyID = NumList(web.cf("CopyID"));
            NB1_ID = NumList(web.cf("NB1_ID"));
            NB1_1 = NumList(web.cf("NB1_1"));
            string M = web.cf("M");
            // Copy(target, source) uses the two-argument overload. The three-argument Copy is the
            // one that renders the picker.
            Copy(NB1_ID, CopyID);
            web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
        }
        /// <summary>
        /// Removes the lock that Admin action 6 sets, then returns to the list, which shows the
        /// root level of the type again.
        /// </summary>
        private void D2_6()
        {
            Url_Check();  //当前的URL判断

            Potence potence = new Potence();
            potence.Check_Power(lan_Type, m_LoginName, "23", "ObraLix.aspx");
            // List reads the LockNB session value to decide whether to show only the locked
            // category's children. Clearing it restores the SubID=0 view.
            web.SessionClear("LockNB");
            string NB1_1 = web.ckm("NB1_1");
            string M = web.ckm("M");
            web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
        }
        #endregion
        #region 3栏目操作
        /// <summary>
        /// D3_1
        /// </summary>
        private void D3_1()
        {
            // Handles the ↑ and ↓ links in each row. NB1_3 is the signed step (-1 or 1) to add to
            // the category's sort value.
            Url_Check();  //当前的URL判断

            Potence potence = new Potence();
            potence.Check_Power(lan_Type, m_LoginName, "23", "ObraLix.aspx");
            string M, NB1_1;
            string NB1_3;
            string NB1_ID;
            M = web.ckm("M");
            NB1_1 = NumList(web.ckm("NB1_1"));
            // NumList keeps a leading minus, so "-1" survives as "-1", while "1-" would become
            // "1".
            NB1_3 = NumList(web.ckm("NB1_3"));
            NB1_ID = NumList(web.ck("NB1_ID"));

            // Without an ID or a type, the browser is sent back to the list.
            if (NB1_ID == "" || NB1_1 == "")
            {
                web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
            }
            // Sort adds the step inside SQL. A row with order 100 becomes 99 after ↑ and 101 after
            // ↓. A lower order is listed first, because the tree queries sort by NB1_3.
            Sort(NB1_ID, NB1_1,NB1_3);
            web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
        }

        /// <summary>
        /// D3_2
        /// </summary>
        private void D3_2()
        {
            // Handles the two show-state icons in type-1 and type-4 rows. NB1_4 is the new state
            // that Menu_1 or Menu_4 chose for the link.
            Url_Check();  //当前的URL判断

            Potence potence = new Potence();
            potence.Check_Power(lan_Type, m_LoginName, "23", "ObraLix.aspx");
            string M, NB1_1;
            string NB1_4;
            string NB1_ID;
            M = web.ckm("M");
            NB1_1 = NumList(web.ckm("NB1_1"));
            NB1_4 = NumList(web.ckm("NB1_4"));
            NB1_ID = NumList(web.ck("NB1_ID"));

            if (NB1_ID == "" || NB1_1 == "")
            {
                web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
            }
            // Hidden stores the given state as is. The link already carries the target state, so
            // no toggling happens here.
            Hidden(NB1_ID, NB1_1, NB1_4);
            web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
        }

        /// <summary>
        /// D3_3
        /// </summary>
        private void D3_3()
        {
            // Handles the open/close icon in type-1 and type-4 rows. NB1_5 is the current state,
            // which Open flips.
            Url_Check();  //当前的URL判断

            Potence potence = new Potence();
            potence.Check_Power(lan_Type, m_LoginName, "23", "ObraLix.aspx");
            string M, NB1_1;
            string NB1_5;
            string NB1_ID;
            M = web.ckm("M");
            NB1_1 = NumList(web.ckm("NB1_1"));
            NB1_5 = NumList(web.ckm("NB1_5"));
            NB1_ID = NumList(web.ck("NB1_ID"));

            if (NB1_ID == "" || NB1_1 == "")
            {
                web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
            }
            // Open turns "0" into "1" and any other value into "0", so following the same link
            // twice returns the category to its starting state.
            Open(NB1_ID, NB1_1, NB1_5);
            web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
        }
        #endregion
        #endregion

        /******导航方法******/
        #region 导航方法

        #region 创建
        /// <summary>
        /// Create
        /// </summary>
        /// <param name="NB1_1">当前类型</param>
        public void Create(string NB1_1, string M)
        {
            // Form L posts back to ObraLix.aspx. Its ck function cancels the submit when the name
            // or sort field fails its check.
            web.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
            web.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3>");
            web.Write("<tr class=bg1>");
            web.Write("<td colspan=8>");
            web.Write("<table width=100% ><tr><td>类型：</td></tr></table>");
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("<tr><td>");
            web.Write("<table width=100% ID=Set_1>");
            // The type cell next to this label is left empty.
            web.Write("<tr><td align=right>分类所属类型</td><td></td></tr>");
            web.Write("<tr><td align=right>分类名称</td><td><input type=text name=NB1_2 value='' size=50 maxlength=250>( 250个字符以内 )</td></tr>");
            // The default sort value is 100. The label says a smaller value is listed earlier,
            // which matches the ORDER BY NB1_3 in the tree queries.
            web.Write("<tr><td align=right>分类排序</td><td><input type=text name=NB1_3 value='100' maxlength=20 size=4 onKeyPress=isnum()>( 值越小排列越前。 )</td></tr>");
            web.Write("<tr><td height=16 colspan=8></td></tr>");
            web.Write("<tr><td height=1 colspan=8 bgcolor=#888888></td></tr>");
            web.Write("<tr><td align=center colspan=8>");
            // The type is carried in a hidden field, so D1_2 inserts into the same type the form
            // was opened for.
            web.Write("<br><input type=hidden name=NB1_1 value='" + NB1_1 + "'>");
            web.Write("<input type=hidden name=M value='" + M + "'>");           
            // A=D1_2 routes the post to the insert handler.
            web.Write("<input type=hidden name=A value='D1_2'>");
            web.Write("<input type=hidden name=We value='Admin_NB'>");
            web.Write("<input type=submit value=' 创 建 '> <br><br>");
            web.Write("</td></tr>");
            web.Write("</table>");
            web.Write("</td></tr>");
            web.Write("</table>");
            web.Write("</form>");
            web.Write("<script src=js/quarolin.js></script>");
            web.Write("<script>");
            web.Write("function ck()");
            web.Write("{");
            // Txt2 and Num are called on the name and the sort value. A result of 0 selects the
            // field and returns false, which stops the post.
            web.Write("if(Txt2(document.L.NB1_2.value)==0) {document.L.NB1_2.select(); return false;}");
            web.Write("if(Num(document.L.NB1_3.value)==0) {document.L.NB1_3.select(); return false;}");
            web.Write("}");
            web.Write("</script>");
        }

        /// <summary>
        /// Create
        /// </summary>
        public void Create(string NB1_1, string NB1_2, int NB1_3, string NB1_4, string NB1_5)
        {
            DB DB = new DB();
            // SubID 0 puts the new category at the root level. List treats SubID=0 as its
            // top-level query.
            string SubID = "0";
            string dbName = "QuaroLin_NB1";
            string strSQL;
            // NB1_3 is an int and goes unquoted. NB1_4 and NB1_5 are quoted, matching how Edit and
            // Hidden write them.
            strSQL = "insert into QuaroLin_NB1(NB1_1,NB1_2,NB1_3,NB1_4,NB1_5,SubID) values('" + NB1_1 + "','" + NB1_2 + "'," + NB1_3 + ",'" + NB1_4 + "','" + NB1_5 + "'," + SubID + ")";
            DB.Write(strSQL, dbName);
            NB NB = new NB();
            // After each write to QuaroLin_NB1, the methods in this class call NB.Clear.
            NB.Clear();
        }
        #endregion

        #region 列表
        /// <summary>
        /// NBC
        /// </summary>
        private void NBC(string NB1_1)
        {
            // Writes the client-side NBC function, which keeps one top-level branch open at a
            // time.
            web.Write("<script>");
            web.Write("function NBC(ID2)");
            web.Write("{");
            // The ID string from NB.AllID is pasted directly into new Array(...), so it must be a
            // comma list that the script can parse.
            web.Write("NB_ID_=new Array(" + NB1_1 + ");");
            web.Write("for(i=0;i<NB_ID_.length;i++)");
            web.Write("{");
            web.Write("ID=NB_ID_[i];");
            // For every listed ID other than the clicked one, hides row T+ID and resets image
            // PT+ID to line_2_1.gif. Rows without children have a T row but no PT image, and the
            // try/catch absorbs the error after the hide has run.
            web.Write("try{if(ID!=ID2){T='T'+ID+'.style.display=\"none\";document.images.PT'+ID+'.src=\"" + CssUrl + "/img/line_2_1.gif\"';eval(T);}}catch(e){}");
            web.Write("}");
            web.Write("}");
            web.Write("</script>");
        }
        /// <summary>
        /// 列表
        /// </summary>
        /// <param name="NB1_1"></param>
        /// <param name="M"></param>
        /// <param name="InputType"></param>
        /// <param name="strForm">自定义Form</param>
        public void List(string NB1_1, string M, string InputType, string strForm)
        {
            NB NB = new NB();
            // NBC must be on the page before the rows, because top-level expander images call it
            // on click.
            NBC(NB.AllID(NB1_1));
            web.Write("<script src=js/quarolin.js></script>");
            web.Write("<form name=Reg method=post action='ObraLix.aspx' onsubmit=return(Ck2())>");
            web.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3>");
            web.Write("<tr class=bg1>");
            web.Write("<td colspan=8>");
            web.Write("<table width=100% ><tr><td>当前类型：" + NB.Name(NB1_1) + "</td></tr></table>");
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
            string strSQL, NB1_ID;
            System.Text.StringBuilder objMemo = new System.Text.StringBuilder();
            // The lock value is read from the session into a string. It is "" when no category is
            // locked.
            objMemo.Append(web.SessionRead("LockNB"));
            NB1_ID = objMemo.ToString();
            // The default view shows the root categories of this type in sort order.
            strSQL = "select * from QuaroLin_NB1 where SubID=0 and NB1_1='" + NB1_1 + "' order by NB1_3";   //所有

            // When a category is locked, an unlock button linking to D2_6 is shown. The query
            // switches to that category's direct children, so the list works on one subtree. For
            // example, locking ID 7 lists the rows with SubID=7.
            if (NB1_ID != "")
            {
                web.Write("<table width=100% class=bg5 cellspacing=0 cellpadding=3>");
                web.Write("<td><input type=button onclick=window.location.href='ObraLix.aspx?We=Admin_NB&A=D2_6&M=" + M + "&NB1_1=" + NB1_1 + "' value=' 解 锁 '></td>");
                web.Write("</table>");
                strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID + " and NB1_1='" + NB1_1 + "' order by NB1_3";
            }
            #region 栏目类型操作
            // The header columns must match the cells that the row List and Menu_1/Menu_4 write.
            // Type 0 has five columns (ending with the designer link), type 1 has six (show-state
            // and open/close), type 4 has seven (adding the image column), and other types have
            // four.
            switch (NB1_1)  // 当栏目等于0的时候
            {
                case "0":
                    web.Write("<style>");
                    web.Write(".td1{width:60;height:24;background-color:#eee}");
                    web.Write(".td2{width:24;height:24}");
                    web.Write(".td3{width:400;height:24;}");
                    web.Write(".td4{width:70;height:24;background-color:#eee}");
                    web.Write(".td5{width:60;height:24}");
                    web.Write(".td6{width:60;height:24;background-color:#eee}");
                    web.Write("</style>");
                    web.Write("<table width=100% cellspacing=0 cellpadding=0 class=bg1 >");
                    web.Write("<tr class=tr_1 align=center>");
                    web.Write("<td class=tr_1 class=td1>ID</td>");
                    web.Write("<td class=td2 ></td>");
                    web.Write("<td class=td3 >分类名称<//td>");
                    web.Write("<td class=tr_1 class=td1 >次序</td>");
                    web.Write("<td class=td5>设计员<//td>");
                    web.Write("</tr>");
                    // The header and rows share one table, which is closed after List_Tree has
                    // written every row.
                    List_Tree(NB1_1, strSQL, InputType, M);
                    web.Write("</table>");
                    break;
                case "1":   //论坛栏目
                    web.Write("<style>");
                    web.Write(".td1{width:60;height:24;background-color:#eee}");
                    web.Write(".td2{width:24;height:24}");
                    web.Write(".td3{width:400;height:24;}");
                    web.Write(".td4{width:70;height:24;background-color:#eee}");
                    web.Write(".td5{width:60;height:24}");
                    web.Write(".td6{width:60;height:24;background-color:#eee}");
                    web.Write("</style>");
                    web.Write("<table width=100% cellspacing=0 cellpadding=0 class=bg1 >");
                    web.Write("<tr class=tr_1 align=center>");
                    web.Write("<td class=tr_1 class=td1>ID</td>");
                    web.Write("<td class=td2 ></td>");
                    web.Write("<td class=td3 >分类名称<//td>");
                    web.Write("<td class=tr_1 class=td1 >排队</td>");
                    web.Write("<td class=td5>显示</td>");
                    web.Write("<td class=tr_1 class=td6 >启用</td>");
                    web.Write("</tr>");
                    List_Tree(NB1_1, strSQL, InputType, M);
                    web.Write("</table>");
                    break;
                case "4":   //秀图片分类
                    web.Write("<style>");
                    web.Write(".td1{width:60;height:24;background-color:#eee}");
                    web.Write(".td2{width:24;height:24}");
                    web.Write(".td3{width:400;height:24;}");
                    web.Write(".td4{width:70;height:24;background-color:#eee}");
                    web.Write(".td5{width:60;height:24}");
                    web.Write(".td6{width:60;height:24;background-color:#eee}");
                    web.Write("</style>");
                    web.Write("<table width=100% cellspacing=0 cellpadding=0 class=bg1 >");
                    web.Write("<tr class=tr_1 align=center>");
                    web.Write("<td class=tr_1 class=td1>ID</td>");
                    web.Write("<td class=td2 ></td>");
                    web.Write("<td class=td3 >分类名称<//td>");
                    web.Write("<td class=tr_1 class=td1 >排队</td>");
                    web.Write("<td class=td5>显示</td>");
                    web.Write("<td class=tr_1 class=td6 >启用</td>");
                    web.Write("<td class=td7>形象</td>");
                    web.Write("</tr>");
                    List_Tree(NB1_1, strSQL, InputType, M);
                    web.Write("</table>");
                    break;
                default:    //其他
                    web.Write("<style>");
                    web.Write(".td1{width:60;height:24;background-color:#eee}");
                    web.Write(".td2{width:24;height:24}");
                    web.Write(".td3{width:400;height:24;}");
                    web.Write(".td4{width:70;height:24;background-color:#eee}");
                    web.Write(".td5{width:60;height:24}");
                    web.Write(".td6{width:60;height:24;background-color:#eee}");
                    web.Write("</style>");
                    web.Write("<table width=100% cellspacing=0 cellpadding=0 class=bg1 >");
                    web.Write("<tr class=tr_1 align=center>");
                    web.Write("<td class=tr_1 class=td1>ID</td>");
                    web.Write("<td class=td2 ></td>");
                    web.Write("<td class=td3 >分类名称<//td>");
                    web.Write("<td class=tr_1 class=td1 >次序</td>");
                    web.Write("</tr>");
                    List_Tree(NB1_1, strSQL, InputType, M);
                    web.Write("</table>");
                    break;
            }
            #endregion
            // An empty strForm gets the default action bar. Any other string is written in its
            // place, so a caller can supply its own buttons inside the same form.
            if (strForm == "")
            {
                web.Write("<table cellSpacing=1 cellPadding=3 width=100% class=bg1>");
                web.Write("<tr class=bg5>");
                web.Write("<td align=right>");
                web.Write("<table cellspacing=0 cellpadding=3>");
                web.Write("<tr>");  //操作
                // CheckAll ticks or clears every NB1_ID control in form Reg.
                web.Write("<td><table><td align=right><input type=checkbox name=chkall onclick=CheckAll('Reg','NB1_ID')></td><td>全选</td></table><td>");
                // The Sel values match the cases in Admin: 1 delete, 2 edit, 3 move, 4 create
                // child, 5 copy children, 6 lock.
                web.Write("<td><table><td align=right><input type=radio name=Sel value='1'></td><td>删除</td></table><td>");
                web.Write("<td><table><td align=right><input type=radio name=Sel value='2'></td><td>修改</td></table><td>");
                web.Write("<td><table><td align=right><input type=radio name=Sel value='3'></td><td>移动</td></table><td>");
                web.Write("<td><table><td align=right><input type=radio name=Sel value='4'></td><td>建子类</td></table><td>");
                web.Write("<td><table><td align=right><input type=radio name=Sel value='5'></td><td>Copy子类</td></table><td>");
                web.Write("<td><table><td align=right><input type=radio name=Sel value='6'></td><td>锁定</td></table><td>");
                web.Write("</tr>");
                web.Write("</table>");
                web.Write("<input type=hidden name=NB1_1 value='" + NB1_1 + "'>");
                web.Write("<input type=hidden name=M value='" + M + "'>");
                // A=D2_1 routes the bulk action to D2_1, which passes Sel and the ticked IDs to
                // Admin.
                web.Write("<input type=hidden name=A value='D2_1'>");
                web.Write("<input type=hidden name=We value='Admin_NB'>");
                web.Write("<input type=submit value=' 执 行 '>");
                web.Write("<br>");
                web.Write("</td>");
                web.Write("</tr>");
                web.Write("</table>");
            }
            else
            {
                web.Write(strForm);
            }
            web.Write("</form>");
            web.Write("<script>");
            // Ck2 counts the ticked NB1_ID controls and the checked Sel radios. It alerts and
            // cancels the post if either count is below 1, so an action always arrives with at
            // least one ID and one choice.
            web.Write("function Ck2()");
            web.Write("{");
            web.Write("n=Reg.elements.length;S=0;");
            web.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='NB1_ID'){if(Reg.elements[i].checked==true){S++;}}}");
            web.Write("if(S<1){alert(d37);return false;}");
            web.Write("S=0;");
            web.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='Sel'){if(Reg.elements[i].checked==true){S++;}}}");
            web.Write("if(S<1){alert(d38);return false;}");
            web.Write("}");
            web.Write("</script>");
            web.Write("<br>");
        }

        #region List列表辅助
        /// <summary>
        /// HrefA
        /// </summary>
        /// <param name="NB1_1">当前类型</param>
        /// <returns></returns>
        private string HrefA(string NB1_1)
        {
            // Returns the A and We part of a row's name link for the given type. Types 2 and 3 and
            // any unlisted type give "", so their links carry an empty A value.
            string HrefA = "";
            // For example, type "1" gives "D1_4&We=Admin_BBS". The row link then becomes
            // ObraLix.aspx?A=D1_4&We=Admin_BBS&M=...&NB1_ID=...&NB1_1=1.
            switch (NB1_1)
            {
                case "0":
                    HrefA = "D1_1&We=Admin_MB";
                    break;
                case "1":
                    HrefA = "D1_4&We=Admin_BBS";
                    break;
                case "2":
                    HrefA = "";
                    break;
                case "3":
                    HrefA = "";
                    break;
                case "4":
                    HrefA = "D3_2&We=Admin_Show";
                    break;
            }
            return HrefA;
        }

        /// <summary>
        /// 显示列表
        /// </summary>
        private void List(bool SubIsNull, int n, int W, string NB1_ID, string NB1_1, string NB1_2, string NB1_3, string NB1_4, string NB1_5, string Href, string IsParent, string InputType, string M)
        {
            // Writes one table row for a category, followed by a thin separator row. The tree
            // walkers call it once per category and then write the hidden child row themselves.
            NB NB = new NB();
            web.Write("<tr class=bg5 align=center>");
            web.Write("<td  class=td1 align=left>&nbsp;" + NB1_ID + "</td>");
            // InputType is checkbox in the main list and radio in the move and copy pickers. The
            // control is named NB1_ID in all of them, so the chosen IDs post under that name.
            web.Write("<td class=td2><input type=" + InputType + " name=NB1_ID value='" + NB1_ID + "'></td>");
            web.Write("<td class=td3 align=left>");
            // A transparent spacer W pixels wide indents the name. W is 0 at the root and grows by
            // 12 per level below it, so a grandchild is pushed 24 pixels in.
            web.Write("<img src=img/temp.gif width=" + W + " height=1>");
            // SubIsNull false means the category has children. It gets the PT+ID expander image,
            // which toggles the hidden row T+ID. At the top level (IsParent "Y") it also calls
            // NBC, which closes the other top-level branches.
            if (SubIsNull == false)
            {
                web.Write("<img ID=PT" + NB1_ID + " align=absmiddle src=img/line_2.gif onclick=X('T" + NB1_ID + "');");
                if (IsParent == "Y")
                {
                    web.Write("NBC('" + NB1_ID + "');");
                }
                web.Write(">");
            }
            else
            {
                // Categories without children get the plain line_0 image, which has no click
                // handler.
                web.Write("<img align=absmiddle src=img/line_0.gif >");
            }
            // n is the row's position among its siblings as counted by the caller.
            web.Write("<b>" + n + "</b>.");
            // The main list passes Href "Y", so the name links to the type's page from HrefA. The
            // pickers pass "", so the name is plain text there.
            if (Href == "Y")
            {
                web.Write("<a href=ObraLix.aspx?A=" + HrefA(NB1_1) + "&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + ">" + NB1_2 + "</a>");
            }
            else
            {
                web.Write(NB1_2);
            }
            web.Write("</td>");
            web.Write("<td class=td4> ");
            // The ↑ link sends step -1 and the ↓ link sends step 1 to D3_1. The current order
            // value is shown between the two links.
            web.Write("<a style=color:red href=ObraLix.aspx?We=Admin_NB&A=D3_1&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_3=-1&NB1_1=" + NB1_1 + ">↑</a>");
            web.Write("&nbsp;&nbsp;" + NB1_3 + "&nbsp;&nbsp;");
            web.Write("<a style=color:red href=ObraLix.aspx?We=Admin_NB&A=D3_1&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_3=1&NB1_1=" + NB1_1 + ">↓</a>");
            web.Write("</td>");
            #region 栏目联动操作
            // Only types 0, 1 and 4 add extra cells. This matches the extra header columns that
            // List draws for those types.
            switch (NB1_1)
            {
                case "0":   //模板
                    // The designer link opens D1_4 with NB2_2=1, which is the only sub-key that
                    // AdminMenuMB has an editor for.
                    web.Write("<td class=td5><a href=ObraLix.aspx?We=Admin_NB&A=D1_4&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB2_2=1>设置</a></td>");
                    break;
                case "1":    //论坛栏目
                    Menu_1(NB1_ID, NB1_1, NB1_4, NB1_5, M);
                    break;
                case "4":   //秀图片分类
                    Menu_4(NB1_ID, NB1_1, NB1_4, NB1_5, M);
                    break;
            }
            #endregion
            web.Write("</tr>");
            // A one-pixel grey row separates categories.
            web.Write("<tr><td colspan=8 bgcolor=#dddddd height=1></td></tr>");
        }

        /// <summary>
        /// Menu_1
        /// </summary>
        private void Menu_1(string NB1_ID, string NB1_1, string NB1_4, string NB1_5, string M)
        {
            System.Text.StringBuilder NB1_4Builder = new System.Text.StringBuilder();
            // NB1_4 is a four-state value. EditBBS labels the states 0 home+tree, 1 home, 2 tree,
            // 3 hidden. The first icon toggles the home part and the second toggles the tree part.
            // From 0, the links go to 2 and 1. From 1, they go to 3 and 0. From 2, to 0 and 3.
            // From 3, to 1 and 2. An "…Showed" icon means that part is on.
            switch (NB1_4)  //栏目NB1_4类型
            {
                case "0":
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=2><img src=" + CssUrl + "/18/IndexShowed.gif onmouseover=this.src='" + CssUrl + "/18/IndexShowed_on.gif' onmouseout=this.src='" + CssUrl + "/18/IndexShowed.gif'></a>");
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=1><img src=" + CssUrl + "/18/TreeShowed.gif onmouseover=this.src='" + CssUrl + "/18/TreeShowed_on.gif' onmouseout=this.src='" + CssUrl + "/18/TreeShowed.gif'></a>");
                    break;
                case "1":
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=3><img src=" + CssUrl + "/18/IndexShowed.gif onmouseover=this.src='" + CssUrl + "/18/IndexShowed_on.gif' onmouseout=this.src='" + CssUrl + "/18/IndexShowed.gif'></a>");
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=0><img src=" + CssUrl + "/18/TreeShow.gif onmouseover=this.src='" + CssUrl + "/18/TreeShow_on.gif' </a>");
                    break;
                case "2":
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=0><img src=" + CssUrl + "/18/IndexShow.gif onmouseover=this.src='" + CssUrl + "/18/IndexShow_on.gif' onmouseout=this.src='" + CssUrl + "/18/IndexShow.gif'></a>");
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=3><img src=" + CssUrl + "/18/TreeShowed.gif onmouseover=this.src='" + CssUrl + "/18/TreeShowed_on.gif' onmouseout=this.src='" + CssUrl + "/18/TreeShowed.gif'></a>");
                    break;
                case "3":
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=1><img src=" + CssUrl + "/18/IndexShow.gif onmouseover=this.src='" + CssUrl + "/18/IndexShow_on.gif' onmouseout=this.src='" + CssUrl + "/18/IndexShow.gif'></a>");
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=2><img src=" + CssUrl + "/18/TreeShow.gif onmouseover=this.src='" + CssUrl + "/18/TreeShow_on.gif' </a>");
                    break;
            }
            web.Write("<td class=td5>");
            web.Write(NB1_4Builder);
            NB1_4Builder.Length = 0;
            web.Write("</td>");
            web.Write("<td class=td6>");
            // State "1" shows the run link and a stopped icon. Any other value shows a running
            // icon and the stop link. Both links send the current value to D3_3, where Open flips
            // it, so "1" becomes "0" and "0" becomes "1".
            if (NB1_5 == "1")
            {
                web.Write("<a href=ObraLix.aspx?We=Admin_NB&A=D3_3&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_5=" + NB1_5 + "&NB1_1=" + NB1_1 + " >");
                web.Write("<img src=" + CssUrl + "/18/run.gif onmouseover=this.src='" + CssUrl + "/18/run_on.gif' onmouseout=this.src='" + CssUrl + "/18/run.gif'>");
                web.Write("</a>");
                web.Write("<img src=" + CssUrl + "/18/stopped.gif >");
            }
            else
            {
                web.Write("<img src=" + CssUrl + "/18/running.gif>");
                web.Write("<a href=ObraLix.aspx?We=Admin_NB&A=D3_3&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_5=" + NB1_5 + "&NB1_1=" + NB1_1 + " >");
                web.Write("<img src=" + CssUrl + "/18/stop.gif onmouseover=this.src='" + CssUrl + "/18/stop_on.gif' onmouseout=this.src='" + CssUrl + "/18/stop.gif'>");
                web.Write("</a>");
            }
            web.Write("</td>");
        }

        /// <summary>
        /// Menu_4
        /// </summary>
        private void Menu_4(string NB1_ID, string NB1_1, string NB1_4, string NB1_5, string M)
        {
            NB NB = new NB();
            DB DB = new DB();
            System.Text.StringBuilder NB1_4Builder = new System.Text.StringBuilder();
            string strSQL;
            // Uses the same show-state transitions as Menu_1. Type-4 rows get these cells plus the
            // image column that follows.
            switch (NB1_4)  //栏目NB1_4类型
            {
                case "0":
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=2><img src=" + CssUrl + "/18/IndexShowed.gif onmouseover=this.src='" + CssUrl + "/18/IndexShowed_on.gif' onmouseout=this.src='" + CssUrl + "/18/IndexShowed.gif'></a>");
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=1><img src=" + CssUrl + "/18/TreeShowed.gif onmouseover=this.src='" + CssUrl + "/18/TreeShowed_on.gif' onmouseout=this.src='" + CssUrl + "/18/TreeShowed.gif'></a>");
                    break;
                case "1":
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=3><img src=" + CssUrl + "/18/IndexShowed.gif onmouseover=this.src='" + CssUrl + "/18/IndexShowed_on.gif' onmouseout=this.src='" + CssUrl + "/18/IndexShowed.gif'></a>");
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=0><img src=" + CssUrl + "/18/TreeShow.gif onmouseover=this.src='" + CssUrl + "/18/TreeShow_on.gif' </a>");
                    break;
                case "2":
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=0><img src=" + CssUrl + "/18/IndexShow.gif onmouseover=this.src='" + CssUrl + "/18/IndexShow_on.gif' onmouseout=this.src='" + CssUrl + "/18/IndexShow.gif'></a>");
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=3><img src=" + CssUrl + "/18/TreeShowed.gif onmouseover=this.src='" + CssUrl + "/18/TreeShowed_on.gif' onmouseout=this.src='" + CssUrl + "/18/TreeShowed.gif'></a>");
                    break;
                case "3":
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=1><img src=" + CssUrl + "/18/IndexShow.gif onmouseover=this.src='" + CssUrl + "/18/IndexShow_on.gif' onmouseout=this.src='" + CssUrl + "/18/IndexShow.gif'></a>");
                    NB1_4Builder.Append("<a href=ObraLix.aspx?We=Admin_NB&A=D3_2&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 + "&NB1_4=2><img src=" + CssUrl + "/18/TreeShow.gif onmouseover=this.src='" + CssUrl + "/18/TreeShow_on.gif' </a>");
                    break;
            }
            web.Write("<td class=td5>");
            web.Write(NB1_4Builder);
            NB1_4Builder.Length = 0;
            web.Write("</td>");
            web.Write("<td class=td6>");
            if (NB1_5 == "1")
            {
                web.Write("<a href=ObraLix.aspx?We=Admin_NB&A=D3_3&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_5=" + NB1_5 + "&NB1_1=" + NB1_1 + " >");
                web.Write("<img src=" + CssUrl + "/18/run.gif onmouseover=this.src='" + CssUrl + "/18/run_on.gif' onmouseout=this.src='" + CssUrl + "/18/run.gif'>");
                web.Write("</a>");
                web.Write("<img src=" + CssUrl + "/18/stopped.gif >");
            }
            else
            {
                web.Write("<img src=" + CssUrl + "/18/running.gif>");
                web.Write("<a href=ObraLix.aspx?We=Admin_NB&A=D3_3&M=" + M + "&NB1_ID=" + NB1_ID + "&NB1_5=" + NB1_5 + "&NB1_1=" + NB1_1 + " >");
                web.Write("<img src=" + CssUrl + "/18/stop.gif onmouseover=this.src='" + CssUrl + "/18/stop_on.gif' onmouseout=this.src='" + CssUrl + "/18/stop.gif'>");
                web.Write("</a>");
            }
            web.Write("</td>");
            web.Write("<td class=td7>");
            // The image column is filled only when NB.Read(NB1_ID, "SubID") returns "0". Child
            // categories get an empty cell.
            if (NB.Read(NB1_ID, "SubID") == "0")
            {
                strSQL = " select * from QuaroLin_Show1 where NB1_ID=" + NB1_ID;
                // If QuaroLin_Show1 already has rows for this category, a manage link to
                // Admin_Show D1_3 is shown. Otherwise an add link to Admin_Show D1_1 is shown.
                if (DB.IsNull(strSQL , "QuaroLin_Show1") == false)
                {
                    web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_3&M=2,4&NB1_ID=" + NB1_ID + "&NB1_5=" + NB1_5 + "&NB1_1=" + NB1_1 + ">");
                    web.Write("<img src=" + CssUrl + "/18/ManageAvatar.gif onmouseover=this.src='" + CssUrl + "/18/ManageAvatar_on.gif' onmouseout=this.src='" + CssUrl + "/18/ManageAvatar.gif'>");
                    web.Write("</a>");
                }
                else
                {
                    web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_1&M=2,4&NB1_ID=" + NB1_ID + "&NB1_5=" + NB1_5 + "&NB1_1=" + NB1_1 + " >");
                    web.Write("<img src=" + CssUrl + "/18/AddAvatar.gif onmouseover=this.src='" + CssUrl + "/18/AddAvatar_on.gif' onmouseout=this.src='" + CssUrl + "/18/AddAvatar.gif'>");
                    web.Write("</a>");
                }
            }
            web.Write("</td>");
        }
        #endregion
        #region 显示栏目树
        /// <summary>
        /// 显示栏目树
        /// </summary>
        /// <param name="NB1_1">栏目类型</param>
        /// <param name="strSQL">SQL</param>
        /// <param name="InputType">input类型</param>
        /// <param name="M">菜单项目</param>
        private void List_Tree(string NB1_1, string strSQL, string InputType, string M)
        {
            string dbName = "QuaroLin_NB1";
            string DBConn = "";
            dbType DBA = default(dbType);
            Road Road = new Road();
            // Road.Read returns, through ref, the database type and the connection string for the
            // QuaroLin_NB1 table. This decides which reader class walks the tree.
            Road.Read(dbName, ref DBA, ref DBConn);
            // Only Access and MS SQL have a path. For any other type, no rows are written under
            // the header.
            switch (DBA)
            {
                case dbType.Access:
                    List_Tree_MDB(strSQL, DBConn, InputType, M);
                    break;
                case dbType.MSSQL:
                    List_Tree_SQL(strSQL, DBConn, InputType, M);
                    break;
            }
        }

        /// <summary>
        /// Walks the top level of the tree on MS SQL. For each row it writes the category row, then
        /// a hidden T+ID row that holds the nested child table when children exist.
        /// </summary>
        private void List_Tree_SQL(string strSQL, string dbConn, string InputType, string M)
        {
            MS_SQL db = new MS_SQL();
            db.ConnSet = dbConn;
            string NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5;
            // Top-level rows link their names (Href "Y") and call NBC from their expanders
            // (IsParent "Y").
            string Href = "Y";
            string IsParent = "Y";
            
            int n = 0;
            int W = 0;
            bool SubIsNull = true;
            System.Data.SqlClient.SqlConnection cnn = new System.Data.SqlClient.SqlConnection(dbConn);
            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSQL);
                cmd.Connection = cnn;
                cmd.Connection.Open();
                System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
                // Rows come in the order of the caller's query, which is by NB1_3.
                while (dr.Read())
                {
                    NB1_ID = dr["NB1_ID"].ToString();
                    NB1_1 = dr["NB1_1"].ToString();
                    NB1_2 = dr["NB1_2"].ToString();
                    NB1_3 = dr["NB1_3"].ToString();
                    NB1_4 = dr["NB1_4"].ToString();
                    NB1_5 = dr["NB1_5"].ToString();
                    // strSQL is reused for a per-row child query on the separate MS_SQL helper, so
                    // the reader on cnn is not shared. Each top-level row costs one extra query.
                    strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID;
                    // db.IsNull is read here as "no child rows". When it is false, the category
                    // gets an expander and a nested table.
                    SubIsNull = db.IsNull(strSQL);
                    n = n + 1;
                    List(SubIsNull, n, W, NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5, Href, IsParent, InputType, M);
                    // The child row starts hidden. The expander's X('T'+ID) call shows it, and NBC
                    // hides it again.
                    web.Write("<tr ID=T" + NB1_ID + " style=display:none>");
                    web.Write("<td colspan=8>");
                    if (SubIsNull == false)
                    {
                        web.Write("<table width=100% cellspacing=0 cellpadding=0 >");
                        // The child level starts from W 0. List_Tree_Sub_SQL adds 12 before its
                        // first row, so children are indented 12 pixels.
                        List_Tree_Sub_SQL(dbConn, NB1_ID, 0, InputType, M);
                        web.Write("</table>");
                    }
                    web.Write("</td>");
                    web.Write("</tr>");
                }
                // The connection is closed in the try block and also disposed in finally, so it is
                // released even if reading throws.
                cmd.Connection.Close();
                cnn.Close();
            }
            finally
            {
                if (cnn != null) { cnn.Dispose(); }
            }
        }
        /// <summary>
        /// Writes the children of NB1_ID in sort order, then calls itself for each child that has
        /// children of its own. The recursion goes as deep as the stored tree.
        /// </summary>
        private void List_Tree_Sub_SQL(string dbConn, string NB1_ID, int W, string InputType, string M)
        {
            MS_SQL db = new MS_SQL();
            db.ConnSet = dbConn;
            string NB1_1, NB1_2, NB1_3, NB1_4, NB1_5;
            string Href = "Y";
            // Nested rows pass IsParent "" so their expanders do not call NBC. Only top-level
            // branches close each other.
            string IsParent = "";
            string strSQL;

            int n = 0;
            int W1 = 0;
            bool SubIsNull = true;
            strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID + " order by NB1_3";
            System.Data.SqlClient.SqlConnection cnn = new System.Data.SqlClient.SqlConnection(dbConn);
            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSQL);
                cmd.Connection = cnn;
                cmd.Connection.Open();
                System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {

                    // W1 makes the 12-pixel step happen once per call, on the first row. Every
                    // sibling then shares the same indent. For example, a call with W 12 writes
                    // all its rows at 24.
                    if (W1 < 1)
                    {
                        W = W + 12;
                        W1 = W1 + 1;
                    }
                    // n counts from 1 within each sibling group, because every recursive call
                    // starts its own n at 0.
                    n = n + 1;
                    NB1_ID = dr["NB1_ID"].ToString();
                    NB1_1 = dr["NB1_1"].ToString();
                    NB1_2 = dr["NB1_2"].ToString();
                    NB1_3 = dr["NB1_3"].ToString();
                    NB1_4 = dr["NB1_4"].ToString();
                    NB1_5 = dr["NB1_5"].ToString();
                    strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID;
                    SubIsNull = db.IsNull(strSQL);
                    List(SubIsNull, n, W, NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5, Href, IsParent, InputType, M);
                    web.Write("<tr ID=T" + NB1_ID + " style=display:none>");
                    web.Write("<td colspan=8>");
                    if (SubIsNull == false)
                    {
                        web.Write("<table width=100% cellspacing=0 cellpadding=0 >");
                        // The already-increased W is passed down, so the next level adds another
                        // 12.
                        List_Tree_Sub_SQL(dbConn, NB1_ID, W, InputType, M);
                        web.Write("</table>");
                    }
                    web.Write("</td>");
                    web.Write("</tr>");
                }
                cmd.Connection.Close();
                cnn.Close();
            }
            finally
            {
                if (cnn != null) { cnn.Dispose(); }
            }
        }

        /// <summary>
        /// The Access version of List_Tree_SQL. It reads through OleDb and uses MDB for the per-row
        /// child check, with the same row and hidden-row output.
        /// </summary>
        private void List_Tree_MDB(string strSQL, string dbConn, string InputType, string M)
        {
            MDB db = new MDB();
            db.ConnSet = dbConn;
            string NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5;
            string Href = "Y";
            string IsParent = "Y";
            int n = 0;
            int W = 0;
            bool SubIsNull = true;
            System.Data.OleDb.OleDbConnection cnn = new System.Data.OleDb.OleDbConnection(dbConn);
            try
            {
                System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(strSQL);
                cmd.Connection = cnn;
                cmd.Connection.Open();
                System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    NB1_ID = dr["NB1_ID"].ToString();
                    NB1_1 = dr["NB1_1"].ToString();
                    NB1_2 = dr["NB1_2"].ToString();
                    NB1_3 = dr["NB1_3"].ToString();
                    NB1_4 = dr["NB1_4"].ToString();
                    NB1_5 = dr["NB1_5"].ToString();
                    strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID;
                    SubIsNull = db.IsNull(strSQL);
                    n = n + 1;
                    List(SubIsNull, n, W, NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5, Href, IsParent, InputType, M);
                    web.Write("<tr ID=T" + NB1_ID + " style=display:none>");
                    web.Write("<td colspan=8>");
                    if (SubIsNull == false)
                    {
                        web.Write("<table width=100% cellspacing=0 cellpadding=0 >");
                        // The child level starts from W 0 here too, so it becomes 12 inside
                        // List_Tree_Sub_MDB.
                        List_Tree_Sub_MDB(dbConn, NB1_ID, 0, InputType, M);
                        web.Write("</table>");
                    }
                    web.Write("</td>");
                    web.Write("</tr>");
                }
                cmd.Connection.Close();
                cnn.Close();
            }
            finally
            {
                if (cnn != null) { cnn.Dispose(); }
            }
        }
        /// <summary>
        /// The Access version of List_Tree_Sub_SQL, with the same sort order, indentation step and
        /// recursion.
        /// </summary>
        private void List_Tree_Sub_MDB(string dbConn, string NB1_ID, int W, string InputType, string M)
        {
            MDB db = new MDB();
            db.ConnSet = dbConn;
            string NB1_1, NB1_2, NB1_3, NB1_4, NB1_5;
            string Href = "Y";
            string IsParent = "";
            string strSQL;

            int n = 0;
            int W1 = 0;
            bool SubIsNull = true;
            strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID + " order by NB1_3";
            System.Data.OleDb.OleDbConnection cnn = new System.Data.OleDb.OleDbConnection(dbConn);
            try
            {
                System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(strSQL);
                cmd.Connection = cnn;
                cmd.Connection.Open();
                System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {

                    // The first row adds 12 to the indent, exactly once per call, as in
                    // List_Tree_Sub_SQL.
                    if (W1 < 1)
                    {
                        W = W + 12;
                        W1 = W1 + 1;
                    }
                    n = n + 1;
                    NB1_ID = dr["NB1_ID"].ToString();
                    NB1_1 = dr["NB1_1"].ToString();
                    NB1_2 = dr["NB1_2"].ToString();
                    NB1_3 = dr["NB1_3"].ToString();
                    NB1_4 = dr["NB1_4"].ToString();
                    NB1_5 = dr["NB1_5"].ToString();
                    strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID;
                    SubIsNull = db.IsNull(strSQL);
                    List(SubIsNull, n, W, NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5, Href, IsParent, InputType, M);
                    web.Write("<tr ID=T" + NB1_ID + " style=display:none>");
                    web.Write("<td colspan=8>");
                    if (SubIsNull == false)
                    {
                        web.Write("<table width=100% cellspacing=0 cellpadding=0 >");
                        List_Tree_Sub_MDB(dbConn, NB1_ID, W , InputType, M);
                        web.Write("</table>");
                    }
                    web.Write("</td>");
                    web.Write("</tr>");
                }
                cmd.Connection.Close();
                cnn.Close();
            }
            finally
            {
                if (cnn != null) { cnn.Dispose(); }
            }
        }
        #endregion
        #endregion

        #region 导航操作方法
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="NB1_ID"></param>
        /// <param name="NB1_3"></param>
        public void Sort(string NB1_ID, string NB1_1,string NB1_3)
        {
            DB DB = new DB();
            NB NB = new NB();
            string dbName = "QuaroLin_NB1";
            // The step is added in SQL to the stored value. For example, NB1_3=100 with step "-1"
            // gives NB1_3=NB1_3+-1, which is 99. Repeated clicks keep moving the value by one.
            string strSQL = "update QuaroLin_NB1 set NB1_3=NB1_3+" + NB1_3  + " where NB1_ID=" + NB1_ID;
            DB.Write(strSQL,dbName);
            NB.Clear();
        }
        /// <summary>
        /// 隐藏
        /// </summary>
        /// <param name="NB1_ID"></param>
        public void Hidden(string NB1_ID, string NB1_1, string NB1_4)
        {
            DB DB = new DB();
            NB NB = new NB();
            string dbName = "QuaroLin_NB1";
            // The new show state from the link is stored quoted, as a value from 0 to 3.
            string strSQL = "update QuaroLin_NB1 set NB1_4='" + NB1_4 + "' where NB1_ID=" + NB1_ID;
            DB.Write(strSQL, dbName);
            NB.Clear();
        }

        /// <summary>
        /// 开关
        /// </summary>
        /// <param name="NB1_ID"></param>
        public void Open(string NB1_ID, string NB1_1, string NB1_5)
        {
            DB DB = new DB();
            NB NB = new NB();
            // Flips the state: "0" becomes "1". Any other input, including "1", "" or an
            // unexpected value, becomes "0".
            switch (NB1_5)
            {
                case "0":
                    NB1_5 = "1";
                    break;
                default:
                    NB1_5 = "0";
                    break;
            }
            string dbName = "QuaroLin_NB1";
            string strSQL;
            strSQL = "update QuaroLin_NB1 set NB1_5='"+ NB1_5 + "' where NB1_ID=" + NB1_ID;
            DB.Write(strSQL, dbName);
            NB.Clear();
        }

        /// <summary>
        /// Admin
        /// </summary>
        /// <param name="NB1_ID">ID</param>
        /// <param name="NB1_1">栏目类型</param>
        /// <param name="Sel">操作项目</param>
        public void Admin(string NB1_ID, string NB1_1, string M, string Sel)
        {
            char[] param = { ',' };
            string[] NB1_ID1;
            // The ticked IDs arrive as a comma list. For example, "3,7,9" gives three entries. An
            // empty string gives one empty entry, so index 0 always exists.
            NB1_ID1 = NB1_ID.Split(param);
            int n = NB1_ID1.Length;


            NB NB = new NB();

            // An unknown or empty Sel does nothing and writes nothing inside the layout.
            switch (Sel)
            {
                // Delete is handled only for types 0, 1 and 4, each with its own rules. For other
                // types, nothing is deleted and there is no redirect.
                case "1":  //删除
                    switch (NB1_1)
                    {
                        case "0":  //删除0栏目模块
                            DelMB(NB1_ID);
                            web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
                            break;
                        case "1":  //删除1栏目
                            Del_BBS(NB1_ID);
                            web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
                            break;
                        case "4":  //删除4栏目
                            Del_Show(NB1_ID);
                            web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
                            break;
                    }
                    break;

                // Edit opens the form only for the first ticked ID. The loop stops at its first
                // pass when that ID is not empty.
                case "2":  //修改
                    string NB1_ID2;
                    for (int i = 0; i < n; i++)
                    {
                        NB1_ID2 = NB1_ID1[0].ToString();
                        if (NB1_ID2 != "")
                        {
                            EditBBS(NB1_ID1[0].ToString(),M,NB1_1);
                            break;
                        }
                    }
                    break;

                case "3":  //移动
                    // Move takes the whole comma list, so several categories can move to one new
                    // parent.
                    MovePage(NB1_ID, M, NB1_1);
                    NB.Clear();
                    break;
                case "4":  //建子类建立子类
                    string NB1_ID4;
                    // Create-child uses only the first ticked ID as the parent.
                    NB1_ID4 = NB1_ID1[0].ToString();
                    CreateSub(NB1_ID4, M);
                    NB.Clear();
                    break;

                case "5":  //Copy子类
                    string NB1_ID5;
                    NB1_ID5 = NB1_ID1[0].ToString();
                    // Copy uses only the first ticked ID as the source whose children will be
                    // copied.
                    Copy(NB1_ID5, NB1_1, M);
                    NB.Clear();
                    break;
                case "6":  //只有6是锁定功能
                    // Locks the first ticked ID in the session. List then shows only that
                    // category's children until D2_6 clears the value.
                    web.SessionWrite("LockNB", NB1_ID1[0]);
                    web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=" + M + "&NB1_1=" + NB1_1);
                    break;

            }

        }

        #region 删除栏目
        /// <summary>
        /// DelMB 删除模板栏目
        /// </summary>
        /// <param name="NB1_ID"></param>
        public void DelMB(string NB1_ID)
        {
            // Deletes type-0 categories. A category is removed only when it has no child
            // categories and no QuaroLin_Code1 rows point to it. Its QuaroLin_NB2 settings rows
            // are removed with it.
            string strSQL, SubID;
            System.Text.StringBuilder strSQL1 = new System.Text.StringBuilder();
            char[] param = { ',' };
            string[] NB1_ID1;
            NB1_ID1 = NB1_ID.Split(param);
            int n = NB1_ID1.Length;

            string dbName = "QuaroLin_NB1";
            string DBConn = "";
            dbType DBA = default(dbType);
            Road Road = new Road();
            // The database type from Road.Read decides between deleting one statement at a time
            // and building a single batch.
            Road.Read(dbName, ref DBA, ref DBConn);
            DB db = new DB();
            switch (DBA)
            {
                case dbType.Access:
                    // k counts the categories actually deleted on Access.
                    int k = 0;
                    for (int i = 0; i < n; i++)
                    {
                        SubID = NB1_ID1[i].ToString();
                        strSQL = "select * from QuaroLin_NB1 where SubID=" + SubID;
                        // The first check skips any category that still has children, so a branch
                        // has to be emptied from the bottom up.
                        if (db.IsNull(strSQL, dbName) == true)
                        {
                            // The second check skips any category that QuaroLin_Code1 still refers
                            // to.
                            strSQL = "select * from QuaroLin_Code1 where NB1_ID=" + SubID;
                            if (db.IsNull(strSQL, dbName) == true)
                            {
                                strSQL = "delete from QuaroLin_NB1 where NB1_ID=" + SubID;
                                db.Write(strSQL, dbName);
                                strSQL = "delete from QuaroLin_NB2 where NB1_ID=" + SubID;
                                db.Write(strSQL, dbName);
                                k = k + 1;      //标记删除
                            }
                        }
                    }
                    // The alert appears only when none of the ticked categories could be deleted.
                    // A partial delete shows no message.
                    if (k < 1)
                    {
                        web.Write("<script>alert('有子类存在，不能删除！')</script>");
                    }
                    break;

                // On MS SQL, the delete statements are collected into one string and sent in a
                // single DB.Write.
                case dbType.MSSQL:
                    for (int i = 0; i < n; i++)
                    {
                        SubID = NB1_ID1[i].ToString();
                        strSQL = "select * from QuaroLin_NB1 where SubID=" + SubID;
                        if (db.IsNull(strSQL, dbName) == true)
                        {
                            strSQL = "select * from QuaroLin_Code1 where NB1_ID=" + SubID;
                            if (db.IsNull(strSQL, dbName) == true)
                            {
                                strSQL1.Append("delete from QuaroLin_NB1 where NB1_ID=" + SubID);
                                strSQL1.Append("\r\n");
                                strSQL1.Append("delete from QuaroLin_NB2 where NB1_ID=" + SubID);
                            }
                        }
                    }
                    strSQL = strSQL1.ToString();
                    // An empty batch means nothing qualified, so the same alert as on Access is
                    // written.
                    if (strSQL != "")
                    {
                        db.Write(strSQL, dbName);
                    }
                    else
                    {
                        web.Write("<script>alert('有子类存在，不能删除！')</script>");
                    }
                    strSQL1.Length = 0; //回收
                    break;
            }

        }

        /// <summary>
        /// 删除论坛栏目
        /// </summary>
        /// <param name="NB1_ID"></param>
        public void Del_BBS(string NB1_ID)
        {
            // Deletes forum-type categories. A category is removed only when it has no child
            // categories and none of the split tables QuaroLin_B2_0 up to QuaroLin_B2_{Action}
            // holds a row for it.
            Config Config = new Config();
            string strSQL, SubID;
            string strSQL_1;
            System.Text.StringBuilder strSQL1 = new System.Text.StringBuilder();
            char[] param = { ',' };
            string[] NB1_ID1;
            NB1_ID1 = NB1_ID.Split(param);
            int n = NB1_ID1.Length;
            // TableMax, TableName and Action are passed by ref to Config.TableRead. Only Action is
            // used afterwards, as the highest table index to check.
            int TableMax = 20;          //论坛分表数据
            int Action = 0;
            int TableName = 0;
            string dbName = "QuaroLin_NB1";
            string DBConn = "";
            dbType DBA = default(dbType);
            Road Road = new Road();
            Road.Read(dbName, ref DBA, ref DBConn);
            DB db = new DB();
            switch (DBA)
            {
                case dbType.Access:
                    for (int i = 0; i < n; i++)
                    {
                        SubID = NB1_ID1[i].ToString();
                        // Empty entries, such as from a trailing comma, are skipped before any
                        // query is built.
                        if (SubID != "")
                        {
                            strSQL = "select * from QuaroLin_NB1 where SubID=" + SubID;
                            if (db.IsNull(strSQL, dbName) == true)
                            {
                                strSQL_1 = "";
                                // strSQL holds the key "24" for Config.TableRead before it is
                                // reused for queries.
                                strSQL = "24";
                                Config.TableRead(strSQL, ref TableMax, ref TableName, ref Action);
                                // The loop includes Action. With Action 2, tables QuaroLin_B2_0,
                                // QuaroLin_B2_1 and QuaroLin_B2_2 are checked, and a row in any of
                                // them marks the category with "N".
                                for (int j = 0; j <= Action; j++)
                                {
                                    dbName = "QuaroLin_B2_" + j;
                                    strSQL = "select NB1_ID from " + dbName + " where NB1_ID=" + SubID;
                                    if (db.IsNull(strSQL, dbName) == false)
                                    {
                                        strSQL_1 = "N";
                                    }
                                }
                                // Only unmarked categories have their QuaroLin_NB1 and
                                // QuaroLin_NB2 rows deleted.
                                if (strSQL_1 != "N")
                                {
                                    strSQL = "delete from QuaroLin_NB1 where NB1_ID=" + SubID;
                                    db.Write(strSQL, dbName);
                                    strSQL = "delete from QuaroLin_NB2 where NB1_ID=" + SubID;
                                    db.Write(strSQL, dbName);
                                }
                            }
                        }
                    }
                    break;
                // The MS SQL path applies the same checks but collects the deletes into one batch.
                // Unlike DelMB, it shows no alert when nothing qualifies.
                case dbType.MSSQL:
                    for (int i = 0; i < n; i++)
                    {
                        SubID = NB1_ID1[i].ToString();
                        if (SubID != "")
                        {
                            strSQL = "select * from QuaroLin_NB1 where SubID=" + SubID;
                            if (db.IsNull(strSQL, dbName) == true)
                            {
                                strSQL_1 = "";
                                strSQL = "24";
                                Config.TableRead(strSQL, ref TableMax, ref TableName, ref Action);
                                for (int j = 0; j <= Action; j++)
                                {
                                    dbName = "QuaroLin_B2_" + j;
                                    strSQL = "select NB1_ID from " + dbName + " where NB1_ID=" + SubID;
                                    if (db.IsNull(strSQL, dbName) == false)
                                    {
                                        strSQL_1 = "N";
                                    }
                                }
                                if (strSQL_1 != "N")
                                {
                                    strSQL1.Append("delete from QuaroLin_NB1 where NB1_ID=" + SubID);
                                    strSQL1.Append("\r\n");
                                    strSQL1.Append("delete from QuaroLin_NB2 where NB1_ID=" + SubID);
                                }
                            }
                        }
                    }
                    strSQL = strSQL1.ToString();
                    if (strSQL != "")
                    {
                        db.Write(strSQL, dbName);
                    }
                    strSQL1.Length = 0; //回收
                    break;
            }
        }
        /// <summary>
        /// Del_Show 删除秀贴图
        /// </summary>
        /// <param name="NB1_ID"></param>
        public void Del_Show(string NB1_ID)
        {
            // Deletes image-type categories that have no children. Rows in QuaroLin_Show4 that
            // point to a deleted category are set back to NB1_ID=0 rather than deleted.
            string strSQL, SubID;
            System.Text.StringBuilder strSQL1 = new System.Text.StringBuilder();
            char[] param = { ',' };
            string[] NB1_ID1;
            NB1_ID1 = NB1_ID.Split(param);
            int n = NB1_ID1.Length;

            string dbName = "QuaroLin_NB1";
            string DBConn = "";
            dbType DBA = default(dbType);
            Road Road = new Road();
            Road.Read(dbName, ref DBA, ref DBConn);
            DB db = new DB();
            switch (DBA)
            {
                case dbType.Access:
                    for (int i = 0; i < n; i++)
                    {
                        SubID = NB1_ID1[i].ToString();
                        // A category with children is skipped without a message.
                        strSQL = "select * from QuaroLin_NB1 where SubID=" + SubID;
                        if (db.IsNull(strSQL, dbName) == true)
                        {
                            strSQL = "delete from QuaroLin_NB1 where NB1_ID=" + SubID;
                            db.Write(strSQL, dbName);
                            strSQL = "delete from QuaroLin_NB2 where NB1_ID=" + SubID;
                            db.Write(strSQL, dbName);
                            // On Access, the reset of QuaroLin_Show4 follows the two deletes for
                            // the same category.
                            strSQL = "update QuaroLin_Show4 set NB1_ID=0 where NB1_ID =" + SubID;
                            db.Write(strSQL, "QuaroLin_Show4");
                        }
                    }
                    break;

                case dbType.MSSQL:
                    for (int i = 0; i < n; i++)
                    {
                        SubID = NB1_ID1[i].ToString();
                        strSQL = "select * from QuaroLin_NB1 where SubID=" + SubID;
                        if (db.IsNull(strSQL, dbName) == true)
                        {
                            strSQL1.Append("delete from QuaroLin_NB1 where NB1_ID=" + SubID);
                            strSQL1.Append("\r\n");
                            strSQL1.Append("delete from QuaroLin_NB2 where NB1_ID=" + SubID);
                            // On MS SQL, the QuaroLin_Show4 reset is written at once for each
                            // category, while the NB1 and NB2 deletes wait for the batch at the
                            // end.
                            strSQL = "update QuaroLin_Show4 set NB1_ID=0 where NB1_ID =" + SubID;
                            db.Write(strSQL, "QuaroLin_Show4");
                        }
                    }
                    strSQL = strSQL1.ToString();
                    if (strSQL != "")
                    {
                        db.Write(strSQL, dbName);
                    }
                    strSQL1.Length = 0; //回收
                    break;
            }
        }

        #endregion

        #region CreateSub建子类
        /// <summary>
        /// CreateSub建子类
        /// </summary>
        /// <param name="NB1_ID"></param>
        /// <param name="M"></param>
        private void CreateSub(string NB1_ID, string M)
        {
            DB DB = new DB();
            string strSQL;
            string dbName = "QuaroLin_NB1";
            string Str1, Str2;
            string[] Str = new string[3];
            for (int i = 0; i < 2; i++)
            {
                Str[i] = "";
            }
            // Reads the parent's type and name. The child inherits the type, and the name is shown
            // as the parent label.
            strSQL = "select * from QuaroLin_NB1 where NB1_ID=" + NB1_ID;
            DB.Read(strSQL, dbName, "NB1_1,NB1_2", ref Str);
            Str1 = Str[0].ToString();
            Str2 = Str[1].ToString();

            web.Write("<script src=js/quarolin.js></script>");
            web.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
            web.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3>");
            web.Write("<tr class=bg1><td colspan=8>");
            web.Write("<table width=100% ><tr><td>当前操作</td></tr></table>");
            web.Write("</td></tr>");
            web.Write("<tr><td>");
            web.Write("<table width=100% ");
            web.Write("<tr><td align=right>分类所属</td><td></td></tr>");
            web.Write("<tr><td align=right>上级分类名称</td><td>" + Str2 + "</td></tr>");
            web.Write("<tr><td align=right>分类名称</td><td><input type=text name=NB1_2 value='' size=50 maxlength=250>( 250个字符以内 )</td></tr>");
            web.Write("<tr><td align=right>分类排序</td><td><input type=text name=NB1_3 value='100' maxlength=20 size=4 onKeyPress=isnum()>( 值越小排列越前。 )</td></tr>");
            web.Write("<tr><td height=16 colspan=8><hr></td></tr>");
            web.Write("<tr><td align=center colspan=8>");
            // The hidden type is the parent's NB1_1, so the new child always has the same type as
            // its parent.
            web.Write("<br><input type=hidden name=NB1_1 value='" + Str1 + "'>");
            // SubID carries the parent ID to D2_2, which stores it as the child's SubID.
            web.Write("<br><input type=hidden name=SubID value='" + NB1_ID + "'>");
            web.Write("<br><input type=hidden name=M value='" + M + "'>");
            // A=D2_2 routes the post to the insert overload below.
            web.Write("<input type=hidden name=A value='D2_2'>");
            web.Write("<input type=hidden name=We value='Admin_NB'>");
            web.Write("<input type=submit value=' 确 定 '> <br><br>");
            web.Write("</td></tr>");
            web.Write("</table>");
            web.Write("</td></tr>");
            web.Write("</table>");
            web.Write("</form>");
            web.Write("<script>");
            web.Write("function ck()");
            web.Write("{");
            web.Write("if(Txt2(document.L.NB1_2.value)==0) {document.L.NB1_2.select(); return false;}");
            web.Write("if(Num(document.L.NB1_3.value)==0) {document.L.NB1_3.select(); return false;}");
            web.Write("}");
            web.Write("</script>");
        }

        /// <summary>
        /// CreateSub建子类
        /// </summary>
        public void CreateSub(string NB1_1, string NB1_2, string NB1_3, string NB1_4, string NB1_5, string SubID)
        {
            DB DB = new DB();
            string dbName = "QuaroLin_NB1";
            // With no parent ID, nothing is inserted. D2_2 still redirects to the list afterwards.
            if (SubID == "")
            {
                return;
            }
            string strSQL;
            // NB1_3 and SubID go unquoted as numbers. The text columns are quoted.
            strSQL = "insert into QuaroLin_NB1(NB1_1,NB1_2,NB1_3,NB1_4,NB1_5,SubID) values('" + NB1_1 + "','" + NB1_2 + "'," + NB1_3 + ",'" + NB1_4 + "','" + NB1_5 + "'," + SubID + ")";
            DB.Write(strSQL, dbName);
            new NB().Clear();
        }
        #endregion

        #region 编辑栏目
        /// <summary>
        /// EditBBS栏目编辑
        /// </summary>
        /// <param name="NB1_ID"></param>
        private void EditBBS(string NB1_ID,string M,string NB1_1)
        {
            DB DB = new DB();
            string strSQL, Str2, Str3, Str4, Str5;
            string dbName = "QuaroLin_NB1";
            // All six slots are set to "" first, so a missing row gives an empty form instead of
            // nulls.
            string[] Str = new string[6];
            for (int i = 0; i < 6; i++)
            {
                Str[i] = "";
            }
            strSQL = "select * from QuaroLin_NB1 where NB1_ID=" + NB1_ID;
            // The values land in the same order as the column list. Only slots 2 to 5 (name, sort,
            // show state, open/close state) are used.
            DB.Read(strSQL, dbName, "NB1_ID,NB1_1,NB1_2,NB1_3,NB1_4,NB1_5", ref Str);
            Str2 = Str[2].ToString();
            Str3 = Str[3].ToString();
            Str4 = Str[4].ToString();
            Str5 = Str[5].ToString();

            web.Write("<script src=js/quarolin.js></script>");
            web.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
            web.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3>");
            web.Write("<tr class=bg1><td colspan=8>");
            web.Write("<table width=100% ><tr><td>当前操作</td></tr></table>");
            web.Write("</td></tr>");
            web.Write("<tr><td>");
            web.Write("<table width=100% ");
            // Shows the type from the request rather than the stored column.
            web.Write("<tr><td align=right>分类所属</td><td>" + NB1_1 + "</td></tr>");
            web.Write("<tr><td align=right>分类名称</td><td><input type=text name=NB1_2 value='" + Str2 + "' size=50 maxlength=250> ( 250个字符以内 )</td></tr>");
            web.Write("<tr><td align=right>分类排序</td><td><input type=text name=NB1_3 value='" + Str3 + "' maxlength=20 size=4 onKeyPress=isnum()>( 值越小排列越前。 )</td></tr>");
            web.Write("<tr><td align=right>显示：</td><td>");
            // Each radio is checked when the stored show state equals its value. A stored value
            // outside 0 to 3 leaves none checked.
            web.Write("<input type=radio name=NB1_4 value='0'"); if (Str4 == "0") { web.Write(" checked"); } web.Write(">首页、树型&nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=radio name=NB1_4 value='1'"); if (Str4 == "1") { web.Write(" checked"); } web.Write(">首页&nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=radio name=NB1_4 value='2'"); if (Str4 == "2") { web.Write(" checked"); } web.Write(">树型&nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=radio name=NB1_4 value='3'"); if (Str4 == "3") { web.Write(" checked"); } web.Write(">隐藏&nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("</td></tr>");
            web.Write("<tr>");
            web.Write("<td align=right>开</td><td>");
            // By the labels, 0 is open and 1 is closed. This is the same value that Menu_1 and
            // Menu_4 toggle through D3_3.
            web.Write("<input type=radio name=NB1_5 value='0'"); if (Str5 == "0") { web.Write(" checked"); } web.Write(">开放&nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=radio name=NB1_5 value='1'"); if (Str5 == "1") { web.Write(" checked"); } web.Write(">关闭</td></tr>");
            web.Write("<tr><td height=16 colspan=8><hr></td></tr>");
            web.Write("<tr><td align=center colspan=8>");
            web.Write("<br><input type=hidden name=NB1_1 value='" + NB1_1 + "'>");
            web.Write("<br><input type=hidden name=NB1_ID value='" + NB1_ID + "'>");
            // A=D2_3 routes the post to D2_3, which calls Edit.
            web.Write("<input type=hidden name=A value='D2_3'>");
            web.Write("<input type=hidden name=We value='Admin_NB'>");
            web.Write("<input type=hidden name=M value='" + M + "'>");
            web.Write("<input type=submit value=' 确 定 '> <br><br>");
            web.Write("</td></tr>");
            web.Write("</table>");
            web.Write("</td></tr>");
            web.Write("</table>");
            web.Write("</form>");
            web.Write("<script>");
            web.Write("function ck()");
            web.Write("{");
            web.Write("if(Txt2(document.L.NB1_2.value)==0) {document.L.NB1_2.select(); return false;}");
            web.Write("if(Num(document.L.NB1_3.value)==0) {document.L.NB1_3.select(); return false;}");
            web.Write("}");
            web.Write("</script>");
        }

        /// <summary>
        /// Edit栏目编辑
        /// </summary>
        /// <param name="NB1_ID">栏目ID</param>
        /// <param name="NB1_1">栏目类型</param>
        /// <param name="NB1_2">栏目名称</param>
        /// <param name="NB1_3">栏目排序</param>
        /// <param name="NB1_4">栏目显示</param>
        /// <param name="NB1_5">栏目开关</param>
        public void Edit(string NB1_ID, string NB1_1, string NB1_2, string NB1_3, string NB1_4, string NB1_5)
        {
            DB DB = new DB();
            NB NB = new NB();
            // An empty ID returns without writing. This keeps the update below from having an
            // empty WHERE value.
            if (NB1_ID == "")
            {
                return;
            }
            string strSQL;
            // Unlike the inserts, NB1_3 is written here as a quoted value.
            strSQL = "update QuaroLin_NB1 set NB1_1='" + NB1_1 + "',NB1_2='" + NB1_2 + "',NB1_3='" + NB1_3 + "',NB1_4='" + NB1_4 + "',NB1_5='" + NB1_5 + "' where NB1_ID=" + NB1_ID;
            DB.Write(strSQL, "QuaroLin_NB1");
            NB.Clear();
        }
        #endregion

        #region 栏目移动方法
        /// <summary>
        /// MovePage 栏目列表
        /// </summary>
        /// <param name="MoveID"></param>
        /// <param name="M"></param>
        public void MovePage(string MoveID, string M, string NB1_1)
        {
            // Renders the move-target picker: a root option plus the type's tree, leaving out the
            // categories being moved.
            NB NB = new NB();
            NBC(NB.AllID(NB1_1));
            web.Write("<style>");
            web.Write(".td1{width:60;height:24;background-color:#eee}");
            web.Write(".td2{width:24;height:24}");
            web.Write(".td3{width:400;height:24;}");
            web.Write(".td4{width:70;height:24;background-color:#eee}");
            web.Write(".td5{width:60;height:24}");
            web.Write(".td6{width:60;height:24;background-color:#eee}");
            web.Write("</style>");
            web.Write("<form name=Reg method=post action='ObraLix.aspx' onsubmit=return(Ck2())>");
            web.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3>");
            web.Write("<tr class=bg1><td colspan=8>");
            web.Write("<table width=100% ><tr><td>当前操作</td></tr></table>");
            web.Write("</td></tr>");
            web.Write("</table>");
            web.Write("<table width=100% class=bg5 cellspacing=0 cellpadding=3>");
            // The root radio has value 0, so choosing it makes Move set SubID=0 and turn the moved
            // categories into top-level ones.
            web.Write("<td><input type=radio name=NB1_ID value='0'>根目录</td>");
            web.Write("<td align=right><input type=submit value=' 移 动 '></td>");
            web.Write("</table>");
            web.Write("<table width=100% cellspacing=0 cellpadding=0 class=bg1 >");

            string dbName = "QuaroLin_NB1";
            string strSQL;
            string DBConn = "";
            dbType DBA = default(dbType);
            Road Road = new Road();
            Road.Read(dbName, ref DBA, ref DBConn);
            //---根目录
            strSQL = "select * from QuaroLin_NB1 where SubID=0 and NB1_1='" + NB1_1 + "' and NB1_ID not in(" + MoveID + ") order by NB1_3";
            switch (DBA)
            {
                case dbType.Access:
                    Move_MDB(strSQL, DBConn, MoveID, M);
                    break;
                case dbType.MSSQL:
                    Move_SQL(strSQL, DBConn, MoveID, M);
                    break;
            }

            web.Write("</table>");
            web.Write("<table cellSpacing=1 cellPadding=3 width=100% class=bg1>");
            web.Write("<tr align=center class=bg5>");
            web.Write("<td>");
            web.Write("<input type=hidden name=NB1_1 value='" + NB1_1 + "'>");
            // The list of categories to move rides along in a hidden field, because the picker's
            // NB1_ID radio now holds the target.
            web.Write("<input type=hidden name=MoveID value='" + MoveID + "'>");
            web.Write("<input type=hidden name=M value='" + M + "'>");
            web.Write("<input type=hidden name=A value='D2_4'>");
            web.Write("<input type=hidden name=We value='Admin_NB'>");
            web.Write("</td>");
            web.Write("<td width=30% align=right><input type=submit value=' 移 动 '></td>");
            web.Write("</table>");
            web.Write("</form>");
            web.Write("<script>");
            web.Write("function Ck2()");
            web.Write("{");
            web.Write("n=Reg.elements.length;S=0;");
            web.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='NB1_ID'){if(Reg.elements[i].checked==true){S++;}}}");
            // The form does not post until a target radio is checked. No alert is shown.
            web.Write("if(S<1){return false;}");
            web.Write("}");
            web.Write("</script>");
        }

        /// <summary>
        /// Top level of the move picker on MS SQL: radio inputs, unlinked names, and expanders that
        /// call NBC.
        /// </summary>
        private void Move_SQL(string strSQL, string dbConn, string MoveID, string M)
        {
            MS_SQL db = new MS_SQL();
            db.ConnSet = dbConn;
            int n = 0;
            int W = 0;
            string Href = "";
            string IsParent = "Y";
            string InputType = "radio";

            string NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5;
            bool SubIsNull = true;
            System.Data.SqlClient.SqlConnection cnn = new System.Data.SqlClient.SqlConnection(dbConn);
            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSQL);
                cmd.Connection = cnn;
                cmd.Connection.Open();
                System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    NB1_ID = dr["NB1_ID"].ToString();
                    NB1_1 = dr["NB1_1"].ToString();
                    NB1_2 = dr["NB1_2"].ToString();
                    NB1_3 = dr["NB1_3"].ToString();
                    NB1_4 = dr["NB1_4"].ToString();
                    NB1_5 = dr["NB1_5"].ToString();
                    strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID;
                    SubIsNull = db.IsNull(strSQL);
                    n = n + 1;
                    List(SubIsNull, n, W, NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5, Href, IsParent, InputType, M);
                    web.Write("<tr ID=T" + NB1_ID + " style=display:none>");
                    web.Write("<td colspan=8>");
                    if (SubIsNull == false)
                    {
                        web.Write("<table width=100% cellspacing=0 cellpadding=0 >");
                        // Children are listed through Move_Sub_SQL, which keeps excluding the
                        // moved IDs at every level.
                        Move_Sub_SQL(NB1_ID, 0, dbConn, MoveID, M);
                        web.Write("</table>");
                    }
                    web.Write("</td>");
                    web.Write("</tr>");
                }
                cmd.Connection.Close();
                cnn.Close();
            }
            finally
            {
                if (cnn != null) { cnn.Dispose(); }
            }
        }

        /// <summary>
        /// The Access version of Move_SQL, with the same radio rows and nested child tables.
        /// </summary>
        private void Move_MDB(string strSQL, string dbConn, string MoveID, string M)
        {
            MDB db = new MDB();
            db.ConnSet = dbConn;
            int n = 0;
            int W = 0;
            string Href = "";
            string IsParent = "Y";
            string InputType = "radio";

            string NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5;
            bool SubIsNull = true;
            System.Data.OleDb.OleDbConnection cnn = new System.Data.OleDb.OleDbConnection(dbConn);
            try
            {
                System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(strSQL);
                cmd.Connection = cnn;
                cmd.Connection.Open();
                System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    NB1_ID = dr["NB1_ID"].ToString();
                    NB1_1 = dr["NB1_1"].ToString();
                    NB1_2 = dr["NB1_2"].ToString();
                    NB1_3 = dr["NB1_3"].ToString();
                    NB1_4 = dr["NB1_4"].ToString();
                    NB1_5 = dr["NB1_5"].ToString();
                    strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID;
                    SubIsNull = db.IsNull(strSQL);
                    n = n + 1;
                    List(SubIsNull, n, W, NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5, Href, IsParent, InputType, M);
                    web.Write("<tr ID=T" + NB1_ID + " style=display:none>");
                    web.Write("<td colspan=8>");
                    if (SubIsNull == false)
                    {
                        web.Write("<table width=100% cellspacing=0 cellpadding=0 >");
                        Move_Sub_MDB(NB1_ID, 0, dbConn, MoveID, M);
                        web.Write("</table>");
                    }
                    web.Write("</td>");
                    web.Write("</tr>");
                }
                cmd.Connection.Close();
                cnn.Close();
            }
            finally
            {
                if (cnn != null) { cnn.Dispose(); }
            }
        }

        /// <summary>
        /// Lists the children of NB1_ID except those being moved, then recurses. A moved category
        /// is never shown, so its own descendants never appear either, and a category cannot be
        /// picked as a target inside its own branch.
        /// </summary>
        private void Move_Sub_SQL(string NB1_ID, int W, string dbConn, string MoveID, string M)
        {
            MS_SQL db = new MS_SQL();
            db.ConnSet = dbConn;
            int n = 0;
            string strSQL;
            string Href = "";
            string IsParent = "";
            string InputType = "radio";

            string NB1_1, NB1_2, NB1_3, NB1_4, NB1_5;
            bool SubIsNull = true;
            // The same NOT IN list as the top level is applied to each child query.
            strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID + " and NB1_ID not in(" + MoveID + ") order by NB1_3";
            System.Data.SqlClient.SqlConnection cnn = new System.Data.SqlClient.SqlConnection(dbConn);
            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSQL);
                cmd.Connection = cnn;
                cmd.Connection.Open();
                System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {

                    if (n < 1)
                    {
                        // The first row adds 12 to the indent for this level.
                        W = W + 12;
                        n = n + 1;
                    }
                    NB1_ID = dr["NB1_ID"].ToString();
                    NB1_1 = dr["NB1_1"].ToString();
                    NB1_2 = dr["NB1_2"].ToString();
                    NB1_3 = dr["NB1_3"].ToString();
                    NB1_4 = dr["NB1_4"].ToString();
                    NB1_5 = dr["NB1_5"].ToString();
                    strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID;
                    SubIsNull = db.IsNull(strSQL);
                    List(SubIsNull, n, W, NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5, Href, IsParent, InputType, M);
                    web.Write("<tr ID=T" + NB1_ID + " style=display:none>");
                    web.Write("<td colspan=8>");
                    if (SubIsNull == false)
                    {
                        web.Write("<table width=100% cellspacing=0 cellpadding=0 >");
                        Move_Sub_SQL(NB1_ID, W, dbConn, MoveID, M);
                        web.Write("</table>");
                    }
                    web.Write("</td>");
                    web.Write("</tr>");
                }
                cmd.Connection.Close();
                cnn.Close();
            }
            finally
            {
                if (cnn != null) { cnn.Dispose(); }
            }
        }

        /// <summary>
        /// The Access version of Move_Sub_SQL, with the same exclusion of moved IDs at each level.
        /// </summary>
        private void Move_Sub_MDB(string NB1_ID, int W, string dbConn, string MoveID, string M)
        {
            MDB db = new MDB();
            db.ConnSet = dbConn;
            int n = 0;
            string strSQL;
            string Href = "";
            string IsParent = "";
            string InputType = "radio";

            string NB1_1, NB1_2, NB1_3, NB1_4, NB1_5;
            bool SubIsNull = true;
            strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID + " and NB1_ID not in(" + MoveID + ") order by NB1_3";
            System.Data.OleDb.OleDbConnection cnn = new System.Data.OleDb.OleDbConnection(dbConn);
            try
            {
                System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(strSQL);
                cmd.Connection = cnn;
                cmd.Connection.Open();
                System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {

                    if (n < 1)
                    {
                        W = W + 12;
                        n = n + 1;
                    }
                    NB1_ID = dr["NB1_ID"].ToString();
                    NB1_1 = dr["NB1_1"].ToString();
                    NB1_2 = dr["NB1_2"].ToString();
                    NB1_3 = dr["NB1_3"].ToString();
                    NB1_4 = dr["NB1_4"].ToString();
                    NB1_5 = dr["NB1_5"].ToString();
                    strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID;
                    SubIsNull = db.IsNull(strSQL);
                    List(SubIsNull, n, W, NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5, Href, IsParent, InputType, M);
                    web.Write("<tr ID=T" + NB1_ID + " style=display:none>");
                    web.Write("<td colspan=8>");
                    if (SubIsNull == false)
                    {
                        web.Write("<table width=100% cellspacing=0 cellpadding=0 >");
                        Move_Sub_MDB(NB1_ID, W, dbConn, MoveID, M);
                        web.Write("</table>");
                    }
                    web.Write("</td>");
                    web.Write("</tr>");
                }
                cmd.Connection.Close();
                cnn.Close();
            }
            finally
            {
                if (cnn != null) { cnn.Dispose(); }
            }
        }

        /// <summary>
        /// Move移动
        /// </summary>
        /// <param name="NB1_1"></param>
        /// <param name="NB1_ID"></param>
        /// <param name="MoveID"></param>
        public void Move(string NB1_1, string NB1_ID, string MoveID)
        {
            // Nothing is written unless both the new parent and the list of categories to move are
            // present. An empty target never reaches the SQL.
            if (NB1_ID == "" || MoveID == "")
            {
                return;
            }
            NB NB = new NB();
            DB DB = new DB();
            string strSQL;

            // For example, target 5 with MoveID "3,7" gives update ... set SubID=5 where NB1_ID
            // in(3,7). Their own children keep their SubID and move along with them.
            strSQL = "update QuaroLin_NB1 set SubID=" + NB1_ID + " where NB1_ID in(" + MoveID + ")";
            DB.Write(strSQL, "QuaroLin_NB1");
            NB.Clear();
        }
        #endregion

        #region 栏目COPY方法
        /// <summary>
        /// 选择Copy目标栏目
        /// </summary>
        /// <param name="CopyID">Copy栏目ID</param>
        public void Copy(string CopyID, string NB1_1, string M)
        {
            // Renders the copy-target picker, leaving out the source category. Unlike MovePage, it
            // has no value-0 root choice.
            NB NB = new NB();
            NBC(NB.AllID(NB1_1));
            web.Write("<form name=Reg method=post action='ObraLix.aspx' onsubmit=return(Ck2())>");
            web.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3>");
            web.Write("<tr class=bg1><td colspan=8>");
            web.Write("<table width=100% ><tr><td>当前操作</td></tr></table>");
            web.Write("</td></tr>");
            web.Write("</table>");
            web.Write("<table width=100% class=bg5 cellspacing=0 cellpadding=3>");
            web.Write("<td><input type=submit value=' 粘 贴 '></td>");
            web.Write("</table>");
            web.Write("<table width=100% cellspacing=0 cellpadding=0 class=bg1 >");
            string strSQL;
            string dbName = "QuaroLin_NB1";
            string DBConn = "";
            dbType DBA = default(dbType);
            Road Road = new Road();
            Road.Read(dbName, ref DBA, ref DBConn);
            // The source ID is a single ID, compared with <> instead of NOT IN.
            strSQL = "select * from QuaroLin_NB1 where SubID=0 and NB1_1='" + NB1_1 + "' and NB1_ID<>" + CopyID + " order by NB1_3";
            switch (DBA)
            {
                case dbType.Access:
                    Copy_MDB(strSQL, DBConn, CopyID, M);
                    break;
                case dbType.MSSQL:
                    Copy_SQL(strSQL, DBConn, CopyID, M);
                    break;
            }

            web.Write("</table>");
            web.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3>");
            web.Write("<tr align=center class=bg5>");
            web.Write("<td>");
            web.Write("<input type=hidden name=NB1_1 value='" + NB1_1 + "'>");
            // The source rides along in a hidden field, because the NB1_ID radio holds the target.
            web.Write("<input type=hidden name=CopyID value='" + CopyID + "'>");
            web.Write("<input type=hidden name=M value='" + M + "'>");
            web.Write("<input type=hidden name=A value='D2_5'>");
            web.Write("<input type=hidden name=We value='Admin_NB'>");
            web.Write("</td>");
            web.Write("<td width=30% align=right><input type=submit value=' 粘 贴 '></td>");
            web.Write("</tr>");
            web.Write("</table>");
            web.Write("</form>");
            web.Write("<script>");
            web.Write("function Ck2()");
            web.Write("{");
            web.Write("n=Reg.elements.length;S=0;");
            web.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='NB1_ID'){if(Reg.elements[i].checked==true){S++;}}}");
            // The post is blocked until a target radio is checked.
            web.Write("if(S<1){return false;}");
            web.Write("}");
            web.Write("</script>");
        }


        /// <summary>
        /// Top level of the copy picker on MS SQL, with radio inputs and nested child tables from
        /// CopySub_SQL.
        /// </summary>
        private void Copy_SQL(string strSQL, string dbConn, string CopyID, string M)
        {
            MS_SQL db = new MS_SQL();
            db.ConnSet = dbConn;
            int n = 0;
            int W = 0;
            string Href = "";
            string IsParent = "Y";
            string InputType = "radio";

            string NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5;
            bool SubIsNull = true;
            System.Data.SqlClient.SqlConnection cnn = new System.Data.SqlClient.SqlConnection(dbConn);
            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSQL);
                cmd.Connection = cnn;
                cmd.Connection.Open();
                System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    NB1_ID = dr["NB1_ID"].ToString();
                    NB1_1 = dr["NB1_1"].ToString();
                    NB1_2 = dr["NB1_2"].ToString();
                    NB1_3 = dr["NB1_3"].ToString();
                    NB1_4 = dr["NB1_4"].ToString();
                    NB1_5 = dr["NB1_5"].ToString();
                    strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID;
                    SubIsNull = db.IsNull(strSQL);
                    n = n + 1;
                    List(SubIsNull, n, W, NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5, Href, IsParent, InputType, M);
                    web.Write("<tr ID=T" + NB1_ID + " style=display:none>");
                    web.Write("<td colspan=8>");
                    if (SubIsNull == false)
                    {
                        web.Write("<table width=100% cellspacing=0 cellpadding=0 >");
                        CopySub_SQL(NB1_ID, 0, CopyID, dbConn, M);
                        web.Write("</table>");
                    }
                    web.Write("</td>");
                    web.Write("</tr>");
                }
                cmd.Connection.Close();
                cnn.Close();
            }
            finally
            {
                if (cnn != null) { cnn.Dispose(); }
            }
        }

        /// <summary>
        /// The Access version of Copy_SQL.
        /// </summary>
        private void Copy_MDB(string strSQL, string dbConn, string CopyID, string M)
        {
            MDB db = new MDB();
            db.ConnSet = dbConn;
            int n = 0;
            int W = 0;
            string Href = "";
            string IsParent = "Y";
            string InputType = "radio";

            string NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5;
            bool SubIsNull = true;
            System.Data.OleDb.OleDbConnection cnn = new System.Data.OleDb.OleDbConnection(dbConn);
            try
            {
                System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(strSQL);
                cmd.Connection = cnn;
                cmd.Connection.Open();
                System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    NB1_ID = dr["NB1_ID"].ToString();
                    NB1_1 = dr["NB1_1"].ToString();
                    NB1_2 = dr["NB1_2"].ToString();
                    NB1_3 = dr["NB1_3"].ToString();
                    NB1_4 = dr["NB1_4"].ToString();
                    NB1_5 = dr["NB1_5"].ToString();
                    strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID;
                    SubIsNull = db.IsNull(strSQL);
                    n = n + 1;
                    List(SubIsNull, n, W, NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5, Href, IsParent, InputType, M);
                    web.Write("<tr ID=T" + NB1_ID + " style=display:none>");
                    web.Write("<td colspan=8>");
                    if (SubIsNull == false)
                    {
                        web.Write("<table width=100% cellspacing=0 cellpadding=0 >");
                        CopySub_MDB(NB1_ID, 0, CopyID, dbConn, M);
                        web.Write("</table>");
                    }
                    web.Write("</td>");
                    web.Write("</tr>");
                }
                cmd.Connection.Close();
                cnn.Close();
            }
            finally
            {
                if (cnn != null) { cnn.Dispose(); }
            }
        }

        /// <summary>
        /// Lists the children of NB1_ID except the source, then recurses. Unlike the move picker,
        /// the source's own descendants can still appear under the source's parent chain only when
        /// they are reached through shown rows.
        /// </summary>
        private void CopySub_SQL(string NB1_ID, int W, string CopyID, string dbConn, string M)
        {
            MS_SQL db = new MS_SQL();
            db.ConnSet = dbConn;
            int n = 0;
            string strSQL;
            string Href = "";
            string IsParent = "";
            string InputType = "radio";

            string NB1_1, NB1_2, NB1_3, NB1_4, NB1_5;
            bool SubIsNull = true;
            strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID + " and NB1_ID<>" + CopyID + " order by NB1_3";
            System.Data.SqlClient.SqlConnection cnn = new System.Data.SqlClient.SqlConnection(dbConn);
            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSQL);
                cmd.Connection = cnn;
                cmd.Connection.Open();
                System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {

                    if (n < 1)
                    {
                        // The first row adds 12 to the indent for this level.
                        W = W + 12;
                        n = n + 1;
                    }
                    NB1_ID = dr["NB1_ID"].ToString();
                    NB1_1 = dr["NB1_1"].ToString();
                    NB1_2 = dr["NB1_2"].ToString();
                    NB1_3 = dr["NB1_3"].ToString();
                    NB1_4 = dr["NB1_4"].ToString();
                    NB1_5 = dr["NB1_5"].ToString();
                    strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID;
                    SubIsNull = db.IsNull(strSQL);
                    List(SubIsNull, n, W, NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5, Href, IsParent, InputType, M);
                    web.Write("<tr ID=T" + NB1_ID + " style=display:none>");
                    web.Write("<td colspan=8>");
                    if (SubIsNull == false)
                    {
                        web.Write("<table width=100% cellspacing=0 cellpadding=0 >");
                        CopySub_SQL(NB1_ID, W, CopyID, dbConn, M);
                        web.Write("</table>");
                    }
                    web.Write("</td>");
                    web.Write("</tr>");
                }
                cmd.Connection.Close();
                cnn.Close();
            }
            finally
            {
                if (cnn != null) { cnn.Dispose(); }
            }
        }

        /// <summary>
        /// The Access version of the copy-picker child walk, with the same exclusion of the source
        /// ID.
        /// </summary>
        private void CopySub_MDB(string NB1_ID, int W, string CopyID, string dbConn, string M)
        {
            MDB db = new MDB();
            db.ConnSet = dbConn;
            int n = 0;
            string strSQL;
            string Href = "";
            string IsParent = "";
            string InputType = "radio";

            string NB1_1, NB1_2, NB1_3, NB1_4, NB1_5;
            bool SubIsNull = true;
            strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID + " and  NB1_ID<>" + CopyID + " order by NB1_3";
            System.Data.OleDb.OleDbConnection cnn = new System.Data.OleDb.OleDbConnection(dbConn);
            try
            {
                System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(strSQL);
                cmd.Connection = cnn;
                cmd.Connection.Open();
                System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {

                    if (n < 1)
                    {
                        W = W + 12;
                        n = n + 1;
                    }
                    NB1_ID = dr["NB1_ID"].ToString();
                    NB1_1 = dr["NB1_1"].ToString();
                    NB1_2 = dr["NB1_2"].ToString();
                    NB1_3 = dr["NB1_3"].ToString();
                    NB1_4 = dr["NB1_4"].ToString();
                    NB1_5 = dr["NB1_5"].ToString();
                    strSQL = "select * from QuaroLin_NB1 where SubID=" + NB1_ID;
                    SubIsNull = db.IsNull(strSQL);
                    List(SubIsNull, n, W, NB1_ID, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5, Href, IsParent, InputType, M);
                    web.Write("<tr ID=T" + NB1_ID + " style=display:none>");
                    web.Write("<td colspan=8>");
                    if (SubIsNull == false)
                    {
                        web.Write("<table width=100% cellspacing=0 cellpadding=0 >");
                        CopySub_MDB(NB1_ID, W, CopyID, dbConn, M);
                        web.Write("</table>");
                    }
                    web.Write("</td>");
                    web.Write("</tr>");
                }
                cmd.Connection.Close();
                cnn.Close();
            }
            finally
            {
                if (cnn != null) { cnn.Dispose(); }
            }
        }

        /// <summary>
        /// Copies the direct children of CopyID under NB1_ID on the path the database type selects.
        /// NB.Clear runs after either path.
        /// </summary>
        public void Copy(string NB1_ID, string CopyID)
        {
            string dbName = "QuaroLin_NB1";
            string DBConn = "";
            dbType DBA = default(dbType);
            Road Road = new Road();
            Road.Read(dbName, ref DBA, ref DBConn);

            switch (DBA)
            {
                case dbType.Access:
                    CopySub_MDB(NB1_ID, CopyID, DBConn);
                    break;
                case dbType.MSSQL:
                    CopySub_SQL(NB1_ID, CopyID, DBConn);
                    break;
            }
            new NB().Clear();
        }

        /// <summary>
        /// SQl栏目Copy
        /// </summary>
        /// <param name="NB1_ID"></param>
        /// <param name="CopyID"></param>
        /// <param name="dbConn"></param>
        private void CopySub_SQL(string NB1_ID, string CopyID, string dbConn)
        {
            // Reads every direct child of the source and builds one insert per child. The insert
            // omits NB1_ID and sets SubID to the target. Grandchildren are not copied, so copying
            // a two-level branch brings over only its first level.
            MS_SQL db = new MS_SQL();
            db.ConnSet = dbConn;
            string strSQL, NB1_1, NB1_2, NB1_3, NB1_4, NB1_5;
            System.Text.StringBuilder strSQL1 = new System.Text.StringBuilder();
            strSQL = "select * from QuaroLin_NB1 where SubID=" + CopyID;
            System.Data.SqlClient.SqlConnection cnn = new System.Data.SqlClient.SqlConnection(dbConn);
            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSQL);
                cmd.Connection = cnn;
                cmd.Connection.Open();
                System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    NB1_1 = dr["NB1_1"].ToString();
                    NB1_2 = dr["NB1_2"].ToString();
                    NB1_3 = dr["NB1_3"].ToString();
                    NB1_4 = dr["NB1_4"].ToString();
                    NB1_5 = dr["NB1_5"].ToString();
                    // Single quotes in the name are doubled, so a name such as Tom's is inserted
                    // as 'Tom''s'. The other text values are copied without this step.
                    NB1_2 = NB1_2.Replace("'", "''");         //替换单引号
                    // The inserts are joined with CRLF and sent together after the reader and
                    // connection are closed.
                    strSQL1.Append("insert into QuaroLin_NB1(SubID,NB1_1,NB1_2,NB1_3,NB1_4,NB1_5) values(" + NB1_ID + ",'" + NB1_1 + "','" + NB1_2 + "'," + NB1_3 + ",'" + NB1_4 + "','" + NB1_5 + "')");
                    strSQL1.Append("\r\n");
                }
                cmd.Connection.Close();
                cnn.Close();
            }
            finally
            {
                if (cnn != null) { cnn.Dispose(); }
            }
            strSQL = strSQL1.ToString();
            // A source with no children produces an empty batch, and no write is made.
            if (strSQL != "")
            {
                db.Write(strSQL);
            }
        }

        /// <summary>
        /// MDB栏目Copy
        /// </summary>
        /// <param name="NB1_ID"></param>
        /// <param name="CopyID"></param>
        /// <param name="dbConn"></param>
        private void CopySub_MDB(string NB1_ID, string CopyID, string dbConn)
        {
            // The Access version: it inserts each copied child with its own db.Write while the
            // OleDb reader is still open on cnn.
            MDB db = new MDB();
            db.ConnSet = dbConn;
            string strSQL = "select * from QuaroLin_NB1 where SubID=" + CopyID;
            string NB1_1, NB1_2, NB1_3, NB1_4, NB1_5;
            System.Data.OleDb.OleDbConnection cnn = new System.Data.OleDb.OleDbConnection(dbConn);
            try
            {
                System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(strSQL);
                cmd.Connection = cnn;
                cmd.Connection.Open();
                System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    NB1_1 = dr["NB1_1"].ToString();
                    NB1_2 = dr["NB1_2"].ToString();
                    NB1_3 = dr["NB1_3"].ToString();
                    NB1_4 = dr["NB1_4"].ToString();
                    NB1_5 = dr["NB1_5"].ToString();
                    NB1_2 = NB1_2.Replace("'", "''");         //替换单引号
                    strSQL = "insert into QuaroLin_NB1(SubID,NB1_1,NB1_2,NB1_3,NB1_4,NB1_5) values(" + NB1_ID + ",'" + NB1_1 + "','" + NB1_2 + "'," + NB1_3 + ",'" + NB1_4 + "','" + NB1_5 + "')";
                    db.Write(strSQL);
                }
                cmd.Connection.Close();
                cnn.Close();
            }
            finally
            {
                if (cnn != null) { cnn.Dispose(); }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 只保留数字、逗号和开头的负号
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private string NumList(string Value)
        {
            // Null input returns null, and "" returns "".
            if (Value == null)
            {
                return Value;
            }
            System.Text.StringBuilder Num = new System.Text.StringBuilder();
            foreach (char c in Value)
            {
                // Keeps digits and commas, plus a minus only when nothing has been kept yet. For
                // example, "12,a3;-4" becomes "12,34" because the later minus is dropped, and
                // "-5x" becomes "-5".
                if ((c >= '0' && c <= '9') || c == ',' || (c == '-' && Num.Length == 0))
                {
                    Num.Append(c);
                }
            }
            return Num.ToString();
        }
        #endregion
    }
}
