using System;
using EvviTor;
using System.Text;

namespace ObraLix
{
	/// <summary>
	/// Admin_Road 的摘要说明。
	/// </summary>
	public class Admin_Road
	{
		#region "类初始化"
		private string m_LoginName;
		private lanType lan_Type;
		public Admin_Road()
		{
			//初始化
			m_LoginName = "";
			lan_Type = lanType.GB2312;
		}
		#endregion
		#region "类属性赋值"
		public string LoginName
		{
			set
			{
				m_LoginName = value;
			}
		}
		#endregion
		#region "转向目录"
		public void GoTo(string A)
		{
			Web web = new Web();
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
				default:
					Admin_Menu QuaroLin = new Admin_Menu();
					QuaroLin.LoginName = m_LoginName;
					QuaroLin.Default();
					break;
			}
		}
		#endregion
		#region "判断网址来源不合法就退出"
		private void Url_Check()
		{
			Web web = new Web();
			Safe cs = new Safe();
			if (!cs.Url_Check())
			{
				web.Write("<script>alert('网址来源不合法！')</script>");
				System.Web.HttpContext.Current.Response.End();
			}
		}
		#endregion
		#region "D1 站点配置"
		/// <summary>
		/// 内容设置
		/// </summary>
		private void D1_1()
		{
			#region "页面代码"
			Url_Check();
			Potence Pow = new Potence();
			Pow.Check_Power(lan_Type, m_LoginName, "34", "ObraLix.aspx");
			Web web = new Web();
			Admin_Menu menu = new Admin_Menu();
			menu.LoginName = m_LoginName;
			menu.Top();
			menu.Begin();
			web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
			web.Write("<tr>");
			web.Write("<td width=200 valign=top class=left_td>");
			menu.Left();
			web.Write("</td>");
			web.Write("<td align=center width=80% valign=top class=left_td_right>");
			Set();
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</table>");
			menu.End();
			#endregion
		}
		/// <summary>
		/// 保存站点配置
		/// </summary>
		private void D1_2()
		{
			Url_Check();
			Potence Pow = new Potence();
			Pow.Check_Power(lan_Type, m_LoginName, "34", "ObraLix.aspx");
			Web web = new Web();
			string roadType = web.cfm("Road");
			Road_Save(roadType);
			web.GoTo("ObraLix.aspx?We=Admin_Road&A=D1_1&M=1,3&Road=" + roadType);
		}
		/// <summary>
		/// 测试数据库
		/// </summary>
		private void D1_3()
		{//运行在 temp 框架
			Url_Check();
			Potence Pow = new Potence();
			Pow.Check_Power(lan_Type, m_LoginName, "34", "ObraLix.aspx");
			TestDB();
		}
		/// <summary>
		/// 重启站点 
		/// </summary>
		private void D1_4()
		{
			Url_Check();
			Potence Pow = new Potence();
			Pow.Check_Power(lan_Type, m_LoginName, "34", "ObraLix.aspx");
			Web web = new Web();
			web.Restart();
			web.Write("<script>alert('网站已重起！')</script>");
			web.GoTo("ObraLix.aspx?M=1");
		}
		/// <summary>
		/// 路由站点
		/// </summary>
		private void Set()
		{
			string c1;
			Web web = new Web();
			c1 = web.ckm("Road");
			web.ckm("Copy");
			if (c1 == "")
			{
				c1 = "0";
			}
			string bbs_server = "";
			string a1_AC = "";
			string bbs_prefix = "";
			string bbs_user = "";
			string bbs_pw = "";
			Road c2 = new Road();
			dbType dbType = dbType.Stop;
			c2.ReadFromRoad(c1, ref bbs_server, ref a1_AC, ref bbs_prefix, ref bbs_user, ref bbs_pw, ref dbType);
			web.Write("<form name=L method=post action='ObraLix.aspx'>");
			web.Write("<table width=100% class=bg5 >");
			web.Write("<tr class=bg1><td colspan=8>");
			web.Write("<table width=100%><tr><td>&nbsp;当前操作:<a href=ObraLix.aspx?We=Admin_DB&A=Tools&M=1,3 >数据库</a> >  [ <a href=# onclick=window.history.go(-1)>返回</a> ]</td></tr></table>");
			web.Write("</td></tr>");
			web.Write("<tr><td align=right >通道编号</td><td><font color=red></font>" + System.Web.HttpUtility.HtmlEncode(c1) + "</td></tr>");
			web.Write("<tr><td align=right>选择启用数据库</td><td width=78% >");
			web.Write("<input type=radio name=I5 value=0 " + web.Checked(dbType.ToString(), "Stop") + ">Stop &nbsp;&nbsp;&nbsp;&nbsp;");
			web.Write("<input type=radio name=I5 value=1 " + web.Checked(dbType.ToString(), "Access") + ">Access &nbsp;&nbsp;&nbsp;&nbsp;");
			web.Write("<input type=radio name=I5 value=2 " + web.Checked(dbType.ToString(), "MSSQL") + ">MSSQL &nbsp;&nbsp;&nbsp;&nbsp;");
			web.Write("</td></tr>");
			web.Write("<tr><td height=4 colspan=2></td></tr>");
			web.Write("<tr ID=Data_1 >");
			web.Write("<td colspan=2>");
			web.Write("<table width=100% class=bg5 cellspacing=2 cellpadding=2>");
			web.Write("<tr><td align=right>Access数据库文件</td><td width=78% ><input type=text name=I0 value='" + System.Web.HttpUtility.HtmlEncode(a1_AC).Replace("'", "&#39;") + "' size=80></td></tr>");
			web.Write("</table>");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("<tr ID=Data_2 >");
			web.Write("<td colspan=2>");
			web.Write("<table width=100% class=bg5 cellspacing=2 cellpadding=2>");
			web.Write("<tr><td align=right>MSSQL数据库服务器</td><td width=78% ><input type=text name=I1 value='" + System.Web.HttpUtility.HtmlEncode(bbs_server).Replace("'", "&#39;") + "'>( MSSQL数据库服务器的IP,本机填：127.0.0.1 )</td></tr>");
			web.Write("<tr><td align=right>MSSQL数据库登陆帐号</td><td><input type=text name=I2 value='" + System.Web.HttpUtility.HtmlEncode(bbs_user).Replace("'", "&#39;") + "'>( MSSQL数据库用户登陆名称 )</td></tr>");
			web.Write("<tr><td align=right>MSSQL数据库登陆密码</td><td><input type=text name=I3 value='" + System.Web.HttpUtility.HtmlEncode(bbs_pw).Replace("'", "&#39;") + "'>( MSSQL数据库用户登陆密码，密码不能为空 )</td></tr>");
			web.Write("<tr><td align=right>MSSQL数据库名称</td><td><input type=text name=I4 value='" + System.Web.HttpUtility.HtmlEncode(bbs_prefix).Replace("'", "&#39;") + "'>( MSSQL数据库名称 )</td></tr>");
			web.Write("</table>");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("<tr><td height=55 colspan=2 ID=Test align=center style=color:#f00></td></tr>");
			web.Write("<tr><td height=4 colspan=2><hr></td></tr>");
			web.Write("<tr><td align=center colspan=2>");
			web.Write("<input type=hidden name=A value='D1_2'>");
			web.Write("<input type=hidden name=We value='Admin_Road'>");
			web.Write("<input type=hidden name=Road value='" + System.Web.HttpUtility.HtmlEncode(c1).Replace("'", "&#39;") + "'>");
			web.Write("<input type=button value=' 保 存 ' onclick=OK()>&nbsp;&nbsp;");
			web.Write("<input type=button value=' 测试数据库 ' onclick=T()>");
			web.Write(" <br><br></td></tr>");
			web.Write("</table>");
			web.Write("</form>");
			web.Write("<script src=js/quarolin.js></script>");
			web.Write("<script>");
			web.Write("function T()");
			web.Write("{");
			web.Write("document.getElementById('Test').innerHTML='';");
			web.Write("L.A.value='D1_3';document.L.target='temp';document.L.submit();return;");
			web.Write("}");
			web.Write("function OK()");
			web.Write("{");
			web.Write("L.A.value='D1_2';document.L.target='_self';document.L.submit();return;");
			web.Write("}");
			web.Write("</script>");
		}
		/// <summary>
		/// 路由站点保存
		/// </summary>
		/// <param name="roadType"></param>
		private void Road_Save(string roadType)
		{//运行于 保存页 
			Web web = new Web();
			StringBuilder xRoad = new StringBuilder();
			int i;
			for (i = 0; i < 7; i++)
			{
				xRoad.Append(web.ckm("I" + i)).Append("|");;
			}
			string MyString = xRoad.ToString();
			Road c1 = new Road();
			c1.BodyTxt = MyString;
			c1.Write(roadType);
            web.Restart();
		}
		/// <summary>
		/// 数据库测试
		/// </summary>
		public void TestDB()
		{//运行在 temp 框架
            #region "测试连接"
			string bbs_server, a1_AC, bbs_prefix, bbs_user, bbs_pw;
			System.Text.StringBuilder writer1 = new System.Text.StringBuilder();
			Web web = new Web();
			string[] all_ckm = new string[7];
			int i;
			for (i = 0; i <= 6 - 1; i++)
			{
				all_ckm[i] = web.ckm("I" + i);
			}
			a1_AC = web.Path() + @"\" + all_ckm[0];
			bbs_server = all_ckm[1];
			bbs_user = all_ckm[2];
			bbs_pw = all_ckm[3];
			bbs_prefix = all_ckm[4];
			MDB MyDB;
			MS_SQL MyDB1;
			#region "测试连接 Microsoft Access"
			MyDB = new MDB();
			MyDB.FileName = a1_AC;
			MyDB.Conn();
			if (MyDB.CanConnect())
			{
				writer1.Append("Access连接成功！<br>");
			}
			else
			{
				writer1.Append("Access数据库连接出错！数据库：" + a1_AC.Replace(@"\", @"\\")  + "<br>");
			}
			#endregion
			#region "测试连接 MS SQL"
			MyDB1 = new MS_SQL();
			MyDB1.DataName = bbs_prefix;
			MyDB1.PWD = bbs_pw;
			MyDB1.UID = bbs_user;
			MyDB1.Server = bbs_server;
			MyDB1.Conn();
			if (MyDB1.CanConnect())
			{
				writer1.Append("MSSQL数据库连接成功！<br>");
			}
			else
			{
				writer1.Append("MSSQL数据库连接出错！<br>");
				writer1.Append("<div align=left>检查：1.密码是否为空或是否正确！<br>2.数据库地址、数据库名和登陆名称是否正确！</div>");
			}
            #endregion
			#endregion
			web.Write("<script>parent.document.getElementById('Test').innerHTML=\"" + writer1 + "\"</script>");
		}
		#endregion
	}
}
