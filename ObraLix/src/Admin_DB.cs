/*
 * Copies table data between an MS SQL database and an Access file and creates MS SQL tables from
 * prepared statements, all as pages of an admin tool. GoTo checks permission and dispatches on an
 * action code: two pages (Tools, D1_1) and a creation page (D1_3) render forms, and those forms
 * post into an iframe named Msg. A copy run starts in D1_2_Post and continues as a chain of D1_2
 * requests, each copying one batch. After each batch, Message and Refresh write a meta refresh
 * whose URL carries the position (dbBegin, dbNo, Total, ClearData), and the row count of the
 * current table is cached in the session between batches. Each row is read as text and written
 * back as a literal insert, through a connection that Road.Read looks up by table name.
 */
using System;
using System.Web;
using EvviTor;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace ObraLix
{
	/// <summary>
	/// Holds the state of one admin action. The handler GoTo picks fills these fields from request
	/// values and changes them while a batch runs, and Refresh writes them into the continuation
	/// URL. State that must reach the next batch travels only through that URL and through the
	/// session keys handled by ClearSession and the Get_dbTotal_* methods.
	/// </summary>
	public class Admin_DB //数据和功能维护中心
    {

		#region 初始化参数
		/// <summary>
		/// Login name set through the LoginName setter; starts empty in the constructor. GoTo
		/// passes it to the permission check and to every Admin_Menu it builds, so it has to be set
		/// before GoTo runs.
		/// </summary>
		string m_LoginName;
        /// <summary>
        /// Language setting, fixed to GB2312 by the constructor; it feeds the permission check, the
        /// style read in GoTo and the CssUrl path.
        /// </summary>
        EvviTor.lanType lan_Type;//前台模版语言
		/// <summary>
		/// Helper used for every piece of output, for the request values read through ck, and for
		/// the session reads and writes that hold the cached row count.
		/// </summary>
		EvviTor.Web web=new EvviTor.Web();
		/// <summary>
		/// Used only to pass the We and M request values through ConvertToHTM10 before they go into
		/// hidden form fields.
		/// </summary>
		EvviTor.Str str=new EvviTor.Str();
		/// <summary>
		/// Source of TableNoMax for numbered tables: D1_2_Post calls its TableRead with one key per
		/// table group.
		/// </summary>
		EvviTor.Config cfg=new EvviTor.Config();
		/// <summary>
		/// Request value We, read by the handlers and carried unchanged into each continuation URL
		/// so the chained requests keep it.
		/// </summary>
		string We="";
		/// <summary>
		/// Request value M: read in the constructor and again by the handlers, then put into menu
		/// links, hidden fields and the continuation URL. Inside GoTo and Menu, a local named M
		/// hides this field.
		/// </summary>
		string M="";
		/// <summary>
		/// Style number fixed to "1"; it goes into the style read in GoTo and into CssUrl.
		/// </summary>
		string Style;//界面风格
		/// <summary>
		/// Built once in the constructor. With the defaults it becomes style/1/GB2312/Admin,
		/// because an enum value joins a string as its name.
		/// </summary>
		string CssUrl;//stype目录
		/// <summary>
		/// Folder name fixed to Admin; used only to build CssUrl.
		/// </summary>
		string DirName;
		/// <summary>
		/// Code of the chosen option, such as "4_2"; it picks the table in D1_4, D1_2 and
		/// D1_2_Post. Empty means no radio button was checked, and every handler then stops with an
		/// alert.
		/// </summary>
		string Sel="";
		/// <summary>
		/// Source kind taken from the form: "1" reads MS SQL, "2" reads the Access file. D1_2_Post
		/// and D1_2 refuse it when it equals dbTarget.
		/// </summary>
		string dbSource="";
		/// <summary>
		/// Target kind with the same codes. dbWrite and the Write methods switch on it, and any
		/// other value writes nothing.
		/// </summary>
		string dbTarget="";
		/// <summary>
		/// Empty until the first target delete of a run. The first write method that sees it empty
		/// deletes the whole target table and then sets it to "N". Refresh carries it in the URL,
		/// so later batches append instead of clearing again.
		/// </summary>
		string ClearData="";
		/// <summary>
		/// Row count of the current source table, or of its filtered subset. It is counted once per
		/// run and read back from the session for later batches.
		/// </summary>
		int dbTotal;
		/// <summary>
		/// Exclusive end index of the current batch, set by IsEnd. The readers copy rows from
		/// dbBegin up to, but not including, this index.
		/// </summary>
		int dbCopy;
		/// <summary>
		/// Rows per batch. Stays 10 if the request value fails to convert; the copy form proposes 5
		/// and allows at most three digits.
		/// </summary>
		int dbMax=10;
		/// <summary>
		/// Rows of the current source table already copied. Each reader first skips this many rows,
		/// and AddNum raises it by one per copied row. Message resets it to 0 when it moves to the
		/// next numbered table.
		/// </summary>
		int dbBegin;
		/// <summary>
		/// Number of the current numbered table, appended to the table name: prefix QuaroLin_U2_
		/// and dbNo 3 give QuaroLin_U2_3. It starts at the start number typed into the copy form.
		/// </summary>
		int dbNo;
		/// <summary>
		/// Highest table number to process. D1_2_Post reads it through cfg.TableRead for numbered
		/// tables. For unnumbered tables it stays 0, so with the default start number 0 Message
		/// ends the run after one table.
		/// </summary>
		int TableNoMax;
		/// <summary>
		/// Rows copied in the whole run across all numbered tables. Only AddNum raises it and
		/// Message never resets it, so it ends as the sum of the rows copied from each table.
		/// </summary>
		int Total;

		/// <summary>
		/// Taken when the instance is created and passed to web.End, which closes the Tools and
		/// D1_1 pages.
		/// </summary>
		DateTime BeginTime=DateTime.Now;

		/// <summary>
		/// Sets the fixed defaults and reads M at once, so the field holds the request value even
		/// for handlers that don't read it again.
		/// </summary>
		public Admin_DB()
		{
			m_LoginName="";
			DirName="Admin";
			lan_Type=EvviTor.lanType.GB2312;
			Style="1";
			CssUrl="style/"+Style+"/"+lan_Type+"/"+DirName;
            M = web.ck("M");
        }

		/// <summary>
		/// Write-only; there is no getter, so the value is seen only through the uses of
		/// m_LoginName.
		/// </summary>
		public string LoginName
		{
			 set{m_LoginName=value;}
		}
		#endregion

		#region 功能选择 GoTo
		/// <summary>
		/// Entry point: checks permission, reads the shared style, then runs the handler named by
		/// A. Only Tools and D1_1 are framed by PowerBy and End. D1_2_Post, D1_2 and D1_4 answer
		/// inside the Msg iframe of a form page and write bare fragments, and D1_3 builds its page
		/// without that frame. An empty or unknown A falls back to the admin menu's Default page.
		/// </summary>
		public void GoTo(string A)
        {
			//检查权限
			EvviTor.Potence N=new EvviTor.Potence();
            // Runs before anything is written. What a failed check does is up to Check_Power; the
            // "34" key and the return page are passed through as they stand.
            N.Check_Power(lan_Type, m_LoginName, "34", "ObraLix.aspx");

			//选择风格
			EvviTor.MB M=new EvviTor.MB();
			string PageMark="";
			string PageCode="";
			// PageMark and PageCode are filled by ref. Only PageMark is used below, as the
			// argument to web.PowerBy.
			M.Read(EvviTor.mbType.Share,"0",lan_Type,Style,ref PageMark ,ref PageCode );
			//选择功能
			Admin_Menu admin_Menu;
			switch (A) 
			{
			    // Tools and D1_1 render full pages, so they get the PowerBy header before the page
			    // and the web.End(BeginTime) footer after it.
			    case "Tools"://工具宝库
                    web.Write(web.PowerBy(PageMark));
				    Tools();
				    web.Write(web.End(BeginTime));
				    break;
			    case "D1_1":
                    web.Write(web.PowerBy(PageMark));
				    D1_1();
				    web.Write(web.End(BeginTime));
				    break;
			    // Posted by the copy form into the Msg iframe; it checks the form and starts the
			    // chain of batches without copying anything itself.
			    case "D1_2_Post":
				    D1_2_Post();
				    break;
			    // Requested again and again by the meta refresh that Refresh writes; each request
			    // copies one batch.
			    case "D1_2":
				    D1_2();
				    break;
			    // Table creation page. Its form posts action D1_4 into the iframe.
			    case "D1_3":
				    D1_3();
				    break;
			    // Posted by the creation form; it runs the creation statements for the chosen
			    // table.
			    case "D1_4":
				    D1_4();
				    break;
			    // Fallback for an empty or unknown A: a fresh Admin_Menu gets the login name and
			    // shows its default page.
			    default:	//默认打开首页
                    admin_Menu = new Admin_Menu();
                    admin_Menu.LoginName = m_LoginName;
                    admin_Menu.Default();
				    break;
			}
		}
		#endregion

		#region 验证网址来源 Url_Check
		/// <summary>
		/// Shared first step of every handler: when Safe.Url_Check returns false, it writes an
		/// alert and calls web.WriteEnd. On success it does nothing.
		/// </summary>
		void Url_Check()
		{
			EvviTor.Safe Safe=new EvviTor.Safe();
			if (Safe.Url_Check()==false)
            {
				web.Write("<script>alert('网址来源不合法！')</script>");
				web.WriteEnd();
			}
		}
		#endregion

		#region 工具宝库界面 Tools
		/// <summary>
		/// Builds the tool list page. Url_Check runs first, then the shared menu's Top and Begin, a
		/// two-cell table with the left menu and the Menu list, and finally End. D1_1 and D1_3 use
		/// the same frame with a different right cell.
		/// </summary>
		void Tools()
	    {
            Url_Check();
			Admin_Menu admin_Menu=new Admin_Menu();
			admin_Menu.LoginName=m_LoginName;
			admin_Menu.Top();
			admin_Menu.Begin();

			web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
			web.Write("<tr>");

			web.Write("<td width=200 valign=top class=left_td>");
			admin_Menu.Left();
			web.Write("</td>");

			web.Write("<td align=center width=80% valign=top class=left_td_right>");
			Menu();
			web.Write("</td>");

			web.Write("</tr>");
			web.Write("</table>");
	        admin_Menu.End();
	    }

        #region 菜单界面 Menu
        /// <summary>
        /// Lists the tools as links that re-enter ObraLix.aspx with We=Admin_DB, an action code,
        /// and the current M appended, so the next request receives M back.
        /// </summary>
        void Menu()
        {
            // This local M is read again from the request and hides the field of the same name for
            // the rest of the method.
            string M = web.ck("M");
            web.Write("<script src=js/quarolin.js></script>");

            web.Write("<table width=100% class=bg1 cellspacing=1 cellpadding=4>");

            web.Write("<tr class=bg5><td colspan=8>");
            web.Write("<table width=100% ><tr><td>&nbsp;当前操作：工具宝库 </td></tr></table>");
            web.Write("</td></tr>");

            web.Write("<tr class=tr_1 align=center>");
            web.Write("<td width=150>工具名称</td>");
            web.Write("<td>功能说明</td>");
            web.Write("<td width=50>操作</td>");
            web.Write("</tr>");

            // Creation tool row: A=D1_3 opens the table creation form.
            web.Write("<tr class=bg5>");
            web.Write("<td align=center><b>创建MS SQL数据表</b></td>");
            web.Write("<td>一般在新开站时使用来创建系统的数据库表。</td>");
            web.Write("<td align=center>");
            web.Write("<a href=ObraLix.aspx?We=Admin_DB&A=D1_3&M=" + M + ">运行</a>");
            web.Write("</td>");
            web.Write("</tr>");

            // Copy tool row: A=D1_1 opens the copy form.
            web.Write("<tr class=bg5>");
            web.Write("<td align=center><b>数据互倒</b></td>");
            web.Write("<td>把数据在两种类型的数据库之间互倒。</td>");
            web.Write("<td align=center>");
            web.Write("<a href=ObraLix.aspx?We=Admin_DB&A=D1_1&M=" + M + ">运行</a>");
            web.Write("</td>");
            web.Write("</tr>");

            // Spare row with empty cells, followed by a thin spacer row.
            web.Write("<tr class=bg5>");
            web.Write("<td align=center><b></b></td>");
            web.Write("<td></td>");
            web.Write("<td align=center>");
            web.Write("</td>");
            web.Write("</tr>");

            web.Write("<tr class=bg5><td height=4 colspan=8></td></tr>");
            web.Write("</table>");

        }
        #endregion
        #endregion

        #region 数据互倒
        /// <summary>
        /// Copy tool page: the Tools frame with MenuDB in the right cell.
        /// </summary>
        void D1_1()
	    {
            Url_Check();
			Admin_Menu admin_Menu=new Admin_Menu();
			admin_Menu.LoginName=m_LoginName;
			admin_Menu.Top();
			admin_Menu.Begin();

			web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
			web.Write("<tr>");

			web.Write("<td width=200 valign=top class=left_td>");
			admin_Menu.Left();
			web.Write("</td>");

			web.Write("<td align=center width=80% valign=top class=left_td_right>");
			MenuDB();
			web.Write("</td>");

			web.Write("</tr>");
			web.Write("</table>");
	        admin_Menu.End();
	    }

		/// <summary>
		/// Table creation page: the Tools frame with MenuCreatDB in the right cell.
		/// </summary>
		void D1_3()
        {
            Url_Check();
			Admin_Menu admin_Menu=new Admin_Menu();
			admin_Menu.LoginName=m_LoginName;
			admin_Menu.Top();
			admin_Menu.Begin();

			web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
			web.Write("<tr>");

			web.Write("<td width=200 valign=top class=left_td>");
			admin_Menu.Left();
			web.Write("</td>");

			web.Write("<td align=center width=80% valign=top class=left_td_right>");
			MenuCreatDB();
			web.Write("</td>");

			web.Write("</tr>");
			web.Write("</table>");
	        admin_Menu.End();
	    }

		/// <summary>
		/// Writes the creation form. Two radio groups drive it: menu picks which row of table
		/// choices is visible, and Sel holds the chosen table code that D1_4 switches on. The form
		/// targets the Msg iframe written further down, so D1_4's result lines appear there instead
		/// of replacing the page.
		/// </summary>
		void MenuCreatDB()
		{
			web.Write("<script src=js/quarolin.js></script>");

			web.Write("<table width=100% class=bg1 cellspacing=1 cellpadding=4>");

			web.Write("<tr class=bg5><td colspan=8>");
			web.Write("<table width=100% ><tr><td>&nbsp;当前操作：工具宝库 </td></tr></table>");
			web.Write("</td></tr>");

			// target=Msg sends the post into the iframe named Msg. The form name L is what the
			// Menu script walks through.
			web.Write("<form name=L method=post action=ObraLix.aspx target=Msg>");
			web.Write("<tr class=bg5>");
			web.Write("<td colspan=8>");
			// Each menu value has to equal the ID of a choice row below, because the Menu script
			// hides rows by these values and shows one through getElementById.
			web.Write("<input type=radio name=menu value=Base onclick=Menu('Base') >基本&杂项&nbsp;&nbsp;&nbsp;&nbsp;");
			web.Write("<input type=radio name=menu value=User onclick=Menu('User') >基本帐号&nbsp;&nbsp;&nbsp;&nbsp;");
			web.Write("<input type=radio name=menu value=BBS onclick=Menu('BBS') >社区&nbsp;&nbsp;&nbsp;&nbsp;");
			web.Write("<input type=radio name=menu value=Avatar onclick=Menu('Avatar') >形象&nbsp;&nbsp;&nbsp;&nbsp;");
			web.Write("</td>");
			web.Write("</tr>");

			web.Write("<tr class=bg5>");
			web.Write("<td colspan=8>");
			web.Write("<table width=100% class=bg5 cellspacing=2 cellpadding=2>");
            // The choice rows start hidden. The short message table has code 1_5 in this form but
            // 1_2 in the copy form.
            web.Write("<tr class=bg1 ID=Base style=display:none >");
            web.Write("<td><input type=radio name=Sel value=1 >参数表</td>");
            web.Write("<td><input type=radio name=Sel value=1_1 >分类表</td>");
            web.Write("<td><input type=radio name=Sel value=1_2 >模版表</td>");
            web.Write("<td><input type=radio name=Sel value=1_3 >流水记录表</td>");
            web.Write("<td><input type=radio name=Sel value=1_4 >黑名单表</td>");
            web.Write("<td><input type=radio name=Sel value=1_5 >社区短消息表</td>");
			web.Write("</tr>");
			web.Write("<tr class=bg1 ID=User style=display:none >");
            web.Write("<td><input type=radio name=Sel value=4 >帐号索引表</td>");
            web.Write("<td><input type=radio name=Sel value=4_1 >帐号表</td>");
            web.Write("<td><input type=radio name=Sel value=4_2 >帐号注册资料表</td>");
            web.Write("<td><input type=radio name=Sel value=4_3 >帐号数值表</td>");
            web.Write("<td><input type=radio name=Sel value=4_4 >帐号保护中心表</td>");
            web.Write("<td><input type=radio name=Sel value=4_5 >权限分配方案表</td>");
            web.Write("<td><input type=radio name=Sel value=4_6 >管理员名单表</td>");
			web.Write("</tr>");
            web.Write("<tr class=bg1 ID=BBS style=display:none >");
            web.Write("<td><input type=radio name=Sel value=5 >主题表</td>");
            web.Write("<td><input type=radio name=Sel value=5_1 >贴子表</td>");
            web.Write("<td><input type=radio name=Sel value=5_2 >事件表</td>");
            web.Write("<td><input type=radio name=Sel value=5_3 >投票表</td>");
            web.Write("<td><input type=radio name=Sel value=5_4 >辩论主题表</td>");
            web.Write("<td><input type=radio name=Sel value=5_5 >辩论内容表</td>");
            web.Write("<td><input type=radio name=Sel value=5_6 >活动主题表</td>");
            web.Write("<td><input type=radio name=Sel value=5_7 >报名人选表</td>");
            web.Write("<td><input type=radio name=Sel value=5_8 >上传附件表</td>");
			web.Write("</tr>");
            web.Write("<tr class=bg1 ID=Avatar style=display:none >");
            web.Write("<td><input type=radio name=Sel value=6 >他人结帐记录表</td>");
            web.Write("<td><input type=radio name=Sel value=6_1 >形象初始设置表</td>");
            web.Write("<td><input type=radio name=Sel value=6_2 >形象大类表</td>");
            web.Write("<td><input type=radio name=Sel value=6_3 >形象小类表</td>");
            web.Write("<td><input type=radio name=Sel value=6_4 >形象图库表</td>");
            web.Write("<td><input type=radio name=Sel value=6_5 >我的物品表</td>");
			web.Write("</tr>");
			web.Write("</table>");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("<tr class=bg5><td height=4 colspan=8></td></tr>");

			web.Write("<tr class=bg5>");
			web.Write("<td colspan=8 align=center>");
            // The fixed action D1_4 routes the post to the creation handler; We and M travel back
            // through the hidden fields that follow.
            web.Write("<input type=hidden name=A value='D1_4'>");
			// ConvertToHTM10 is applied before the value goes into the single-quoted attribute.
			web.Write("<input type=hidden name=We value='"+str.ConvertToHTM10(web.ck("We"))+"'>");
			web.Write("<input type=hidden name=M value='"+str.ConvertToHTM10(web.ck("M"))+"'>");
			web.Write("<input type=submit value=' 确 定 '>");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</form>");
			web.Write("</table>");

			// Holder of the result iframe; OpenMsg and CloseMsg toggle it through the ID MSG.
			web.Write("<center><table width=100% bgcolor=#ffffff cellspacing=2 cellpadding=0 ID=MSG  style=display:none9>");
			web.Write("<td>");
			// Named Msg so that the form's target attribute finds it.
			web.Write("<iframe name=Msg taret=Msg src=about:blank marginwidth=0 marginheight=0 scrolling=no width=640 height=80 frameborder=0></iframe>");
			web.Write("</td>");
			web.Write("</table></center>");

			web.Write("<script>");
			// Client handler for the menu radios. It first hides every row named by a menu value,
			// then unchecks all Sel radios so no choice from a hidden row stays selected, then
			// shows row obj. Example: clicking User hides the Base, BBS and Avatar rows, clears
			// Sel and shows the User row.
			web.Write("function Menu(obj)");
			web.Write("{");
			web.Write("for(i=0;i<L.elements.length;i++)");
			web.Write("{");
			web.Write("a=L.elements[i];");
			web.Write("if(a.name=='menu'){document.getElementById(a.value).style.display='none';}");
			web.Write("}");
			web.Write("for(i=0;i<L.elements.length;i++)");
			web.Write("{");
			web.Write("a=L.elements[i];");
			web.Write("if(a.name=='Sel'){a.checked=false;}");
			web.Write("}");
			web.Write("document.getElementById(obj).style.display='';");
			web.Write("}");

			// Show and hide the result holder. In these pages, only MenuDB's submit button calls
			// OpenMsg, and no control calls CloseMsg.
			web.Write("function CloseMsg()");
			web.Write("{");
			web.Write("document.getElementById('MSG').style.display='none'");
			web.Write("}");
			web.Write("function OpenMsg()");
			web.Write("{");
			web.Write("document.getElementById('MSG').style.display=''");
			web.Write("}");
			web.Write("</script>");
		}
		/// <summary>
		/// Runs one creation statement against the database that Road.Read assigns to TableName and
		/// reports the outcome as a line of HTML. TableName only selects the connection and labels
		/// the message. D1_4 reuses one name for several statements, so the NB2 statements, for
		/// example, run on the connection looked up for QuaroLin_NB1.
		/// </summary>
		void CreatTable(string strSQL,string TableName)
		{

			//根据不同的表名在后台参数表上查询数据库地址信息
			string dbServer="";
			string dbFileName="";
			string dbDataName="";
			string dbUID="";
			string dbPWD="";

			EvviTor.Road road=new EvviTor.Road();
			EvviTor.dbType dbType1=EvviTor.dbType.MSSQL;//默认是MS SQLServer数据库
			// Road.Read fills server, file, database, user, password and type by ref. Only the MS
			// SQL fields are used below; the returned type isn't consulted, and statements always
			// go through MS_SQL.
			road.Read(TableName,ref dbServer,ref dbFileName,ref dbDataName,ref dbUID,ref dbPWD,ref dbType1);

			//执行目标端指定的SQL语句
			EvviTor.MS_SQL ms_SQL=new EvviTor.MS_SQL();
			ms_SQL.Server=dbServer;
			ms_SQL.DataName=dbDataName;
			ms_SQL.UID=dbUID;
			ms_SQL.PWD=dbPWD;
			// Conn sits outside the try, so an exception raised there doesn't become the failure
			// line.
			ms_SQL.Conn();
			string dbConn=ms_SQL.ConnGet;
			try
            {
				// An exception from Write is caught below and reported as a failure line, and D1_4
				// goes on with its next statement.
				ms_SQL.Write(strSQL);
				web.Write("操作"+TableName+"成功！<br>");
			} 
			catch(Exception err)
            {
				// The exception detail is not shown; only the table name appears in the failure
				// line.
				web.Write("操作"+TableName+"时失败！<br>");
			} 
		}
		/// <summary>
		/// Creation handler, answering inside the Msg iframe. It reads the posted Sel and runs the
		/// statements DBN returns for that code through CreatTable, one result line per statement.
		/// Codes that include an index or a second table run two or four statements.
		/// </summary>
		void D1_4()
		{
            Url_Check();
            M = web.ck("M");
            We = web.ck("We");
            Sel = web.ck("Sel");	

			// No choice checked: the alert is written and the method returns before the message
			// body opens.
			if (Sel=="")
			{
				web.Write("<script>alert('请选择一项功能！')</script>");
				return;
			}
			// Opens the red message block that holds CreatTable's result lines.
			web.Write("<body>");
            web.Write("<div style=padding:4;font-size:12;color:#f00 >");
			// DBN supplies the statement text; its Get methods are called only at the moment each
			// statement is needed.
			EvviTor.DBN DBN=new EvviTor.DBN();
			string TableName;
			// A Sel value with no case writes only the opening body and div.
			switch(Sel)
			{
				case "1":  //参数表
					TableName="QuaroLin_S1";
					CreatTable(DBN.GetS1_MSSQL(),TableName);
					break;
				// Four statements share one lookup name: NB1 and its index, then NB2 and its
				// index, all routed by QuaroLin_NB1.
				case "1_1": //分类主表
					TableName="QuaroLin_NB1";
					CreatTable(DBN.GetNB1_MSSQL(),TableName);
					CreatTable(DBN.GetNB1_Index_MSSQL(),TableName);
					CreatTable(DBN.GetNB2_MSSQL(),TableName);
					CreatTable(DBN.GetNB2_Index_MSSQL(),TableName);
					
					break;
				case "1_2":  //模版表
					// The Code1 and Code2 statements are both routed by the QuaroLin_Code1 lookup.
					TableName="QuaroLin_Code1";
					CreatTable(DBN.GetCode1_MSSQL(),TableName);
					CreatTable(DBN.GetCode2_MSSQL(),TableName);
					
					break;
				case "1_3":
					TableName="QuaroLin_S2";
					CreatTable(DBN.GetS2_MSSQL(),TableName);				
					break;
				case "1_4":
					TableName="QuaroLin_S3";
					CreatTable(DBN.GetS3_MSSQL(),TableName);					
					break;
				case "1_5":  //社区短消息表
					TableName="QuaroLin_M1";
					// Numbered variants take the argument "0"; this code is 1_5 here but 1_2 in
					// the copy form.
					CreatTable(DBN.GetM1_X_MSSQL("0"),TableName); //分表
					break;
				case "4":  //索引表
					TableName="QuaroLin_U1";
					CreatTable(DBN.GetU1_MSSQL(),TableName);
					break;
				// Codes 4 and 4_1 share the QuaroLin_U1 lookup name: 4 runs GetU1_MSSQL, 4_1 the
				// numbered GetU1_X_MSSQL("0").
				case "4_1":
					TableName="QuaroLin_U1";
					CreatTable(DBN.GetU1_X_MSSQL("0"),TableName);
					break;
				case "4_2":
					TableName="QuaroLin_U2";
					CreatTable(DBN.GetU2_X_MSSQL("0"),TableName);
					// The numbered table statement is followed by its index statement, both with
					// "0".
					CreatTable(DBN.GetU2_X_Index_MSSQL("0"),TableName);
					break;
				case "4_3":
					TableName="QuaroLin_U3";
					CreatTable(DBN.GetU3_X_MSSQL("0"),TableName);
					CreatTable(DBN.GetU3_X_Index_MSSQL("0"),TableName);
					break;
				case "4_4":
					TableName="QuaroLin_U4";
					CreatTable(DBN.GetU4_X_MSSQL("0"),TableName);
					break;
				case "4_5":
					TableName="QuaroLin_U5";
					CreatTable(DBN.GetU5_MSSQL(),TableName);
					break;
				case "4_6":
					TableName="QuaroLin_U6";
					CreatTable(DBN.GetU6_MSSQL(),TableName);
					break;
				case "5":  //主题表
					TableName="QuaroLin_B1";
					// Codes 5 and 5_1 each run a table statement and an index statement with "0".
					CreatTable(DBN.GetB1_MSSQL("0"),TableName); //分表
					CreatTable(DBN.GetB1_Index_MSSQL("0"),TableName); //分表索引
					break;
				case "5_1":  //主题表
					TableName="QuaroLin_B2";
					CreatTable(DBN.GetB2_MSSQL("0"),TableName); //分表
					CreatTable(DBN.GetB2_Index_MSSQL("0"),TableName); //分表索引
					break;
				case "5_2":  //主题表
					TableName="QuaroLin_B3";
					CreatTable(DBN.GetB3_MSSQL(),TableName);
					break;
				case "5_3":  //贴子表
					TableName="QuaroLin_T1";
					CreatTable(DBN.GetT1_MSSQL("0"),TableName); //分表
					break;
				case "5_4":  //辩论主题
					TableName="QuaroLin_A1";
					CreatTable(DBN.GetA1_MSSQL("0"),TableName); //分表
					break;
				case "5_5":  //辩论内容
					TableName="QuaroLin_A2";
					CreatTable(DBN.GetA2_MSSQL("0"),TableName); //分表
					break;
				case "5_6":  //活动主题
					TableName="QuaroLin_F1";
					CreatTable(DBN.GetF1_X_MSSQL("0"),TableName); //分表
					break;
				case "5_7":  //报名人选(活动)
					TableName="QuaroLin_F2";
					CreatTable(DBN.GetF2_X_MSSQL("0"),TableName); //分表
					break;
				case "5_8":  //附件(活动)
					TableName="QuaroLin_F3";
					CreatTable(DBN.GetF3_X_MSSQL("0"),TableName); //分表
					break;
				// In the Show group, only 6_5 has a numbered variant.
				case "6":  //结账中心主表
					TableName="QuaroLin_Show";
					CreatTable(DBN.GetShow_MSSQL(),TableName);
					break;
				case "6_1":  //初始化设置表
					TableName="QuaroLin_Show1";
					CreatTable(DBN.GetShow1_MSSQL(),TableName);
					break;
				case "6_2":  //形象大类
					TableName="QuaroLin_Show2";
					CreatTable(DBN.GetShow2_MSSQL(),TableName);
					break;
				case "6_3":  //形象小类
					TableName="QuaroLin_Show3";
					CreatTable(DBN.GetShow3_MSSQL(),TableName);
					break;
				case "6_4":  //形象图库
					TableName="QuaroLin_Show4";
					CreatTable(DBN.GetShow4_MSSQL(),TableName);
					break;
				case "6_5":  //物品表
					TableName="QuaroLin_Show5";
					CreatTable(DBN.GetShow5_X_MSSQL("0"),TableName); //分表
					break;
            }
        }
        #endregion

        #region 数据转换界面  MenuDB
        /// <summary>
        /// Writes the copy form: source and target kind, batch size, start table number, a
        /// two-level table picker, and the Msg iframe where D1_2_Post and the chained D1_2 requests
        /// report. The hidden A field starts the run at D1_2_Post. The GoOn hidden field is filled
        /// from inside the iframe by Refresh, so the resume button can reload the last batch URL.
        /// </summary>
        void MenuDB()
        {
            web.Write("<script src=js/quarolin.js></script>");

            web.Write("<table width=100% class=bg1 cellspacing=1 cellpadding=4>");

            web.Write("<tr class=bg5><td colspan=8>");
            web.Write("<table width=100% ><tr><td>&nbsp;当前操作：工具宝库 </td></tr></table>");
            web.Write("</td></tr>");

            // Posts into the Msg iframe. L is the form name that the script Refresh writes reaches
            // as parent.document.L.
            web.Write("<form name=L method=post action=ObraLix.aspx target=Msg>");
            web.Write("<tr class=bg5>");
            web.Write("<td width=50%>");

            web.Write("<table width=100% class=bg1 cellspacing=1 cellpadding=2>");
            web.Write("<tr class=bg5>");
            web.Write("<td align=right>数据来源：</td>");
            web.Write("<td>");
            // Value 1 means MS SQL and 2 means Access in both groups; D1_2 and dbWrite rely on
            // these codes.
            web.Write("<input type=radio name=dbSource value=1 >MSSQL &nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=radio name=dbSource value=2 >Access");
            web.Write("</td>");
            web.Write("</tr>");

            web.Write("<tr class=bg5>");
            web.Write("<td align=right>目标地点：</td>");
            web.Write("<td>");
            web.Write("<input type=radio name=dbTarget value=1 >MSSQL &nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=radio name=dbTarget value=2 >Access");
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");

            web.Write("</td>");
            web.Write("<td>");

            web.Write("<table width=100% class=bg1 cellspacing=1 cellpadding=2>");
            web.Write("<tr class=bg5>");
            // Batch size, proposed as 5; becomes dbMax and bounds each batch through IsEnd.
            web.Write("<td>每次转换：<input size=4 name=dbMax value='5' maxlength=3 onKeyPress=isnum()> 条记录&nbsp;&nbsp;</td>");
			// First numbered table to copy; with 0 the run starts at the table with suffix _0.
			web.Write("<td>开始表号：<input size=4 name=dbNo value='0' maxlength=3 onKeyPress=isnum()> &nbsp;&nbsp;</td>");
			web.Write("<td></td>");
			web.Write("</tr>");

			web.Write("<tr class=bg5>");
			web.Write("</tr>");
			web.Write("</table>");

			web.Write("</td>");
			web.Write("</tr>");

			web.Write("<tr class=bg5>");
			web.Write("<td colspan=8>");
            // The menu values must match the row IDs below (Base, MB, NB, User, BBS, Avatar) for
            // the Menu script to show the right row.
            web.Write("<input type=radio name=menu value=Base onclick=Menu('Base') >基本&杂项&nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=radio name=menu value=MB onclick=Menu('MB') >模版&nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=radio name=menu value=NB onclick=Menu('NB') >分类&nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=radio name=menu value=User onclick=Menu('User') >基本帐号&nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=radio name=menu value=BBS onclick=Menu('BBS') >社区&nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=radio name=menu value=Avatar onclick=Menu('Avatar') >形象&nbsp;&nbsp;&nbsp;&nbsp;");
			web.Write("</td>");
			web.Write("</tr>");

			web.Write("<tr class=bg5>");
			web.Write("<td colspan=8>");
			web.Write("<table width=100% class=bg5 cellspacing=2 cellpadding=2>");

			// Base holds 1 (the parameter table) and 1_2 (short messages, a numbered table).
			web.Write("<tr class=bg1 ID=Base style=display:none >");
            web.Write("<td><input type=radio name=Sel value=1 >参数</td>");
            web.Write("<td><input type=radio name=Sel value=1_2 >社区短消息</td>");
			web.Write("</tr>");

			web.Write("<tr class=bg1 ID=MB style=display:none >");
			web.Write("<td colspan=8>");
			web.Write("<table width=100% class=bg5 cellspacing=2 cellpadding=2>");
			web.Write("<tr class=bg1>");
            // 2 copies every Code1 row. 2_0 to 2_9 copy only rows whose Code1_1 equals the digit
            // after the underscore; 2_3, for instance, selects Code1_1 equal to '3'.
            web.Write("<td><input type=radio name=Sel value=2 >所有模版</td>");
            web.Write("<td><input type=radio name=Sel value=2_0 >自定义模版</td>");
            web.Write("<td><input type=radio name=Sel value=2_1 >杂页模版</td>");
            web.Write("<td><input type=radio name=Sel value=2_2 >系统共享模版</td>");
            web.Write("<td><input type=radio name=Sel value=2_3 >用户中心模版</td>");
            web.Write("<td><input type=radio name=Sel value=2_4 >论坛模版</td>");
			web.Write("</tr><tr class=bg1>");
            web.Write("<td><input type=radio name=Sel value=2_5 >文章系统模版</td>");
            web.Write("<td><input type=radio name=Sel value=2_6 >个人主页模版</td>");
            web.Write("<td><input type=radio name=Sel value=2_7 >虚拟型象模版</td>");
            web.Write("<td><input type=radio name=Sel value=2_8 >短消息模版</td>");
            web.Write("<td><input type=radio name=Sel value=2_9 >首页模版</td>");
			web.Write("</tr>");
			web.Write("</table>");
			web.Write("</td>");
			web.Write("</tr>");

			web.Write("<tr class=bg1 ID=NB style=display:none >");
			web.Write("<td colspan=8>");
			web.Write("<table width=100% class=bg5 cellspacing=2 cellpadding=2>");
			web.Write("<tr class=bg1>");
            // 3 copies every NB1 row; 3_0 to 3_5 filter on NB1_1 in the same way.
            web.Write("<td><input type=radio name=Sel value=3 >所有分类</td>");
            web.Write("<td><input type=radio name=Sel value=3_0 >模版分类</td>");
            web.Write("<td><input type=radio name=Sel value=3_1 >论坛系统分类</td>");
            web.Write("<td><input type=radio name=Sel value=3_2 >文章系统分类</td>");
            web.Write("<td><input type=radio name=Sel value=3_3 >下载系统分类</td>");
            web.Write("<td><input type=radio name=Sel value=3_4 >虚拟形象系统分类</td>");
			web.Write("</tr><tr class=bg1>");
            web.Write("<td><input type=radio name=Sel value=3_5 >企业系统分类</td>");
			web.Write("</tr>");
			web.Write("</table>");
			web.Write("</td>");
			web.Write("</tr>");

			// User codes: 4, 4_5 and 4_6 are single tables; 4_1 to 4_4 are numbered tables walked
			// from dbNo up to TableNoMax.
			web.Write("<tr class=bg1 ID=User style=display:none >");
            web.Write("<td><input type=radio name=Sel value=4 >帐号索引</td>");
            web.Write("<td><input type=radio name=Sel value=4_1 >帐号</td>");
            web.Write("<td><input type=radio name=Sel value=4_2 >帐号注册资料</td>");
            web.Write("<td><input type=radio name=Sel value=4_3 >帐号数值</td>");
            web.Write("<td><input type=radio name=Sel value=4_4 >帐号保护中心</td>");
            web.Write("<td><input type=radio name=Sel value=4_5 >权限分配方案</td>");
            web.Write("<td><input type=radio name=Sel value=4_6 >管理员名单</td>");
			web.Write("</tr>");

			// BBS codes: all are numbered tables except 5_2.
			web.Write("<tr class=bg1 ID=BBS style=display:none >");
            web.Write("<td><input type=radio name=Sel value=5 >主题</td>");
            web.Write("<td><input type=radio name=Sel value=5_1 >贴子</td>");
            web.Write("<td><input type=radio name=Sel value=5_2 >事件</td>");
            web.Write("<td><input type=radio name=Sel value=5_3 >投票</td>");
            web.Write("<td><input type=radio name=Sel value=5_4 >辩论主题</td>");
            web.Write("<td><input type=radio name=Sel value=5_5 >辩论内容</td>");
            web.Write("<td><input type=radio name=Sel value=5_6 >活动主题</td>");
            web.Write("<td><input type=radio name=Sel value=5_7 >报名人选</td>");
            web.Write("<td><input type=radio name=Sel value=5_8 >上传附件</td>");
			web.Write("</tr>");

			// Avatar codes: only 6_5 is a numbered table.
			web.Write("<tr class=bg1 ID=Avatar style=display:none >");
            web.Write("<td><input type=radio name=Sel value=6 >他人结帐记录</td>");
            web.Write("<td><input type=radio name=Sel value=6_1 >形象初始设置</td>");
            web.Write("<td><input type=radio name=Sel value=6_2 >形象大类</td>");
            web.Write("<td><input type=radio name=Sel value=6_3 >形象小类</td>");
            web.Write("<td><input type=radio name=Sel value=6_4 >形象图库</td>");
            web.Write("<td><input type=radio name=Sel value=6_5 >我的物品</td>");
			web.Write("</tr>");

			web.Write("</table>");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("<tr class=bg5><td height=4 colspan=8></td></tr>");

			web.Write("<tr class=bg5>");
			web.Write("<td colspan=8 align=center>");
            // Starts the run at D1_2_Post; later batches use A=D1_2 from the continuation URL. No
            // ClearData field is sent, so the first write of the run empties the target table.
            web.Write("<input type=hidden name=A value='D1_2_Post'>");
			web.Write("<input type=hidden name=We value='"+str.ConvertToHTM10(web.ck("We"))+"'>");
			web.Write("<input type=hidden name=M value='"+str.ConvertToHTM10(web.ck("M"))+"'>");
			// Filled by the script Refresh writes into each iframe response; holds the URL of the
			// next batch.
			web.Write("<input type=hidden name=GoOn value=''>");
			// Resume: loads the last stored continuation URL into the iframe, which picks up at
			// the recorded dbBegin and dbNo.
			web.Write("<input type=button value='续转操作' onclick=Msg.location=L.GoOn.value >&nbsp;&nbsp;&nbsp;&nbsp;");
			// Shows the hidden result holder before the post lands in it.
			web.Write("<input type=submit value=' 确 定 ' onclick=OpenMsg()>");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</form>");

			web.Write("</table>");

			web.Write("<center><table width=100% bgcolor=#ffffff cellspacing=2 cellpadding=0 ID=MSG  style=display:none9>");
			web.Write("<td>");
			web.Write("<iframe name=Msg taret=Msg src=about:blank marginwidth=0 marginheight=0 scrolling=no width=640 height=80 frameborder=0></iframe>");
			web.Write("</td>");
			web.Write("</table></center>");

			// The same client handler as in MenuCreatDB, here covering six menu rows.
			web.Write("<script>");
			web.Write("function Menu(obj)");
			web.Write("{");
			web.Write("for(i=0;i<L.elements.length;i++)");
			web.Write("{");
			web.Write("a=L.elements[i];");
			web.Write("if(a.name=='menu'){document.getElementById(a.value).style.display='none';}");
			web.Write("}");
			web.Write("for(i=0;i<L.elements.length;i++)");
			web.Write("{");
			web.Write("a=L.elements[i];");
			web.Write("if(a.name=='Sel'){a.checked=false;}");
			web.Write("}");
			web.Write("document.getElementById(obj).style.display='';");
			web.Write("}");

			web.Write("function CloseMsg()");
			web.Write("{");
			web.Write("document.getElementById('MSG').style.display='none'");
			web.Write("}");
			web.Write("function OpenMsg()");
			web.Write("{");
			web.Write("document.getElementById('MSG').style.display=''");
			web.Write("}");
			web.Write("</script>");
        }
        #endregion

        #region 数据转换执行过程
        /// <summary>
        /// Drops the cached row count and its flag, so the next Get_dbTotal_* call counts the
        /// source table again. Called at the start of a run and when Message moves on to the next
        /// numbered table.
        /// </summary>
        void ClearSession()
        {
			web.SessionClear("dbTotal");
			web.SessionClear("dbTotal_YN");
        }
		/// <summary>
		/// Starts a copy run. It clears the cached count, reads and checks the form, and looks up
		/// TableNoMax for numbered tables. It then writes the first continuation through Refresh
		/// instead of copying anything; the copying happens in D1_2 when the meta refresh fires.
		/// </summary>
		void D1_2_Post()
        {
            Url_Check();
			// Comes before any count, so a new run never reuses the previous run's dbTotal.
			ClearSession();

            M = web.ck("M");
            We = web.ck("We");
            Sel = web.ck("Sel");
			dbSource=web.ck("dbSource");
			dbTarget=web.ck("dbTarget");
			ClearData=web.ck("ClearData");
			// Each number is converted on its own. A value whose conversion throws leaves the
			// field as it was: 0, or 10 for dbMax. The copy form sends no dbBegin or TableNoMax
			// field, so both start at 0.
			string strNum=web.ck("dbBegin");
			try
            {
				dbBegin=Convert.ToInt32(strNum);
			}
			catch(Exception err)
			{

			}
			strNum=web.ck("dbMax");
			try
            {
				dbMax=Convert.ToInt32(strNum);
			}
			catch(Exception err)
			{

			}
			strNum=web.ck("dbNo");
			try
            {
				dbNo=Convert.ToInt32(strNum);
			}
			catch(Exception err)
			{

			}
			strNum=web.ck("TableNoMax");
			try
            {
				TableNoMax=Convert.ToInt32(strNum);
			}
			catch(Exception err)
			{

			}
			
			// The checks run in this order: source, target, same kind, then table. Each failure
			// writes an alert into the iframe and returns before Refresh, so no chain starts.
			if (dbSource=="")
			{
				web.Write("<script>alert('请选择一个数据来源')</script>");
				return;
			}
			if (dbTarget=="")
			{
				web.Write("<script>alert('请选择一个目标地点')</script>");
				return;
			}
            // Equal source and target kinds are refused with the same alert text as a missing
            // source.
            if (dbSource == dbTarget)
            {
				web.Write("<script>alert('请选择一个数据来源')</script>");
				return;
			}
			if (Sel=="")
            {
				web.Write("<script>alert('请选择一项功能！')</script>");
				return;
			}
			// TableRead fills three values by ref; TableNoMax is the one that Refresh carries
			// forward in the URL.
			string dbConfig="";
			int dbConfig1=200000;
			int dbConfig2=0;
            // Exactly the Sel codes that D1_2 maps to a name with a dbNo suffix have a case here.
            // Codes of one table group share a key: 5_4 and 5_5 both read "27". Other codes keep
            // TableNoMax from the request.
            switch (Sel)
            {
                case "1_2":
                case "4_1":
                case "4_2":
                case "4_3":
                case "4_4":
                case "6_5":
                    dbConfig = "29";
				    cfg.TableRead(dbConfig,ref dbConfig1,ref dbConfig2,ref TableNoMax);
                    break;
                case "5":
                case "5_1":
					dbConfig="24";
					cfg.TableRead(dbConfig,ref dbConfig1,ref dbConfig2,ref TableNoMax);
                    break;
                case "5_3":
					dbConfig="25";
					cfg.TableRead(dbConfig,ref dbConfig1,ref dbConfig2,ref TableNoMax);
                    break;
                case "5_4":
                case "5_5":
					dbConfig="27";
					cfg.TableRead(dbConfig,ref dbConfig1,ref dbConfig2,ref TableNoMax);
                    break;
                case "5_6":
                case "5_7":
					dbConfig="26";
					cfg.TableRead(dbConfig,ref dbConfig1,ref dbConfig2,ref TableNoMax);
                    break;
                case "5_8":
					dbConfig="41";
					cfg.TableRead(dbConfig,ref dbConfig1,ref dbConfig2,ref TableNoMax);
                    break;
            }
            // Writes the first continuation URL (dbBegin 0 and Total 0 unless the request said
            // otherwise) and the meta refresh that loads it.
            Refresh();
        }
		#endregion

		#region 数据转换总界面
		/// <summary>
		/// Copies one batch per request. It rebuilds the state from the URL and picks the source
		/// table and select text for Sel, adding the dbNo suffix for numbered tables. It then looks
		/// up the connection by that table name, counts the rows once per run, sets the batch end
		/// with IsEnd, and lets the matching reader copy rows dbBegin up to dbCopy. Message then
		/// reports progress and writes the next URL.
		/// </summary>
		void D1_2()
        {
            // Checked on every batch, not only on the first post.
            Url_Check();


            M = web.ck("M");
            We = web.ck("We");
            Sel = web.ck("Sel");	
			dbSource=web.ck("dbSource");
			dbTarget=web.ck("dbTarget");
			ClearData=web.ck("ClearData");
			// The same tolerant conversion as in D1_2_Post, plus Total, which only the
			// continuation URL carries.
			string strNum=web.ck("dbBegin");
			try
            {
				dbBegin=Convert.ToInt32(strNum);
			}
			catch(Exception err)
			{

			}
			strNum=web.ck("dbMax");
			try
            {
				dbMax=Convert.ToInt32(strNum);
			}
			catch(Exception err)
			{

			}
			strNum=web.ck("dbNo");
			try
            {
				dbNo=Convert.ToInt32(strNum);
			}
			catch(Exception err)
			{

			}
			strNum=web.ck("TableNoMax");
			try
            {
				TableNoMax=Convert.ToInt32(strNum);
			}
			catch(Exception err)
			{

			}
			strNum=web.ck("Total");
			try
            {
				Total=Convert.ToInt32(strNum);
			}
			catch(Exception err)
			{

			}
			
			// D1_2_Post's checks repeat here, so an edited continuation URL still can't pass an
			// empty source or target, or two equal kinds.
			if (dbSource=="")
			{
				web.Write("<script>alert('请选择一个数据来源')</script>");
				return;
			}
			if (dbTarget=="")
			{
				web.Write("<script>alert('请选择一个目标地点')</script>");
				return;
			}
            if (dbSource == dbTarget)
            {
				web.Write("<script>alert('请选择一个数据来源')</script>");
				return;
			}
			if (Sel=="")
            {
				web.Write("<script>alert('请选择一项功能！')</script>");
				return;
			}
			// Here dbConfig carries the select statement that is handed to the reader.
			string dbConfig="";
			string dbTable="";
			string dbFile="";
			string dbServer="";
			string dbDataName="";
			string dbUID="";
			string dbPWD="";
			string dbConn="";

			//根据不同的表名在后台参数表上查询数据库地址信息
			EvviTor.Road road=new EvviTor.Road();
			EvviTor.dbType dbType1=EvviTor.dbType.MSSQL;//默认是MS SQLServer数据库
            // dbWhere is kept apart from the select so the count in Get_dbTotal_* uses the same
            // filter. It starts with a space because it is appended straight after the table name.
            string dbWhere = "";
            switch (Sel)
            {
                case "1":
                    dbTable = "QuaroLin_S1";
                    dbConfig = "select * from " + dbTable;
                    break;
                case "1_2":
                    // Numbered table: the name is the prefix plus dbNo, so dbNo 2 gives
                    // QuaroLin_M1_2.
                    dbTable = "QuaroLin_M1_" + dbNo;
                    dbConfig = "select * from " + dbTable;
                    break;
                case "2":
                    dbTable = "QuaroLin_Code1";
                    dbConfig = "select * from " + dbTable;
                    break;
                // Subset codes add a filter on Code1_1: 2_0 keeps rows with Code1_1 equal to '0',
                // and 2_1 to 2_9 follow the same pattern with their own digit.
                case "2_0":
                    dbTable = "QuaroLin_Code1";
                    dbWhere = " where Code1_1='0'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "2_1":
                    dbTable = "QuaroLin_Code1";
                    dbWhere = " where Code1_1='1'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "2_2":
                    dbTable = "QuaroLin_Code1";
                    dbWhere = " where Code1_1='2'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "2_3":
                    dbTable = "QuaroLin_Code1";
                    dbWhere = " where Code1_1='3'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "2_4":
                    dbTable = "QuaroLin_Code1";
                    dbWhere = " where Code1_1='4'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "2_5":
                    dbTable = "QuaroLin_Code1";
                    dbWhere = " where Code1_1='5'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "2_6":
                    dbTable = "QuaroLin_Code1";
                    dbWhere = " where Code1_1='6'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "2_7":
                    dbTable = "QuaroLin_Code1";
                    dbWhere = " where Code1_1='7'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "2_8":
                    dbTable = "QuaroLin_Code1";
                    dbWhere = " where Code1_1='8'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "2_9":
                    dbTable = "QuaroLin_Code1";
                    dbWhere = " where Code1_1='9'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "3":
                    dbTable = "QuaroLin_NB1";
                    dbConfig = "select * from " + dbTable;
                    break;
                // NB1 subsets filter on NB1_1 in the same way; 3_5 keeps rows with NB1_1 equal to
                // '5'.
                case "3_0":
                    dbTable = "QuaroLin_NB1";
                    dbWhere = " where NB1_1='0'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "3_1":
                    dbTable = "QuaroLin_NB1";
                    dbWhere = " where NB1_1='1'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "3_2":
                    dbTable = "QuaroLin_NB1";
                    dbWhere = " where NB1_1='2'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "3_3":
                    dbTable = "QuaroLin_NB1";
                    dbWhere = " where NB1_1='3'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "3_4":
                    dbTable = "QuaroLin_NB1";
                    dbWhere = " where NB1_1='4'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                case "3_5":
                    dbTable = "QuaroLin_NB1";
                    dbWhere = " where NB1_1='5'";
                    dbConfig = "select * from " + dbTable + dbWhere;
                    break;
                // 4 reads the single table QuaroLin_U1; 4_1 reads the numbered QuaroLin_U1_
                // tables.
                case "4":
                    dbTable = "QuaroLin_U1";
                    dbConfig = "select * from " + dbTable;
                    break;
                case "4_1":
                    dbTable = "QuaroLin_U1_" + dbNo;
                    dbConfig = "select * from " + dbTable;
                    break;
                case "4_2":
                    dbTable = "QuaroLin_U2_" + dbNo;
                    dbConfig = "select * from " + dbTable;
                    break;
                case "4_3":
                    dbTable = "QuaroLin_U3_" + dbNo;
                    dbConfig = "select * from " + dbTable;
                    break;
                case "4_4":
                    dbTable = "QuaroLin_U4_" + dbNo;
                    dbConfig = "select * from " + dbTable;
                    break;
                case "4_5":
                    dbTable = "QuaroLin_U5";
                    dbConfig = "select * from " + dbTable;
                    break;
                case "4_6":
                    dbTable = "QuaroLin_U6";
                    dbConfig = "select * from " + dbTable;
                    break;
                // Numbered BBS tables: dbNo 0 gives QuaroLin_B1_0, and each later number its own
                // table.
                case "5": //BBS主题主表
                    dbTable = "QuaroLin_B1_" + dbNo;
                    dbConfig = "select * from " + dbTable;
                    break;
                case "5_1":
                    dbTable = "QuaroLin_B2_" + dbNo;
                    dbConfig = "select * from " + dbTable;
                    break;
                case "5_2":
                    dbTable = "QuaroLin_B3";
                    dbConfig = "select * from " + dbTable;
                    break;
                case "5_3":
                    dbTable = "QuaroLin_T1_" + dbNo;
                    dbConfig = "select * from " + dbTable;
                    break;
                case "5_4":
                    dbTable = "QuaroLin_A1_" + dbNo;
                    dbConfig = "select * from " + dbTable;
                    break;
                case "5_5":
                    dbTable = "QuaroLin_A2_" + dbNo;
                    dbConfig = "select * from " + dbTable;
                    break;
                case "5_6":
                    dbTable = "QuaroLin_F1_" + dbNo;
                    dbConfig = "select * from " + dbTable;
                    break;
                case "5_7":
                    dbTable = "QuaroLin_F2_" + dbNo;
                    dbConfig = "select * from " + dbTable;
                    break;
                case "5_8":
                    dbTable = "QuaroLin_F3_" + dbNo;
                    dbConfig = "select * from " + dbTable;
                    break;
                case "6":
                    dbTable = "QuaroLin_Show";
                    dbConfig = "select * from " + dbTable;
                    break;
                case "6_1":
                    dbTable = "QuaroLin_Show1";
                    dbConfig = "select * from " + dbTable;
                    break;
                case "6_2":
                    dbTable = "QuaroLin_Show2";
                    dbConfig = "select * from " + dbTable;
                    break;
                case "6_3":
                    dbTable = "QuaroLin_Show3";
                    dbConfig = "select * from " + dbTable;
                    break;
                case "6_4":
                    dbTable = "QuaroLin_Show4";
                    dbConfig = "select * from " + dbTable;
                    break;
                case "6_5"://物品表
                    dbTable = "QuaroLin_Show5_" + dbNo;
                    dbConfig = "select * from " + dbTable;
                    break;
            }
        	// The connection is looked up by the source table name, dbNo suffix included. One
        	// Road.Read entry supplies both the MS SQL fields and the Access file name; this
        	// method uses the one for the source kind, and the Write methods look the name up
        	// again for the target kind.
        	road.Read(dbTable,ref dbServer,ref dbFile,ref dbDataName,ref dbUID,ref dbPWD,ref dbType1);
			//定位数据来源库
			if (dbSource=="1")//来源： MSSQL数据库
            {
                // MS SQL source: the table is counted through MS_SQL, and the reader opens its own
                // SqlConnection from the ConnGet string.
                EvviTor.MS_SQL ms_SQL = new EvviTor.MS_SQL();
                ms_SQL.Server = dbServer;
                ms_SQL.DataName = dbDataName;
                ms_SQL.UID = dbUID;
                ms_SQL.PWD = dbPWD;
                ms_SQL.Conn();
                dbConn = ms_SQL.ConnGet;
                // Each case calls the count first, then IsEnd, then the reader. IsEnd needs
                // dbTotal from the count, and the reader needs dbCopy from IsEnd.
                switch (Sel)
                {
                    case "1":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        S1_ReadSQL(dbConfig, dbConn);
                        break;
                    case "1_2":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        M1_ReadSQL(dbConfig, dbConn);
                        break;
                    case "2"://模版
                    case "2_0":
                    case "2_1":
                    case "2_2":
                    case "2_3":
                    case "2_4":
                    case "2_5":
                    case "2_6":
                    case "2_7":
                    case "2_8":
                    case "2_9":
                        // The three-argument overload passes dbWhere, so a subset's count matches
                        // its filtered select.
                        Get_dbTotal_SQL(dbWhere, dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        Code1_ReadSQL(dbConfig, dbConn);
                        break;
                    case "3"://分类
                    case "3_0":
                    case "3_1":
                    case "3_2":
                    case "3_3":
                    case "3_4":
                    case "3_5":
                        Get_dbTotal_SQL(dbWhere, dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        NB1_ReadSQL(dbConfig, dbConn);
                        break;
                    case "4":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        U1_ReadSQL(dbConfig, dbConn);
                        break;
                    case "4_1":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        U1_X_ReadSQL(dbConfig, dbConn);
                        break;
                    case "4_2":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        U2_X_ReadSQL(dbConfig, dbConn);
                        break;
                    case "4_3":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        U3_X_ReadSQL(dbConfig, dbConn);
                        break;
                    case "4_4":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        U4_X_ReadSQL(dbConfig, dbConn);
                        break;
                    case "4_5":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        U5_ReadSQL(dbConfig, dbConn);
                        break;
                    case "4_6":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        U6_ReadSQL(dbConfig, dbConn);
                        break;
                    case "5":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        B1_ReadSQL(dbConfig, dbConn);
                        break;
                    case "5_1":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        B2_ReadSQL(dbConfig, dbConn);
                        break;
                    case "5_2":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        B3_ReadSQL(dbConfig, dbConn);
                        break;
                    case "5_3":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        T1_ReadSQL(dbConfig, dbConn);
                        break;
                    case "5_4":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        A1_ReadSQL(dbConfig, dbConn);
                        break;
                    case "5_5":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        A2_ReadSQL(dbConfig, dbConn);
                        break;
                    case "5_6":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        F1_ReadSQL(dbConfig, dbConn);
                        break;
                    case "5_7":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        F2_ReadSQL(dbConfig, dbConn);
                        break;
                    case "5_8":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        F3_ReadSQL(dbConfig, dbConn);
                        break;
                    case "6":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        Show_ReadSQL(dbConfig, dbConn);
                        break;
                    case "6_1":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        Show1_ReadSQL(dbConfig, dbConn);
                        break;
                    case "6_2":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        Show2_ReadSQL(dbConfig, dbConn);
                        break;
                    case "6_3":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        Show3_ReadSQL(dbConfig, dbConn);
                        break;
                    case "6_4":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        Show4_ReadSQL(dbConfig, dbConn);
                        break;
                    case "6_5":
                        Get_dbTotal_SQL(dbTable, ms_SQL);//总记录数
                        IsEnd();//检查计数
                        Show5_ReadSQL(dbConfig, dbConn);
                        break;
                }
            }
            // Access source: the same sequence, with the file name from Road.Read and OleDb
            // readers. The two source checks are separate ifs, so a dbSource other than 1 or 2
            // copies nothing and goes straight to Message.
            if (dbSource == "2")//来源：Access数据库
            {

                EvviTor.MDB mdb = new EvviTor.MDB();
                mdb.FileName = dbFile;
                mdb.Conn();
                dbConn = mdb.ConnGet;
                switch (Sel)
                {
                    case "1": //在这里执行SQL语句,读取Access数据库
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        S1_ReadMDB(dbConfig, dbConn);
                        break;
                    case "1_2":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        M1_ReadMDB(dbConfig, dbConn);
                        break;
                    case "2"://模版
                    case "2_0":
                    case "2_1":
                    case "2_2":
                    case "2_3":
                    case "2_4":
                    case "2_5":
                    case "2_6":
                    case "2_7":
                    case "2_8":
                    case "2_9":
                        Get_dbTotal_MDB(dbWhere, dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        Code1_ReadMDB(dbConfig, dbConn);
                        break;
                    case "3"://分类
                    case "3_0":
                    case "3_1":
                    case "3_2":
                    case "3_3":
                    case "3_4":
                    case "3_5":
                        Get_dbTotal_MDB(dbWhere, dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        NB1_ReadMDB(dbConfig, dbConn);
                        break;
                    case "4":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        U1_ReadMDB(dbConfig, dbConn);
                        break;
                    case "4_1":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        U1_X_ReadMDB(dbConfig, dbConn);
                        break;
                    case "4_2":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        U2_X_ReadMDB(dbConfig, dbConn);
                        break;
                    case "4_3":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        U3_X_ReadMDB(dbConfig, dbConn);
                        break;
                    case "4_4":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        U4_X_ReadMDB(dbConfig, dbConn);
                        break;
                    case "4_5":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        U5_ReadMDB(dbConfig, dbConn);
                        break;
                    case "4_6":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        U6_ReadMDB(dbConfig, dbConn);
                        break;
                    case "5":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        B1_ReadMDB(dbConfig, dbConn);
                        break;
                    case "5_1":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        B2_ReadMDB(dbConfig, dbConn);
                        break;
                    case "5_2":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        B3_ReadMDB(dbConfig, dbConn);
                        break;
                    case "5_3":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        T1_ReadMDB(dbConfig, dbConn);
                        break;
                    case "5_4":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        A1_ReadMDB(dbConfig, dbConn);
                        break;
                    case "5_5":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        A2_ReadMDB(dbConfig, dbConn);
                        break;
                    case "5_6":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        F1_ReadMDB(dbConfig, dbConn);
                        break;
                    case "5_7":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        F2_ReadMDB(dbConfig, dbConn);
                        break;
                    case "5_8":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        F3_ReadMDB(dbConfig, dbConn);
                        break;
                    case "6":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        Show_ReadMDB(dbConfig, dbConn);
                        break;
                    case "6_1":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        Show1_ReadMDB(dbConfig, dbConn);
                        break;
                    case "6_2":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        Show2_ReadMDB(dbConfig, dbConn);
                        break;
                    case "6_3":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        Show3_ReadMDB(dbConfig, dbConn);
                        break;
                    case "6_4":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        Show4_ReadMDB(dbConfig, dbConn);
                        break;
                    case "6_5":
                        Get_dbTotal_MDB(dbTable, mdb);//总记录数
                        IsEnd();//检查计数
                        Show5_ReadMDB(dbConfig, dbConn);
                        break;
                }
            }
            // Runs after the batch in both source branches; it updates the position and writes the
            // next continuation.
            Message();
        }
        #region 统计记录
        /// <summary>
        /// Counts the filtered rows on the first batch of a run and stores the number in the
        /// session under dbTotal, with the flag dbTotal_YN set to Y. Later batches read the stored
        /// number back. Example: with QuaroLin_Code1 and a filter on Code1_1 equal to '3' matching
        /// 40 rows, every later batch reuses 40 without querying.
        /// </summary>
        void Get_dbTotal_SQL(string Where, string TableName, EvviTor.MS_SQL db)
        {
			// An empty flag means no count yet in this run; ClearSession empties it.
			if (web.SessionRead("dbTotal_YN")=="")
			{
				dbTotal=db.Max("select count(*) as c from "+TableName+Where);
				web.SessionWrite("dbTotal",dbTotal.ToString());
				web.SessionWrite("dbTotal_YN","Y");
			}
			else
            {
				// Rows added to the source during a run are not included in the reused count.
				dbTotal=Convert.ToInt32(web.SessionRead("dbTotal"));
			}
		}
		/// <summary>
		/// Access version of the filtered count, with the same session keys and the same reuse
		/// rule.
		/// </summary>
		void Get_dbTotal_MDB(string Where,string TableName,EvviTor.MDB db)
        {
			if (web.SessionRead("dbTotal_YN")=="")
			{
				dbTotal=db.Max("select count(*) as c from "+TableName+Where);
				web.SessionWrite("dbTotal",dbTotal.ToString());
				web.SessionWrite("dbTotal_YN","Y");
			}
			else
            {
				dbTotal=Convert.ToInt32(web.SessionRead("dbTotal"));
			}
		}
		/// <summary>
		/// Unfiltered count for whole tables and numbered tables. With a suffixed name it counts
		/// only that numbered table, so Message clears the cache before moving to the next one.
		/// </summary>
		void Get_dbTotal_SQL(string TableName,EvviTor.MS_SQL db)
        {
			if (web.SessionRead("dbTotal_YN")=="")
			{
				dbTotal=db.Max("select count(*) as c from "+TableName);
				web.SessionWrite("dbTotal",dbTotal.ToString());
				web.SessionWrite("dbTotal_YN","Y");
			}
			else
            {
				dbTotal=Convert.ToInt32(web.SessionRead("dbTotal"));
			}
		}
		/// <summary>
		/// Access version of the unfiltered count.
		/// </summary>
		void Get_dbTotal_MDB(string TableName,EvviTor.MDB db)
        {
			if (web.SessionRead("dbTotal_YN")=="")
			{
				dbTotal=db.Max("select count(*) as c from "+TableName);
				web.SessionWrite("dbTotal",dbTotal.ToString());
				web.SessionWrite("dbTotal_YN","Y");
			}
			else
            {
				dbTotal=Convert.ToInt32(web.SessionRead("dbTotal"));
			}
		}
        #endregion

        #region 完成时刷新信息
        /// <summary>
        /// Reports progress in the iframe and sets up the next request. If the current table is
        /// exhausted and it has the last number, the run ends. If it is exhausted with numbers
        /// left, dbNo goes up, dbBegin resets and the cached count is dropped; otherwise only the
        /// position has advanced. Example: with dbTotal 12 and dbMax 5, batches end at 5, 10 and
        /// 12, and the third Message sees 12 &gt;= 12.
        /// </summary>
        void Message()
        {
			web.Write("<body>");
			web.Write("<div style=padding:4;font-size:12;color:#f00 >");
			// Shows the current table number against TableNoMax, the table's row count, the rows
			// done in it, and the run total.
			web.Write("分表统计记录："+dbNo+" / "+TableNoMax+" 个数据表<br>");
			web.Write("单表记录统计："+dbTotal+" 条记录<br>");
			web.Write("单表已经完成："+dbBegin+" 条记录<br>");
			web.Write("累积完成总数："+Total+" 条记录<br>");
			// An empty table counts as finished at once, since dbBegin 0 >= dbTotal 0.
			if (dbBegin>=dbTotal&&dbNo==TableNoMax)
            {
				web.WriteEnd();
			}
			else if (dbBegin>=dbTotal&&dbNo<TableNoMax)
            {
				// The next numbered table starts from its first row, and ClearSession forces a
				// fresh count for it. ClearData keeps its value, so once it is N no later table of
				// the run is deleted before its inserts.
				dbNo=dbNo+1;
				dbBegin=0;
                ClearSession();
            }
			// Reached in every branch; writes the next URL with the values as just updated.
			Refresh();
		}
		/// <summary>
		/// Encodes a request value for the continuation URL. HttpUtility.UrlEncode leaves
		/// apostrophes as they are, so they become %27 here. The URL goes inside a single-quoted
		/// script string and a quoted meta attribute, where a raw apostrophe would end the string
		/// early.
		/// </summary>
		private string UrlPart(string s)
		{
			return HttpUtility.UrlEncode(s).Replace("'", "%27");
		}
		/// <summary>
		/// Writes two things into the iframe response: a script that stores the next URL in the
		/// parent form's GoOn field, and a meta refresh with delay 0 that loads the same URL. The
		/// chain of batches is this refresh repeating, and the stored copy lets the resume button
		/// restart from the last position if the chain stops.
		/// </summary>
		void Refresh()
		{
            // String values go through UrlPart; the numbers are ints and need no encoding. A is
            // always D1_2 here, so D1_2_Post too hands over to the batch handler.
            string GoOn = "ObraLix.aspx?A=D1_2&We=" + UrlPart(We) + "&M=" + UrlPart(M) + "&Sel=" + UrlPart(Sel) + "&dbSource=" + UrlPart(dbSource) + "&dbTarget=" + UrlPart(dbTarget) + "&ClearData=" + UrlPart(ClearData) + "&dbBegin=" + dbBegin + "&dbNo=" + dbNo + "&TableNoMax=" + TableNoMax + "&Total=" + Total + "&dbMax=" + dbMax;
			web.Write("<script>");
			// parent is the MenuDB page that holds the Msg iframe, and L is its form.
			web.Write("parent.document.L.GoOn.value='"+GoOn+"';");
			web.Write("</script>");
			// The URL sits in double quotes inside the single-quoted content attribute.
			web.Write("<meta http-equiv='refresh' content='0;url=\""+GoOn+"\"'>");
        }
        #endregion

        #region 检查行计数满否
        /// <summary>
        /// Sets the batch end to dbBegin plus dbMax, capped at dbTotal. Example: dbBegin 10, dbMax
        /// 5 and dbTotal 12 give dbCopy 12, so only the rows at index 10 and 11 (counting from 0)
        /// are copied.
        /// </summary>
        void IsEnd()
        {
			dbCopy=dbBegin+dbMax;
			if (dbCopy>dbTotal)
            {
				dbCopy=dbTotal;
			}
		}
		/// <summary>
		/// Called once per copied row by every batch reader; moves the position in the current
		/// table and the run total together. Child rows copied inside WriteNB1 and WriteCode1 don't
		/// pass through here.
		/// </summary>
		void AddNum()
        {
			dbBegin=dbBegin+1;
			Total=Total+1;
        }
        /// <summary>
        /// Shared writer for most Write methods. It looks up the target connection by TableName,
        /// empties the table on the first write of a run, and runs the insert. For MS SQL targets
        /// the insert is wrapped with identity_insert on and off so explicit values for an identity
        /// column are accepted; the Access path runs the insert unchanged.
        /// </summary>
        void dbWrite(string strSQL,string TableName)
		{
			//根据不同的表名在后台参数表上查询数据库地址信息
			string dbServer="";
			string dbFileName="";
			string dbDataName="";
			string dbUID="";
			string dbPWD="";
			string dbConn="";


			EvviTor.Road road=new EvviTor.Road();
			EvviTor.dbType dbType1=EvviTor.dbType.MSSQL;//默认是MS SQLServer数据库
			// TableName carries the dbNo suffix for numbered tables, so each numbered table
			// resolves through its own name.
			road.Read(TableName,ref dbServer,ref dbFileName,ref dbDataName,ref dbUID,ref dbPWD,ref dbType1);

			switch(dbTarget)
			{
				case "1":
					EvviTor.MS_SQL ms_SQL=new EvviTor.MS_SQL();
					ms_SQL.Server=dbServer;
					ms_SQL.DataName=dbDataName;
					ms_SQL.UID=dbUID;
					ms_SQL.PWD=dbPWD;
					ms_SQL.Conn();
					dbConn=ms_SQL.ConnGet;
					// First write of the run: the whole target table is deleted, then ClearData
					// becomes N, so later rows in this and later batches are only inserted.
					if (ClearData=="")
					{
						string strDel="delete from "+TableName;
						ms_SQL.Write(strDel);
						ClearData="N";
					}
					// identity_insert applies only to the named table; the three statements are
					// joined by line breaks into one batch.
					strSQL="set identity_insert "+TableName+" on \r\n"+strSQL+"\r\n set identity_insert "+TableName+" off";
					ms_SQL.Write(strSQL);
					break;
				// Access target: the file name from Road.Read is the only connection detail used.
				case "2":
					EvviTor.MDB mdb=new EvviTor.MDB();
					mdb.FileName=dbFileName;
					mdb.Conn();
					dbConn=mdb.ConnGet;
					if (ClearData=="")
					{
						string strDel="delete from "+TableName;
						mdb.Write(strDel);
						ClearData="N";
					}
					mdb.Write(strSQL);
					break;
			}
        }
        #endregion

        #region 参数表
        /// <summary>
        /// Copies one batch of the parameter table from MS SQL. The query returns rows from the
        /// start each time, so the first loop reads past dbBegin rows and the second reads up to
        /// dbCopy minus dbBegin more, writing each with WriteS1 and counting it with AddNum.
        /// Example: dbBegin 5 and dbCopy 10 skip five rows and copy the next five.
        /// </summary>
        void S1_ReadSQL(string strSQL,string dbConn)
        {
			using (SqlConnection Conn=new SqlConnection(dbConn))
			{
				SqlCommand cmd=new SqlCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				SqlDataReader reader=cmd.ExecuteReader();
				// Read results are ignored while skipping; if the table has fewer rows than
				// dbBegin, the skip runs out and the copy loop finds nothing. The select has no
				// order by, so skipping relies on the source returning rows in the same order on
				// every request.
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				// The loop bounds are fixed when it starts; dbBegin itself moves through AddNum
				// during the loop without changing them.
				for (int i=dbBegin;i<dbCopy;i++)
				{
					// A false Read copies nothing more in this batch, as when the source holds
					// fewer rows than the cached dbTotal.
					if (reader.Read()) //逐条转换开始...
					{
						WriteS1(reader["S1_1"].ToString(),reader["S1_2"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Access version of the parameter batch: an OleDb connection from the ConnGet string, the
		/// same skip-then-copy loops and the same WriteS1 call per row.
		/// </summary>
		void S1_ReadMDB(string strSQL,string dbConn)
        {
			using (OleDbConnection Conn=new OleDbConnection(dbConn))
			{
				OleDbCommand cmd=new OleDbCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				OleDbDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteS1(reader["S1_1"].ToString(),reader["S1_2"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
        /// <summary>
        /// Inserts one parameter row into QuaroLin_S1 on the target, repeating dbWrite's steps
        /// without identity_insert. Both values are text literals, so apostrophes are doubled
        /// first: the value It's becomes 'It''s' in the statement.
        /// </summary>
        void WriteS1(string S1_1, string S1_2)
        {
            string TableName = "QuaroLin_S1";
			S1_1=S1_1.Replace("'","''");
			S1_2=S1_2.Replace("'","''");
			string strSQL="insert into "+TableName+"(S1_1,S1_2) values('"+S1_1+"','"+S1_2+"')";

			//根据不同的表名在后台参数表上查询数据库地址信息
			string dbServer="";
			string dbFileName="";
			string dbDataName="";
			string dbUID="";
			string dbPWD="";
			string dbConn="";


			EvviTor.Road road=new EvviTor.Road();
			EvviTor.dbType dbType1=EvviTor.dbType.MSSQL;//默认是MS SQLServer数据库
			// Connection data is looked up by the fixed name QuaroLin_S1.
			road.Read(TableName,ref dbServer,ref dbFileName,ref dbDataName,ref dbUID,ref dbPWD,ref dbType1);

			switch(dbTarget)
			{
				case "1":
					EvviTor.MS_SQL ms_SQL=new EvviTor.MS_SQL();
					ms_SQL.Server=dbServer;
					ms_SQL.DataName=dbDataName;
					ms_SQL.UID=dbUID;
					ms_SQL.PWD=dbPWD;
					ms_SQL.Conn();
					dbConn=ms_SQL.ConnGet;
					// The first row of the run deletes QuaroLin_S1 on the target before inserting.
					if (ClearData=="")
					{
						string strDel="delete from "+TableName;
						ms_SQL.Write(strDel);
						ClearData="N";
					}
					ms_SQL.Write(strSQL);
					break;
				case "2":
					EvviTor.MDB mdb=new EvviTor.MDB();
					mdb.FileName=dbFileName;
					mdb.Conn();
					dbConn=mdb.ConnGet;
					if (ClearData=="")
					{
						string strDel="delete from "+TableName;
						mdb.Write(strDel);
						ClearData="N";
					}
					mdb.Write(strSQL);
					break;
			}
        }
        #endregion

        #region NB1
        /// <summary>
        /// Copies a batch of QuaroLin_NB1 rows from MS SQL, possibly filtered by NB1_1, and passes
        /// seven columns per row to WriteNB1. WriteNB1 also pulls that row's QuaroLin_NB2 children,
        /// which are not part of the batch count.
        /// </summary>
        void NB1_ReadSQL(string strSQL,string dbConn)
        {
			using (SqlConnection Conn=new SqlConnection(dbConn))
			{
				SqlCommand cmd=new SqlCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				SqlDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						// The column order must match WriteNB1's parameters: SubID first, then
						// NB1_ID and NB1_1 to NB1_5.
						WriteNB1(reader["SubID"].ToString(),
							reader["NB1_ID"].ToString(),
							reader["NB1_1"].ToString(),
							reader["NB1_2"].ToString(),
							reader["NB1_3"].ToString(),
							reader["NB1_4"].ToString(),
							reader["NB1_5"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Access version of the NB1 batch: the same columns, skip count and AddNum, with rows read
		/// through OleDb.
		/// </summary>
		void NB1_ReadMDB(string strSQL,string dbConn)
        {
			using (OleDbConnection Conn=new OleDbConnection(dbConn))
			{
				OleDbCommand cmd=new OleDbCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				OleDbDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteNB1(reader["SubID"].ToString(),
							reader["NB1_ID"].ToString(),
							reader["NB1_1"].ToString(),
							reader["NB1_2"].ToString(),
							reader["NB1_3"].ToString(),
							reader["NB1_4"].ToString(),
							reader["NB1_5"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Inserts one NB1 row and then copies that row's NB2 children. An MS_SQL and an MDB
		/// connection are both prepared from the same Road.Read result, because the row goes to the
		/// target kind while its children are read from the other kind. D1_2 refuses equal kinds,
		/// so the other kind is always the source.
		/// </summary>
		void WriteNB1(string SubID,
			string NB1_ID, 
			string NB1_1, 
			string NB1_2,
			string NB1_3, 
			string NB1_4, 
			string NB1_5)
        {
			string strSQL;
			string TableName="";
			string dbNB1Server="";
			string dbNB1FileName="";
			string dbNB1DataName="";
			string dbNB1UID="";
			string dbNB1PWD="";
			string dbConn="";
			TableName="QuaroLin_NB1";


			EvviTor.Road road=new EvviTor.Road();
			EvviTor.dbType dbType1=EvviTor.dbType.MSSQL;//默认是MS SQLServer数据库
			// The lookup by QuaroLin_NB1 also serves the child reads and the NB2 delete.
			road.Read(TableName,ref dbNB1Server,ref dbNB1FileName,ref dbNB1DataName,ref dbNB1UID,ref dbNB1PWD,ref dbType1);
			// NB1_1, NB1_2, NB1_4 and NB1_5 are quoted in the insert and get doubled apostrophes.
			// SubID, NB1_ID and NB1_3 are placed bare, so they have to be numeric text; an empty
			// one would leave a gap in the value list.
			NB1_1=NB1_1.Replace("'","''");
			NB1_2=NB1_2.Replace("'","''");
			NB1_4=NB1_4.Replace("'","''");
			NB1_5=NB1_5.Replace("'","''");
			strSQL="insert into "+TableName
				+"(SubID,NB1_ID,NB1_1,NB1_2,NB1_3,NB1_4,NB1_5) values("
				+SubID+","+NB1_ID+",'"+NB1_1+"','"+NB1_2+"',"+NB1_3+",'"+NB1_4+"','"+NB1_5+"')";
			EvviTor.MS_SQL ms_SQL=new EvviTor.MS_SQL();
			ms_SQL.Server=dbNB1Server;
			ms_SQL.DataName=dbNB1DataName;
			ms_SQL.UID=dbNB1UID;
			ms_SQL.PWD=dbNB1PWD;
			ms_SQL.Conn();
			EvviTor.MDB mdb=new EvviTor.MDB();
			mdb.FileName=dbNB1FileName;
			mdb.Conn();

			switch(dbTarget)
			{
				case "1":
					// The first write of the run deletes both QuaroLin_NB1 and QuaroLin_NB2, since
					// children are inserted next to each parent.
					if (ClearData=="")
					{
						string strDel="delete from "+TableName;
						ms_SQL.Write(strDel);
						strDel="delete from QuaroLin_NB2";
						ms_SQL.Write(strDel);
						ClearData="N";
					}
					// With identity_insert on, the NB1_ID read from the source is kept in the
					// target row.
					strSQL="set identity_insert "+TableName+" on \r\n"+strSQL+"\r\n set identity_insert "+TableName+" off";
					ms_SQL.Write(strSQL);
					// Children are matched by the parent's NB1_ID, placed bare in the where
					// clause.
					strSQL="select * from QuaroLin_NB2 where NB1_ID="+NB1_ID;
					dbConn=mdb.ConnGet;
					// An MS SQL target means an Access source, so the children are read from the
					// file through OleDb.
					NB2_ReadMDB(strSQL,dbConn);
					break;
				case "2":
					if (ClearData=="")
					{
						string strDel="delete from "+TableName;
						mdb.Write(strDel);
						strDel="delete from QuaroLin_NB2";
						mdb.Write(strDel);
						ClearData="N";
					}
					// Access target: the parent goes into the file and its children come from MS
					// SQL.
					mdb.Write(strSQL);
					strSQL="select * from QuaroLin_NB2 where NB1_ID="+NB1_ID;
					dbConn=ms_SQL.ConnGet;
					NB2_ReadSQL(strSQL,dbConn);
					break;
			}
		}
		#endregion
		#region NB2
		/// <summary>
		/// Reads every child row the query returns, without skipping or batching, and hands each
		/// one to WriteNB2. AddNum is not called, so dbBegin and Total count parents only.
		/// </summary>
		void NB2_ReadSQL(string strSQL,string dbConn)
        {
			using (SqlConnection Conn=new SqlConnection(dbConn))
			{
				SqlCommand cmd=new SqlCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				SqlDataReader reader=cmd.ExecuteReader();
				while(reader.Read())
				{
					WriteNB2(reader["NB1_ID"].ToString(),
						reader["NB2_ID"].ToString(),
						reader["NB2_1"].ToString(),
						reader["NB2_2"].ToString(),
						reader["NB2_3"].ToString(),
						reader["NB2_4"].ToString(),
						reader["NB2_5"].ToString());
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Access version of the child read, with the same seven columns.
		/// </summary>
		void NB2_ReadMDB(string strSQL,string dbConn)
        {
			using (OleDbConnection Conn=new OleDbConnection(dbConn))
			{
				OleDbCommand cmd=new OleDbCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				OleDbDataReader reader=cmd.ExecuteReader();
				while(reader.Read())
				{
					WriteNB2(reader["NB1_ID"].ToString(),
						reader["NB2_ID"].ToString(),
						reader["NB2_1"].ToString(),
						reader["NB2_2"].ToString(),
						reader["NB2_3"].ToString(),
						reader["NB2_4"].ToString(),
						reader["NB2_5"].ToString());
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Inserts one child row into QuaroLin_NB2 on the target. There is no delete here, because
		/// WriteNB1 empties QuaroLin_NB2 on the first parent of the run. NB1_ID and NB2_ID are
		/// bare; NB2_1 to NB2_5 are quoted with doubled apostrophes.
		/// </summary>
		void WriteNB2(string NB1_ID, 
			string NB2_ID,
			string NB2_1, 
			string NB2_2,
			string NB2_3, 
			string NB2_4,
			string NB2_5)
        {
			string strSQL;
			string TableName="";
			string dbNB1Server="";
			string dbNB1FileName="";
			string dbNB1DataName="";
			string dbNB1UID="";
			string dbNB1PWD="";
            TableName = "QuaroLin_NB2";


			EvviTor.Road road=new EvviTor.Road();
			EvviTor.dbType dbType1=EvviTor.dbType.MSSQL;//默认是MS SQLServer数据库
			// A separate lookup by QuaroLin_NB2 picks this insert's connection, independent of the
			// parent's.
			road.Read(TableName,ref dbNB1Server,ref dbNB1FileName,ref dbNB1DataName,ref dbNB1UID,ref dbNB1PWD,ref dbType1);
			NB2_1=NB2_1.Replace("'","''");
			NB2_2=NB2_2.Replace("'","''");
			NB2_3=NB2_3.Replace("'","''");
			NB2_4=NB2_4.Replace("'","''");
			NB2_5=NB2_5.Replace("'","''");
			strSQL="insert into "+TableName
				+"(NB1_ID,NB2_ID,NB2_1,NB2_2,NB2_3,NB2_4,NB2_5) values("
				+NB1_ID+","+NB2_ID+",'"+NB2_1+"','"+NB2_2+"','"+NB2_3+"','"+NB2_4+"','"+NB2_5+"')";

			switch (dbTarget)
			{
				case "1":
					EvviTor.MS_SQL ms_SQL=new EvviTor.MS_SQL();
					ms_SQL.Server=dbNB1Server;
					ms_SQL.DataName=dbNB1DataName;
					ms_SQL.UID=dbNB1UID;
					ms_SQL.PWD=dbNB1PWD;
					ms_SQL.Conn();
					// identity_insert for QuaroLin_NB2 wraps the single insert, keeping the source
					// NB2_ID.
					strSQL="set identity_insert "+TableName+" on \r\n"+strSQL+"\r\n set identity_insert "+TableName+" off";
					ms_SQL.Write(strSQL);
					break;
				case "2":
					EvviTor.MDB mdb=new EvviTor.MDB();
					mdb.FileName=dbNB1FileName;
					mdb.Conn();
					// Access path: a plain insert into the file from the NB2 lookup.
					mdb.Write(strSQL);
					break;
			}
		}
		#endregion

        #region 代码表
        /// <summary>
        /// Copies a batch of QuaroLin_Code1 rows from MS SQL (all rows, or one Code1_1 value for
        /// 2_0 to 2_9) and passes five columns per row to WriteCode1, which brings along each row's
        /// QuaroLin_Code2 rows.
        /// </summary>
        void Code1_ReadSQL(string strSQL, string dbConn)
        {
			using (SqlConnection Conn=new SqlConnection(dbConn))
			{
				SqlCommand cmd=new SqlCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				SqlDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						// The argument order follows WriteCode1's parameters: NB1_ID, Code1_ID,
						// then Code1_1 to Code1_3.
						WriteCode1(reader["NB1_ID"].ToString(),reader["Code1_ID"].ToString(),reader["Code1_1"].ToString(),reader["Code1_2"].ToString(),reader["Code1_3"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Access version of the Code1 batch, counted against the total from Get_dbTotal_MDB with
		/// the same filter.
		/// </summary>
		void Code1_ReadMDB(string strSQL,string dbConn)
        {
			using (OleDbConnection Conn=new OleDbConnection(dbConn))
			{
				OleDbCommand cmd=new OleDbCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				OleDbDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteCode1(reader["NB1_ID"].ToString(),reader["Code1_ID"].ToString(),reader["Code1_1"].ToString(),reader["Code1_2"].ToString(),reader["Code1_3"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Parent step for Code1, built like WriteNB1: both connections are opened from the
		/// QuaroLin_Code1 lookup, the parent is inserted into the target kind, and its
		/// QuaroLin_Code2 rows are read from the other kind.
		/// </summary>
		void WriteCode1(string NB1_ID,string Code1_ID,string Code1_1,string Code1_2,string Code1_3)
        {
			string strSQL;
			string TableName="";
			string dbNB1Server="";
			string dbNB1FileName="";
			string dbNB1DataName="";
			string dbNB1UID="";
			string dbNB1PWD="";
			string dbConn="";
            TableName = "QuaroLin_Code1";


			EvviTor.Road road=new EvviTor.Road();
			EvviTor.dbType dbType1=EvviTor.dbType.MSSQL;//默认是MS SQLServer数据库
			road.Read(TableName,ref dbNB1Server,ref dbNB1FileName,ref dbNB1DataName,ref dbNB1UID,ref dbNB1PWD,ref dbType1);
			EvviTor.MS_SQL ms_SQL=new EvviTor.MS_SQL();
			ms_SQL.Server=dbNB1Server;
			ms_SQL.DataName=dbNB1DataName;
			ms_SQL.UID=dbNB1UID;
			ms_SQL.PWD=dbNB1PWD;
			ms_SQL.Conn();
			EvviTor.MDB mdb=new EvviTor.MDB();
			mdb.FileName=dbNB1FileName;
			mdb.Conn();

			// Code1_ID is escaped and quoted in the insert but placed bare in the child query
			// below, so that query only matches when it is numeric text.
			Code1_ID=Code1_ID.Replace("'","''");
			Code1_1=Code1_1.Replace("'","''");
			Code1_2=Code1_2.Replace("'","''");
			Code1_3=Code1_3.Replace("'","''");
			// NB1_ID is the only bare value in this insert; the four others are quoted.
			strSQL="insert into "+TableName
				+"(NB1_ID,Code1_ID,Code1_1,Code1_2,Code1_3) values("
				+NB1_ID+",'"+Code1_ID+"','"+Code1_1+"','"+Code1_2+"','"+Code1_3+"')";

			switch(dbTarget)
			{
				case "1":
					dbConn=ms_SQL.ConnGet;
					// The first write deletes QuaroLin_Code1 and QuaroLin_Code2 on the target.
					if (ClearData=="")
					{
						string strDel="delete from "+TableName;
						ms_SQL.Write(strDel);
						strDel="delete from QuaroLin_Code2";
						ms_SQL.Write(strDel);
						ClearData="N";
					}
					strSQL="set identity_insert "+TableName+" on \r\n"+strSQL+"\r\n set identity_insert "+TableName+" off";
					ms_SQL.Write(strSQL);
					strSQL="select * from QuaroLin_Code2 where Code1_ID="+Code1_ID;
					dbConn=mdb.ConnGet;
					// Child rows come from the Access source when the target is MS SQL.
					Code2_ReadMDB(strSQL,dbConn);
					break;
				case "2":
					dbConn=mdb.ConnGet;
					if (ClearData=="")
					{
						string strDel="delete from "+TableName;
						mdb.Write(strDel);
						strDel="delete from QuaroLin_Code2";
						mdb.Write(strDel);
						ClearData="N";
					}
					mdb.Write(strSQL);
					strSQL="select * from QuaroLin_Code2 where Code1_ID="+Code1_ID;
					dbConn=ms_SQL.ConnGet;
					// And from MS SQL when the target is the Access file.
					Code2_ReadSQL(strSQL,dbConn);
					break;
			}
		}
        #endregion
        #region 代码处理表
		/// <summary>
		/// Reads every child row of one Code1_ID, nine columns each; no batching and no AddNum.
		/// </summary>
		void Code2_ReadSQL(string strSQL,string dbConn)
        {
			using (SqlConnection Conn=new SqlConnection(dbConn))
			{
				SqlCommand cmd=new SqlCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				SqlDataReader reader=cmd.ExecuteReader();
				while(reader.Read())
				{
					WriteCode2(reader["Code1_ID"].ToString(),reader["Code2_ID"].ToString(),
						reader["Code2_1"].ToString(),reader["Code2_2"].ToString(),
						reader["Code2_3"].ToString(),reader["Code2_4"].ToString(),
						reader["Code2_5"].ToString(),reader["Code2_6"].ToString(),
						reader["Code2_7"].ToString());
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Access version of the Code2 child read, with the same nine columns.
		/// </summary>
		void Code2_ReadMDB(string strSQL,string dbConn)
        {
			using (OleDbConnection Conn=new OleDbConnection(dbConn))
			{
				OleDbCommand cmd=new OleDbCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				OleDbDataReader reader=cmd.ExecuteReader();
				while(reader.Read())
				{
					WriteCode2(reader["Code1_ID"].ToString(),reader["Code2_ID"].ToString(),
						reader["Code2_1"].ToString(),reader["Code2_2"].ToString(),
						reader["Code2_3"].ToString(),reader["Code2_4"].ToString(),
						reader["Code2_5"].ToString(),reader["Code2_6"].ToString(),
						reader["Code2_7"].ToString());
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Inserts one QuaroLin_Code2 row. Code1_ID and Code2_ID are bare; Code2_1 to Code2_7 are
		/// quoted and escaped. WriteCode1 has already done the delete, so none happens here.
		/// </summary>
		void WriteCode2(
			string Code1_ID, 
			string Code2_ID,
			string Code2_1, 
			string Code2_2,
			string Code2_3, 
			string Code2_4,
			string Code2_5,
			string Code2_6,
			string Code2_7)
        {
			string strSQL;
			string TableName="";
			string dbNB1Server="";
			string dbNB1FileName="";
			string dbNB1DataName="";
			string dbNB1UID="";
			string dbNB1PWD="";
            TableName = "QuaroLin_Code2";


			EvviTor.Road road=new EvviTor.Road();
			EvviTor.dbType dbType1=EvviTor.dbType.MSSQL;//默认是MS SQLServer数据库
			road.Read(TableName,ref dbNB1Server,ref dbNB1FileName,ref dbNB1DataName,ref dbNB1UID,ref dbNB1PWD,ref dbType1);
			Code2_1=Code2_1.Replace("'","''");
			Code2_3=Code2_3.Replace("'","''");
			Code2_2=Code2_2.Replace("'","''");
			Code2_4=Code2_4.Replace("'","''");
			Code2_5=Code2_5.Replace("'","''");
			Code2_6=Code2_6.Replace("'","''");
			Code2_7=Code2_7.Replace("'","''");
			strSQL="insert into "+TableName
				+"(Code1_ID,Code2_ID,Code2_1,Code2_2,Code2_3,Code2_4,Code2_5,Code2_6,Code2_7) values("
				+Code1_ID+","+Code2_ID+",'"
				+Code2_1+"','"+Code2_2+"','"+Code2_3+"','"+Code2_4+"','"
				+Code2_5+"','"+Code2_6+"','"+Code2_7+"')";

			switch (dbTarget)
			{
				case "1":
					EvviTor.MS_SQL ms_SQL=new EvviTor.MS_SQL();
					ms_SQL.Server=dbNB1Server;
					ms_SQL.DataName=dbNB1DataName;
					ms_SQL.UID=dbNB1UID;
					ms_SQL.PWD=dbNB1PWD;
					ms_SQL.Conn();
					// identity_insert for QuaroLin_Code2 wraps the insert on MS SQL.
					strSQL="set identity_insert "+TableName+" on \r\n"+strSQL+"\r\n set identity_insert "+TableName+" off";
					ms_SQL.Write(strSQL);
					break;
				case "2":
					EvviTor.MDB mdb=new EvviTor.MDB();
					mdb.FileName=dbNB1FileName;
					mdb.Conn();
					string dbConn=mdb.ConnGet;
					mdb.Write(strSQL);
					break;
			}
        }
        #endregion

        #region 用户索引
        /// <summary>
        /// Copies a batch of QuaroLin_U1 rows from MS SQL; each row's U1_1 and U1_TB go to WriteU1.
        /// </summary>
        void U1_ReadSQL(string strSQL,string dbConn)
        {
			using (SqlConnection Conn=new SqlConnection(dbConn))
			{
				SqlCommand cmd=new SqlCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				SqlDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteU1(reader["U1_1"].ToString(),reader["U1_TB"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Access version of the QuaroLin_U1 batch, with the same two columns and the same skip and
		/// copy bounds.
		/// </summary>
		void U1_ReadMDB(string strSQL,string dbConn)
        {
			using (OleDbConnection Conn=new OleDbConnection(dbConn))
			{
				OleDbCommand cmd=new OleDbCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				OleDbDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteU1(reader["U1_1"].ToString(),reader["U1_TB"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Inserts one row into QuaroLin_U1. U1_1 is quoted and escaped, while U1_TB is bare and
		/// has to be numeric text. It uses its own target switch, with the first-write delete but
		/// without identity_insert.
		/// </summary>
		void WriteU1(string U1_1,string U1_TB)
        {
            string TableName = "QuaroLin_U1";
			U1_1=U1_1.Replace("'","''");
			string strSQL="insert into "+TableName+"(U1_1,U1_TB) values('"+U1_1+"',"+U1_TB+")";

			//根据不同的表名在后台参数表上查询数据库地址信息
			string dbServer="";
			string dbFileName="";
			string dbDataName="";
			string dbUID="";
			string dbPWD="";
			string dbConn="";


			EvviTor.Road road=new EvviTor.Road();
			EvviTor.dbType dbType1=EvviTor.dbType.MSSQL;//默认是MS SQLServer数据库
			road.Read(TableName,ref dbServer,ref dbFileName,ref dbDataName,ref dbUID,ref dbPWD,ref dbType1);

			switch(dbTarget)
			{
				case "1":
					EvviTor.MS_SQL ms_SQL=new EvviTor.MS_SQL();
					ms_SQL.Server=dbServer;
					ms_SQL.DataName=dbDataName;
					ms_SQL.UID=dbUID;
					ms_SQL.PWD=dbPWD;
					ms_SQL.Conn();
					dbConn=ms_SQL.ConnGet;
					if (ClearData=="")
					{
						string strDel="delete from "+TableName;
						ms_SQL.Write(strDel);
						ClearData="N";
					}
					ms_SQL.Write(strSQL);
					break;
				case "2":
					EvviTor.MDB mdb=new EvviTor.MDB();
					mdb.FileName=dbFileName;
					mdb.Conn();
					dbConn=mdb.ConnGet;
					if (ClearData=="")
					{
						string strDel="delete from "+TableName;
						mdb.Write(strDel);
						ClearData="N";
					}
					mdb.Write(strSQL);
					break;
			}
		}
        #endregion
        #region 用户详细表
        /// <summary>
        /// Copies a batch from the numbered table QuaroLin_U1_ plus dbNo; each row's U1_1 and U1_ID
        /// go to WriteU1_X.
        /// </summary>
        void U1_X_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteU1_X(reader["U1_1"].ToString(), reader["U1_ID"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
		/// <summary>
		/// Access version of the numbered U1 batch; its count came from Get_dbTotal_MDB on the same
		/// suffixed name.
		/// </summary>
		void U1_X_ReadMDB(string strSQL,string dbConn)
        {
			using (OleDbConnection Conn=new OleDbConnection(dbConn))
			{
				OleDbCommand cmd=new OleDbCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				OleDbDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteU1_X(reader["U1_1"].ToString(),reader["U1_ID"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Inserts into the target table with the same number through dbWrite, so an MS SQL target
		/// gets identity_insert. U1_ID is bare. Example: dbNo 4 writes to QuaroLin_U1_4 and uses
		/// that name's connection.
		/// </summary>
		void WriteU1_X(string U1_1,string U1_ID)
        {
			string TableName="QuaroLin_U1_"+dbNo;
			U1_1=U1_1.Replace("'","''");
			string strSQL="insert into "+TableName
				+"(U1_1,U1_ID) values('"+U1_1+"',"+U1_ID+")";
			dbWrite(strSQL,TableName);
		}
        /// <summary>
        /// Copies a batch from QuaroLin_U2_ plus dbNo, fourteen columns per row (U1_1 and U2_1 to
        /// U2_13), in WriteU2_X's parameter order.
        /// </summary>
        void U2_X_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteU2_X(reader["U1_1"].ToString(),
                            reader["U2_1"].ToString(),
                            reader["U2_2"].ToString(), 
                            reader["U2_3"].ToString(),
                            reader["U2_4"].ToString(), 
                            reader["U2_5"].ToString(),
                            reader["U2_6"].ToString(), 
                            reader["U2_7"].ToString(),
                            reader["U2_8"].ToString(), 
                            reader["U2_9"].ToString(),
                            reader["U2_10"].ToString(), 
                            reader["U2_11"].ToString(),
                            reader["U2_12"].ToString(), 
                            reader["U2_13"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the numbered U2 batch, with the same fourteen columns.
        /// </summary>
        void U2_X_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteU2_X(reader["U1_1"].ToString(),
                            reader["U2_1"].ToString(),
                            reader["U2_2"].ToString(), 
                            reader["U2_3"].ToString(),
                            reader["U2_4"].ToString(), 
                            reader["U2_5"].ToString(),
                            reader["U2_6"].ToString(), 
                            reader["U2_7"].ToString(),
                            reader["U2_8"].ToString(), 
                            reader["U2_9"].ToString(),
                            reader["U2_10"].ToString(), 
                            reader["U2_11"].ToString(),
                            reader["U2_12"].ToString(), 
                            reader["U2_13"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Inserts one row into QuaroLin_U2_ plus dbNo. Every value is quoted, so all fourteen are
        /// escaped first. Its own switch deletes the numbered target on the first write of the run
        /// but adds no identity_insert.
        /// </summary>
        void WriteU2_X(string U1_1,
          string U2_1, string U2_2, string U2_3, string U2_4, string U2_5,
          string U2_6, string U2_7, string U2_8, string U2_9, string U2_10,
          string U2_11, string U2_12, string U2_13)
        {
            string TableName = "QuaroLin_U2_" + dbNo;
            U1_1 = U1_1.Replace("'", "''");
            U2_2 = U2_2.Replace("'", "''");
            U2_8 = U2_8.Replace("'", "''");
            U2_9 = U2_9.Replace("'", "''");
            U2_10 = U2_10.Replace("'", "''");
            U2_1 = U2_1.Replace("'", "''");
            U2_3 = U2_3.Replace("'", "''");
            U2_4 = U2_4.Replace("'", "''");
            U2_5 = U2_5.Replace("'", "''");
            U2_6 = U2_6.Replace("'", "''");
            U2_7 = U2_7.Replace("'", "''");
            U2_11 = U2_11.Replace("'", "''");
            U2_12 = U2_12.Replace("'", "''");
            U2_13 = U2_13.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "(U1_1,U2_1,U2_2,U2_3,U2_4,U2_5,U2_6,U2_7,U2_8,U2_9,U2_10,U2_11,U2_12,U2_13) values('"
                + U1_1 + "','" + U2_1 + "','" + U2_2 + "','" + U2_3 + "','" + U2_4 + "','" + U2_5 + "','" + U2_6 + "','" + U2_7 + "','" + U2_8 + "','" + U2_9 + "','"
                + U2_10 + "','" + U2_11 + "','" + U2_12 + "','" + U2_13 + "')";
            string dbServer = "";
            string dbFileName = "";
            string dbDataName = "";
            string dbUID = "";
            string dbPWD = "";
            string dbConn = "";


            EvviTor.Road road = new EvviTor.Road();
            EvviTor.dbType dbType1 = EvviTor.dbType.MSSQL;//默认是MS SQLServer数据库
            road.Read(TableName, ref dbServer, ref dbFileName, ref dbDataName, ref dbUID, ref dbPWD, ref dbType1);

            switch (dbTarget)
            {
                case "1":
                    EvviTor.MS_SQL ms_SQL = new EvviTor.MS_SQL();
                    ms_SQL.Server = dbServer;
                    ms_SQL.DataName = dbDataName;
                    ms_SQL.UID = dbUID;
                    ms_SQL.PWD = dbPWD;
                    ms_SQL.Conn();
                    dbConn = ms_SQL.ConnGet;
                    if (ClearData == "")
                    {
                        string strDel = "delete from " + TableName;
                        ms_SQL.Write(strDel);
                        ClearData = "N";
                    }
                    ms_SQL.Write(strSQL);
                    break;
                case "2":
                    EvviTor.MDB mdb = new EvviTor.MDB();
                    mdb.FileName = dbFileName;
                    mdb.Conn();
                    dbConn = mdb.ConnGet;
                    if (ClearData == "")
                    {
                        string strDel = "delete from " + TableName;
                        mdb.Write(strDel);
                        ClearData = "N";
                    }
                    mdb.Write(strSQL);
                    break;
            }
        }
        /// <summary>
        /// Copies a batch from QuaroLin_U3_ plus dbNo, twenty-six columns per row, passed to
        /// WriteU3_X in column order.
        /// </summary>
        void U3_X_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteU3_X(
                           reader["U1_1"].ToString(), reader["U3_1"].ToString(),
                           reader["U3_2"].ToString(), reader["U3_3"].ToString(),
                           reader["U3_4"].ToString(), reader["U3_5"].ToString(),
                           reader["U3_6"].ToString(), reader["U3_7"].ToString(),
                           reader["U3_8"].ToString(), reader["U3_9"].ToString(),
                           reader["U3_10"].ToString(), reader["U3_11"].ToString(),
                           reader["U3_12"].ToString(), reader["U3_13"].ToString(),
                           reader["U3_14"].ToString(), reader["U3_15"].ToString(),
                           reader["U3_16"].ToString(), reader["U3_17"].ToString(),
                           reader["U3_18"].ToString(), reader["U3_19"].ToString(),
                           reader["U3_20"].ToString(), reader["U3_21"].ToString(),
                           reader["U3_22"].ToString(), reader["U3_23"].ToString(),
                           reader["U3_24"].ToString(), reader["U3_25"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the numbered U3 batch, with the same twenty-six columns.
        /// </summary>
        void U3_X_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteU3_X(
                           reader["U1_1"].ToString(), reader["U3_1"].ToString(),
                           reader["U3_2"].ToString(), reader["U3_3"].ToString(),
                           reader["U3_4"].ToString(), reader["U3_5"].ToString(),
                           reader["U3_6"].ToString(), reader["U3_7"].ToString(),
                           reader["U3_8"].ToString(), reader["U3_9"].ToString(),
                           reader["U3_10"].ToString(), reader["U3_11"].ToString(),
                           reader["U3_12"].ToString(), reader["U3_13"].ToString(),
                           reader["U3_14"].ToString(), reader["U3_15"].ToString(),
                           reader["U3_16"].ToString(), reader["U3_17"].ToString(),
                           reader["U3_18"].ToString(), reader["U3_19"].ToString(),
                           reader["U3_20"].ToString(), reader["U3_21"].ToString(),
                           reader["U3_22"].ToString(), reader["U3_23"].ToString(),
                           reader["U3_24"].ToString(), reader["U3_25"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }

        /// <summary>
        /// Inserts one row into QuaroLin_U3_ plus dbNo with its own target switch. U1_1, U3_1, U3_2
        /// and U3_16 to U3_21 are quoted and escaped. U3_3 to U3_15 and U3_22 to U3_25 are bare; an
        /// empty one, as a database null gives, leaves two commas side by side and the insert
        /// fails.
        /// </summary>
        void WriteU3_X(string U1_1,
        string U3_1, string U3_2, string U3_3, string U3_4, string U3_5,
        string U3_6, string U3_7, string U3_8, string U3_9, string U3_10,
        string U3_11, string U3_12, string U3_13, string U3_14, string U3_15,
        string U3_16, string U3_17, string U3_18, string U3_19, string U3_20,
        string U3_21, string U3_22, string U3_23, string U3_24, string U3_25)
        {
            string TableName = "QuaroLin_U3_" + dbNo;
            U1_1 = U1_1.Replace("'", "''");
            U3_1 = U3_1.Replace("'", "''");
            U3_2 = U3_2.Replace("'", "''");
            U3_16 = U3_16.Replace("'", "''");
            U3_17 = U3_17.Replace("'", "''");
            U3_18 = U3_18.Replace("'", "''");
            U3_19 = U3_19.Replace("'", "''");
            U3_20 = U3_20.Replace("'", "''");
            U3_21 = U3_21.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "(U1_1,U3_1,U3_2,U3_3,U3_4,U3_5,U3_6,U3_7,U3_8,U3_9,U3_10,U3_11,U3_12,U3_13,U3_14,U3_15,U3_16,U3_17,U3_18,U3_19,U3_20,U3_21,U3_22,U3_23,U3_24,U3_25) values('"
                + U1_1 + "','" + U3_1 + "','" + U3_2 + "'," + U3_3 + "," + U3_4 + "," + U3_5 + "," + U3_6 + "," + U3_7 + "," + U3_8 + "," + U3_9 + "," + U3_10 + "," + U3_11 + ","
                + U3_12 + "," + U3_13 + "," + U3_14 + "," + U3_15 + ",'" + U3_16 + "','" + U3_17 + "','" + U3_18 + "','" + U3_19 + "','" + U3_20 + "','" + U3_21 + "'," + U3_22 + "," + U3_23 + ","
                + U3_24 + "," + U3_25 + ")";
            string dbServer = "";
            string dbFileName = "";
            string dbDataName = "";
            string dbUID = "";
            string dbPWD = "";
            string dbConn = "";


            EvviTor.Road road = new EvviTor.Road();
            EvviTor.dbType dbType1 = EvviTor.dbType.MSSQL;//默认是MS SQLServer数据库
            road.Read(TableName, ref dbServer, ref dbFileName, ref dbDataName, ref dbUID, ref dbPWD, ref dbType1);

            switch (dbTarget)
            {
                case "1":
                    EvviTor.MS_SQL ms_SQL = new EvviTor.MS_SQL();
                    ms_SQL.Server = dbServer;
                    ms_SQL.DataName = dbDataName;
                    ms_SQL.UID = dbUID;
                    ms_SQL.PWD = dbPWD;
                    ms_SQL.Conn();
                    dbConn = ms_SQL.ConnGet;
                    if (ClearData == "")
                    {
                        string strDel = "delete from " + TableName;
                        ms_SQL.Write(strDel);
                        ClearData = "N";
                    }
                    ms_SQL.Write(strSQL);
                    break;
                case "2":
                    EvviTor.MDB mdb = new EvviTor.MDB();
                    mdb.FileName = dbFileName;
                    mdb.Conn();
                    dbConn = mdb.ConnGet;
                    if (ClearData == "")
                    {
                        string strDel = "delete from " + TableName;
                        mdb.Write(strDel);
                        ClearData = "N";
                    }
                    mdb.Write(strSQL);
                    break;
            }
        }
        /// <summary>
        /// Copies a batch from QuaroLin_U4_ plus dbNo: U1_1 and U4_1 to U4_14 for WriteU4_X.
        /// </summary>
        void U4_X_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteU4_X(
                            reader["U1_1"].ToString(),
                            reader["U4_1"].ToString(),
                            reader["U4_2"].ToString(),
                            reader["U4_3"].ToString(),
                            reader["U4_4"].ToString(),
                            reader["U4_5"].ToString(),
                            reader["U4_6"].ToString(),
                            reader["U4_7"].ToString(),
                            reader["U4_8"].ToString(),
                            reader["U4_9"].ToString(),
                            reader["U4_10"].ToString(),
                            reader["U4_11"].ToString(),
                            reader["U4_12"].ToString(),
                            reader["U4_13"].ToString(),
                            reader["U4_14"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the numbered U4 batch, with the same fifteen columns.
        /// </summary>
        void U4_X_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteU4_X(
                            reader["U1_1"].ToString(),
                            reader["U4_1"].ToString(),
                            reader["U4_2"].ToString(),
                            reader["U4_3"].ToString(),
                            reader["U4_4"].ToString(),
                            reader["U4_5"].ToString(),
                            reader["U4_6"].ToString(),
                            reader["U4_7"].ToString(),
                            reader["U4_8"].ToString(),
                            reader["U4_9"].ToString(),
                            reader["U4_10"].ToString(),
                            reader["U4_11"].ToString(),
                            reader["U4_12"].ToString(),
                            reader["U4_13"].ToString(),
                            reader["U4_14"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Inserts into QuaroLin_U4_ plus dbNo; all fifteen values are quoted and escaped. It uses
        /// its own switch with the first-write delete and no identity_insert.
        /// </summary>
        void WriteU4_X(string U1_1, 
        string U4_1, string U4_2, string U4_3, string U4_4, string U4_5, 
        string U4_6, string U4_7, string U4_8, string U4_9, string U4_10, 
        string U4_11, string U4_12, string U4_13, string U4_14)
		{
            string TableName = "QuaroLin_U4_" + dbNo;
			U1_1=U1_1.Replace("'","''");
			U4_1=U4_1.Replace("'","''");
			U4_2=U4_2.Replace("'","''");
			U4_3=U4_3.Replace("'","''");
			U4_4=U4_4.Replace("'","''");
			U4_5=U4_5.Replace("'","''");
			U4_6=U4_6.Replace("'","''");
			U4_7=U4_7.Replace("'","''");
			U4_8=U4_8.Replace("'","''");
			U4_9=U4_9.Replace("'","''");
			U4_10=U4_10.Replace("'","''");
			U4_11=U4_11.Replace("'","''");
			U4_12=U4_12.Replace("'","''");
			U4_13=U4_13.Replace("'","''");
			U4_14=U4_14.Replace("'","''");
			string strSQL="insert into "+TableName
				+"(U1_1,U4_1,U4_2,U4_3,U4_4,U4_5,U4_6,U4_7,U4_8,U4_9,U4_10,U4_11,U4_12,U4_13,U4_14) values('"
				+U1_1+
                "','" + U4_1 + "','" + U4_2 + "','" + U4_3 + "','" + U4_4 + "','" + U4_5 + "','" + U4_6 + "','" + U4_7 + "','" +
                U4_8 + "','" + U4_9 + "','" + U4_10 + "','" + U4_11 + "','" + U4_12 + "','" + U4_13 + "','" + U4_14 + "')";
			string dbServer="";
			string dbFileName="";
			string dbDataName="";
			string dbUID="";
			string dbPWD="";
			string dbConn="";


			EvviTor.Road road=new EvviTor.Road();
			EvviTor.dbType dbType1=EvviTor.dbType.MSSQL;//默认是MS SQLServer数据库
			road.Read(TableName,ref dbServer,ref dbFileName,ref dbDataName,ref dbUID,ref dbPWD,ref dbType1);

			switch(dbTarget)
			{
				case "1":
					EvviTor.MS_SQL ms_SQL=new EvviTor.MS_SQL();
					ms_SQL.Server=dbServer;
					ms_SQL.DataName=dbDataName;
					ms_SQL.UID=dbUID;
					ms_SQL.PWD=dbPWD;
					ms_SQL.Conn();
					dbConn=ms_SQL.ConnGet;
					if (ClearData=="")
					{
						string strDel="delete from "+TableName;
						ms_SQL.Write(strDel);
						ClearData="N";
					}
					ms_SQL.Write(strSQL);
					break;
				case "2":
					EvviTor.MDB mdb=new EvviTor.MDB();
					mdb.FileName=dbFileName;
					mdb.Conn();
					dbConn=mdb.ConnGet;
					if (ClearData=="")
					{
						string strDel="delete from "+TableName;
						mdb.Write(strDel);
						ClearData="N";
					}
					mdb.Write(strSQL);
					break;
			}
        }
        #endregion

        #region 用户权限分配方案
        /// <summary>
        /// Copies a batch of QuaroLin_U5 rows from MS SQL: U5_ID and U5_1 to U5_4.
        /// </summary>
        void U5_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteU5(
                            reader["U5_ID"].ToString(),
                            reader["U5_1"].ToString(),
                            reader["U5_2"].ToString(),
                            reader["U5_3"].ToString(),
                            reader["U5_4"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the QuaroLin_U5 batch.
        /// </summary>
        void U5_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteU5(
                            reader["U5_ID"].ToString(),
                            reader["U5_1"].ToString(),
                            reader["U5_2"].ToString(),
                            reader["U5_3"].ToString(),
                            reader["U5_4"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// U5_ID goes in bare and the four text fields quoted and escaped. dbWrite adds
        /// identity_insert for MS SQL, so the source U5_ID is kept.
        /// </summary>
        void WriteU5(string U5_ID,string U5_1,string U5_2,string U5_3,string U5_4)
        {
            string TableName = "QuaroLin_U5";
            U5_1 = U5_1.Replace("'", "''");
            U5_4 = U5_4.Replace("'", "''");
            U5_2 = U5_2.Replace("'", "''");
            U5_3 = U5_3.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "(U5_ID,U5_1,U5_2,U5_3,U5_4)"
                + " values(" + U5_ID + ",'" + U5_1 + "','" + U5_2 + "','" + U5_3 + "','" + U5_4 + "')";
            dbWrite(strSQL, TableName);
        }
        #endregion

        #region 管理员列表
        /// <summary>
        /// Copies a batch of QuaroLin_U6 rows from MS SQL, six columns per row for WriteU6.
        /// </summary>
        void U6_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteU6(
                            reader["U1_1"].ToString(),
                            reader["U1_1_2"].ToString(),
                            reader["U5_1"].ToString(),
                            reader["U6_1"].ToString(),
                            reader["U6_2"].ToString(),
                            reader["U6_3"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the QuaroLin_U6 batch.
        /// </summary>
        void U6_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteU6(
                            reader["U1_1"].ToString(),
                            reader["U1_1_2"].ToString(),
                            reader["U5_1"].ToString(),
                            reader["U6_1"].ToString(),
                            reader["U6_2"].ToString(),
                            reader["U6_3"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// All six values are quoted and escaped. It uses its own target switch, so the insert runs
        /// without identity_insert.
        /// </summary>
        void WriteU6(string U1_1,
        string U1_1_2, string U5_1, string U6_1, string U6_2, string U6_3)
        {
            string TableName = "QuaroLin_U6";
            U1_1 = U1_1.Replace("'", "''");
            U5_1 = U5_1.Replace("'", "''");
            U6_1 = U6_1.Replace("'", "''");
            U6_2 = U6_2.Replace("'", "''");
            U6_3 = U6_3.Replace("'", "''");
            U1_1_2 = U1_1_2.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "(U1_1,U1_1_2,U5_1,U6_1,U6_2,U6_3)"
                + " values('" + U1_1 + "','" + U1_1_2 + "','" + U5_1 + "','" + U6_1 + "','" + U6_2 + "','" + U6_3 + "')";
            string dbServer = "";
            string dbFileName = "";
            string dbDataName = "";
            string dbUID = "";
            string dbPWD = "";
            string dbConn = "";


            EvviTor.Road road = new EvviTor.Road();
            EvviTor.dbType dbType1 = EvviTor.dbType.MSSQL;//默认是MS SQLServer数据库
            road.Read(TableName, ref dbServer, ref dbFileName, ref dbDataName, ref dbUID, ref dbPWD, ref dbType1);

            switch (dbTarget)
            {
                case "1":
                    EvviTor.MS_SQL ms_SQL = new EvviTor.MS_SQL();
                    ms_SQL.Server = dbServer;
                    ms_SQL.DataName = dbDataName;
                    ms_SQL.UID = dbUID;
                    ms_SQL.PWD = dbPWD;
                    ms_SQL.Conn();
                    dbConn = ms_SQL.ConnGet;
                    if (ClearData == "")
                    {
                        string strDel = "delete from " + TableName;
                        ms_SQL.Write(strDel);
                        ClearData = "N";
                    }
                    ms_SQL.Write(strSQL);
                    break;
                case "2":
                    EvviTor.MDB mdb = new EvviTor.MDB();
                    mdb.FileName = dbFileName;
                    mdb.Conn();
                    dbConn = mdb.ConnGet;
                    if (ClearData == "")
                    {
                        string strDel = "delete from " + TableName;
                        mdb.Write(strDel);
                        ClearData = "N";
                    }
                    mdb.Write(strSQL);
                    break;
            }
        }
        #endregion

        #region 主题表
        /// <summary>
        /// Copies a batch from QuaroLin_B1_ plus dbNo, twenty-two columns per row from B1_ID
        /// through B1_16, for WriteB1.
        /// </summary>
        void B1_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteB1(
                            reader["B1_ID"].ToString(),
                            reader["B1_TB"].ToString(),
                            reader["NB1_ID"].ToString(),
                            reader["SubID"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["U1_1_2"].ToString(),
                            reader["B1_1"].ToString(),
                            reader["B1_2"].ToString(),
                            reader["B1_3"].ToString(),
                            reader["B1_4"].ToString(),
                            reader["B1_5"].ToString(),
                            reader["B1_6"].ToString(),
                            reader["B1_7"].ToString(),
                            reader["B1_8"].ToString(),
                            reader["B1_9"].ToString(),
                            reader["B1_10"].ToString(),
                            reader["B1_11"].ToString(),
                            reader["B1_12"].ToString(),
                            reader["B1_13"].ToString(),
                            reader["B1_14"].ToString(),
                            reader["B1_15"].ToString(),
                            reader["B1_16"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the numbered B1 batch, with the same twenty-two columns.
        /// </summary>
        void B1_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteB1(
                            reader["B1_ID"].ToString(),
                            reader["B1_TB"].ToString(),
                            reader["NB1_ID"].ToString(),
                            reader["SubID"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["U1_1_2"].ToString(),
                            reader["B1_1"].ToString(),
                            reader["B1_2"].ToString(),
                            reader["B1_3"].ToString(),
                            reader["B1_4"].ToString(),
                            reader["B1_5"].ToString(),
                            reader["B1_6"].ToString(),
                            reader["B1_7"].ToString(),
                            reader["B1_8"].ToString(),
                            reader["B1_9"].ToString(),
                            reader["B1_10"].ToString(),
                            reader["B1_11"].ToString(),
                            reader["B1_12"].ToString(),
                            reader["B1_13"].ToString(),
                            reader["B1_14"].ToString(),
                            reader["B1_15"].ToString(),
                            reader["B1_16"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Inserts into QuaroLin_B1_ plus dbNo through dbWrite. B1_ID, B1_TB, NB1_ID, SubID, B1_3,
        /// B1_4, B1_6 and B1_15 are bare; the rest are quoted and escaped. The column list and the
        /// values keep the parameter order.
        /// </summary>
        void WriteB1(string B1_ID, 
            string B1_TB, 
            string NB1_ID, 
            string SubID,
            string U1_1, 
            string U1_1_2, 
            string B1_1,
            string B1_2, 
            string B1_3, 
            string B1_4,
            string B1_5, 
            string B1_6,
            string B1_7, 
            string B1_8, 
            string B1_9,
            string B1_10, 
            string B1_11,
            string B1_12, 
            string B1_13, 
            string B1_14,
            string B1_15, 
            string B1_16)
        {
            string TableName = "QuaroLin_B1_" + dbNo;
            U1_1 = U1_1.Replace("'", "''");
            U1_1_2 = U1_1_2.Replace("'", "''");
            B1_14 = B1_14.Replace("'", "''");
            B1_1 = B1_1.Replace("'", "''");
            B1_2 = B1_2.Replace("'", "''");
            B1_5 = B1_5.Replace("'", "''");
            B1_7 = B1_7.Replace("'", "''");
            B1_8 = B1_8.Replace("'", "''");
            B1_9 = B1_9.Replace("'", "''");
            B1_10 = B1_10.Replace("'", "''");
            B1_11 = B1_11.Replace("'", "''");
            B1_12 = B1_12.Replace("'", "''");
            B1_13 = B1_13.Replace("'", "''");
            B1_16 = B1_16.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "(B1_ID,B1_TB,NB1_ID,SubID,U1_1,U1_1_2,B1_1,B1_2,B1_3,B1_4,B1_5,B1_6,B1_7,B1_8,B1_9,B1_10,B1_11,B1_12,B1_13,B1_14,B1_15,B1_16) values("
                + B1_ID + "," + B1_TB + "," + NB1_ID + "," + SubID + ",'" + U1_1
                + "','" + U1_1_2 + "','" + B1_1 + "','" + B1_2 + "'," + B1_3 + "," + B1_4 + ",'"
                + B1_5 + "'," + B1_6 + ",'" + B1_7 + "','" + B1_8 + "','" + B1_9 + "','"
                + B1_10 + "','" + B1_11 + "','" + B1_12 + "','" + B1_13 + "','" + B1_14 + "'," + B1_15
                + ",'" + B1_16 + "')";
            dbWrite(strSQL, TableName);
        }
        #endregion
        #region 主题索引表
        /// <summary>
        /// Copies a batch from QuaroLin_B2_ plus dbNo, thirty-two columns per row for WriteB2.
        /// </summary>
        void B2_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteB2(
                            reader["B1_ID"].ToString(),
                            reader["B1_TB"].ToString(),
                            reader["NB1_ID"].ToString(),
                            reader["SubID"].ToString(),
                            reader["F1_ID"].ToString(),
                            reader["F1_TB"].ToString(),
                            reader["A1_ID"].ToString(),
                            reader["A1_TB"].ToString(),
                            reader["T1_ID"].ToString(),
                            reader["T1_TB"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["B2_ID"].ToString(),
                            reader["B2_1"].ToString(),
                            reader["B2_2"].ToString(),
                            reader["B2_3"].ToString(),
                            reader["B2_4"].ToString(),
                            reader["B2_5"].ToString(),
                            reader["B2_6"].ToString(),
                            reader["B2_7"].ToString(),
                            reader["B2_8"].ToString(),
                            reader["B2_9"].ToString(),
                            reader["B2_10"].ToString(),
                            reader["B2_11"].ToString(),
                            reader["B2_12"].ToString(),
                            reader["B2_13"].ToString(),
                            reader["B2_14"].ToString(),
                            reader["B2_15"].ToString(),
                            reader["B2_16"].ToString(),
                            reader["B2_17"].ToString(),
                            reader["B2_18"].ToString(),
                            reader["B2_19"].ToString(),
                            reader["B2_20"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
         }
        /// <summary>
        /// Access version of the numbered B2 batch, with the same thirty-two columns.
        /// </summary>
        void B2_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteB2(
                            reader["B1_ID"].ToString(),
                            reader["B1_TB"].ToString(),
                            reader["NB1_ID"].ToString(),
                            reader["SubID"].ToString(),
                            reader["F1_ID"].ToString(),
                            reader["F1_TB"].ToString(),
                            reader["A1_ID"].ToString(),
                            reader["A1_TB"].ToString(),
                            reader["T1_ID"].ToString(),
                            reader["T1_TB"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["B2_ID"].ToString(),
                            reader["B2_1"].ToString(),
                            reader["B2_2"].ToString(),
                            reader["B2_3"].ToString(),
                            reader["B2_4"].ToString(),
                            reader["B2_5"].ToString(),
                            reader["B2_6"].ToString(),
                            reader["B2_7"].ToString(),
                            reader["B2_8"].ToString(),
                            reader["B2_9"].ToString(),
                            reader["B2_10"].ToString(),
                            reader["B2_11"].ToString(),
                            reader["B2_12"].ToString(),
                            reader["B2_13"].ToString(),
                            reader["B2_14"].ToString(),
                            reader["B2_15"].ToString(),
                            reader["B2_16"].ToString(),
                            reader["B2_17"].ToString(),
                            reader["B2_18"].ToString(),
                            reader["B2_19"].ToString(),
                            reader["B2_20"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Inserts into QuaroLin_B2_ plus dbNo through dbWrite. The column list puts SubID before
        /// NB1_ID, the reverse of the parameter order, and the values follow the column list.
        /// B1_ID, B1_TB, SubID, NB1_ID, B2_ID, B2_7, B2_10, B2_11, B2_12 and B2_14 are bare; the
        /// F1, A1 and T1 reference fields are quoted.
        /// </summary>
        void WriteB2(string B1_ID, string B1_TB, string NB1_ID, string SubID,
            string F1_ID, string F1_TB, 
            string A1_ID, string A1_TB,
            string T1_ID, string T1_TB,
            string U1_1, 
            string B2_ID, string B2_1, string B2_2, string B2_3, string B2_4, string B2_5,
            string B2_6, string B2_7, string B2_8, string B2_9, string B2_10,
            string B2_11, string B2_12, string B2_13, string B2_14, string B2_15,
            string B2_16, string B2_17, string B2_18, string B2_19, string B2_20)
        {
            string TableName = "QuaroLin_B2_" + dbNo;
            U1_1 = U1_1.Replace("'", "''");
            B2_18 = B2_18.Replace("'", "''");
            B2_19 = B2_19.Replace("'", "''");
            B2_20 = B2_20.Replace("'", "''");
            F1_ID = F1_ID.Replace("'", "''");
            F1_TB = F1_TB.Replace("'", "''");
            A1_ID = A1_ID.Replace("'", "''");
            A1_TB = A1_TB.Replace("'", "''");
            T1_ID = T1_ID.Replace("'", "''");
            T1_TB = T1_TB.Replace("'", "''");
            B2_1 = B2_1.Replace("'", "''");
            B2_2 = B2_2.Replace("'", "''");
            B2_3 = B2_3.Replace("'", "''");
            B2_4 = B2_4.Replace("'", "''");
            B2_5 = B2_5.Replace("'", "''");
            B2_6 = B2_6.Replace("'", "''");
            B2_8 = B2_8.Replace("'", "''");
            B2_9 = B2_9.Replace("'", "''");
            B2_13 = B2_13.Replace("'", "''");
            B2_15 = B2_15.Replace("'", "''");
            B2_16 = B2_16.Replace("'", "''");
            B2_17 = B2_17.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "( B1_ID,B1_TB,SubID,NB1_ID,F1_ID,F1_TB,A1_ID,A1_TB,T1_ID,T1_TB,U1_1,"
                + "B2_ID,B2_1,B2_2,B2_3,B2_4,B2_5,B2_6,B2_7,B2_8,B2_9,B2_10,"
                + "B2_11,B2_12,B2_13,B2_14,B2_15,B2_16,B2_17,B2_18,B2_19,B2_20) values("
                + B1_ID + "," + B1_TB + "," + SubID + "," + NB1_ID + ",'" + F1_ID + "','" + F1_TB + "','"
                + A1_ID + "','" + A1_TB + "','" + T1_ID + "','" + T1_TB + "','" + U1_1 + "',"
                + B2_ID + ",'" + B2_1 + "','" + B2_2 + "','" + B2_3 + "','" + B2_4 + "','" + B2_5 + "','"
                + B2_6 + "'," + B2_7 + ",'" + B2_8 + "','" + B2_9 + "'," + B2_10 + "," + B2_11 + ","
                + B2_12 + ",'" + B2_13 + "'," + B2_14 + ",'" + B2_15 + "','" + B2_16 + "','" + B2_17
                + "','" + B2_18 + "','" + B2_19 + "','" + B2_20 + "')";
            dbWrite(strSQL, TableName);
        }
        #endregion
        #region 主题留言表
        /// <summary>
        /// Copies a batch from the single table QuaroLin_B3, fourteen columns per row.
        /// </summary>
        void B3_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteB3(reader["U1_1"].ToString(),
                            reader["U1_1_2"].ToString(),
                            reader["B2_ID"].ToString(),
                            reader["B1_TB"].ToString(),
                            reader["NB1_ID"].ToString(),
                            reader["B3_ID"].ToString(),
                            reader["B3_1"].ToString(),
                            reader["B3_2"].ToString(),
                            reader["B3_3"].ToString(),
                            reader["B3_4"].ToString(),
                            reader["B3_5"].ToString(),
                            reader["B3_6"].ToString(),
                            reader["B3_7"].ToString(),
                            reader["B3_8"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the QuaroLin_B3 batch.
        /// </summary>
        void B3_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteB3(reader["U1_1"].ToString(),
                            reader["U1_1_2"].ToString(),
                            reader["B2_ID"].ToString(),
                            reader["B1_TB"].ToString(),
                            reader["NB1_ID"].ToString(),
                            reader["B3_ID"].ToString(),
                            reader["B3_1"].ToString(),
                            reader["B3_2"].ToString(),
                            reader["B3_3"].ToString(),
                            reader["B3_4"].ToString(),
                            reader["B3_5"].ToString(),
                            reader["B3_6"].ToString(),
                            reader["B3_7"].ToString(),
                            reader["B3_8"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// B2_ID, B1_TB, NB1_ID, B3_ID and B3_3 are bare; the other values are quoted and escaped.
        /// Written through dbWrite.
        /// </summary>
        void WriteB3(string U1_1, string U1_1_2, string B2_ID, string B1_TB, string NB1_ID, string B3_ID,
            string B3_1,string B3_2,string B3_3,string B3_4,string B3_5,
            string B3_6,string B3_7, string B3_8)
        {
            string TableName = "QuaroLin_B3";
            U1_1 = U1_1.Replace("'", "''");
            U1_1_2 = U1_1_2.Replace("'", "''");
            B3_1 = B3_1.Replace("'", "''");
            B3_2 = B3_2.Replace("'", "''");
            B3_4 = B3_4.Replace("'", "''");
            B3_5 = B3_5.Replace("'", "''");
            B3_6 = B3_6.Replace("'", "''");
            B3_7 = B3_7.Replace("'", "''");
            B3_8 = B3_8.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "(U1_1,U1_1_2,B2_ID,B1_TB,NB1_ID,B3_ID,B3_1,B3_2,B3_3,B3_4,B3_5,B3_6,B3_7,B3_8) values('"
                + U1_1 + "','" + U1_1_2 + "'," + B2_ID + "," + B1_TB + "," + NB1_ID + "," + B3_ID + ",'"
                + B3_1 + "','" + B3_2 + "'," + B3_3 + ",'" + B3_4 + "','" + B3_5 + "','"
                + B3_6 + "','" + B3_7 + "','" + B3_8 + "')";
            dbWrite(strSQL, TableName);
        }
        #endregion

        #region 贴子表
        /// <summary>
        /// Copies a batch from QuaroLin_T1_ plus dbNo, fourteen columns per row.
        /// </summary>
        void T1_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteT1(reader["T1_ID"].ToString(),
                            reader["T1_TB"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["T1_1"].ToString(),
                            reader["T1_2"].ToString(),
                            reader["T1_3"].ToString(),
                            reader["T1_4"].ToString(),
                            reader["T1_5"].ToString(),
                            reader["T1_6"].ToString(),
                            reader["T1_7"].ToString(),
                            reader["T1_8"].ToString(),
                            reader["T1_9"].ToString(),
                            reader["T1_10"].ToString(),
                            reader["T1_11"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the numbered T1 batch.
        /// </summary>
        void T1_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteT1(reader["T1_ID"].ToString(),
                            reader["T1_TB"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["T1_1"].ToString(),
                            reader["T1_2"].ToString(),
                            reader["T1_3"].ToString(),
                            reader["T1_4"].ToString(),
                            reader["T1_5"].ToString(),
                            reader["T1_6"].ToString(),
                            reader["T1_7"].ToString(),
                            reader["T1_8"].ToString(),
                            reader["T1_9"].ToString(),
                            reader["T1_10"].ToString(),
                            reader["T1_11"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Only T1_ID and T1_TB are bare; the twelve other values are quoted and escaped. Written
        /// through dbWrite into the target table with the same number.
        /// </summary>
        void WriteT1(string T1_ID,
         string T1_TB, string U1_1, string T1_1, string T1_2, string T1_3, string T1_4,
         string T1_5, string T1_6, string T1_7, string T1_8, string T1_9,
         string T1_10, string T1_11)
        {
            string TableName = "QuaroLin_T1_" + dbNo;
            U1_1 = U1_1.Replace("'", "''");
            T1_2 = T1_2.Replace("'", "''");
            T1_3 = T1_3.Replace("'", "''");
            T1_11 = T1_11.Replace("'", "''");
            T1_1 = T1_1.Replace("'", "''");
            T1_4 = T1_4.Replace("'", "''");
            T1_5 = T1_5.Replace("'", "''");
            T1_6 = T1_6.Replace("'", "''");
            T1_7 = T1_7.Replace("'", "''");
            T1_8 = T1_8.Replace("'", "''");
            T1_9 = T1_9.Replace("'", "''");
            T1_10 = T1_10.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "(T1_ID,T1_TB,U1_1,T1_1,T1_2,T1_3,T1_4,T1_5,T1_6,T1_7,T1_8,T1_9,T1_10,T1_11) values("
                + T1_ID + "," + T1_TB + ",'" + U1_1 + "','" + T1_1 + "','" + T1_2 + "','" + T1_3
                + "','" + T1_4 + "','" + T1_5 + "','" + T1_6 + "','" + T1_7 + "','" + T1_8 + "','" + T1_9
                + "','" + T1_10 + "','" + T1_11 + "')";
            dbWrite(strSQL, TableName);
        }
        #endregion

        #region 辩论主题表
        /// <summary>
        /// Copies a batch from QuaroLin_A1_ plus dbNo, nine columns per row.
        /// </summary>
        void A1_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteA1(reader["A1_ID"].ToString(),
                            reader["A1_TB"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["A1_1"].ToString(),
                            reader["A1_2"].ToString(),
                            reader["A1_3"].ToString(),
                            reader["A1_4"].ToString(),
                            reader["A1_5"].ToString(),
                            reader["A1_6"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the numbered A1 batch.
        /// </summary>
        void A1_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteA1(reader["A1_ID"].ToString(),
                            reader["A1_TB"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["A1_1"].ToString(),
                            reader["A1_2"].ToString(),
                            reader["A1_3"].ToString(),
                            reader["A1_4"].ToString(),
                            reader["A1_5"].ToString(),
                            reader["A1_6"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// A1_ID and A1_TB are bare; U1_1 and A1_1 to A1_6 are quoted and escaped. Written through
        /// dbWrite.
        /// </summary>
        void WriteA1(string A1_ID,
        string A1_TB, string U1_1, string A1_1, string A1_2, string A1_3, string A1_4, string A1_5, string A1_6)
        {
            string TableName = "QuaroLin_A1_" + dbNo;
            U1_1 = U1_1.Replace("'", "''");
            A1_1 = A1_1.Replace("'", "''");
            A1_3 = A1_3.Replace("'", "''");
            A1_2 = A1_2.Replace("'", "''");
            A1_4 = A1_4.Replace("'", "''");
            A1_5 = A1_5.Replace("'", "''");
            A1_6 = A1_6.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "(A1_ID,A1_TB,U1_1,A1_1,A1_2,A1_3,A1_4,A1_5,A1_6) values("
                + A1_ID + "," + A1_TB + ",'" + U1_1 + "','"
                + A1_1 + "','" + A1_2 + "','" + A1_3 + "','" + A1_4 + "','" + A1_5 + "','" + A1_6 + "')";
            dbWrite(strSQL, TableName);
        }
        #endregion
        #region 辩论内容表
        /// <summary>
        /// Copies a batch from QuaroLin_A2_ plus dbNo, seven columns per row.
        /// </summary>
        void A2_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteA2(reader["A1_ID"].ToString(),
                            reader["A1_TB"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["A2_ID"].ToString(),
                            reader["A2_1"].ToString(),
                            reader["A2_2"].ToString(),
                            reader["A2_3"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the numbered A2 batch.
        /// </summary>
        void A2_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteA2(reader["A1_ID"].ToString(),
                            reader["A1_TB"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["A2_ID"].ToString(),
                            reader["A2_1"].ToString(),
                            reader["A2_2"].ToString(),
                            reader["A2_3"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// A1_ID, A1_TB and A2_ID are bare; the other four are quoted. The extra spaces inside the
        /// parentheses don't change the statement.
        /// </summary>
        void WriteA2(string A1_ID,
        string A1_TB, string U1_1, string A2_ID, string A2_1, string A2_2, string A2_3)
        {
            string TableName = "QuaroLin_A2_" + dbNo;
            U1_1 = U1_1.Replace("'", "''");
            A2_3 = A2_3.Replace("'", "''");
            A2_1 = A2_1.Replace("'", "''");
            A2_2 = A2_2.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "( A1_ID,A1_TB,U1_1,A2_ID,A2_1,A2_2,A2_3) values( "
                + A1_ID + "," + A1_TB + ",'" + U1_1 + "'," + A2_ID + ",'" + A2_1 + "','" + A2_2 + "','" + A2_3 + "' )";
            dbWrite(strSQL, TableName);
        }
        #endregion

        #region 活动主题
        /// <summary>
        /// Copies a batch from QuaroLin_F1_ plus dbNo, fifteen columns per row.
        /// </summary>
        void F1_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteF1(reader["F1_ID"].ToString(),
                            reader["F1_TB"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["F1_1"].ToString(),
                            reader["F1_2"].ToString(),
                            reader["F1_3"].ToString(),
                            reader["F1_4"].ToString(),
                            reader["F1_5"].ToString(),
                            reader["F1_6"].ToString(),
                            reader["F1_7"].ToString(),
                            reader["F1_8"].ToString(),
                            reader["F1_9"].ToString(),
                            reader["F1_10"].ToString(),
                            reader["F1_11"].ToString(),
                            reader["F1_12"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the numbered F1 batch.
        /// </summary>
        void F1_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteF1(reader["F1_ID"].ToString(),
                            reader["F1_TB"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["F1_1"].ToString(),
                            reader["F1_2"].ToString(),
                            reader["F1_3"].ToString(),
                            reader["F1_4"].ToString(),
                            reader["F1_5"].ToString(),
                            reader["F1_6"].ToString(),
                            reader["F1_7"].ToString(),
                            reader["F1_8"].ToString(),
                            reader["F1_9"].ToString(),
                            reader["F1_10"].ToString(),
                            reader["F1_11"].ToString(),
                            reader["F1_12"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// F1_ID, F1_TB and F1_7 are bare, and F1_7 is the one field left unescaped. Every other
        /// value is quoted and escaped; written through dbWrite.
        /// </summary>
        void WriteF1(string F1_ID, 
        string F1_TB, string U1_1, 
        string F1_1, string F1_2, string F1_3, string F1_4,
        string F1_5, string F1_6, string F1_7, string F1_8, string F1_9,
        string F1_10, string F1_11, string F1_12)
        {
            string TableName = "QuaroLin_F1_" + dbNo;
            U1_1 = U1_1.Replace("'", "''");
            F1_1 = F1_1.Replace("'", "''");
            F1_2 = F1_2.Replace("'", "''");
            F1_3 = F1_3.Replace("'", "''");
            F1_4 = F1_4.Replace("'", "''");
            F1_5 = F1_5.Replace("'", "''");
            F1_6 = F1_6.Replace("'", "''");
            F1_8 = F1_8.Replace("'", "''");
            F1_9 = F1_9.Replace("'", "''");
            F1_10 = F1_10.Replace("'", "''");
            F1_11 = F1_11.Replace("'", "''");
            F1_12 = F1_12.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "(F1_ID,F1_TB,U1_1,F1_1,F1_2,F1_3,F1_4,F1_5,F1_6,F1_7,F1_8,F1_9,F1_10,F1_11,F1_12) values("
                + F1_ID + "," + F1_TB + ",'" + U1_1 + "','" + F1_1 + "','" + F1_2 + "','" + F1_3 + "','" + F1_4 + "','" + F1_5 + "','"
                + F1_6 + "'," + F1_7 + ",'" + F1_8 + "','" + F1_9 + "','" + F1_10 + "','" + F1_11 + "','" + F1_12
                + "')";
            dbWrite(strSQL, TableName);
        }
        /// <summary>
        /// Copies a batch from QuaroLin_F2_ plus dbNo, eight columns per row.
        /// </summary>
        void F2_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteF2(reader["F1_ID"].ToString(),
                            reader["F1_TB"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["F2_ID"].ToString(),
                            reader["F2_1"].ToString(),
                            reader["F2_2"].ToString(),
                            reader["F2_3"].ToString(),
                            reader["F2_4"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the numbered F2 batch.
        /// </summary>
        void F2_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteF2(reader["F1_ID"].ToString(),
                            reader["F1_TB"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["F2_ID"].ToString(),
                            reader["F2_1"].ToString(),
                            reader["F2_2"].ToString(),
                            reader["F2_3"].ToString(),
                            reader["F2_4"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// F1_ID, F1_TB and F2_ID are bare; U1_1 and F2_1 to F2_4 are quoted and escaped.
        /// </summary>
        void WriteF2(string F1_ID,
        string F1_TB, string U1_1, string F2_ID, string F2_1, string F2_2, string F2_3, string F2_4)
        {
            string TableName = "QuaroLin_F2_" + dbNo;
            U1_1 = U1_1.Replace("'", "''");
            F2_1 = F2_1.Replace("'", "''");
            F2_4 = F2_4.Replace("'", "''");
            F2_2 = F2_2.Replace("'", "''");
            F2_3 = F2_3.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "( F1_ID,F1_TB,U1_1,F2_ID,F2_1,F2_2,F2_3,F2_4) values( "
                + F1_ID + "," + F1_TB + ",'" + U1_1 + "'," + F2_ID + ",'" + F2_1 + "','" + F2_2
                + "','" + F2_3 + "','" + F2_4 + "' )";
            dbWrite(strSQL, TableName);
        }
        /// <summary>
        /// Copies a batch from QuaroLin_F3_ plus dbNo, seventeen columns per row.
        /// </summary>
        void F3_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteF3(reader["F3_ID"].ToString(),
                            reader["F3_TB"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["F3_1"].ToString(),
                            reader["F3_2"].ToString(),
                            reader["F3_3"].ToString(),
                            reader["F3_4"].ToString(),
                            reader["F3_5"].ToString(),
                            reader["F3_6"].ToString(),
                            reader["F3_7"].ToString(),
                            reader["F3_8"].ToString(),
                            reader["F3_9"].ToString(),
                            reader["F3_10"].ToString(),
                            reader["F3_11"].ToString(),
                            reader["F3_12"].ToString(),
                            reader["F3_13"].ToString(),
                            reader["F3_14"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the numbered F3 batch.
        /// </summary>
        void F3_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteF3(reader["F3_ID"].ToString(),
                            reader["F3_TB"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["F3_1"].ToString(),
                            reader["F3_2"].ToString(),
                            reader["F3_3"].ToString(),
                            reader["F3_4"].ToString(),
                            reader["F3_5"].ToString(),
                            reader["F3_6"].ToString(),
                            reader["F3_7"].ToString(),
                            reader["F3_8"].ToString(),
                            reader["F3_9"].ToString(),
                            reader["F3_10"].ToString(),
                            reader["F3_11"].ToString(),
                            reader["F3_12"].ToString(),
                            reader["F3_13"].ToString(),
                            reader["F3_14"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// F3_ID, F3_TB, F3_3, F3_10 and F3_12 are bare and unescaped; every quoted value is
        /// escaped first. Written through dbWrite.
        /// </summary>
        void WriteF3(string F3_ID, 
        string F3_TB, string U1_1, 
        string F3_1, string F3_2, string F3_3, string F3_4, string F3_5, 
        string F3_6, string F3_7, string F3_8, string F3_9, string F3_10, 
        string F3_11, string F3_12, string F3_13, string F3_14)
        {
            string TableName = "QuaroLin_F3_" + dbNo;
            U1_1 = U1_1.Replace("'", "''");
            F3_1 = F3_1.Replace("'", "''");
            F3_2 = F3_2.Replace("'", "''");
            F3_5 = F3_5.Replace("'", "''");
            F3_4 = F3_4.Replace("'", "''");
            F3_6 = F3_6.Replace("'", "''");
            F3_7 = F3_7.Replace("'", "''");
            F3_8 = F3_8.Replace("'", "''");
            F3_9 = F3_9.Replace("'", "''");
            F3_11 = F3_11.Replace("'", "''");
            F3_13 = F3_13.Replace("'", "''");
            F3_14 = F3_14.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "( F3_ID,F3_TB,U1_1,F3_1,F3_2,F3_3,F3_4,F3_5,F3_6,F3_7,F3_8,F3_9,F3_10,F3_11,F3_12,F3_13,F3_14) values("
                + F3_ID + "," + F3_TB + ",'" + U1_1 + "','" + F3_1 + "','" + F3_2 + "'," + F3_3 + ",'" + F3_4 + "','" + F3_5 + "','" + F3_6 + "','" + F3_7 + "','"
                + F3_8 + "','" + F3_9 + "'," + F3_10 + ",'" + F3_11 + "'," + F3_12 + ",'" + F3_13 + "','" + F3_14 + "'"
                + ")";
            dbWrite(strSQL, TableName);
        }
        #endregion

        #region 基本结账中心
        /// <summary>
        /// Copies a batch from the single table QuaroLin_Show, five columns per row.
        /// </summary>
        void Show_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteShow(
                            reader["Show4_ID"].ToString(), 
                            reader["U1_1"].ToString(), 
                            reader["U1_1_2"].ToString(), 
                            reader["Show_ID"].ToString(),
                            reader["Show_1"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the QuaroLin_Show batch.
        /// </summary>
        void Show_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteShow(
                            reader["Show4_ID"].ToString(),
                            reader["U1_1"].ToString(),
                            reader["U1_1_2"].ToString(), 
                            reader["Show_ID"].ToString(),
                            reader["Show_1"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Show4_ID and Show_ID are bare; U1_1, U1_1_2 and Show_1 are quoted and escaped.
        /// </summary>
        void WriteShow(string Show4_ID,
        string U1_1, string U1_1_2, string Show_ID, string Show_1)
        {
            string TableName = "QuaroLin_Show";
            U1_1 = U1_1.Replace("'", "''");
            Show_1 = Show_1.Replace("'", "''");
            U1_1_2 = U1_1_2.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "(Show4_ID,U1_1,U1_1_2,Show_ID,Show_1)"
                + " values(" + Show4_ID + ",'" + U1_1 + "','" + U1_1_2
                + "'," + Show_ID + ",'" + Show_1 + "')";
            dbWrite(strSQL, TableName);
        }
        #endregion
        #region 结账中心初始设置
        /// <summary>
        /// Copies a batch from QuaroLin_Show1, nine columns per row.
        /// </summary>
        void Show1_ReadSQL(string strSQL, string dbConn)
        {
            using (SqlConnection Conn = new SqlConnection(dbConn))
            {
                SqlCommand cmd = new SqlCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteShow1(
                            reader["NB1_ID"].ToString(), 
                            reader["Show1_ID"].ToString(), 
                            reader["Show1_1"].ToString(), 
                            reader["Show1_2"].ToString(),
                            reader["Show1_3"].ToString(), 
                            reader["Show1_4"].ToString(), 
                            reader["Show1_5"].ToString(), 
                            reader["Show1_6"].ToString(), 
                            reader["Show1_7"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// Access version of the QuaroLin_Show1 batch.
        /// </summary>
        void Show1_ReadMDB(string strSQL, string dbConn)
        {
            using (OleDbConnection Conn = new OleDbConnection(dbConn))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL);
                cmd.Connection = Conn;
                cmd.Connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                for (int i = 0; i < dbBegin; i++)
                {
                    reader.Read();
                }
                for (int i = dbBegin; i < dbCopy; i++)
                {
                    if (reader.Read()) //逐条转换开始...
                    {
                        WriteShow1(
                            reader["NB1_ID"].ToString(), 
                            reader["Show1_ID"].ToString(), 
                            reader["Show1_1"].ToString(), 
                            reader["Show1_2"].ToString(),
                            reader["Show1_3"].ToString(), 
                            reader["Show1_4"].ToString(),
                            reader["Show1_5"].ToString(), 
                            reader["Show1_6"].ToString(), 
                            reader["Show1_7"].ToString());
                        AddNum();
                    }
                }
                cmd.Connection.Close();
                Conn.Close();
            }
        }
        /// <summary>
        /// NB1_ID, Show1_ID, Show1_3, Show1_4 and Show1_7 are bare; the four other values are
        /// quoted and escaped.
        /// </summary>
        void WriteShow1(string NB1_ID, string Show1_ID, string Show1_1, string Show1_2, string Show1_3, string Show1_4, string Show1_5, string Show1_6, string Show1_7)
        {
            string TableName = "QuaroLin_Show1";
            Show1_1 = Show1_1.Replace("'", "''");
            Show1_2 = Show1_2.Replace("'", "''");
            Show1_5 = Show1_5.Replace("'", "''");
            Show1_6 = Show1_6.Replace("'", "''");
            string strSQL = "insert into " + TableName
                + "(NB1_ID,Show1_ID,Show1_1,Show1_2,Show1_3,Show1_4,Show1_5,Show1_6,Show1_7) values("
                + NB1_ID + "," + Show1_ID + ",'" + Show1_1 + "','" + Show1_2 + "'," + Show1_3 + "," + Show1_4
                + ",'" + Show1_5 + "','" + Show1_6 + "'," + Show1_7 + ")";
            dbWrite(strSQL, TableName);
        }
        #endregion
        #region 结账中心系列分类
        /// <summary>
        /// Copies a batch from QuaroLin_Show2. Show1_2 is read first because WriteShow2 takes it as
        /// its first parameter.
        /// </summary>
        void Show2_ReadSQL(string strSQL,string dbConn)
        {
			using (SqlConnection Conn=new SqlConnection(dbConn))
			{
				SqlCommand cmd=new SqlCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				SqlDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteShow2(
							reader["Show1_2"].ToString(),
							reader["Show2_ID"].ToString(),
							reader["Show2_1"].ToString(),
							reader["Show2_2"].ToString(),
							reader["Show2_3"].ToString(),
							reader["Show2_4"].ToString(),
							reader["Show2_5"].ToString(),
							reader["Show2_6"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Access version of the QuaroLin_Show2 batch.
		/// </summary>
		void Show2_ReadMDB(string strSQL,string dbConn)
        {
			using (OleDbConnection Conn=new OleDbConnection(dbConn))
			{
				OleDbCommand cmd=new OleDbCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				OleDbDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteShow2(
							reader["Show1_2"].ToString(),
							reader["Show2_ID"].ToString(),
							reader["Show2_1"].ToString(),
							reader["Show2_2"].ToString(),
							reader["Show2_3"].ToString(),
							reader["Show2_4"].ToString(),
							reader["Show2_5"].ToString(),
							reader["Show2_6"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
        /// <summary>
        /// Show1_2 is the first value and is quoted. Show2_ID and Show2_4 are bare; the remaining
        /// values are quoted and escaped.
        /// </summary>
        void WriteShow2(string Show1_2,string Show2_ID,string Show2_1,string Show2_2,string Show2_3,string Show2_4,string Show2_5,string Show2_6)
        {
            string TableName = "QuaroLin_Show2";
			Show2_1=Show2_1.Replace("'","''");
			Show2_2=Show2_2.Replace("'","''");
			Show2_6=Show2_6.Replace("'","''");
			Show2_3=Show2_3.Replace("'","''");
			Show2_5=Show2_5.Replace("'","''");
            Show1_2 = Show1_2.Replace("'", "''");
			string strSQL="insert into "+TableName
				+"(Show1_2,Show2_ID,Show2_1,Show2_2,Show2_3,Show2_4,Show2_5,Show2_6) values('"+Show1_2+"',"+Show2_ID+",'"+Show2_1+"','"+Show2_2+"','"+Show2_3+"',"+Show2_4+",'"+Show2_5+"','"+Show2_6+"')";
			dbWrite(strSQL,TableName);
		}
		#endregion
		#region 结账中心系列小类
		/// <summary>
		/// Copies a batch from QuaroLin_Show3, seventeen columns per row, with Show1_2 and Show2_2
		/// ahead of Show3_ID.
		/// </summary>
		void Show3_ReadSQL(string strSQL,string dbConn)
        {
			using (SqlConnection Conn=new SqlConnection(dbConn))
			{
				SqlCommand cmd=new SqlCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				SqlDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteShow3(
							reader["Show1_2"].ToString(),
							reader["Show2_2"].ToString(),
							reader["Show3_ID"].ToString(),
							reader["Show3_1"].ToString(),
							reader["Show3_2"].ToString(),
							reader["Show3_3"].ToString(),
							reader["Show3_4"].ToString(),
							reader["Show3_5"].ToString(),
							reader["Show3_6"].ToString(),
							reader["Show3_7"].ToString(),
							reader["Show3_8"].ToString(),
							reader["Show3_9"].ToString(),
							reader["Show3_10"].ToString(),
							reader["Show3_11"].ToString(),
							reader["Show3_12"].ToString(),
							reader["Show3_13"].ToString(),
							reader["Show3_14"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Access version of the QuaroLin_Show3 batch.
		/// </summary>
		void Show3_ReadMDB(string strSQL,string dbConn)
        {
			using (OleDbConnection Conn=new OleDbConnection(dbConn))
			{
				OleDbCommand cmd=new OleDbCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				OleDbDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteShow3(
							reader["Show1_2"].ToString(),
							reader["Show2_2"].ToString(),
							reader["Show3_ID"].ToString(),
							reader["Show3_1"].ToString(),
							reader["Show3_2"].ToString(),
							reader["Show3_3"].ToString(),
							reader["Show3_4"].ToString(),
							reader["Show3_5"].ToString(),
							reader["Show3_6"].ToString(),
							reader["Show3_7"].ToString(),
							reader["Show3_8"].ToString(),
							reader["Show3_9"].ToString(),
							reader["Show3_10"].ToString(),
							reader["Show3_11"].ToString(),
							reader["Show3_12"].ToString(),
							reader["Show3_13"].ToString(),
							reader["Show3_14"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
        /// <summary>
        /// Show3_ID, Show3_4, Show3_11 and Show3_12 are bare; every other value, Show1_2 and
        /// Show2_2 included, is quoted and escaped.
        /// </summary>
        void WriteShow3(string Show1_2,string Show2_2,string Show3_ID,string Show3_1,string Show3_2,string Show3_3,
            string Show3_4,string Show3_5,string Show3_6,string Show3_7,string Show3_8,string Show3_9,string Show3_10,
            string Show3_11,string Show3_12,string Show3_13,string Show3_14)
        {
            string TableName = "QuaroLin_Show3";
			Show3_1=Show3_1.Replace("'","''");
			Show3_2=Show3_2.Replace("'","''");
			Show3_3=Show3_3.Replace("'","''");
			Show3_10=Show3_10.Replace("'","''");
			Show3_5=Show3_5.Replace("'","''");
			Show3_6=Show3_6.Replace("'","''");
			Show3_7=Show3_7.Replace("'","''");
			Show3_8=Show3_8.Replace("'","''");
			Show3_9=Show3_9.Replace("'","''");
			Show3_13=Show3_13.Replace("'","''");
			Show3_14=Show3_14.Replace("'","''");
            Show1_2 = Show1_2.Replace("'", "''");
            Show2_2 = Show2_2.Replace("'", "''");
			string strSQL="insert into "+TableName
				+"(Show1_2,Show2_2,Show3_ID,Show3_1,Show3_2,Show3_3,Show3_4,Show3_5,Show3_6,Show3_7,Show3_8,Show3_9,Show3_10,Show3_11,Show3_12,Show3_13,Show3_14) values('"
				+Show1_2+"','"+Show2_2+"',"+Show3_ID+",'"+Show3_1+"','"+Show3_2+"','"+Show3_3+"',"
				+Show3_4+",'"+Show3_5+"','"+Show3_6+"','"+Show3_7+"','"
				+Show3_8+"','"+Show3_9+"','"+Show3_10+"',"+Show3_11+","
				+Show3_12+",'"+Show3_13+"','"
				+Show3_14+"')";
			dbWrite(strSQL,TableName);
		}
		#endregion
		#region 结账中心主体表
		/// <summary>
		/// Copies a batch from QuaroLin_Show4, twenty-nine columns per row, in WriteShow4's
		/// parameter order.
		/// </summary>
		void Show4_ReadSQL(string strSQL,string dbConn)
        {
			using (SqlConnection Conn=new SqlConnection(dbConn))
			{
				SqlCommand cmd=new SqlCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				SqlDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteShow4(
							reader["NB1_ID"].ToString(),
							reader["Show1_2"].ToString(),
							reader["Show2_2"].ToString(),
							reader["Show3_2"].ToString(),
							reader["Show4_ID"].ToString(),
							reader["Show4_1"].ToString(),
							reader["Show4_2"].ToString(),
							reader["Show4_3"].ToString(),
							reader["Show4_4"].ToString(),
							reader["Show4_5"].ToString(),
							reader["Show4_6"].ToString(),
							reader["Show4_7"].ToString(),
							reader["Show4_8"].ToString(),
							reader["Show4_9"].ToString(),
							reader["Show4_10"].ToString(),
							reader["Show4_11"].ToString(),
							reader["Show4_12"].ToString(),
							reader["Show4_13"].ToString(),
							reader["Show4_14"].ToString(),
							reader["Show4_15"].ToString(),
							reader["Show4_16"].ToString(),
							reader["Show4_17"].ToString(),
							reader["Show4_18"].ToString(),
							reader["Show4_19"].ToString(),
							reader["Show4_20"].ToString(),
							reader["Show4_21"].ToString(),
							reader["Show4_22"].ToString(),
							reader["Show4_23"].ToString(),
							reader["Show4_24"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Access version of the QuaroLin_Show4 batch.
		/// </summary>
		void Show4_ReadMDB(string strSQL,string dbConn)
        {
			using (OleDbConnection Conn=new OleDbConnection(dbConn))
			{
				OleDbCommand cmd=new OleDbCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				OleDbDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteShow4(
							reader["NB1_ID"].ToString(),
							reader["Show1_2"].ToString(),
							reader["Show2_2"].ToString(),
							reader["Show3_2"].ToString(),
							reader["Show4_ID"].ToString(),
							reader["Show4_1"].ToString(),
							reader["Show4_2"].ToString(),
							reader["Show4_3"].ToString(),
							reader["Show4_4"].ToString(),
							reader["Show4_5"].ToString(),
							reader["Show4_6"].ToString(),
							reader["Show4_7"].ToString(),
							reader["Show4_8"].ToString(),
							reader["Show4_9"].ToString(),
							reader["Show4_10"].ToString(),
							reader["Show4_11"].ToString(),
							reader["Show4_12"].ToString(),
							reader["Show4_13"].ToString(),
							reader["Show4_14"].ToString(),
							reader["Show4_15"].ToString(),
							reader["Show4_16"].ToString(),
							reader["Show4_17"].ToString(),
							reader["Show4_18"].ToString(),
							reader["Show4_19"].ToString(),
							reader["Show4_20"].ToString(),
							reader["Show4_21"].ToString(),
							reader["Show4_22"].ToString(),
							reader["Show4_23"].ToString(),
							reader["Show4_24"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
        }
        /// <summary>
        /// NB1_ID, Show4_ID, Show4_5 to Show4_10, Show4_15, Show4_18, Show4_20 and Show4_22 are
        /// bare. The other fourteen Show4 fields and Show1_2, Show2_2 and Show3_2 are quoted and
        /// escaped. Written through dbWrite.
        /// </summary>
        void WriteShow4(string NB1_ID,
        string Show1_2, 
        string Show2_2, 
        string Show3_2,
        string Show4_ID, 
        string Show4_1, 
        string Show4_2, 
        string Show4_3, 
        string Show4_4, 
        string Show4_5, 
        string Show4_6, 
        string Show4_7, 
        string Show4_8,
        string Show4_9,
        string Show4_10, 
        string Show4_11, 
        string Show4_12, 
        string Show4_13,
        string Show4_14, 
        string Show4_15,
        string Show4_16, 
        string Show4_17,
        string Show4_18, 
        string Show4_19, 
        string Show4_20,
        string Show4_21,
        string Show4_22, 
        string Show4_23, 
        string Show4_24)
        {
            string TableName = "QuaroLin_Show4";
			Show4_1=Show4_1.Replace("'","''");
			Show4_2=Show4_2.Replace("'","''");
			Show4_3=Show4_3.Replace("'","''");
			Show4_11=Show4_11.Replace("'","''");
			Show4_16=Show4_16.Replace("'","''");
			Show4_17=Show4_17.Replace("'","''");
			Show4_23=Show4_23.Replace("'","''");
			Show4_24=Show4_24.Replace("'","''");
			Show4_4=Show4_4.Replace("'","''");
			Show4_12=Show4_12.Replace("'","''");
			Show4_13=Show4_13.Replace("'","''");
			Show4_14=Show4_14.Replace("'","''");
			Show4_19=Show4_19.Replace("'","''");
			Show4_21=Show4_21.Replace("'","''");
            Show1_2 = Show1_2.Replace("'", "''");
            Show2_2 = Show2_2.Replace("'", "''");
            Show3_2 = Show3_2.Replace("'", "''");
			string strSQL="insert into "+TableName
				+"(NB1_ID,Show1_2,Show2_2,Show3_2,Show4_ID,Show4_1,Show4_2,Show4_3,Show4_4,Show4_5,Show4_6,Show4_7,Show4_8,Show4_9,Show4_10,Show4_11,Show4_12,Show4_13,Show4_14,Show4_15,Show4_16,Show4_17,Show4_18,Show4_19,Show4_20,Show4_21,Show4_22,Show4_23,Show4_24) values("
				+NB1_ID+",'"
				+Show1_2+"','"+Show2_2+"','"+Show3_2+"',"+Show4_ID+",'"+Show4_1+"','"
				+Show4_2+"','"+Show4_3+"','"+Show4_4+"',"+Show4_5+","
				+Show4_6+","+Show4_7+","+Show4_8+","+Show4_9+","
				+Show4_10+",'"+Show4_11+"','"+Show4_12+"','"+Show4_13+"','"
				+Show4_14+"',"+Show4_15
				+",'"+Show4_16+"','"+Show4_17+"',"+Show4_18+",'"+Show4_19+"',"+Show4_20+",'"+Show4_21+"',"+Show4_22+",'"+Show4_23+"','"+Show4_24+"')";
			dbWrite(strSQL,TableName);
		}
		#endregion
		#region 结账中心物品表
		/// <summary>
		/// Copies a batch from QuaroLin_Show5_ plus dbNo, eight columns per row.
		/// </summary>
		void Show5_ReadSQL(string strSQL,string dbConn)
        {
			using (SqlConnection Conn=new SqlConnection(dbConn))
			{
				SqlCommand cmd=new SqlCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				SqlDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteShow5(
							reader["Show4_ID"].ToString(),
							reader["U1_1"].ToString(),
							reader["U1_1_2"].ToString(),
							reader["Show5_ID"].ToString(),
							reader["Show5_1"].ToString(),
							reader["Show5_2"].ToString(),
							reader["Show5_3"].ToString(),
							reader["Show5_4"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Access version of the numbered Show5 batch.
		/// </summary>
		void Show5_ReadMDB(string strSQL,string dbConn)
        {
			using (OleDbConnection Conn=new OleDbConnection(dbConn))
			{
				OleDbCommand cmd=new OleDbCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				OleDbDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteShow5(
							reader["Show4_ID"].ToString(),
							reader["U1_1"].ToString(),
							reader["U1_1_2"].ToString(),
							reader["Show5_ID"].ToString(),
							reader["Show5_1"].ToString(),
							reader["Show5_2"].ToString(),
							reader["Show5_3"].ToString(),
							reader["Show5_4"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
        /// <summary>
        /// Inserts into the target table with the same number, QuaroLin_Show5_ plus dbNo. Show4_ID
        /// and Show5_ID are bare; the six others are quoted and escaped.
        /// </summary>
        void WriteShow5(string Show4_ID,string U1_1,string U1_1_2,string Show5_ID,string Show5_1,string Show5_2,string Show5_3,string Show5_4)
        {
            string TableName = "QuaroLin_Show5_" + dbNo;
			U1_1=U1_1.Replace("'","''");
			Show5_1=Show5_1.Replace("'","''");
			Show5_2=Show5_2.Replace("'","''");
			Show5_3=Show5_3.Replace("'","''");
			Show5_4=Show5_4.Replace("'","''");
			U1_1_2=U1_1_2.Replace("'","''");
			string strSQL="insert into "+TableName
				+"(Show4_ID,U1_1,U1_1_2,Show5_ID,Show5_1,Show5_2,Show5_3,Show5_4)"
				+" values("+Show4_ID+",'"+U1_1+"','"+U1_1_2+"',"+Show5_ID+",'"+Show5_1+"','"
				+Show5_2+"','"+Show5_3+"','"+Show5_4+"')";
			dbWrite(strSQL,TableName);
		}
		#endregion
		#region 社区短消息表数据转换
		/// <summary>
		/// Copies a batch from QuaroLin_M1_ plus dbNo, eight columns per row; this is Sel 1_2 of
		/// the copy form.
		/// </summary>
		void M1_ReadSQL(string strSQL,string dbConn)
        {
			using (SqlConnection Conn=new SqlConnection(dbConn))
			{
				SqlCommand cmd=new SqlCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				SqlDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteM1(reader["U1_1"].ToString(),reader["U1_1_2"].ToString(),reader["M1_ID"].ToString(),reader["M1_1"].ToString(),reader["M1_2"].ToString()
							,reader["M1_3"].ToString(),reader["M1_4"].ToString(),reader["M1_5"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Access version of the numbered M1 batch.
		/// </summary>
		void M1_ReadMDB(string strSQL,string dbConn)
        {
			using (OleDbConnection Conn=new OleDbConnection(dbConn))
			{
				OleDbCommand cmd=new OleDbCommand(strSQL);
				cmd.Connection=Conn;
				cmd.Connection.Open();
				OleDbDataReader reader=cmd.ExecuteReader();
				for (int i=0;i<dbBegin;i++)
				{
					reader.Read();
				}
				for (int i=dbBegin;i<dbCopy;i++)
				{
					if (reader.Read()) //逐条转换开始...
					{
						WriteM1(reader["U1_1"].ToString(),reader["U1_1_2"].ToString(),reader["M1_ID"].ToString(),reader["M1_1"].ToString(),reader["M1_2"].ToString()
							,reader["M1_3"].ToString(),reader["M1_4"].ToString(),reader["M1_5"].ToString());
						AddNum();
					}
				}
				cmd.Connection.Close();
				Conn.Close();
			}
		}
		/// <summary>
		/// Inserts into QuaroLin_M1_ plus dbNo through dbWrite. M1_ID is the only bare value; the
		/// seven others are quoted and escaped.
		/// </summary>
		void WriteM1(string U1_1,string U1_1_2,string M1_ID,string M1_1,string M1_2,string M1_3,string M1_4,string M1_5)
        {
			string TableName="QuaroLin_M1_"+dbNo;
			U1_1=U1_1.Replace("'","''");
			M1_1=M1_1.Replace("'","''");
			M1_2=M1_2.Replace("'","''");
			M1_3=M1_3.Replace("'","''");
			M1_4=M1_4.Replace("'","''");
			M1_5=M1_5.Replace("'","''");
			U1_1_2=U1_1_2.Replace("'","''");
			string strSQL="insert into "+TableName
				+"(U1_1,U1_1_2,M1_ID,M1_1,M1_2,M1_3,M1_4,M1_5) values('"
				+U1_1+"','"+U1_1_2+"',"+M1_ID+",'"+M1_1+"','"+M1_2+"','"
				+M1_3+"','"+M1_4+"','"+M1_5+"')";
			dbWrite(strSQL,TableName);
        }
        #endregion
        #endregion
    }
}
