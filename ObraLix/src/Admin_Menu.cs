/*
 * Renders the admin back-office page frame and its collapsible left-hand menu straight into the
 * current HTTP response. A caller sets LoginName and then calls GoTo. For any action except D1_1,
 * D1_2 and D1_3, GoTo runs Default, which writes Top, then Begin, then a two-cell table whose left
 * cell is filled by Left, then End. That order matters because each piece opens or closes markup,
 * or defines script, that a later piece relies on. Left takes the menu selection from the M value
 * read in the constructor, or from the session when that is empty. It draws one of two menus and
 * emits calls to the X script from Top to reopen the chosen sections. Every stylesheet and image
 * URL comes from the CssUrl field built once in the constructor.
 */
using System;
using System.Web ;
using EvviTor;


/*===================================================================
 *           文件作用：后台菜单模块
 *           操作时间：2006.1.3
 *===================================================================*/

//--------------------------------------------------------------
namespace ObraLix
{
	/// <summary> 
	/// 后台管理菜单
	/// </summary>
	///
	//--------------------------------------------------------------

	public class Admin_Menu
	{
		//----------------------------------------------
		// 构造函数部份
		//----------------------------------------------
		public Admin_Menu()
		{
			// An empty name rather than null, so the operator cell in Top prints blank text when
			// LoginName is never set.
			m_LoginName = "";
			// Last segment of CssUrl, so the admin pages use their own folder under each style and
			// language.
			DirName     = "Admin" ;

			lan_Type = lanType.GB2312 ;
			Style = "1" ;
			// With the constructor values this becomes "style/1/GB2312/Admin". The enum prints by
			// member name. Every stylesheet and image path below is built from it, so Style or
			// lan_Type must be set before CssUrl is computed.
			CssUrl = "style/" + Style + "/" + lan_Type + "/" + DirName + "" ;

			// Only the M key is read here. Left later treats the value as a comma-separated menu
			// selection, and the menu links below pass values such as M=1,4 in their query.
			EvviTor.Web  Web = new EvviTor.Web() ;
			this.M = Web.ck ("M") ;
		}


		//----------------------------------------------
		// 变量申明部份
		//----------------------------------------------
		private string m_LoginName=null;
		/// <summary>
		/// Language folder name for CssUrl, inserted by enum member name.
		/// </summary>
		private EvviTor.lanType lan_Type ;
		/// <summary>
		/// Style folder number for CssUrl.
		/// </summary>
		private string Style ;
		/// <summary>
		/// Menu selection as a comma-separated list, such as "2,5". The first item picks the menu
		/// and the rest name sections to expand. Left may replace it with the session copy.
		/// </summary>
		private string M ;
		/// <summary>
		/// Base folder for every stylesheet, image and script image path this class writes.
		/// </summary>
		private string CssUrl ;
		/// <summary>
		/// Set only in the constructor and used only in building CssUrl.
		/// </summary>
		private string  DirName ;
		//-------------------
		public string LoginName
		{
			// Write-only; the value is read back only by Top, so it must be set before Default or
			// Top runs.
			set{ m_LoginName = value  ; }
		}


		/// <summary>
		/// 主程序
		/// </summary> 
		public void GoTo  (string A)
		{
			// A string switch also sends a null action to the default branch, so a missing action
			// still draws the default page.
			switch (A)
			{ 
				// These three actions write nothing at all, not even the page frame.
				case "D1_1" : break ;
				case "D1_2" : break ;
				case "D1_3" : break ;
				// Every other action value, including an empty one, falls through to the full
				// default page.
				default : Default ()  ; break ;
			}
		}


