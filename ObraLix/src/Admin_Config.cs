/*
 * Renders and saves the administration screens for site settings, the access-check level and an
 * install page file, writing HTML through the shared EvviTor.Web instance. GoTo is the public
 * entry: it writes a header, runs the private action named by A, and writes a footer using the
 * construction time. Display actions D1_1, D1_3 and D1_6 wrap a form in the Admin_Menu frame, and
 * each form posts back with a hidden A naming its save action: D1_2, D1_4, D1_7 or, for the mail
 * test, D1_5. Begin and Set build the settings form from setting ids, pairing a hidden S1_1 per id
 * with inputs named DB plus the id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

using EvviTor;

namespace ObraLix
{
    /// <summary>
    /// Summary description for Admin_Config
    /// </summary>
    public class Admin_Config
    {
        /// <summary>
        /// Set to an empty string by the constructor and never changed inside the class, so any
        /// user name has to be assigned by the caller before GoTo; every Potence call and each
        /// Admin_Menu instance created here receives this value.
        /// </summary>
        public string LoginName;
        /// <summary>
        /// Fixed to GB2312 in the constructor; it is passed to every Language label call and to
        /// MB.Read, and its enum name forms one segment of CssUrl.
        /// </summary>
        lanType lan_Type;//语言类型
        /// <summary>
        /// Style and DirName only feed CssUrl. M holds what web.ck returns for the key M at
        /// construction time; Install_Menu and Set read this field, while D1_1, D1_3 and D1_6
        /// declare locals of the same name that hide it inside those methods.
        /// </summary>
        string Style, M, CssUrl, DirName;

        /// <summary>
        /// Taken when the object is built and handed to web.End at the end of GoTo, after the
        /// chosen action has written its output.
        /// </summary>
        DateTime BeginTime;

        /// <summary>
        /// Every request read and every output write in this class goes through this one instance;
        /// Set also creates an EvviTor.Config local named Web, which is a different object despite
        /// the similar name.
        /// </summary>
        EvviTor.Web web = new Web();
        /// <summary>
        /// 管理参数
        /// </summary>
        public Admin_Config()
        {
            // The defaults are assigned before CssUrl is built because CssUrl concatenates Style,
            // lan_Type and DirName; moving the CssUrl line above them would build the path from
            // default values instead.
            LoginName = "";
            DirName = "Admin";//代表当前目录

            lan_Type = lanType.GB2312;
            Style = "1";
            // With Style "1", lan_Type GB2312 and DirName "Admin" the enum name is used as text
            // and the result is style/1/GB2312/Admin, the prefix for the arrow_up.gif and
            // arrow_down.gif images Set writes beside text areas.
            CssUrl = "style/" + Style + "/" +lan_Type.ToString() + "/"+ DirName;//图片样式

            BeginTime = DateTime.Now;

            M = web.ck("M");
        }

        /// <summary>
        /// Handles one request in a fixed order: the header is written first, the action chosen by
        /// A writes its body, and the footer is written last, so every action's output sits between
        /// the two. A is matched case-sensitively against the exact strings below; an unmatched,
        /// empty or null A falls through to the default branch.
        /// </summary>
        public void GoTo(string A)
        {
            MB MB = new MB();
            string M1 = "";
            string S2 = "";
            MB.Read(mbType.Share,"0",lan_Type,Style,ref M1,ref S2); 

            // M1, as filled through the ref argument above, passes through web.PowerBy and is
            // written before any action runs.
            web.Write(web.PowerBy(M1));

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
                case "D1_6":
                    D1_6();
                    break;
                case "D1_7":
                    D1_7();
                    break;
                case "ResetWeb":
                    ResetWeb();
                    break;

                // An unmatched A shows the Admin_Menu default page; LoginName is copied first
                // because Admin_Menu keeps its own field for it.
                default:
                    Admin_Menu a = new Admin_Menu();
                    a.LoginName = LoginName;
                    a.Default();
                    break;
            }
            // BeginTime is the construction time, so whatever web.End derives from it spans the
            // header, the chosen action and this call.
            web.Write(web.End(BeginTime));
        }

        #region URL
        /// <summary>
        /// Asks EvviTor.Safe whether the request passes its address check; on a false result an
        /// alert saying the address source is not legal is written and web.WriteEnd is called.
        /// ResetWeb, D1_2, D1_4, D1_5 and D1_7 call it before they change stored state or send
        /// mail.
        /// </summary>
        private void Url_Check()
        {
            EvviTor.Safe a1 = new EvviTor.Safe();

            if(!a1.Url_Check())
            {
                web.Write("<script>alert('网址来源不合法！')</script>");
                web.WriteEnd();
            }
        }

        #endregion


        #region 复位（清零）
        /// <summary>
        /// Reached from the 清零 link that Set writes next to setting 59. It runs the Potence check
        /// for group "0" and the address check, writes fixed values to Config keys 52 to 54 and 58
        /// to 63, and finally calls web.GoTo with the D1_3 address for group 1.
        /// </summary>
        private void ResetWeb()
        {
            Potence P = new Potence();
            P.Check_Power(lan_Type, LoginName, "0", "ObraLix.aspx?A=D2_1&M=1");

            // Both checks come before the first Config.Write; moving a write above them would let
            // it run before either check.
            Url_Check();

            // The three web.cf results are not assigned; the address passed to web.GoTo below is
            // built from constant We, M and Sel values rather than request values.
            web.cf("We");
            web.cf("M");
            web.cf("Sel");

            EvviTor.Config Config = new EvviTor.Config();

            // Keys 52, 53, 54, 60 and 62 get the text "0"; keys 58, 59, 61 and 63 get DateTime.Now
            // formatted by ToString under the server's current culture, so the stored text varies
            // with that culture.
            Config.Write("52","0");
            Config.Write("53","0");
            Config.Write("54","0");

            Config.Write("58", System.DateTime.Now.ToString());
            Config.Write("59", System.DateTime.Now.ToString());

            Config.Write("60","0");
            Config.Write("61", System.DateTime.Now.ToString());

            Config.Write("62","0");
            Config.Write("63", System.DateTime.Now.ToString());


            // Sel=1 reopens the settings page at group 1 through D1_3, whichever group the link
            // was clicked from.
            web.GoTo("ObraLix.aspx?We=Admin_Config&A=D1_3&M=1,1&Sel=1");
        }
        #endregion

        #region 设置初始系统
        /// <summary>
        /// Shows the access-check form. Safe.Read fills RegUrl and atype by ref, starting from an
        /// empty string and level 0, and BaseSafe renders them inside the standard frame: Menu.Top
        /// and Menu.Begin, a table whose left cell holds Menu.Left and whose right cell holds the
        /// page body, then Menu.End. D1_3 and D1_6 use the same frame with a different body.
        /// </summary>
        private void D1_1()
        {
            Potence P = new Potence();
            P.Check_Power(lan_Type, LoginName, "0", "ObraLix.aspx?A=D2_1&M=1");
            string RegUrl = "";
            EvviTor.Safe SafeAtt = new EvviTor.Safe();
            SafeType atype = 0;
            atype = 0;
            SafeAtt.Read(ref RegUrl,ref atype);
            
            string M = web.ck("M");
            string We = web.ck("We");

            Admin_Menu Menu = new Admin_Menu();
            Menu.LoginName = LoginName;
            Menu.Top();
            Menu.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Menu.Left();
            web.Write("</td>");

            web.Write("<td align=center width=80% valign=top class=left_td_right>");

            // We comes from web.ck and is carried into a hidden field, so D1_2 can send the
            // browser back to D1_1 with the same value.
            BaseSafe(RegUrl, atype, We);
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
            Menu.End();
        }
        /// <summary>
        /// Saves the access-check form written by BaseSafe. The address check and the permission
        /// check run first; the posted SafeSet radio value is converted to a SafeType, the address
        /// list is validated for the Middle level, and only then does Safe.Write store both values
        /// before the browser is sent back to D1_1 with the posted We.
        /// </summary>
        private void D1_2()
        {
            Url_Check();

            Potence P = new Potence();
            P.Check_Power(lan_Type, LoginName, "0", "ObraLix.aspx?A=D2_1&M=1");
            string We,RegUrl,SafeSet;
            We = web.cfa("We");
            RegUrl = web.cfa("RegUrl");
            SafeSet = web.cfa("SafeSet");

            EvviTor.Safe SafeAtt = new EvviTor.Safe();
            SafeType atype = 0;
            atype = (SafeType)SafeAtt.ConvertToType(SafeSet);
            // The address list is validated only when ConvertToType yields Middle, the level whose
            // radio in BaseSafe carries value "2". In that case a RegUrl that web.Url_Check
            // rejects gets the alert about an incorrect address and a history step back; at any
            // other level the posted RegUrl is passed on unchecked.
            if (atype == SafeType.Middle && !web.Url_Check(RegUrl))
            {
                web.Write("<script>alert('输入的认证网址不正确！');window.history.go(-1)</script>");
                web.WriteEnd();    
            }
            atype = (SafeType)SafeAtt.ConvertToType(SafeSet);
            // Safe.Write receives the list exactly as posted, several addresses separated by
            // commas as the form's help text asks; D1_1 and D1_6 read it back through Safe.Read.
            SafeAtt.Write(RegUrl, atype);

            web.GoTo("ObraLix.aspx?We=" + We + "&A=D1_1&M=1,1");

        }
        /// <summary>
        /// Shows the settings page. It reads We, M and Sel through web.ck and passes them with
        /// LoginName to Begin, which decides which groups and ids appear; it calls no Check_Power
        /// itself, and visibility per id is decided inside Begin by Potence.IsNull and the
        /// exclusion list.
        /// </summary>
        private void D1_3()
        {
            string M = web.ck("M");
            string Sel;
            string We = web.ck("We");
            Sel = web.ck("Sel");
            string S1_1 = web.ck("S1_1");

            Admin_Menu Menu = new Admin_Menu();
            Menu.LoginName = LoginName;
            Menu.Top();
            Menu.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Menu.Left();
            web.Write("</td>");

            web.Write("<td align=center width=80% valign=top class=left_td_right>");
            Begin(LoginName, Sel, M, We);
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
            Menu.End();
        }
        /// <summary>
        /// Stores the posted settings form. The S1_1 value is split on commas into setting ids,
        /// matching the one hidden S1_1 field Set writes per id; for each id the value posted under
        /// DB plus that id is read and written to Config under the id, then the browser returns to
        /// the same group.
        /// </summary>
        private void D1_4()
        {
            Url_Check();
            string We, M, Sel;
            We = web.cf("We");
            M = web.cf("M");
            Sel = web.cf("Sel");
            string S1_1, S1_2, DB;
            S1_1 = web.cfm("S1_1");

            Potence G = new Potence();
            EvviTor.Config Config = new EvviTor.Config();
            // Split runs once before the loop starts, so reassigning S1_1 inside the body to each
            // setting's value does not change the ids being walked. Example: ids "1,2" visit "1"
            // then "2", reading DB1 and DB2 in turn. An empty S1_1 still yields one empty id,
            // which looks up the key DB.
            foreach (string G1 in S1_1.Split(','))
            {
                S1_2 = G1.ToString();
                DB = "DB" + S1_2;
                S1_1 = web.cfm(DB);

                // The same Potence.IsNull test Begin uses to decide whether to render an id gates
                // the write, so an id for which IsNull returns true for this LoginName is skipped
                // here even if a value for it was posted.
                if(!G.IsNull(LoginName,S1_2))
                {
                    Config.Write(S1_2, S1_1);
                }

            }
            // Aimed at the page that holds the form: Ctrl+S posts the form into the target named
            // temp, and this script reaches the MSG span through parent to show a blue
            // save-complete text; the try/catch keeps the script from raising an error when parent
            // has no such element.
            web.Write("<script>try{parent.document.all.MSG.innerHTML='<font color=blue>存盘完毕！</font>';}catch(e){}</script>");

            // Returns to D1_3 with the posted We, M and Sel so the same group is shown again after
            // saving.
            web.GoTo("ObraLix.aspx?We="+We+"&A=D1_3&M="+M+"&Sel="+Sel);
        }
        /// <summary>
        /// Sends a test mail with the SMTP values currently typed into setting 11's fields, without
        /// writing them to Config. It is posted by the TestSend script in Set, which switches the
        /// hidden A to D1_5; MailTo is the recipient box and S1_1 names the setting whose DB fields
        /// carry the mail values.
        /// </summary>
        private void D1_5()
        {
            string M, Sel, S1, S2,S3,DB;
            string MailTo = web.cfm("MailTo");
            M = web.cf("M");
            Sel = web.cf("Sel");
            S1 = web.cf("S1_1");

            Url_Check();


            Potence G = new Potence();
            // Unlike the other actions, which check group "0", this permission check is given the
            // posted setting id S1.
            G.Check_Power(lan_Type, LoginName, S1, "ObraLix.aspx?A=D2_1&M=1");

            // With S1 "11" the key is DB11; Set writes four inputs under that name in the order
            // server, port, sender, password, and S2 is split on commas, so the parts follow that
            // order. A comma inside any field shifts the later parts by one.
            DB = "DB" + S1;
            S2 = web.cfa(DB);

            string[] cArray = S2.Split(',');
            int Len = cArray.Length;

            // Five empty slots are prepared so that missing parts read as empty strings: with only
            // "host,25" posted, slots 2 to 4 stay empty and the user name, sender and password are
            // set to empty text.
            string[] S1_2 = new string[5];

            for (int a = 0; a < 5; a++)
            {
                S1_2[a] = "";
            }
            for (int i = 0; i < Len; i++)
            {
                S1_2[i] = cArray[i]; ;
            }

            Mail Send = new Mail();

            Send.SmtpServer = S1_2[0].ToString();
            S3 = S1_2[1].ToString();
            // An empty port leaves Send.SmtpPort untouched; a port that is not a number makes
            // Convert.ToInt32 throw FormatException.
            if (S3 != "") { Send.SmtpPort = Convert.ToInt32(S3); }
            Send.SmtpUserName = S1_2[2].ToString();
            Send.SmtpUserPassword = S1_2[3].ToString();
            // The sender is the same text as the SMTP user name, slot 2, which is the box Set
            // fills from Mail.From.
            Send.From=Send.SmtpUserName;
            Send.To =MailTo;

            // The boolean from Send.Send picks the alert: true writes the success alert and calls
            // web.WriteEnd; the failure alert and its WriteEnd follow the if block.
            if (Send.Send())
            {
                web.Write("<script>alert('发送成功！')</script>");
                web.WriteEnd();
            }
            web.Write("<script>alert('发送失败！')</script>");
            web.WriteEnd();

        }
        /// <summary>
        /// Shows the install-file page: after the group "0" permission check it renders
        /// Install_Menu inside the same Admin_Menu frame as D1_1.
        /// </summary>
        private void D1_6()
        {
            Potence P = new Potence();
            P.Check_Power(lan_Type, LoginName, "0", "ObraLix.aspx?A=D2_1&M=1");

            string RegUrl = "";
            EvviTor.Safe SafeAtt = new EvviTor.Safe();
            SafeType atype = 0;
            atype = 0;
            SafeAtt.Read(ref RegUrl, ref atype);

            string M = web.ck("M");
            string We = web.ck("We");

            Admin_Menu Menu = new Admin_Menu();
            Menu.LoginName = LoginName;
            Menu.Top();
            Menu.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Menu.Left();
            web.Write("</td>");

            web.Write("<td align=center width=80% valign=top class=left_td_right>");

            Install_Menu();
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
            Menu.End();
        }

        /// <summary>
        /// Handles the Install_Menu form: after the address and permission checks it passes the
        /// posted M, We and Sel to Install_Write, then calls web.GoTo for D1_6. Install_Write
        /// issues its own web.GoTo with a message on success, and this call comes after
        /// Install_Write returns in every case.
        /// </summary>
        private void D1_7()
        {
            Url_Check();
            
            Potence P = new Potence();
            P.Check_Power(lan_Type, LoginName, "0", "ObraLix.aspx?A=D2_1&M=1");
            string We, M, Sel;
            We = web.cf("We");
            M = web.cf("M");
            Sel = web.cf("Sel");

            Install_Write(M, We, Sel);

            web.GoTo("ObraLix.aspx?A=D1_6&M=" + M + "&We=" + We);

        }

        /// <summary>
        /// Writes the access-check form that posts to D1_2. The stored level picks one of three
        /// radios named SafeSet, values 0, 1 and 2, by passing enum names to web.Checked; for
        /// example a stored Low level is compared against the name Low on the radio with value 1.
        /// </summary>
        private void BaseSafe(string RegUrl, SafeType safe_Type,string We)
        {
            web.Write("<form name=L method=post action='ObraLix.aspx'>");
            web.Write("<table width=100% class=bg1 cellspacing=1 cellpadding=4>");
            web.Write("<tr class=bg5><td colspan=8>");
            web.Write("<table width=100% ><tr><td>&nbsp;当前操作:初始设置 </td></tr></table>");

            web.Write("</td></tr>");
            //--------------------------------------------------------------------------
            web.Write("<tr class=bg5><td align=right width=100>认证网址</td><td><input type=text name=RegUrl value='" + RegUrl + "' size=100 maxlength=250></td></tr>");
            // The help text asks for every legal address of the site, several separated by commas,
            // and says that access from an unlisted address gets restricted rights at the high
            // level.
            web.Write("<tr class=bg5><td align=right></td><td>填写所有访问你网站的合法网址，如：http://www.site-one.example <br>有多个认证网址时用英文逗号分隔，如：http://www.site-one.example,http://www.site-two.example<br>用未填写的网址访问时，当安全级别为“高”时，权限将被限制</td></tr>");

            web.Write("<tr class=bg5><td align=right valign=top>安全级别</td><td>");
            // The labels read none, low and middle; the none note says any visitor or member could
            // raise their own rights to super administrator, and middle adds a check of the
            // visitor's behaviour on top of low's permission checks. Only the Middle choice makes
            // D1_2 validate RegUrl.
            web.Write("<input type=radio name=SafeSet value='0' " + web.Checked(safe_Type.ToString(),SafeType.None.ToString()) + ">无 &nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("( 任何游客或会员都可以提升自已的权限，成为超管员。 )<br>");
            web.Write("<input type=radio name=SafeSet value='1' " + web.Checked(safe_Type.ToString(), SafeType.Low.ToString()) + ">低 &nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("( 启用权限检验功能，对用户的操作进行验证和安全检测 )<br>");
            web.Write("<input type=radio name=SafeSet value='2' " + web.Checked(safe_Type.ToString(), SafeType.Middle.ToString()) + ">中 &nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("（启用权限检验功能，对用户的操作进行验证，同时验证访问者的行为是否合法）<br>");

            web.Write("</td></tr>");
            web.Write("<tr class=bg5><td height=4 colspan=8></td></tr>");
            web.Write("<tr class=bg5><td align=center colspan=2 height=40>");

            // The hidden A routes the post through GoTo to D1_2.
            web.Write("<input type=hidden name=A value='D1_2'>");

            web.Write("<input type=hidden name=We value='" + HttpUtility.HtmlAttributeEncode(We) + "'>");
            web.Write("<input type=submit value=' 确 定 ' >");
            web.Write("</td></tr>");

            web.Write("</table>");
            web.Write("</form>");
        }

        #endregion

        #region 参数设置
        /// <summary>
        /// Builds the Ctrl+S save script as a StringBuilder returned through an object; text-area
        /// settings in Set write it after their rows. It defines save, which posts form L into the
        /// target named temp when Ctrl and key code 83 (the S key) are down, and msg, which fills
        /// the MSG span with a saving notice.
        /// </summary>
        private object CtrlS()
        {
            StringBuilder Out = new StringBuilder();
            Out.Append("<script>");
            Out.Append("function save()");
            Out.Append("{");
            // The target is set back to _self right after submit, so a normal click on the submit
            // button still loads the response in the page itself.
            Out.Append("if(event.ctrlKey && window.event.keyCode==83){document.L.target='temp';document.L.submit();document.L.target='_self';msg();}");
            Out.Append("}");
            Out.Append("function msg()");
            Out.Append("{");
            Out.Append("document.all.MSG.innerHTML='存盘中...';");
            Out.Append("}");
            Out.Append("</script>");
            return Out;
        }
        #endregion

        #region 测试邮件发送
        public void TestMail(string S1_2,string MailTo)
        {


        }

        #endregion

        #region 安装设置
        /// <summary>
        /// Writes the page for the install file QuaroLin_Install.aspx: a radio pair choosing delete
        /// (value 0, preselected) or create (value 1), the file's current existence, and a form
        /// that posts to D1_7 with hidden A, M and We.
        /// </summary>
        private void Install_Menu()
        {
            string RegUrl = "";
            EvviTor.Safe SafeAtt = new EvviTor.Safe();
            SafeType atype;
            atype = 0;
            SafeAtt.Read(ref RegUrl, ref atype);
        
            string[] Tab = new string[7];

            for (int i = 0; i < 7; i++)
            {
                Tab[i] = "";

            }


            web.Write("<table width=100% class=bg1 cellspacing=1 cellpadding=6>");
            web.Write("<tr class=bg5><td colspan=8>");
            web.Write("<table width=100% ><tr><td>&nbsp;当前操作:设置安全级别 [ <a href=# onclick=window.history.go(-1)>返回</a> ]</td></tr></table>");

            web.Write("</td></tr>");


            web.Write("<form name=L method=post action='ObraLix.aspx'>");
            web.Write("<tr class=bg5><td height=50 align=right >文件操作</td><td width=90% >");
            web.Write("<input type=radio name=Sel value='0' checked >删除 &nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=radio name=Sel value='1'>创建 &nbsp;&nbsp;&nbsp;&nbsp;<br><br>");

            FileBelrinia FileBelrinia = new FileBelrinia();
            string V;

            // The file sits directly under web.Path(); Install_Write builds the identical path, so
            // the status shown here and the file acted on are the same.
            string Path1 = web.Path() + "/QuaroLin_Install.aspx";
            V = "<font style=color:#00f>不存在</font>";
            // Presence shows as red 存在 and absence as blue 不存在.
            if (FileBelrinia.Exists(Path1))
            {
                V = "<font style=color:#f00>存在</font>";
            }
            web.Write("此文件目前状态： " + V + "&nbsp;&nbsp;&nbsp;&nbsp;"); 
            web.Write("</td></tr>");

            web.Write("<tr class=bg5><td colspan=8 height=60>");

            // The help text advises deleting the file right after use, warning that otherwise the
            // site can be taken over, and offers creating it during testing so control of the
            // system can be set up again if it is lost.
            web.Write("<li>删除：当你使用了文件：QuaroLin_Install.aspx 之后，请立即删除它，否则，网站随时会被人控制。<br>");
            web.Write("<li>创建：当你测试中需要对系统进行频繁的设置或复原时，可以创建文件：QuaroLin_Install.aspx，以便万一失去了系统控制权限之后可以重新设置系统 ");
            web.Write("</td></tr>");
            web.Write("<tr class=bg5><td height=4 colspan=8></td></tr>");
            web.Write("<tr class=bg5><td align=center colspan=2>");

            web.Write("<input type=hidden name=A value='D1_7'>");
            // This is the field M from the constructor, since Install_Menu has no local M; D1_7
            // reads it back and passes it into the D1_6 address.
            web.Write("<input type=hidden name=M value='" + HttpUtility.HtmlAttributeEncode(M) + "'>");
            web.Write("<input type=hidden name=We value='" + HttpUtility.HtmlAttributeEncode(web.ck("We")) + "'>");
            web.Write("<input type=submit value=' 确 定 ' >&nbsp;&nbsp;");
            web.Write(" <br><br></td></tr>");

            web.Write("</form>");

            web.Write("</table><br>");

        }

        /// <summary>
        /// Acts on Sel: "0" deletes the install file and "1" creates it with only the page
        /// directive in CmdStr, whose code-behind class is ObraLix.QuaroLin_Install. A true result
        /// from FileBelrinia.Del or Create triggers web.GoTo to D1_6 with a deleted or created
        /// message; a false result or any other Sel writes nothing here.
        /// </summary>
        private void Install_Write(string M, string We, string Sel)
        {
            FileBelrinia FileBelrinia = new FileBelrinia();


            string CmdStr;
            string Path1 = web.Path() + "/QuaroLin_Install.aspx";

            // The inner quotes are escaped, so the file receives the text of a single Page
            // directive line.
            CmdStr = "<%@ Page Language=\"C#\" AutoEventWireup=\"true\" CodeBehind=\"QuaroLin_Install.aspx.cs\" Inherits=\"ObraLix.QuaroLin_Install\" %>";


            switch (Sel)
            {

                case "0":
                    if (FileBelrinia.Del(Path1))
                    {
                        web.GoTo("ObraLix.aspx?A=D1_6&M=" + M + "&We=" + We, "删除成功！");
                    }
                    break;
                case "1":
                    if (FileBelrinia.Create(Path1, CmdStr))
                    {
                        web.GoTo("ObraLix.aspx?A=D1_6&M=" + M + "&We=" + We, "创建成功！");
                    }

                    break;

            }


        }
        #endregion

        #region 参数设置
        /// <summary>
        /// Writes the settings form for one group or all groups. The header label comes from
        /// Language.PowerType for Sel; then each group gets a clickable title row and a table whose
        /// rows Set fills for every visible id. A count of rendered ids decides between a submit
        /// button wired to D1_4 and a 权限不够 (insufficient permission) notice, and a closing script
        /// supplies save, AddHeight and msg for the text areas.
        /// </summary>
        private void Begin(string LoginName,string Sel, string M, string We)
        {
            
            Str Str = new Str();

            Potence Potence = new Potence();
            Language Lan = new Language();
            web.Write("<script src=js/quarolin.js></script>");
          
            web.Write("<table width=100% cellspacing=0 cellpadding=2 class=bg5 >");
            web.Write("<tr class=bg5>");
            web.Write("<td align=center>");
            web.Write("<table width=100% class=bg1 cellspacing=1 cellpadding=6>");
            web.Write("<tr class=bg1><td>");
            web.Write("<table width=100%><tr><td class=F1>&nbsp;操作：" + Lan.PowerType(lan_Type,Sel) + " > [ <a href=# onclick=window.history.go(-1)>返回</a> ]</td></tr></table>");
            web.Write("</td></tr>");
            web.Write("</table>");

            web.Write("<form name=L method=post action='ObraLix.aspx'>");
            web.Write("<table width=100% cellspacing=0 cellpadding=0 class=bg1 >");

            string S1_1 = "";
            string S1_3 = "";
            // Default range is StartNum 1 to Potence.MaxNum(), so an empty Sel shows every group.
            // A numeric Sel narrows both ends to that number: Sel "3" gives StartNum = MaxNum = 3
            // and a single pass.
            int StartNum = 1;
            int b = 0;
            int MaxNum;
            MaxNum = Potence.MaxNum();
            if(Sel !="")
            {
                try
                {
                    // Convert.ToInt16 throws for text that is not a number or lies outside -32768
                    // to 32767; the catch then returns after the header table and the opening form
                    // and table tags have already been written, with no rows and no closing tags.
                    StartNum = Convert.ToInt16(Sel);
                    MaxNum = StartNum;
                }
                catch (Exception)
                {
                    return;
                }

            }
            

            // Each pass handles group a: the title row calls Co with 'ID' plus a, which is the id
            // given to the table written just below it, and that table receives the group's
            // setting rows.
            for (int a = StartNum; a <= MaxNum; a++)//控制行输出
            {

                web.Write("<tr class=tr_1 height=22 onclick=Co('ID" + a + "') style=cursor:hand>");
                web.Write("<td colspan=2 align=center >");
                web.Write(Lan.PowerType(lan_Type, a.ToString()));
                web.Write("</td>");
                web.Write("</tr>");


                web.Write("<tr>");
                web.Write("<td colspan=2 align=center >");
                web.Write("<table width=100%  ID=ID" + a + " cellspacing=1 cellpadding=2 class=bg1 style=display:''>");
                web.Write("<tr class=bg5 ><td width=200 height=1></td><td></td></tr>");

                // Potence.Read fills S1_1 with the group's comma-separated ids and S1_3 with a
                // second list by ref; S1_3 is then tested with Str.IsIn for each id.
                Potence.Read(a.ToString(), ref S1_1, ref S1_3);

                foreach (string S1_2 in S1_1.Split(','))
                {

                    // An id is rendered only if Potence.IsNull returns false for LoginName and
                    // Str.IsIn finds it absent from S1_3. For example ids "1,2,3" with Str.IsIn
                    // true for "2" render 1 and 3, provided IsNull is false for both.
                    if (!Potence.IsNull(LoginName, S1_2) && !Str.IsIn(S1_2, S1_3))
                    {

                        Set(S1_2);
                        // b counts every id handed to Set, including an id Set has no case for and
                        // writes nothing, so one such id is enough for the submit button to
                        // appear.
                        b++;
                    }

                }
                web.Write("<tr class=bg5 ><td colspan=2 align=center height=100></td></tr>");//占空区域
                web.Write("</table>");
                web.Write("</td>");
                web.Write("</tr>");

            }

            if (b > 0)
            {
                web.Write("<tr class=bg5>");
                web.Write("<td align=center colspan=2 height=40>");
                // Sel, M and We go back in hidden fields, HTML-attribute encoded, so D1_4 can
                // return to the same group after saving.
                web.Write("<input type=hidden name=Sel value='" + HttpUtility.HtmlAttributeEncode(Sel) + "'>");
                web.Write("<input type=hidden name=M value='" + HttpUtility.HtmlAttributeEncode(M) + "'>");
                web.Write("<input type=hidden name=We value='" + HttpUtility.HtmlAttributeEncode(We) + "'>");
                web.Write("<input type=hidden name=A value='D1_4'>");
                web.Write("<input type=submit value=' 确 定 ' >");
                web.Write("</td>");
                web.Write("</tr>");
            }
            else
            {
                web.Write("<tr><td align=center colspan=2 height=40><b>权限不够！</b></td></tr>");
            }
            web.Write("</table>");

            web.Write("</td>");
            web.Write("</tr>");

            web.Write("</table>");

            web.Write("</form>");

            //保存控制
            web.Write("<script>");
            // This script is written after every row, so once the browser runs it, its save and
            // msg replace same-named functions that CtrlS wrote earlier inside the rows; msg here
            // shows the saving notice in red.
            web.Write("function save()");
            web.Write("{");


            web.Write("if(event.ctrlKey && window.event.keyCode==83){document.L.target='temp';document.L.submit();document.L.target='_self';msg();}");

            web.Write("}");

            // AddHeight adds M pixels to the element looked up in document.all by the name obj and
            // clamps at zero: a 200 pixel area clicked with -200 becomes 0 and stays 0 on a second
            // click, while +200 from 200 gives 400.
            web.Write("function AddHeight(obj,M)");
            web.Write("{");
            web.Write("y=eval('parseFloat(document.all.'+obj+'.offsetHeight)+M');");
            web.Write("if( y < 0 ){y=0}");
            web.Write("eval('document.all.'+obj+'.style.height=y')");
            web.Write("}");

            web.Write("function msg()");
            web.Write("{");
            web.Write("document.all.MSG.innerHTML='<font color=red>存盘中...</font>';");
            web.Write("}");
            web.Write("</script>");


        }

        /// <summary>
        /// Writes the table rows for one setting id. The stored text is looked up by id, passed
        /// through Str.ConvertToHTM10 into S2, and replaced by a per-id default when empty; the
        /// switch then picks the input layout. Each layout writes one hidden S1_1 field holding the
        /// id plus one or more inputs named DB and the id, the pairing D1_4 and D1_5 read back. An
        /// id with no case writes nothing.
        /// </summary>
        private void Set(string S1_1)
        {
            string S3;
            string S2 = "";
            // Starting values for the three numbers Config.TableRead receives by ref in the
            // table-size cases 24 to 27, 29 and 41; a case shows 200000, 0 and 0 wherever
            // TableRead leaves them unchanged.
            int Size1 = 200000;
            int Size2 = 0;
            int Size3 = 0;


            Language L = new Language();
            // Web is an EvviTor.Config, used here for Water, TableRead and Index; all output still
            // goes through the field web.
            EvviTor.Config Web = new EvviTor.Config();
            DB DB = new DB(); 
            Str Str = new Str();

            // Apostrophes in the id are doubled before it goes into the quoted literal, the
            // standard SQL escape for a single quote; for id "12" the text becomes select S1_2
            // from QuaroLin_S1 where S1_1='12'.
            S3 = "select S1_2 from QuaroLin_S1 where S1_1='" + S1_1.Replace("'", "''") + "'";
            S2 = Str.ConvertToHTM10(DB.Read(S3, "QuaroLin_S1", "S1_2"));

            switch (S1_1)
            {
                // Plain text box; an empty stored value shows as 1. The label comes from
                // Language.Power for the id and the hint from Language.Admin_Config entry 26.
                case "1":

                    if (S2 == "") { S2 = "1"; }
                    web.Write("<tr class=bg5 >");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    // The hidden S1_1 carries the id into D1_4's list; a case that omitted it
                    // would have its DB input posted but never stored.
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' > " + L.Admin_Config(lan_Type, 26));
                    web.Write("</td>");
                    web.Write("</tr>");

                    break;
                // Drop-down for the default language (label 设置默认语言). Options run from 0 to
                // Language.TypeNum minus 1, each showing Language.Name for that lanType value,
                // with i capturing TypeNum once. An option is marked selected when S2 equals its
                // index text, so a stored "1" selects the second option.
                case "2":

                    if (S2 == "") { S2 = "GB2312"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>设置默认语言</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");


                    web.Write("<select name=DB" + S1_1 + " >");
                    for (int i = L.TypeNum, ii = 0; ii < i; ii++)
                    {
                        web.Write("<OPTION value=" + ii + "");
                        if (S2 == ii.ToString())
                        {
                            web.Write(" selected");
                        }
                        web.Write(">" + L.Name((lanType)ii) + "</OPTION>");
                    }
                    web.Write("</select>");

                    web.Write("</td>");
                    web.Write("</tr>");

                    break;
                // Large text area for the keyword list; its help text says each keyword is
                // replaced by * when posting, keywords are separated by English commas, and the
                // list must end with a comma or the last keyword has no effect. The area calls
                // save on every key press, so Ctrl+S posts the whole form.
                case "3":
                    web.Write("<tr class=bg5>");
                    web.Write("<td width=200>审核关健字眼</td>");
                    web.Write("<td>");
                    web.Write("Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write("<tr class=bg5>");
                    web.Write("<td colspan=2 align=center>");
                    web.Write("<table width=100% ><td align=center>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<textarea cols=140 rows=8 name=DB" + S1_1 + " onkeydown=save() style=width:700;height:200>" + S2 + "</textarea>");
                    web.Write("<center>");
                    // The arrow images call AddHeight on the area named DB plus the id, shrinking
                    // or growing it by 200 pixels; with the constructor defaults the image path is
                    // style/1/GB2312/Admin/img/arrow_up.gif.
                    web.Write("<img src=" + CssUrl + "/img/arrow_up.gif onclick=AddHeight('DB" + S1_1 + "',-200)>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_down.gif onclick=AddHeight('DB" + S1_1 + "',200)>");
                    web.Write("</center>");
                    web.Write("在发贴时把关健字替换成“*”号，字词之间用英文逗号“,”分隔，并且在最后面加上“,”，否则最后一个关健字不会生效<br>");
                    web.Write("</td></table>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write(CtrlS());
                    break;
                // Same text-area layout as case 3 for the system banned-word list (系统禁词), with its
                // help from Admin_Config entry 28.
                case "4":
                    web.Write("<tr class=bg5>");
                    web.Write("<td width=200>系统禁词</td><td>Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write("<tr class=bg5>");
                    web.Write("<td colspan=2 align=center>");
                    web.Write("<table width=100% ><td align=center>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<textarea cols=140 rows=8 name=DB" + S1_1 + " onkeydown=save() style=width:700;height:200 >" + S2 + "</textarea>");
                    web.Write("<center>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_up.gif onclick=AddHeight('DB" + S1_1 + "',-200)>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_down.gif onclick=AddHeight('DB" + S1_1 + "',200)>");
                    web.Write("</center>");
                    web.Write("<div align=left>" + L.Admin_Config(lan_Type, 28) + "</div>");
                    web.Write("</td></table>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write(CtrlS());
                    break;
                // Numeric box with default 1, at most eight characters, calling isnum on each key
                // press; most numeric settings below follow this pattern with their own default
                // and hint entry.
                case "5":

                    if (S2 == "") { S2 = "1"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum()>");
                    web.Write(L.Admin_Config(lan_Type, 29));
                    web.Write("</td>");
                    web.Write("</tr>");


                    break;
                // Default 50. The hint after the box uses the label key formed by appending _1 to
                // the id, for example 6_1.
                case "6":

                    if (S2 == "") { S2 = "50"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");

                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");

                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum()>");
                    web.Write(L.Power(lan_Type, S1_1 + "_1"));


                    web.Write("</td>");
                    web.Write("</tr>");
                    break;
                // Two radios with values 0 and 1, default 1. Cases 7, 20, 75, 78 and 79 pass the
                // candidate value first to web.Checked, while cases such as 8, 9 and 12 pass S2
                // first.
                case "7":
                    if (S2 == "") { S2 = "1"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='0'" + web.Checked("0", S2) + ">" + L.Admin_Config(lan_Type, 19) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='1'" + web.Checked("1", S2) + ">" + L.Admin_Config(lan_Type, 20) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("</td>");
                    web.Write("</tr>");
                    break;
                case "8":
                    if (S2 == "") { S2 = "1"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='0'" + web.Checked(S2, "0") + ">" + L.Admin_Config(lan_Type, 21) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='1'" + web.Checked(S2, "1") + ">" + L.Admin_Config(lan_Type, 22) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("</td>");
                    web.Write("</tr>");
                    break;
                case "9":
                    if (S2 == "") { S2 = "1"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='0'" + web.Checked(S2, "0") + ">" + L.Admin_Config(lan_Type, 23) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='1'" + web.Checked(S2, "1") + ">" + L.Admin_Config(lan_Type, 24) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("</td></tr>");
                    break;
                // Tall text area with no resize arrows and no default; its hints come from
                // Admin_Config entries 18 and 25, and save is wired to key presses like the other
                // areas.
                case "10":
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write(L.Admin_Config(lan_Type, 18) + "&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write("<tr class=bg5>");
                    web.Write("<td colspan=2 align=center>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<textarea cols=100 rows=18 name=DB" + S1_1 + " onkeydown=save() >" + S2 + "</textarea><br>" + L.Admin_Config(lan_Type, 25));
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write(CtrlS());
                    break;
                // SMTP settings. Values come from a Mail object after Init rather than from S2,
                // and four inputs share the name DB11 in the order server, port, sender, password;
                // D1_5 splits them in that order for the test send. The MailTo box and test button
                // let the values be tried before they are saved.
                case "11":
                    string Mail_Server;
                    string Mail_Port;

                    string Mail_From;

                    string Mail_Pwd;




                    string MailTo = "";

                    Mail Mail = new Mail();
                    Mail.Init();

                    // The recipient box is prefilled from the session key TestMailTo when that is
                    // non-empty; nothing in this class writes that key.
                    if (web.SessionRead("TestMailTo") != "") { MailTo = web.SessionRead("TestMailTo"); }
                    Mail_Server = Mail.SmtpServer;
                    Mail_Port = Mail.SmtpPort.ToString();
                   
                    Mail_From = Mail.From;
                    Mail_Pwd = Mail.SmtpUserPassword;


                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right valign=top>" + L.Admin_Config(lan_Type, 30) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + Mail_Server + "'> <br>" + L.Admin_Config(lan_Type, 31) + "");
                    web.Write("</td>");
                    web.Write("</tr>");

                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right valign=top>Port</td>");
                    web.Write("<td>");
                    web.Write("<input name=DB" + S1_1 + " value='" + Mail_Port + "'> 25");
                    web.Write("</td>");
                    web.Write("</tr>");

                    web.Write("<tr class=bg5>");

                    web.Write("<td align=right>" + L.Admin_Config(lan_Type, 32) + "</td>");
                    web.Write("<td>");
                    web.Write("<input name=DB" + S1_1 + " value='" + Mail_From + "'> " + L.Admin_Config(lan_Type, 33) + "");
                    web.Write("</td>");
                    web.Write("</tr>");

                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Admin_Config(lan_Type, 34) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=password name=DB" + S1_1 + " value='" + Mail_Pwd + "'> " + L.Admin_Config(lan_Type, 35) + "");
                    web.Write("</td>");
                    web.Write("</tr>");


                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Admin_Config(lan_Type, 38) + "</td>");
                    web.Write("<td>");
                    web.Write("<input name=MailTo value='" + MailTo + "'>" + L.Admin_Config(lan_Type, 39) + "");

                    web.Write("<input type=button  value='" + L.Admin_Config(lan_Type, 40) + "' onclick=TestSend()>");
                    web.Write("</td>");
                    web.Write("</tr>");

                    web.Write("<script>");
                    web.Write("function TestSend()");
                    web.Write("{");
                    // TestSend checks the recipient with Txt2 and Email, selecting the box and
                    // stopping when either returns 0. It then sets the hidden A to D1_5 and the
                    // target to temp, submits, and restores target _self and A to D1_4, so a later
                    // normal submit still saves.
                    web.Write("if(Txt2(document.L.MailTo.value)==0){document.L.MailTo.select(); return false;}");
                    web.Write("if(Email(document.L.MailTo.value)==0){document.L.MailTo.select(); return false;}");
                    web.Write("document.L.target='temp';document.L.A.value='D1_5';document.L.submit();document.L.target='_self';document.L.A.value='D1_4';return;");
                    web.Write("}");
                    web.Write("</script>");
                    break;

                // Radios N and Y, default N, labelled from Admin_Config entries 42 and 43.
                case "12":
                    if (S2 == "") { S2 = "N"; }

                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='N'" + web.Checked(S2, "N") + ">" + L.Admin_Config(lan_Type, 42) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='Y'" + web.Checked(S2, "Y") + ">" + L.Admin_Config(lan_Type, 43) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("</td></tr>");
                    break;

                case "13":
                    if (S2 == "") { S2 = "120"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 44));
                    web.Write("</td></tr>");
                    break;
                case "14":
                    if (S2 == "") { S2 = "8"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 45));
                    web.Write("</td></tr>");
                    break;
                // Watermark settings. The four defaults are passed by ref to Config.Water, which
                // may replace them. The DB15 inputs appear in the order picture path, text, size
                // threshold, type, and a browser posts same-named fields in document order, so the
                // parts arrive in that order; type 0, 1 and 2 are labelled off, text watermark and
                // picture watermark.
                case "15":
                    string Water_Pic = "system/config/water.gif";
                    string Water_Text = "http://www.site-one.example";
                    string Water_Type = "0";
                    string Water_Size = "300";
                    Web.Water(ref Water_Pic, ref Water_Text, ref Water_Type, ref Water_Size);

                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + Water_Pic + "' size=50>" + L.Admin_Config(lan_Type, 46));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>");
                    web.Write(L.Admin_Config(lan_Type, 47));
                    web.Write("</td>");
                    web.Write("<td>");
                    web.Write("<input name=DB" + S1_1 + " value='" + Water_Text + "' size=50>");
                    web.Write(L.Admin_Config(lan_Type, 48));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>当图片多大时加水印</td>");
                    web.Write("<td>");
                    web.Write("<input name=DB" + S1_1 + " value='" + Water_Size + "' size=4 maxlength=8  onKeyPress=isnum()> 只能埴数字");
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right></td>");
                    web.Write("<td>");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='0'" + web.Checked(Water_Type, "0") + ">关闭水印功能&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='1'" + web.Checked(Water_Type, "1") + ">启用文字水印&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='2'" + web.Checked(Water_Type, "2") + ">启用图片水印&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("</td></tr>");
                    break;
                case "16":
                    if (S2 == "") { S2 = "2"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum() >" + L.Admin_Config(lan_Type, 49));
                    web.Write("</td></tr>");
                    break;

                case "17":
                    if (S2 == "") { S2 = "1"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum() >" + L.Admin_Config(lan_Type, 49));
                    web.Write("</td></tr>");
                    break;
                case "18":
                    if (S2 == "") { S2 = "100"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum() >" + L.Admin_Config(lan_Type, 50));
                    web.Write("</td></tr>");
                    break;
                case "19":
                    if (S2 == "") { S2 = L.Admin_Config(lan_Type, 51); }
                    web.Write("<tr class=bg5>");
                    web.Write("<td>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5>");
                    web.Write("<td colspan=2 align=center>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<textarea cols=100 rows=5 name=DB" + S1_1 + " onkeydown=save() >" + S2 + "</textarea>");
                    web.Write("<br>" + L.Admin_Config(lan_Type, 52));
                    web.Write("</td></tr>");
                    break;

                // Three checkboxes with values 1, 2 and 3 under DB20; browsers post only checked
                // boxes, so ticking 1 and 3 posts two parts and ticking none posts nothing under
                // DB20.
                case "20":
                    if (S2 == "") { S2 = ""; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input type=checkbox name=DB" + S1_1 + " value='1'" + web.Checked("1", S2) + ">" + L.Admin_Config(lan_Type, 53) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=checkbox name=DB" + S1_1 + " value='2'" + web.Checked("2", S2) + ">" + L.Admin_Config(lan_Type, 54) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=checkbox name=DB" + S1_1 + " value='3'" + web.Checked("3", S2) + ">" + L.Admin_Config(lan_Type, 55) + "&nbsp;&nbsp;&nbsp;&nbsp;");

                    web.Write("</td></tr>");
                    break;

                // Three numeric boxes filled from Config.TableRead for this id rather than from
                // S2, all named DB24, so their posted order is first, second, third box. Cases 25,
                // 26, 27, 29 and 41 repeat this layout with heading entries 62, 64, 65, 67 and 73
                // in place of 56.
                case "24":

                    if (S2 == "") { S2 = "200000,0,0"; }

                    Web.TableRead(S1_1, ref Size1, ref Size2, ref Size3);

                    web.Write("<tr class=bg1><td colspan=2>");
                    web.Write("<table width=100% class=bg5 cellspacing=2 cellpadding=2>");
                    web.Write("<tr class=bg5><td colspan=2 height=12></td></tr>");
                    web.Write("<tr class=bg5><td colspan=2><b>" + L.Admin_Config(lan_Type, 56) + "</b></td></tr>");
                    web.Write("<tr class=bg5><td align=right width=200>" + L.Admin_Config(lan_Type, 64) + "</td>");
                    web.Write("<td><input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + Size1 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 58));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td align=right>" + L.Admin_Config(lan_Type, 57) + "</td>");
                    web.Write("<td><input name=DB" + S1_1 + " value='" + Size2 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 59));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td align=right>" + L.Admin_Config(lan_Type, 60) + "</td>");
                    web.Write("<td><input name=DB" + S1_1 + " value='" + Size3 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 61));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td colspan=2 height=16></td></tr>");
                    web.Write("</table>");
                    web.Write("</td></tr>");

                    break;
                case "25":

                    if (S2 == "") { S2 = "200000,0,0"; }

                    Web.TableRead(S1_1, ref Size1, ref Size2, ref Size3);

                    web.Write("<tr class=bg1><td colspan=2>");
                    web.Write("<table width=100% class=bg5 cellspacing=2 cellpadding=2>");
                    web.Write("<tr class=bg5><td colspan=2 height=12></td></tr>");
                    web.Write("<tr class=bg5><td colspan=2><b>" + L.Admin_Config(lan_Type, 62) + "</b></td></tr>");
                    web.Write("<tr class=bg5><td align=right width=200>" + L.Admin_Config(lan_Type, 64) + "</td>");
                    web.Write("<td><input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + Size1 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 58));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td align=right>" + L.Admin_Config(lan_Type, 57) + "</td>");
                    web.Write("<td><input name=DB" + S1_1 + " value='" + Size2 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 59));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td align=right>" + L.Admin_Config(lan_Type, 60) + "</td>");
                    web.Write("<td><input name=DB" + S1_1 + " value='" + Size3 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 61));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td colspan=2 height=16></td></tr>");
                    web.Write("</table>");
                    web.Write("</td></tr>");

                    break;
                case "26":

                    if (S2 == "") { S2 = "200000,0,0"; }

                    Web.TableRead(S1_1, ref Size1, ref Size2, ref Size3);

                    web.Write("<tr class=bg1><td colspan=2>");
                    web.Write("<table width=100% class=bg5 cellspacing=2 cellpadding=2>");
                    web.Write("<tr class=bg5><td colspan=2 height=12></td></tr>");
                    web.Write("<tr class=bg5><td colspan=2><b>" + L.Admin_Config(lan_Type, 64) + "</b></td></tr>");
                    web.Write("<tr class=bg5><td align=right width=200>" + L.Admin_Config(lan_Type, 64) + "</td>");
                    web.Write("<td><input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + Size1 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 58));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td align=right>" + L.Admin_Config(lan_Type, 57) + "</td>");
                    web.Write("<td><input name=DB" + S1_1 + " value='" + Size2 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 59));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td align=right>" + L.Admin_Config(lan_Type, 60) + "</td>");
                    web.Write("<td><input name=DB" + S1_1 + " value='" + Size3 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 61));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td colspan=2 height=16></td></tr>");
                    web.Write("</table>");
                    web.Write("</td></tr>");
                    break;
                case "27":

                    if (S2 == "") { S2 = "200000,0,0"; }

                    Web.TableRead(S1_1, ref Size1, ref Size2, ref Size3);

                    web.Write("<tr class=bg1><td colspan=2>");
                    web.Write("<table width=100% class=bg5 cellspacing=2 cellpadding=2>");
                    web.Write("<tr class=bg5><td colspan=2 height=12></td></tr>");
                    web.Write("<tr class=bg5><td colspan=2><b>" + L.Admin_Config(lan_Type, 65) + "</b></td></tr>");
                    web.Write("<tr class=bg5><td align=right width=200>" + L.Admin_Config(lan_Type, 64) + "</td>");
                    web.Write("<td><input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + Size1 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 58));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td align=right>" + L.Admin_Config(lan_Type, 57) + "</td>");
                    web.Write("<td><input name=DB" + S1_1 + " value='" + Size2 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 59));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td align=right>" + L.Admin_Config(lan_Type, 60) + "</td>");
                    web.Write("<td><input name=DB" + S1_1 + " value='" + Size3 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 61));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td colspan=2 height=16></td></tr>");
                    web.Write("</table>");
                    web.Write("</td></tr>");
                    break;

                // Numeric box defaulting to 60, sharing hint entry 44 with case 13.
                case "28":
                    if (S2 == "") { S2 = "60"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 44));
                    web.Write("</td></tr>");
                    break;
                case "29":

                    if (S2 == "") { S2 = "200000,0,0"; }

                    Web.TableRead(S1_1, ref Size1, ref Size2, ref Size3);

                    web.Write("<tr class=bg1><td colspan=2>");
                    web.Write("<table width=100% class=bg5 cellspacing=2 cellpadding=2>");
                    web.Write("<tr class=bg5><td colspan=2 height=12></td></tr>");
                    web.Write("<tr class=bg5><td colspan=2><b>" + L.Admin_Config(lan_Type, 67) + "</b></td></tr>");
                    web.Write("<tr class=bg5><td align=right width=200>" + L.Admin_Config(lan_Type, 64) + "</td>");
                    web.Write("<td><input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + Size1 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 58));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td align=right>" + L.Admin_Config(lan_Type, 57) + "</td>");
                    web.Write("<td><input name=DB" + S1_1 + " value='" + Size2 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 59));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td align=right>" + L.Admin_Config(lan_Type, 57) + "</td>");
                    web.Write("<td><input name=DB" + S1_1 + " value='" + Size3 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 59));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td colspan=2 height=16></td></tr>");
                    web.Write("</table>");
                    web.Write("</td></tr>");
                    break;
                // Numeric box defaulting to 0; cases 43, 45, 46, 47, 69 and 84 use the same layout
                // and hint entry 68 with defaults 0, 2, 3, 18, 10 and 30.
                case "30":
                    if (S2 == "") { S2 = "0"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum()> " + L.Admin_Config(lan_Type, 68));
                    web.Write("</td></tr>");
                    break;
                case "31":
                    if (S2 == "") { S2 = "100"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum() > " + L.Admin_Config(lan_Type, 69));
                    web.Write("</td></tr>");
                    break;
                case "33":
                    if (S2 == "") { S2 = "100"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum() > " + L.Admin_Config(lan_Type, 50));
                    web.Write("</td></tr>");
                    break;
                case "36":

                    if (S2 == "") { S2 = "100"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum() > " + L.Admin_Config(lan_Type, 69));
                    web.Write("</td></tr>");
                    break;
                // Free-text extension list, comma-separated, with a built-in default list when
                // nothing is stored; case 40 shows the same default list with hint entry 67
                // instead of 66.
                case "37":
                    if (S2 == "") { S2 = "gif,bmp,jpg,pic,asp,aspx,rar,htm,html,swf,wma,wmv,dat,mp3,mid,txt,rm,rmvb,xml,svg,js"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=100>");
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td></td><td>");
                    web.Write(L.Admin_Config(lan_Type, 66));
                    web.Write("</td></tr>");
                    break;

                // Numeric box defaulting to 640, followed by the fixed text 690.
                case "38":
                    if (S2 == "") { S2 = "640"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum() > 690");
                    web.Write("</td></tr>");
                    break;
                case "39":
                    if (S2 == "") { S2 = ""; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=80 >");
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td></td><td>");
                    web.Write(L.Admin_Config(lan_Type, 72));
                    web.Write("</td></tr>");
                    break;
                case "40":
                    if (S2 == "") { S2 = "gif,bmp,jpg,pic,asp,aspx,rar,htm,html,swf,wma,wmv,dat,mp3,mid,txt,rm,rmvb,xml,svg,js"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=100>");
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td></td><td>");
                    web.Write(L.Admin_Config(lan_Type, 67));
                    web.Write("</td></tr>");
                    break;

                case "41":

                    if (S2 == "") { S2 = "200000,0,0"; }

                    Web.TableRead(S1_1, ref Size1, ref Size2, ref Size3);

                    web.Write("<tr class=bg1><td colspan=2>");
                    web.Write("<table width=100% class=bg5 cellspacing=2 cellpadding=2>");
                    web.Write("<tr class=bg5><td colspan=2 height=12></td></tr>");
                    web.Write("<tr class=bg5><td colspan=2><b>" + L.Admin_Config(lan_Type, 73) + "</b></td></tr>");
                    web.Write("<tr class=bg5><td align=right width=200>" + L.Admin_Config(lan_Type, 64) + "</td>");
                    web.Write("<td><input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + Size1 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 58));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td align=right>" + L.Admin_Config(lan_Type, 57) + "</td>");
                    web.Write("<td><input name=DB" + S1_1 + " value='" + Size2 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 59));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td align=right>" + L.Admin_Config(lan_Type, 57) + "</td>");
                    web.Write("<td><input name=DB" + S1_1 + " value='" + Size3 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 59));
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5><td colspan=2 height=16></td></tr>");
                    web.Write("</table>");
                    web.Write("</td></tr>");
                    break;
                case "42":
                    if (S2 == "") { S2 = "100"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum() >" + L.Admin_Config(lan_Type, 50));
                    web.Write("</td></tr>");
                    break;

                case "43":
                    if (S2 == "") { S2 = "0"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 68));
                    web.Write("</td></tr>");
                    break;
                case "45":
                    if (S2 == "") { S2 = "2"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum()> " + L.Admin_Config(lan_Type, 68));
                    web.Write("</td></tr>");
                    break;
                case "46":
                    if (S2 == "") { S2 = "3"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum()> " + L.Admin_Config(lan_Type, 68));
                    web.Write("</td></tr>");
                    break;

                case "47":
                    if (S2 == "") { S2 = "18"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum()> " + L.Admin_Config(lan_Type, 68));
                    web.Write("</td></tr>");
                    break;
                case "48":
                    if (S2 == "") { S2 = "1"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='1'" + web.Checked(S2, "1") + ">" + L.Admin_Config(lan_Type, 74) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='2'" + web.Checked(S2, "2") + ">" + L.Admin_Config(lan_Type, 75) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("</td></tr>");
                    break;
                case "49":
                    if (S2 == "") { S2 = "1"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='1'" + web.Checked(S2, "1") + ">" + L.YesNo(lan_Type, "Y") + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='2'" + web.Checked(S2, "2") + ">" + L.YesNo(lan_Type, "N") + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("</td></tr>");
                    break;
                // Text box that shows the current time in the server culture's format when nothing
                // is stored. The link beside it asks for confirmation through IS and then loads
                // ResetWeb with the field M URL-encoded; ResetWeb writes key 59 among others.
                case "59":
                    if (S2 == "") { S2 = System.DateTime.Now.ToString(); }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=30 >");
                    web.Write(" [ <a href=javascript:IS('location.href=\"ObraLix.aspx?We=Admin_Config&A=ResetWeb&M="+ HttpUtility.UrlEncode(M) + "\"','确定要进行操作吗？') style=color:red>清零</a> ]");
                    web.Write("</td></tr>");
                    break;
                case "69":
                    if (S2 == "") { S2 = "10"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum()> " + L.Admin_Config(lan_Type, 68));
                    web.Write("</td></tr>");
                    break;
                // Radios with values 9 and 1, default 1; this label ends in a colon, unlike most
                // rows.
                case "72":
                    if (S2 == "") { S2 = "1"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + ":</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='9'" + web.Checked(S2, "9") + ">" + L.Admin_Config(lan_Type, 76) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='1'" + web.Checked(S2, "1") + ">" + L.Admin_Config(lan_Type, 78) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("</td></tr>");
                    break;

                // Three ids share one text-area layout, 100 pixels tall with arrows stepping 100
                // pixels, and hint entries 18 and 86; no default is applied, so an empty stored
                // value shows an empty area.
                case "73":
                case "80":
                case "81":
                    web.Write("<tr class=bg5>");
                    web.Write("<td  width=200>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write(L.Admin_Config(lan_Type, 18) + "&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write("<tr class=bg5>");
                    web.Write("<td colspan=2 align=center>");
                    web.Write("<table width=100% ><td align=center>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<textarea cols=140 rows=8 name=DB" + S1_1 + " onkeydown=save() style=width:700;height:100>" + S2 + "</textarea>");
                    web.Write("<center>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_up.gif onclick=AddHeight('DB" + S1_1 + "',-100)>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_down.gif onclick=AddHeight('DB" + S1_1 + "',100)>");
                    web.Write("</center>");
                    web.Write(L.Admin_Config(lan_Type, 86) + "<br>");
                    web.Write("</td></table>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write(CtrlS());
                    break;

                case "74":
                    if (S2 == "") { S2 = "80"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum() >" + L.Admin_Config(lan_Type, 87));
                    web.Write("</td></tr>");
                    break;

                case "75":
                    if (S2 == "") { S2 = "N"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='Y'" + web.Checked("Y", S2) + ">" + L.Admin_Config(lan_Type, 80) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='N'" + web.Checked("N", S2) + ">" + L.Admin_Config(lan_Type, 81) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("</td></tr>");
                    break;

                // Same layout as 73, with the hint prefixed by text meaning people barred from
                // entering the forum.
                case "76":
                    web.Write("<tr class=bg5>");
                    web.Write("<td  width=200>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write(L.Admin_Config(lan_Type, 18) + "&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write("<tr class=bg5>");
                    web.Write("<td colspan=2 align=center>");
                    web.Write("<table width=100% ><td align=center>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<textarea cols=140 rows=8 name=DB" + S1_1 + " onkeydown=save() style=width:700;height:100>" + S2 + "</textarea>");
                    web.Write("<center>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_up.gif onclick=AddHeight('DB" + S1_1 + "',-100)>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_down.gif onclick=AddHeight('DB" + S1_1 + "',100)>");
                    web.Write("</center>");
                    web.Write("<div align=left>禁止进论坛的人 ," + L.Admin_Config(lan_Type, 86) + "</div>");
                    web.Write("</td></table>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write(CtrlS());
                    break;

                // Same layout as 73, with the hint prefixed by text meaning posts from this person
                // are hidden.
                case "77":
                    web.Write("<tr class=bg5>");
                    web.Write("<td  width=200>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write(L.Admin_Config(lan_Type, 18) + "&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write("<tr class=bg5>");
                    web.Write("<td colspan=2 align=center>");
                    web.Write("<table width=100% ><td align=center>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<textarea cols=140 rows=8 name=DB" + S1_1 + " onkeydown=save() style=width:700;height:100>" + S2 + "</textarea>");
                    web.Write("<center>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_up.gif onclick=AddHeight('DB" + S1_1 + "',-100)>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_down.gif onclick=AddHeight('DB" + S1_1 + "',100)>");
                    web.Write("</center>");
                    web.Write("<div align=left>屏蔽此人发的贴," + L.Admin_Config(lan_Type, 86) + "</div>");
                    web.Write("</td></table>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write(CtrlS());
                    break;

                case "78":
                    if (S2 == "") { S2 = "1"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='0'" + web.Checked("0", S2) + ">" + L.Admin_Config(lan_Type, 82) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='1'" + web.Checked("1", S2) + ">" + L.Admin_Config(lan_Type, 83) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("</td></tr>");
                    break;
                case "79":
                    if (S2 == "") { S2 = "1"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='0'" + web.Checked("0", S2) + ">" + L.Admin_Config(lan_Type, 82) + "&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='1'" + web.Checked("1", S2) + ">" + L.Admin_Config(lan_Type, 83) + "&nbsp;&nbsp;&nbsp;&nbsp;<font color=red>( 还需要官方授权后才生效 )</font>");
                    web.Write("</td></tr>");
                    break;

                case "84":
                    if (S2 == "") { S2 = "30"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum()>" + L.Admin_Config(lan_Type, 68));
                    web.Write("</td></tr>");
                    break;

                case "85":
                    if (S2 == "") { S2 = "N"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='N'" + web.Checked(S2, "N") + ">No&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("<input type=radio name=DB" + S1_1 + " value='Y'" + web.Checked(S2, "Y") + ">Yes&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("</td></tr>");
                    break;
                case "88":
                    if (S2 == "") { S2 = "0"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum() >");
                    web.Write("</td></tr>");
                    break;

                // Text area like 73 without the entry 18 hint, showing entry 85 below the box.
                case "89":
                    web.Write("<tr class=bg5>");
                    web.Write("<td  width=200>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write("<tr class=bg5>");
                    web.Write("<td colspan=2 align=center>");
                    web.Write("<table width=100% ><td align=center>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<textarea cols=140 rows=8 name=DB" + S1_1 + " onkeydown=save() style=width:700;height:100>" + S2 + "</textarea>");
                    web.Write("<center>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_up.gif onclick=AddHeight('DB" + S1_1 + "',-100)>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_down.gif onclick=AddHeight('DB" + S1_1 + "',100)>");
                    web.Write("</center>");
                    web.Write("<div align=left>" + L.Admin_Config(lan_Type, 85) + "</div>");
                    web.Write("</td></table>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write(CtrlS());
                    break;

                // Ids 90 and 91 share the layout of 89 but show hint entry 86 below the box.
                case "90":
                case "91":
                    web.Write("<tr class=bg5>");
                    web.Write("<td  width=200>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write("<tr class=bg5>");
                    web.Write("<td colspan=2 align=center>");
                    web.Write("<table width=100% ><td align=center>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<textarea cols=140 rows=8 name=DB" + S1_1 + " onkeydown=save() style=width:700;height:100>" + S2 + "</textarea>");
                    web.Write("<center>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_up.gif onclick=AddHeight('DB" + S1_1 + "',-100)>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_down.gif onclick=AddHeight('DB" + S1_1 + "',100)>");
                    web.Write("</center>");
                    web.Write("<div align=left>" + L.Admin_Config(lan_Type, 86) + "</div>");
                    web.Write("</td></table>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write(CtrlS());
                    break;

                case "92":
                    if (S2 == "") { S2 = "5"; }
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input name=DB" + S1_1 + " value='" + S2 + "' size=20 maxlength=8  onKeyPress=isnum()> 分钟");
                    web.Write("</td></tr>");
                    break;
                // Home-page choice. Config.Index fills aa, bb and cc by ref, and S2 plays no part
                // here. Three inputs share the name DB93: a Y checkbox, a select whose options 0
                // to 4 are custom address, user center, forum, avatar system and article system,
                // and a custom address box. An unchecked box is not posted while the address box
                // is posted even when its span is hidden, so two or three parts arrive.
                case "93":

                    if (S2 == "") { S2 = ""; }
                    string aa = "";

                    string bb = "";

                    string cc = "";

                    Web.Index(ref aa, ref bb, ref cc);

                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right>" + L.Power(lan_Type, S1_1) + ":</td>");
                    web.Write("<td>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<input type=checkbox name=DB" + S1_1 + " value='Y'" + web.Checked(aa, "Y") + ">启用&nbsp;&nbsp;&nbsp;&nbsp;");
                    web.Write("</td></tr>");
                    web.Write("<tr class=bg5>");
                    web.Write("<td align=right valign=top>");
                    web.Write("首页设为:");
                    web.Write("</td>");
                    web.Write("<td>");

                    // Choosing option 0 shows the custom address span and any other non-empty
                    // option hides it; the empty 选择 entry changes nothing.
                    web.Write("<select name=DB" + S1_1 + " onChange=\"if(this.options[this.selectedIndex].value!=''){if(this.options[this.selectedIndex].value!='0'){CloseDiy();}else {OpenDiy()}}\">");

                    web.Write("<option value='' >选择...");

                    web.Write("<option value='0' " + web.Selected(bb, "0") + ">自定义网址");
                    web.Write("<option value='1' " + web.Selected(bb, "1") + ">用户中心");
                    web.Write("<option value='2' " + web.Selected(bb, "2") + ">论坛系统");
                    web.Write("<option value='3' " + web.Selected(bb, "3") + ">虚拟形象系统");
                    web.Write("<option value='4' " + web.Selected(bb, "4") + ">文章系统");
                    web.Write("</select>");
                    // The stored custom address goes through Str.ConvertToHTM before it is placed
                    // in the value attribute.
                    web.Write("&nbsp;&nbsp;&nbsp;&nbsp;<span ID=DIY style=display:none >网址：<input type=text size=50 name=DB" + S1_1 + " value='" + Str.ConvertToHTM(cc) + "' ></span>");

                    web.Write("</td></tr>");


                    web.Write("<script>");

                    web.Write("function OpenDiy()");
                    web.Write("{");
                    web.Write("document.getElementById('DIY').style.display='';");
                    web.Write("}");

                    web.Write("function CloseDiy()");
                    web.Write("{");
                    web.Write("document.getElementById('DIY').style.display='none';");
                    web.Write("}");

                    // When the stored choice is 0 the span is opened as soon as the script runs,
                    // so the saved address is visible without touching the select.
                    if (bb == "0") { web.Write("OpenDiy();"); }


                    web.Write("</script>");
                    break;

                // Text area for domain mappings; the help text gives the format
                // domain,target|domain,target, with pairs separated by a vertical bar and each
                // domain separated from its target address by a comma.
                case "94":
                    web.Write("<tr class=bg5>");
                    web.Write("<td  width=200>" + L.Power(lan_Type, S1_1) + "</td>");
                    web.Write("<td>");
                    web.Write("&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write("<tr class=bg5>");
                    web.Write("<td colspan=2 align=center>");
                    web.Write("<table width=100% ><td align=center>");
                    web.Write("<input type=hidden name=S1_1 value='" + S1_1 + "' >");
                    web.Write("<textarea cols=140 rows=8 name=DB" + S1_1 + " onkeydown=save() style=width:700;height:100>" + S2 + "</textarea>");
                    web.Write("<center>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_up.gif onclick=AddHeight('DB" + S1_1 + "',-100)>");
                    web.Write("<img src=" + CssUrl + "/img/arrow_down.gif onclick=AddHeight('DB" + S1_1 + "',100)>");
                    web.Write("</center>");
                    web.Write("<div align=left>格式：域名,指向地址|域名,指向地址 </div>");
                    web.Write("</td></table>");
                    web.Write("</td>");
                    web.Write("</tr>");
                    web.Write(CtrlS());
                    break;
            }
        }
        #endregion
    }
}
