/*
 * Serves an installation page with three actions chosen by the "A" request value: show the setup
 * form, save it, or run a database test. D1_1 reads the stored registration URLs and safety level,
 * wraps the form from BaseSafe in the admin menu frame, and posts back with A=D1_2. D1_2 checks
 * the caller against the previously stored level, writes the new safety settings, rebuilds the
 * pipe-delimited connection text from fields I0 to I6, deletes the old numbered channel pages and
 * writes a new one. It then redirects to D1_1. The form's test button posts the same fields with
 * A=D1_3 into a target named temp.
 */
using EvviTor;

namespace ObraLix
{
    public class QuaroLin_Install : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // LoginName is reset on every request; only D1_2 fills it, through User.Login, and
            // only when the stored level is above None.
            LoginName = "";
            M = web.ck("M");
            switch (web.ck("A"))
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
                // A missing or unknown action shows the setup form, the same as D1_1.
                default:
                    D1_1();
                    break;
            }
        }

        private string M;

        private string LoginName;

        protected System.Web.UI.HtmlControls.HtmlForm form1;

        private Web web = new Web();

        /// <summary>
        /// 初始数据库
        /// </summary>
        void D1_1()
        {
            string RegUrl = "";

            Safe safe = new Safe();
            SafeType safe_Type = SafeType.None;
            safe_Type = SafeType.None;
            // RegUrl and safe_Type are passed by ref and replaced with the stored values, so the
            // form shows the current settings.
            safe.Read(ref RegUrl, ref safe_Type);


            // We is carried into a hidden field by BaseSafe and back into the redirect in D1_2, so
            // it survives the save round trip.
            string We = web.ck("We");

            Admin_Menu Menu = new Admin_Menu();
            Menu.LoginName = LoginName;

            Menu.Top();

            Menu.Begin();

            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");

            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td align=center>");

            web.Write("<div style=padding:4;color:#fff;font-weight:16;font-weight:900;height:50>网站初始化</div>");
            web.Write("</td>");

            web.Write("<td align=center width=80% valign=top class=left_td_right>");

            BaseSafe(RegUrl, safe_Type, We);


            web.Write("</td>");

            web.Write("</tr>");
            web.Write("</table>");

            Menu.End();

        }


        /// <summary>
        /// 设置安全操作
        /// </summary>
        void D1_2()
        {
            string RegUrl = web.cfa("RegUrl");
            string We = web.cfa("We");
            string SafeSet = web.cfa("SafeSet");


            Safe safe = new Safe();
            string OldUrl = "";
            SafeType OldType = SafeType.None;
            // The stored level is read before the new one is written, so the permission check uses
            // the old level. Choosing "None" in the same post does not skip the check.
            safe.Read(ref OldUrl, ref OldType);
            //安全级别为“无”以上时，只有超管可以重新设置
            if (OldType != SafeType.None)
            {
                string Hidden = "", Guest = "";
                new User().Login(mbType.Share, ref LoginName, ref Hidden, ref Guest);
                new Potence().Check_Power(lanType.GB2312, LoginName, "0", "QuaroLin_Install.aspx");
            }
            // The radio values 0, 1 and 2 written by BaseSafe are labelled None, Low and Middle;
            // ConvertToType turns the posted string into the enum.
            SafeType safe_Type = (SafeType)safe.ConvertToType(SafeSet);
            safe.Write(RegUrl, safe_Type);

            FileBelrinia file = new FileBelrinia();
            System.Text.StringBuilder Road = new System.Text.StringBuilder();

            string savedFile = "", savedServer = "", savedDatabase = "", savedUser = "", savedPassword = "";
            dbType savedKind = dbType.Stop;
            // The stored user and password are read first so that blank login fields do not erase
            // them. The form always renders those two inputs empty.
            new Road().ReadFromRoad(web.cfm("Road"), ref savedServer, ref savedFile, ref savedDatabase, ref savedUser, ref savedPassword, ref savedKind);
            for (int i = 0; i < 7; i++)
            {
                string v = web.ckm("I" + i);
                if (v == "" && i == 2) v = savedUser;
                if (v == "" && i == 3) v = savedPassword;
                Road.Append(v).Append("|");
            }

            //删除所有通道页面
            string path_1 = web.Path() + "/system";
            string Path = path_1 + "/#%23QuaroLin_Road.aspx";
            file.Del(Path);
            for (int j = 1; j < 100; j++)
            {
                Path = path_1 + "/#%23QuaroLin_Road" + j + ".aspx";
                file.Del(Path);

            }
            Road rd = new Road();
            string body = Road.ToString();
            // The number written is the posted Road field, which BaseSafe fixes at "0".
            string newNo = web.cfm("Road");

            rd.BodyTxt = body;
            rd.Write(newNo);


            web.Restart();
            // The browser goes back to the form view, which rereads the settings just saved.
            web.GoTo("QuaroLin_Install.aspx?We=" + We + "&A=D1_1&M=1,1");
        }

        /// <summary>
        /// 测试数据库连接
        /// </summary>
        void D1_3()
        {
            Admin_Road Rat = new Admin_Road();
            Rat.TestDB();
        }


        /// <summary>
        /// 基本设置-设置安全操作
        /// </summary>
        public void BaseSafe(string RegUrl, SafeType safe_Type, string We)
        {
            // The channel number is fixed at "0" here and goes to the form as a hidden field,
            // which D1_2 reads back as Road.
            string Road = "0";
            Web web = new Web();
            string I0 = "";
            string I1 = "";
            string I2 = "";
            string I3 = "";
            string I4 = "";
            dbType I5 = dbType.Stop;
            Road rd = new Road();
            // ReadFromRoad's ref order is server, file, database, user, password, kind. I1 gets
            // the server, I0 the file, I2 the database name, I3 and I4 the user and password, and
            // I5 the kind.
            rd.ReadFromRoad(Road, ref I1, ref I0, ref I2, ref I3, ref I4, ref I5);

            web.Write("<form name=L method=post action='QuaroLin_Install.aspx'>");
            web.Write("<table width=100% class=bg1 cellspacing=1 cellpadding=4>");
            web.Write("<tr class=bg5><td colspan=8>");
            web.Write("<table width=100% ><tr><td>&nbsp;当前操作:初始设置 </td></tr></table>");
            web.Write("</td></tr>");
            web.Write("<tr class=bg5><td align=right width=200>认证网址</td><td><input type=text name=RegUrl value='" + RegUrl + "' size=100 maxlength=250></td></tr>");
            web.Write("<tr class=bg5><td align=right></td><td>填写所有访问你网站的合法网址，如：http://www.mysite.example <br>有多个认证网址时用英文逗号分隔，如：http://www.mysite.example,http://www.othersite.example<br>用未填写的网址访问时，当安全级别为“高”时，权限将被限制</td></tr>");


            web.Write("<tr class=bg5><td align=right valign=top>安全级别</td><td>");
            // web.Checked compares the stored level's name with each option's name so the matching
            // radio is preselected.
            web.Write("<input type=radio name=SafeSet value='0' " + web.Checked(safe_Type.ToString(), SafeType.None.ToString()) + ">无 &nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("( 任何游客或会员都可以提升自已的权限，成为超管员。 )<br>");
            web.Write("<input type=radio name=SafeSet value='1' " + web.Checked(safe_Type.ToString(), SafeType.Low.ToString()) + ">低 &nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("( 启用权限检验功能，对用户的操作进行验证和安全检测 )<br>");
            web.Write("<input type=radio name=SafeSet value='2' " + web.Checked(safe_Type.ToString(), SafeType.Middle.ToString()) + ">中 &nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("( 启用权限检验功能，对用户的操作进行验证，同时验证访问者的行为是否合法 )<br>");
            web.Write("</td></tr>");

            // The cell with ID Test is emptied by T() before each database test.
            web.Write("<tr class=bg5 ><td height=55 colspan=2 ID=Test align=center style=color:#f00></td></tr>");


            web.Write("<tr class=bg5><td align=right >通道编号</td><td><font color=red>" + Road + "</font></td></tr>");

            web.Write("<tr class=bg5><td align=right>选择启用数据库</td><td width=78% >");
            web.Write("<input type=radio name=I5 value=0 >Stop &nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=radio name=I5 value=1 " + web.Checked(I5.ToString(), dbType.Access.ToString()) + ">Access &nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=radio name=I5 value=2 " + web.Checked(I5.ToString(), dbType.MSSQL.ToString()) + ">MSSQL &nbsp;&nbsp;&nbsp;&nbsp;");

            web.Write("</td></tr>");
            web.Write("<tr class=bg5><td height=4 colspan=2></td></tr>");



            web.Write("<tr ID=Data_1 class=bg5 >");
            web.Write("<td colspan=2>");
            web.Write("<table width=100% class=bg5 cellspacing=2 cellpadding=2>");
            web.Write("<tr><td align=right>Access数据库文件</td><td width=78% ><input type=text name=I0 value='" + I0 + "' size=80></td></tr>");
            web.Write("</table>");
            web.Write("</td>");
            web.Write("</tr>");
            //mssql 数据库
            web.Write("<tr ID=Data_2 class=bg5 >");
            web.Write("<td colspan=2>");
            web.Write("<table width=100% class=bg5 cellspacing=2 cellpadding=2>");
            web.Write("<tr><td align=right>MSSQL数据库服务器</td><td width=78% ><input type=text name=I1 value='" + I1 + "'>( MSSQL数据库服务器的IP,本机填：127.0.0.1 )</td></tr>");
            web.Write("<tr><td align=right>MSSQL数据库登陆帐号</td><td><input type=text name=I2 value=''>( MSSQL数据库用户登陆名称 )</td></tr>");
            web.Write("<tr><td align=right>MSSQL数据库登陆密码</td><td><input type=password name=I3 value=''>( MSSQL数据库用户登陆密码，密码不能为空 )</td></tr>");
            // The input named I4 is the database name, so it is prefilled from I2, which holds the
            // stored database name.
            web.Write("<tr><td align=right>MSSQL数据库名称</td><td><input type=text name=I4 value='" + I2 + "'>( MSSQL数据库名称 )</td></tr>");
            web.Write("</table>");
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("<tr class=bg5><td align=center colspan=2 height=40>");

            // A defaults to D1_2; both script functions overwrite it before submitting.
            web.Write("<input type=hidden name=A value='D1_2'>");
            web.Write("<input type=hidden name=We value='" + We + "'>");
            web.Write("<input type=hidden name=Road value='" + Road + "'>");
            web.Write("<input type=submit value=' 保 存 ' onclick=OK()>&nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=button value=' 测试数据库 ' onclick=T()>");




            web.Write("</td></tr></table></form>");
            web.Write("<script src=js/quarolin.js></script>");
            web.Write("<script>");
            web.Write("function T()");
            web.Write("{");
            web.Write("document.getElementById('Test').innerHTML='';");
            // The test posts into the target named temp, so the setup page stays in place while
            // D1_3 runs.
            web.Write("L.A.value='D1_3';document.L.target='temp';document.L.submit();return;");
            web.Write("}");
            web.Write("function OK()");
            web.Write("{");
            // The target is reset to _self because an earlier test click left it set to temp.
            web.Write("L.A.value='D1_2';document.L.target='_self';document.L.submit();return;");
            web.Write("}");

            web.Write("</script>");
        }
    }
}