		//===========================================================
		// 缺省页面
		//===========================================================
		public void Default ()
		{
			// Top must come first: it writes the stylesheet link, opens the body and defines the X
			// function that Left's generated script calls.
			Top();
			// Begin opens a table, row and cell that stay open until End, so the menu table below
			// is nested inside that outer cell.
			Begin();
			// A two-column layout: a fixed 200-pixel menu cell on the left and a wider content
			// cell on the right.
			HttpContext.Current.Response.Write ("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
			HttpContext.Current.Response.Write ("<tr>");          
			HttpContext.Current.Response.Write ("<td width=200 valign=top class=left_td>");
			// Left may write nothing when no menu selection is found, leaving this cell empty.
			Left();
			HttpContext.Current.Response.Write ("</td>");
			// This right-hand cell is closed again right away, so the default page shows an empty
			// content area.
			HttpContext.Current.Response.Write ("<td align=center width=80% valign=top class=left_td_right>");
			HttpContext.Current.Response.Write ("</td>");
			HttpContext.Current.Response.Write ("</tr>");
			HttpContext.Current.Response.Write ("</table>");
			// Closes the cell, row and table that Begin opened; calling one without the other
			// leaves the markup unbalanced.
			End();
		}

		//+++++++++++++++++++++++++++++++++++++++++++++++++++++++++
		// 函数显示
		//+++++++++++++++++++++++++++++++++++++++++++++++++++++++++

		// 页面最前部份
		public void Top()
		{
			// Writes the page head, the header bar with the operator name, the banner, the top
			// navigation links and the menu toggle script. The stylesheet link uses a backslash
			// after CssUrl, while the script and menu images use forward slashes.
			HttpContext.Current.Response.Write ("<title>DotWe多维系统</title>");
			HttpContext.Current.Response.Write ("<link rel=stylesheet href="+CssUrl+"\\style.css type=text/css>");
			HttpContext.Current.Response.Write ("<body class=bg_body topmargin=2><center>");
			HttpContext.Current.Response.Write ("<div class=bg_div>");
			HttpContext.Current.Response.Write ("<table cellspacing=0 cellpadding=2 width=100%>");
			HttpContext.Current.Response.Write ("<tr>");
			HttpContext.Current.Response.Write ("<td style='color:#000;FILTER:glow(color=#ffffff,strength=2;' >");
			HttpContext.Current.Response.Write ("<a style=color:#000;font-size:12px href=http://www.sample-portal.example target=_blank>QuaroLin 2006&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
			HttpContext.Current.Response.Write ("策划、设计、编程：王小明");
			HttpContext.Current.Response.Write ("</a>");
			HttpContext.Current.Response.Write ("</td>");
			HttpContext.Current.Response.Write ("<td align=right>");
			// m_LoginName is concatenated into the markup exactly as given, with no encoding step
			// in this method.
			HttpContext.Current.Response.Write ("<div class=NowAdmin >当前操作员: "+m_LoginName+"</div>");
			HttpContext.Current.Response.Write ("</td>");
			HttpContext.Current.Response.Write ("<td align=right>");
			HttpContext.Current.Response.Write ("</td>");
			HttpContext.Current.Response.Write ("</tr>");
			HttpContext.Current.Response.Write ("</table>");
			HttpContext.Current.Response.Write ("<table cellspacing=0 cellpadding=2 width=100% >");
			HttpContext.Current.Response.Write ("<td align=center>");
			HttpContext.Current.Response.Write ("<table width=100%  cellspacing=1 cellpadding=0 class=AdminTB>");
			HttpContext.Current.Response.Write ("<tr align=center>");
			HttpContext.Current.Response.Write ("<td align=left>");
			HttpContext.Current.Response.Write ("<img src="+CssUrl+"\\img\\logo.gif width=200 height=80 border=0 alt=' 多维系统 2006 ' >");
			HttpContext.Current.Response.Write ("</td>"); 
			HttpContext.Current.Response.Write ("<td align=right>");
			HttpContext.Current.Response.Write ("<img src="+CssUrl+"\\img\\bg.jpg width=760 height=80 border=0>");
			HttpContext.Current.Response.Write ("</td>");
			HttpContext.Current.Response.Write ("</tr>");
			HttpContext.Current.Response.Write ("</table>");
			HttpContext.Current.Response.Write ("</td>");
			HttpContext.Current.Response.Write ("</table>");
			// A hidden table holds a zero-sized iframe named temp that loads temp.aspx, invisible
			// to the user.
			HttpContext.Current.Response.Write ("<table cellspacing=0 cellpadding=0 style=display:none><td><iframe name=temp taret=temp src=temp.aspx marginwidth=0 marginheight=0 scrolling=no width=0 height=0 frameborder=0></iframe></td></table>");
			HttpContext.Current.Response.Write ("<table width=100% cellspacing=0 cellpadding=0>");
			HttpContext.Current.Response.Write ("<tr>"); 
			HttpContext.Current.Response.Write ("<td >");
			HttpContext.Current.Response.Write ("<table cellspacing=0 cellpadding=2>");
			HttpContext.Current.Response.Write ("<tr>");
			// The top navigation links: two pass M=1 and M=2, which Left turns into the settings
			// and features menus. Others pass M=0 or no M at all.
			HttpContext.Current.Response.Write ("<td><a class=menu href=ObraLix.aspx >后台首页</a></td>");
			HttpContext.Current.Response.Write ("<td><a class=menu href=ObraLix.aspx?M=1>系统设置</a></td>");
			HttpContext.Current.Response.Write ("<td><a class=menu href=ObraLix.aspx?M=2 >网站功能</a></td>");
			// M=0 is non-empty, so Left stores it in the session. Since "0" matches no menu case,
			// the left menu is then drawn empty on this and later pages without an M value.
			HttpContext.Current.Response.Write ("<td><a class=menu href=ObraLix.aspx?We=Admin_File&A=D1_2&M=0>资源管理器</a></td>");
			HttpContext.Current.Response.Write ("<td><a class=menu href=ObraLix.aspx?We=Admin_Power&A=Login >管理员登陆</a></td>");
			HttpContext.Current.Response.Write ("<td><a class=menu href=ObraLix.aspx?We=Admin_Power&A=Logout >退出管理</a></td>");
			HttpContext.Current.Response.Write ("</tr>");		
			HttpContext.Current.Response.Write ("</table>");
			HttpContext.Current.Response.Write ("</td><td width=25%  align=right>");
			HttpContext.Current.Response.Write ("<table width=100% cellspacing=1 cellpadding=6>");
			HttpContext.Current.Response.Write ("<tr>");
			HttpContext.Current.Response.Write ("<td align=center height=30>");
			HttpContext.Current.Response.Write ("<marquee>欢迎使用DotWe 2006系统，打造世界之未来！</marquee>");
			HttpContext.Current.Response.Write ("</td>");
			HttpContext.Current.Response.Write ("</tr>");
			HttpContext.Current.Response.Write ("</table>");
			HttpContext.Current.Response.Write ("</td>");
			HttpContext.Current.Response.Write ("</tr>");
			HttpContext.Current.Response.Write ("</table>");

			HttpContext.Current.Response.Write ("<script>");
			// X(j) toggles the element with id j between hidden and shown and swaps the image
			// named 'P'+j between line_2_1 (closed) and line_0_1 (open). It does nothing if no
			// element has that id. Because it toggles, calling it twice for the same id leaves the
			// section closed again.
			HttpContext.Current.Response.Write ("function X(j){var e=document.getElementById(j);var p=document.images['P'+j];if(!e){return;}if(e.style.display==\"none\"){e.style.display=\"\";if(p){p.src=\""+CssUrl+"/img/line_0_1.gif\";}}else{e.style.display=\"none\";if(p){p.src=\""+CssUrl+"/img/line_2_1.gif\";}}}");
			HttpContext.Current.Response.Write ("</script>");

		}

		// 页面开始部份
		public void Begin (   )
		{
			// Opens a fixed 980-pixel outer table and leaves its first cell open for the page
			// body; End closes it.
			HttpContext.Current.Response.Write ("<table width=980 cellspacing=1 cellpadding=0 class=bg1>");
			HttpContext.Current.Response.Write ("<tr>");
			HttpContext.Current.Response.Write ("<td>");
		} 

		// 页面结尾部份
		public void End (   )
		{
			// Closes exactly the three tags that Begin opened, in reverse order.
			HttpContext.Current.Response.Write ("</td>");
			HttpContext.Current.Response.Write ("</tr>");
			HttpContext.Current.Response.Write ("</table>");
		} 

		//==========================================================
		// 左部菜单
		//==========================================================
		public void Left( )
		{   

			// A new Web helper is made here for the session calls; the constructor's helper
			// instance is not kept.
			EvviTor.Web  Web = new EvviTor.Web() ;

			// A non-empty selection from the request is saved to the session key Admin_Menu. Later
			// requests without M can then redraw the same menu with the same sections expanded.
			if (M != "")
			{
				Web.SessionWrite  ("Admin_Menu", M);
			}
			else
			{
				// When the request carried no selection, the last one saved in the session is used
				// instead.
				M = Web.SessionRead ("Admin_Menu");
			}
			// An empty value here means no selection in the request or the session, so no menu and
			// no script is written.
			if (M == "")
			{
				return ;
			}
			//=====================================
			string [] M_Arr = M.Split (',') ;

			// Number of items after splitting; item 0 picks the menu and items 1 to End-1 name
			// sections to expand. The local name hides the End method only inside Left.
			int End = M_Arr.Length ;

			string Show = "" ;
			// Worked example: M = "1,4" splits into ["1","4"], so the settings menu is drawn and
			// X('A1_4') expands the section with id A1_4.
			Show = M_Arr[0].ToString()  ;
			switch (Show)
			{

				// The settings menu: its section ids are A1_1 to A1_4, and every link inside
				// passes M=1,n with its own section number n.
				case "1" : 
				{
					// The menu HTML is written before the script, so the elements with the ids X
					// looks up already exist when the inline script runs.
					A1() ;
					//++++++++++++++++++++++++++++++
					HttpContext.Current.Response.Write ("<script>");
					// Starts at 1 to skip the menu selector. A selection with no comma, such as
					// "1", draws the menu with every section closed. Repeated numbers toggle a
					// section open and then closed again.
					for (int i=1;i<End;i++)
					{
						HttpContext.Current.Response.Write ("X('A1_"+JsString(M_Arr[i])+"');") ;
					}
					HttpContext.Current.Response.Write ("</script>");
					break ;
					//+++++++++++++++++++++++++++++++
				}
				// The features menu, with section ids A2_0, A2_1, A2_4 and A2_5. For example, M =
				// "2,5,0" writes X('A2_5');X('A2_0'), opening two sections.
				case "2" : 
				{
					A2() ;
					HttpContext.Current.Response.Write ("<script>");
					for (int i=1;i<End;i++)
					{
						// Same escaping and toggling as the settings menu, but prefixed A2_ to
						// match the ids written by A2.
						HttpContext.Current.Response.Write ("X('A2_"+JsString(M_Arr[i])+"');") ;
					}
					HttpContext.Current.Response.Write ("</script>");
					break ;
				}
				// A first item other than 1 or 2 draws nothing, though the value has already been
				// saved to the session above.
				default  : break ;
			}

		}

		// 脚本字符串转义
		private static string JsString(string s)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in s)
			{
				if (char.IsLetterOrDigit(c) || c == '_') sb.Append(c);
				else sb.Append("\\u" + ((int)c).ToString("x4"));
			}
			// An empty input gives an empty string, which turns into an id such as 'A1_' that X
			// finds no element for and ignores.
			return sb.ToString();
		}
		//============================================
		// QuaroLin 系统设置
		private void A1()
		{

			// The settings menu writes a script include first. The restart link further down calls
			// a function named IS, which is not defined in the script Top writes.
			HttpContext.Current.Response.Write ("<script src=js/quarolin.js></script>");

			HttpContext.Current.Response.Write ("<table width=100% cellspacing=1 cellpadding=6>");
			HttpContext.Current.Response.Write ("<tr>");
			HttpContext.Current.Response.Write ("<td class=dh_left>");
			HttpContext.Current.Response.Write ("<br><div><center><b><u><span class=menu_bt>系统设置</span></u></b></center></div><br>");	
			//+++++++++++++++++++++++++++++++++++++++
			HttpContext.Current.Response.Write ("<div onclick=X('A1_1') class=dh2 onmouseover=className='dh1' onmouseout=className='dh2'><img ID=PA1_1 src="+CssUrl+"/img/line_2_1.gif align=absmiddle>控制面板</div>");
			// Starts hidden; it opens only through a header click or a script call that Left emits
			// for a matching number in M.
			HttpContext.Current.Response.Write ("<div class=dh3 ID=A1_1 style=display:none >");
			// Every link in this section passes M=1,1. When the target page draws the menu again,
			// Left reopens this same section.
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=1,1&Sel=1 >基本设置</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_1&M=1,1 >安全设置</a></div>");			
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_6&M=1,1 >Install 文件</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=1,1&Sel=12 >设置邮箱</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=1,1&Sel=17 >水印设置</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=1,1&Sel=18 >首页设置</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=1,1&Sel=19 >域名指向</a></div>");
			// Goes through a script call that takes the navigation code as a string and a
			// confirmation prompt, rather than a plain link.
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=javascript:IS('location.href=\"ObraLix.aspx?We=Admin_Road&A=D1_4&M=1,1\"','确定要进行操作吗？') >重起网站</a></div>");
			HttpContext.Current.Response.Write ("</div>");
			//+++++++++++++++++++++++++++++++++++++++
			HttpContext.Current.Response.Write ("<div onclick=X('A1_4') class=dh2 onmouseover=className='dh1' onmouseout=className='dh2'><img ID=PA1_4 src="+CssUrl+"/img/line_2_1.gif align=absmiddle>禁制和防护</div>");
			HttpContext.Current.Response.Write ("<div class=dh3 ID=A1_4 style=display:none>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=1,4&Sel=6 >全局禁用词</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=1,4&Sel=7 >全局关健词</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=1,4&Sel=13 >封锁的IP地址</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=1,4&Sel=14 >本站黑名单</a></div>");
			HttpContext.Current.Response.Write ("</div>");
			//+++++++++++++++++++++++++++++++++++++++
			HttpContext.Current.Response.Write ("<div onclick=X('A1_2') class=dh2 onmouseover=className='dh1' onmouseout=className='dh2'><img ID=PA1_2 src="+CssUrl+"/img/line_2_1.gif align=absmiddle>权限设置</div>");
			HttpContext.Current.Response.Write ("<div class=dh3 ID=A1_2 style=display:none>");			
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Power&A=D1_1&M=1,2 >新增管理组</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Power&A=D1_3&M=1,2 >管理组列表</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Power&A=D1_8&M=1,2 >新增管理员</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Power&A=D2_1&M=1,2 >管理员列表</a></div>");
			HttpContext.Current.Response.Write ("</div>");
			//+++++++++++++++++++++++++++++++++++++++
			HttpContext.Current.Response.Write ("<div onclick=X('A1_3') class=dh2 onmouseover=className='dh1' onmouseout=className='dh2'><img ID=PA1_3 src="+CssUrl+"/img/line_2_1.gif align=absmiddle>数据库设置</div>");
			HttpContext.Current.Response.Write ("<div class=dh3 ID=A1_3 style=display:none>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=1,3&Sel=2 >参数设置</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_DB&A=Tools&M=1,3 >工具库</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Road&A=D1_1&M=1,3 >缺省数据库</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Road&A=D1_1&M=1,3&Road=1 >代码数据库</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Road&A=D1_1&M=1,3&Road=2 >分类数据库</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Road&A=D1_1&M=1,3&Road=3 >帐号数据库</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Road&A=D1_1&M=1,3&Road=4 >论坛数据库</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Road&A=D1_1&M=1,3&Road=5 >个人型像数据库</a></div>");
			HttpContext.Current.Response.Write ("</div>");
			//+++++++++++++++++++++++++++++++++++++++
			HttpContext.Current.Response.Write ("</td>");
			HttpContext.Current.Response.Write ("</tr>");
			HttpContext.Current.Response.Write ("</table>");
		}
		//============================================
		// QuaroLin 网站功能
		private void A2()
		{
			// Same layout as A1, but no script include is written. All links pass M=2,n so the
			// matching A2_n section reopens.
			HttpContext.Current.Response.Write ("<table width=100% cellspacing=1 cellpadding=6>");
			HttpContext.Current.Response.Write ("<tr>");
			HttpContext.Current.Response.Write ("<td class=dh_left>");
			HttpContext.Current.Response.Write ("<br><div><center><b><u><span class=menu_bt>网站功能</span></u></b></center></div><br>");	
			//+++++++++++++++++++++++++++++++++++++++
			HttpContext.Current.Response.Write ("<div onclick=X('A2_5') class=dh2 onmouseover=className='dh1' onmouseout=className='dh2'><img ID=PA2_5 src="+CssUrl+"/img/line_2_1.gif align=absmiddle>网站界面设计</div>");
			HttpContext.Current.Response.Write ("<div class=dh3 ID=A2_5 style=display:none>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_NB&A=D1_1&M=2,5&NB1_1=0 >创建类别</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,5&NB1_1=0 >界面管理</a></div>");
			HttpContext.Current.Response.Write ("</div>");		
			//+++++++++++++++++++++++++++++++++++++++
			HttpContext.Current.Response.Write ("<div onclick=X('A2_0') class=dh2 onmouseover=className='dh1' onmouseout=className='dh2'><img ID=PA2_0 src="+CssUrl+"/img/line_2_1.gif align=absmiddle>用户中心</div>");
			HttpContext.Current.Response.Write ("<div class=dh3 ID=A2_0 style=display:none>");			
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=2,0&Sel=3 >参数设置</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_User&A=Tools&M=2,0 >工具库</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_User&A=D1_1&M=2,0&Sel=1 >用户列表</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=2,0&Sel=16 >等级称号</a></div>");
			HttpContext.Current.Response.Write ("</div>");		
			//+++++++++++++++++++++++++++++++++++++++
			HttpContext.Current.Response.Write ("<div onclick=X('A2_1') class=dh2 onmouseover=className='dh1' onmouseout=className='dh2'><img ID=PA2_1 src="+CssUrl+"/img/line_2_1.gif align=absmiddle>社区论坛</div>");
			HttpContext.Current.Response.Write ("<div class=dh3 ID=A2_1 style=display:none>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=2,1&Sel=5 >参数设置</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_BBS&A=Tools&M=2,1&NB1_1=1 >工具库</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_NB&A=D1_1&M=2,1&NB1_1=1 >创建版块</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,1&NB1_1=1 >版块设置</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=2,1&Sel=0 >审核设置</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=2,1&Sel=8 >免审名单设置</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=2,1&Sel=9 >论坛贵宾名单</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=2,1&Sel=10 >论坛黑名单</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=2,1&Sel=11 >论坛屏蔽名单</a></div>");
			HttpContext.Current.Response.Write ("</div>");	
			//+++++++++++++++++++++++++++++++++++++++
			HttpContext.Current.Response.Write ("<div onclick=X('A2_4') class=dh2 onmouseover=className='dh1' onmouseout=className='dh2'><img ID=PA2_4 src="+CssUrl+"/img/line_2_1.gif align=absmiddle>形象中心</div>");
			HttpContext.Current.Response.Write ("<div class=dh3 ID=A2_4 style=display:none>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_Config&A=D1_3&M=2,4&Sel=4 >参数设置</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_NB&A=D1_1&M=2,4&NB1_1=4 >新增类别</a></div>");
			HttpContext.Current.Response.Write ("<div><img src="+CssUrl+"/img/line_1_1.gif align=absmiddle><a href=ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,4&NB1_1=4 >形象策划</a></div>");
			HttpContext.Current.Response.Write ("</div>");
			//+++++++++++++++++++++++++++++++++++++++
			HttpContext.Current.Response.Write ("<br><br>");
			HttpContext.Current.Response.Write ("</td>");
			HttpContext.Current.Response.Write ("</tr>");
			HttpContext.Current.Response.Write ("</table>");
		}
	}
}
