/*
 * Renders the administration screens for one forum board's per-board settings and saves them, plus
 * a tools page that recounts rows across a numbered series of tables. GoTo is the entry point: it
 * writes a shared header, dispatches on the action code A, and writes a footer that receives the
 * construction time. D1_1 shows a grid of 28 setting codes, D1_2 renders the edit form for one
 * code, that form posts back with A=D1_3 so AdminSet can insert or update the row and redirect to
 * D1_1, and D1_4 lists the enabled settings. Admin and AdminSet keep each setting as a row in
 * QuaroLin_NB2 keyed by NB1_ID, NB2_1 fixed at "1" and the code NB2_2, with values NB2_3, NB2_4
 * (mostly a "Y" enable flag) and NB2_5. All methods share one Web instance and the login name set
 * through LoginName, so LoginName must be assigned before GoTo.
 */
using System;
using System.Web;
using EvviTor;

namespace ObraLix
{
	/// <summary>
	/// Each instance serves one page render: the constructor fixes every field, and each screen
	/// method writes into the same web object in call order.
	/// </summary>
	public class Admin_BBS
	{
		/// <summary>
		/// Login name passed to every Potence check, to IsAD and to each Admin_Menu; it stays empty
		/// unless LoginName is set before GoTo.
		/// </summary>
		string m_LoginName;

		lanType lan_Type;
		/// <summary>
		/// M receives web.ck("M") in the constructor, but Admin, Info, Menu and D2_1 each declare a
		/// local M that hides this field.
		/// </summary>
		string Style,M,CssUrl,DirName;

		/// <summary>
		/// Shared writer for the whole render; because HTML is written as it is produced, the order
		/// of calls is the order of the page.
		/// </summary>
		Web web=new Web();
		/// <summary>
		/// Taken when the object is built and handed to web.End as the last step of GoTo.
		/// </summary>
		DateTime BeginTime;

		public Admin_BBS()
		{
			m_LoginName = "";
			DirName = "Admin";
			lan_Type=lanType.GB2312;
			Style="1";
			// With the values above, and the enum name as its string form, this yields
			// "style/1/GB2312/Admin"; the arrow images in Admin's textareas load from this path.
			CssUrl = "style/"+Style+"/"+lan_Type+"/"+DirName;
			BeginTime=DateTime.Now;
			M=web.ck("M");
		}
		/// <summary>
		/// Write-only; nothing reads it back, so callers must set it before GoTo or every check
		/// runs against an empty name.
		/// </summary>
		public string LoginName { set { m_LoginName=value; } }
		/// <summary>
		/// Writes the shared header, runs exactly one screen chosen by A, then writes the footer,
		/// so every screen method produces only the middle of the page.
		/// </summary>
		public void GoTo(string A)
		{
			MB mb=new MB();
			string HeadFoot1="",HeadFoot2="";
			// Fills both ref strings from the shared template set "0" for the current language and
			// style; only HeadFoot1 is written, after passing through web.PowerBy.
			mb.Read(mbType.Share,"0",lan_Type,Style,ref HeadFoot1,ref HeadFoot2);
			web.Write(web.PowerBy(HeadFoot1));
            

			Admin_Menu Menu;
			// Empty or unknown action codes, including "D1_2" variants with typos, fall through to
			// the default menu screen rather than raising an error.
			switch(A)
			{
				case "Tools":Tools();break;
				case "D1_1":D1_1();break;
				case "D1_2":D1_2();break;
				case "D1_3":D1_3();break;
				case "D1_4":D1_4();break;
				case "D2_1":D2_1();break;
				default:
					Menu=new Admin_Menu();Menu.LoginName=m_LoginName;Menu.Default();
					break;
			}
			// Runs after every branch, including screens that called web.GoTo or Msg_NoPower
			// earlier in the same render.
			web.Write(web.End(BeginTime));
		}
		/// <summary>
		/// Shows an alert and calls web.WriteEnd when safe.Url_Check() returns false; Tools and
		/// D1_1 to D1_3 call it first, before any frame output.
		/// </summary>
		private void Url_Check()
		{
			Safe safe=new Safe();
			if( ! safe.Url_Check() )
			{
				web.Write("<script>alert('网址来源不合法！')</script>");
				web.WriteEnd();
			}
		}
		/// <summary>
		/// Tools page: standard admin frame with the tool list from Menu in the right cell.
		/// </summary>
		private void Tools()
		{
			Url_Check();
			Admin_Menu Menu=new Admin_Menu();Menu.LoginName=m_LoginName;
			Menu.Top();
			Menu.Begin();
			// Two-cell frame: Admin_Menu.Left fills the fixed 200-pixel left cell, and the
			// screen-specific content must be written between the right cell's opening and closing
			// tags, so Top, Begin, the table, Left, the content and End must stay in this order.
			web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
			web.Write("<tr>");
			web.Write("<td width=200 valign=top class=left_td>");
			Menu.Left();
			web.Write("</td>");
			web.Write("<td align=center width=80% valign=top class=left_td_right>");
			this.Menu();
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</table>");
			Menu.End();
		}
		/// <summary>
		/// Board settings grid: the same frame with AdminMenu as content.
		/// </summary>
		private void D1_1()
		{
			Url_Check();
			Admin_Menu Menu=new Admin_Menu();Menu.LoginName=m_LoginName;
			Menu.Top();
			Menu.Begin();
			web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
			web.Write("<tr>");
			web.Write("<td width=200 valign=top class=left_td>");
			Menu.Left();
			web.Write("</td>");
			web.Write("<td align=center width=80% valign=top class=left_td_right>");
			AdminMenu();
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</table>");
			Menu.End();
		}
		/// <summary>
		/// Edit form for one setting code, rendered by Admin and posted back with A=D1_3.
		/// </summary>
		private void D1_2()
		{
			Url_Check();
			Admin_Menu Menu=new Admin_Menu();Menu.LoginName=m_LoginName;
			Menu.Top();
			Menu.Begin();
			web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
			web.Write("<tr>");
			web.Write("<td width=200 valign=top class=left_td>");
			Menu.Left();
			web.Write("</td>");
			web.Write("<td align=center width=80% valign=top class=left_td_right>");
			Admin();
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</table>");
			Menu.End();
		}
		/// <summary>
		/// Save target of the Admin form; AdminSet runs inside the frame so its Ctrl+S message or
		/// redirect is written there.
		/// </summary>
		private void D1_3()
		{
			Url_Check();
			Admin_Menu Menu=new Admin_Menu();Menu.LoginName=m_LoginName;
			Menu.Top();
			Menu.Begin();
			web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
			web.Write("<tr>");
			web.Write("<td width=200 valign=top class=left_td>");
			Menu.Left();
			web.Write("</td>");
			web.Write("<td align=center width=80% valign=top class=left_td_right>");
			AdminSet();
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</table>");
			Menu.End();
		}
		/// <summary>
		/// Read-only summary of enabled settings through Info, in the same frame but without the
		/// Url_Check call made by its siblings.
		/// </summary>
		private void D1_4()
		{
			Potence potence=new Potence();
			Admin_Menu Menu=new Admin_Menu();Menu.LoginName=m_LoginName;
			Menu.Top();
			Menu.Begin();
			web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
			web.Write("<tr>");
			web.Write("<td width=200 valign=top class=left_td>");
			Menu.Left();
			web.Write("</td>");
			web.Write("<td align=center width=80% valign=top class=left_td_right>");
			Info();
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</table>");
			Menu.End();
		}
		/// <summary>
		/// Writes a browser alert that also steps back one page in history, then calls
		/// web.WriteEnd; every permission failure in this class goes through here.
		/// </summary>
		private void Msg_NoPower()
		{
			web.Write("<script>alert('权限不够！');window.history.go(-1)</script>");
			web.WriteEnd();
		}
		/// <summary>
		/// Accepts only non-empty strings made entirely of ASCII digits: "42" passes, while "",
		/// null, "-1", "4.2" and " 42" fail; length is not limited, so a very long digit string
		/// still passes.
		/// </summary>
		private static bool IsNumber(string s)
		{
			if(s==null || s=="")return false;
			foreach(char c in s)
			{
				if(c<'0' || c>'9')return false;
			}
			return true;
		}
		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null becomes "" so concatenation never sees null.
		/// </summary>
		private static string SqlText(string s)
		{
			if(s==null)return "";
			return s.Replace("'","''");
		}
		/// <summary>
		/// Returns true when the user appears in the setting-23 list of the board or of any
		/// ancestor returned by nb.ParentID_All; setting 23 is the code that AdminMenu links as the
		/// board administrator list.
		/// </summary>
		private bool IsAD(string U1_1,string NB1_ID)
		{
			// Either value being empty means no match without any lookups.
			if(U1_1=="" || NB1_ID=="")return false;
			NB nb=new NB();
			Str str=new Str();

			// Read2's second argument is the setting code, as in Info; here the code 23 is held in
			// a variable named NB2_1.
			string NB2_1="23";
			// If ParentID_All returns "1,3" for board 7 this becomes "1,3,7"; if it returns "" the
			// result is ",7", and the empty first item is skipped in the loop.
			NB1_ID=nb.ParentID_All(NB1_ID)+","+NB1_ID;

            string[] a;
			string U2_4,U2_5;
            // Checks from the first listed ancestor down to the board itself and returns on the
            // first match, so a listing on any level grants access.
            for (int i = 0, len = (a = NB1_ID.Split(',')).Length; i < len; ++i)
            {
                NB1_ID = a[i].ToString();
				if(NB1_ID=="")continue;
				U2_4=nb.Read2(NB1_ID,NB2_1,"NB2_4");
				U2_5=nb.Read2(NB1_ID,NB2_1,"NB2_5");
				// A list counts only while its enable flag is exactly "Y"; a disabled entry is
				// blanked so str.IsIn cannot match its stale names.
				if(U2_4!="Y")U2_5="";
				if( str.IsIn(U1_1,U2_5) )return true;
			}
			return false;
		}
		/// <summary>
		/// Builds the settings grid for one board: 28 links, seven per row, each pointing back to
		/// this class with A=D1_2 and its code in NB2_2.
		/// </summary>
		public void AdminMenu()
		{
			NB nb=new NB();
			string U2_2,NB1_ID;
			web.ck("M");String B1_Name;
			U2_2=web.ck("NB2_2");
			NB1_ID=web.ck("NB1_ID");
			B1_Name=nb.Read(NB1_ID,"NB1_2");
			
			// An empty result from nb.Read is treated as an unknown board and sends the user back
			// to the board list instead of drawing the grid.
			if(B1_Name=="")
			{
				web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,1&NB1_1=1");
				return;
			}

			// Running counter for the visible numbers; it matches each link's NB2_2 only because
			// the links are written in code order 1 to 28, so inserting a link shifts the numbers
			// but not the codes.
			int t=0;
			web.Write("<script src=js/quarolin.js></script>");
			web.Write("<table width=100% class=bg1 cellspacing=1 cellpadding=4>");
			web.Write("<tr class=bg5><td colspan=18>");
			web.Write("<table width=100% ><tr><td>&nbsp;版块名称："+B1_Name+" &nbsp;&nbsp;&nbsp;&nbsp;&nbsp; <a href=ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,1&NB1_1=1>[ 返回 ]</a></td></tr></table>");
			web.Write("</td></tr>");

			web.Write("<tr class=tr_1 align=center><td colspan=18>功能设置</td></tr>");
			// The number in the href is the literal setting code that Admin's switch and
			// AdminSet's special cases test, so renaming or renumbering a link must change those
			// switches too.
			web.Write("<tr class=bg5>");t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=1>简要说明</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=2>标志图片</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=3>设置版主</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=4>关闭发贴栏</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=5>发贴得分</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=6>转向链接</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=7>主题列表数</a></td>");
			web.Write("</tr>");

			web.Write("<tr class=bg5>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=8>阅读条件</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=9>审核设置</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=10>黑名单</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=11>贵宾名单</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=12>免审名单</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=13>限制IP段</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=14>游客发言许可</a></td>");
			web.Write("</tr>");

			web.Write("<tr class=bg5>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=15>部落群组</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=16>列表页模版</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=17>阅读页模版</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=18>列表延时显示</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=19>按时开关版块</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=20>博客功能</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=21>禁止发贴的时间</a></td>");
			web.Write("</tr>");

			web.Write("<tr class=bg5>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=22>链接关健字</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=23>版块管理员</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=24>屏蔽发言名单</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=25>禁止发贴名单</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=26>审批版主的操作</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=27>管理员之家</a></td>");
			t+=1;web.Write("<td align=right>"+t+".</td><td><a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=28>等级称号</a></td>");
			web.Write("</tr>");
			// Empty spacer row closing the grid.
			web.Write("<tr class=bg5><td height=14 colspan=18></td></tr>");

			web.Write("</table>");
		}
		/// <summary>
		/// Renders the edit form for one setting: validates the board and code, checks permission,
		/// loads the stored row, writes the code's fields, then writes shared scripts and hidden
		/// routing fields.
		/// </summary>
		private void Admin()
		{
			NB nb=new NB();
			Str str=new Str();
			MB mb=new MB();
			string Mb="",Mb1="",Mb2="";

			// Local M hides the field of the same name; it is echoed back in a hidden input so the
			// menu state survives the post.
			string Keys,M,TB,NB2_1,NB2_2,NB2_3;
			string NB1_ID,NB1_Name;
			string NB2_4,NB2_5,innerHTML="";
			M=web.ck("M");
			NB2_2=web.ck("NB2_2");
			NB1_ID=web.ck("NB1_ID");
			NB1_Name=nb.Read(NB1_ID,"NB1_2");

			// NB1_ID goes unquoted into the query below and NB2_2 selects a switch case, so both
			// must be digit strings; any failure redirects to the board list and returns.
			if(NB1_ID=="" || NB1_Name=="" || NB2_2=="" || !IsNumber(NB1_ID) || !IsNumber(NB2_2))
			{
				web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,1&NB1_1=1");
				return;
			}
			Potence potence=new Potence();
			// The IsAD test is only reached when potence.IsNull is true for the login name and key
			// "68"; a false result there skips the board-level test entirely.
			if(potence.IsNull(m_LoginName,"68"))
				if(! IsAD(m_LoginName,NB1_ID))Msg_NoPower();

			// Only NB2_1 "1" rows are read and written by this form and AdminSet, so rows with
			// other NB2_1 values are never touched here.
			NB2_1="1";
			TB="QuaroLin_NB2";
			string[] a=new string[3]{"","",""};
			DB db=new DB();
			// Selects the single row for this board and code; db.Read fills a with the three named
			// columns in order, and a keeps its empty strings when no row exists yet.
			Keys="select * from "+TB+" where NB2_1='"+NB2_1+"' and NB2_2='"+NB2_2+"' and NB1_ID="+NB1_ID;
			db.Read(Keys,TB,"NB2_3, NB2_4, NB2_5",ref a);
			// NB2_3 and NB2_5 are embedded in HTML inputs and textareas, so they pass through
			// str.ConvertToHTM10 first; NB2_4 is only compared by web.Checked and is used raw.
			NB2_3=str.ConvertToHTM10(a[0].ToString());
			NB2_4=a[1].ToString();
			NB2_5=str.ConvertToHTM10(a[2].ToString());

			web.Write("<script src=js/quarolin.js></script>");
			web.Write("<table width=100% class=bg1 cellspacing=1 cellpadding=4>");
			web.Write("<tr class=bg5><td colspan=8>");
			web.Write("<table width=100% ><tr><td>&nbsp;版块名称："+NB1_Name+" &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<a href=ObraLix.aspx?We=Admin_BBS&A=D1_1&M=2,1&NB1_ID="+NB1_ID+">[ 返回 ]</a></td></tr></table>");
			web.Write("</td></tr>");
			web.Write("<tr class=bg5><td>");

			// Every case below names its inputs NB2_3, NB2_4 and NB2_5 so that AdminSet can read
			// them back by the same names, and each case defines its own ck() for the onsubmit
			// handler.
			web.Write("<form name=L method=post action=ObraLix.aspx onsubmit=return(ck())>");
			// Each case writes its inputs, assigns a help text to innerHTML and defines ck() to
			// hide the Send button, which stops a second click while the post is in flight.
			switch(NB2_2)
			{
				case "1":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;简要说明:</font> ( 支持HTML语法 ) &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td>");
					// A ticked box posts "Y", the exact value Info and IsAD test; an unticked box
					// posts nothing for NB2_4.
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：简要说明文字将会出现在论坛首页的平铺式中";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "2":
					// Placeholder preview until NB2_3 holds a file name, which is then shown from
					// img/bbs/nb/.
					string Logo="img/temp.gif";
					if(NB2_3!="")Logo="img/bbs/nb/"+NB2_3;
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;版块标志图:</font>  </td></tr>");
					web.Write("<tr><td>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<table><td ID=Demo style='width:180;height:150;border:1 solid #888;text-align:center;padding:6'><img src="+Logo+" ></td></table><br><br>");
					// The upload page runs in its own iframe with the board id; the stored value
					// is whatever ends up in the NB2_3 text input below it.
					web.Write("<iframe name=UpLoad taret=UpLoad src=QuaroLin_UpLoad.aspx?A=D1_7&NB1_ID="+NB1_ID+" marginwidth=0 marginheight=0 scrolling=no width=480 height=20 frameborder=0></iframe>");
					web.Write("<br>");
					web.Write("<input name=NB2_3 size=100 value='"+NB2_3+"'>");
					web.Write("</td></tr>");
					web.Write("</table>");
					innerHTML="帮助：标志图将会出现在论坛首页的平铺式中 ( 上传文件存放路径: img/bbs/nb )";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "3":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;本版版主:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：版主只能使用前台的管理功能。格式：帐号,帐号,帐号 例如：user1,admin,user2 <br>本系统的论坛模块权限从高到低的排列为: 论坛总管(论坛全部权限)，论坛管理员(论坛全部或部分权限)，版主(前台部分权限)";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "4":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;关闭发贴栏:</font></td></tr>");
					web.Write("<tr><td style='border:1 solid #ddd;padding:12'>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					// The three radio values "1", "2" and "3" are the codes Info's code-4 switch
					// turns back into labels; any other stored value leaves no radio checked.
					web.Write("<input type=radio name=NB2_3 value='1' "+web.Checked(NB2_3,"1")+"> 仅仅关闭发贴栏 ( 只有版主或以上权限的管理员可使用发贴栏，普通会员只能回贴 )<br>");
					web.Write("<input type=radio name=NB2_3 value='2' "+web.Checked(NB2_3,"2")+"> 仅仅关闭回贴栏 ( 只有版主或以上权限的管理员可使用回贴栏，普通会员只能发贴 )<br>");
					web.Write("<input type=radio name=NB2_3 value='3' "+web.Checked(NB2_3,"3")+"> 关闭发贴和回贴栏 ( 只有版主或以上权限的管理员可使用发贴和回贴栏，普通会员只能阅读 )<br>");
					web.Write("</td></tr>");
					web.Write("</table>");

					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "5":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;回贴得分:</font></td></tr>");
					web.Write("<tr><td style='border:1 solid #ddd;padding:12'>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					// Both boxes are digit-only through isnum(), and an empty box is described in
					// the label as falling back to the system setting.
					web.Write("发贴得分: <input size=8 name=NB2_3 value='"+NB2_3+"' onKeyPress=isnum()> 保持空值则使用系统设置<br>");
					web.Write("回贴得分: <input size=8 name=NB2_5 value='"+NB2_5+"' onKeyPress=isnum()> 保持空值则使用系统设置<br>");
					web.Write("</td></tr>");
					web.Write("</table>");
					innerHTML="帮助：可以使本版得分与系统设置不同，但在系统设置为手动给分的情况下本设置无效！";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "6":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;转向链接:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：转向链接可以在进入本版时会自动转向到新的指定链接页面";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "7":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;主题列表数:</font></td></tr>");
					web.Write("<tr><td style='border:1 solid #ddd;padding:12'>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("主题列表数: <input size=8 name=NB2_3 value='"+NB2_3+"' onKeyPress=isnum()> 保持空值则使用系统设置<br>");
					web.Write("阅读列表数: <input size=8 name=NB2_5 value='"+NB2_5+"' onKeyPress=isnum()> 保持空值则使用系统设置<br>");
					web.Write("</td></tr>");
					web.Write("</table>");
					innerHTML="帮助：可以使本版列表数与系统设置不同";

					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "8":
					// Code 8 loads its condition editor scripts and stylesheet from style 1 of the
					// BBS folder, independent of the Style field used for CssUrl.
					string URL="style/1/"+lan_Type+"/BBS";
					web.Write("<link rel=stylesheet href="+URL+"/QuaroLinPower.css type=text/css>");
					web.Write("<script src=js/bbs_send.js></script>");
					web.Write("<script src=js/bbs_send_ck.js></script>");
					web.Write("<script src=js/xl.js></script>");
					web.Write("<script src=js/dom-drag.js></script>");
					web.Write("<script src="+URL+"/js/QuaroLinPower.js></script>");
					web.Write("");
					web.Write("");
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;进入版块应具备的条件:</font></td></tr>");
					web.Write("<tr><td style='border:1 solid #ddd;padding:12'>");
					web.Write("<div>");
					// The editor script is given the form name L and the field names NB2_3 and
					// NB2_4; AdminSet later passes the posted NB2_3 and NB2_5 to BBS.PowerSet.
					web.Write("  <script>QuaroLinPower('L','NB2_3','NB2_4','进入版块应具备的条件')</script>");
					web.Write("<span  onclick=DisplayDiv('Div_NB2_3') style=cursor:hand>");
					web.Write("<img src="+URL+"/img/SetPower.gif align=absmiddle> ");
					web.Write("<font class=ts>阅读条件</font>");
					web.Write("</span>");
					web.Write("</div>");
					web.Write("</td></tr>");
					web.Write("<tr><td height=200 colspan=8></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：设置进入本版块时所需要达到的条件";

					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "9":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;审核开关:</font></td></tr>");
					web.Write("<tr><td style='border:1 solid #ddd;padding:12'>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					// Stored codes "0", "1" and "9" match the labels in Info's code-9 switch.
					web.Write("<input type=radio name=NB2_3 value='0' "+web.Checked(NB2_3,"0")+"> 先发后审<br>");
					web.Write("<input type=radio name=NB2_3 value='1' "+web.Checked(NB2_3,"1")+"> 审核<br>");
					web.Write("<input type=radio name=NB2_3 value='9' "+web.Checked(NB2_3,"9")+"> 不审<br>");
					web.Write("</td></tr>");
					web.Write("</table>");
					innerHTML="帮助：可以使本版审核设定与系统设置不同";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "10":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;黑名单:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：黑名单中的帐号将不能进入本版，格式：帐号,帐号,帐号 例如：user1,admin,user2 ";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "11":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;贵宾名单:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：贵宾名单中的帐号将不会受到版块设定的权限影响，但会受到贴子设定的权限影响。格式：帐号,帐号,帐号 例如：user1,admin,user2 ";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "12":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;免审名单:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：免审名单中的帐号将不会受到审核设置的影响。格式：帐号,帐号,帐号 例如：user1,admin,user2 ";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "13":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;限制IP段:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：访问者所在IP如果在设定的限制IP段内时，将不能进入本版。格式：127.0.0.1,192.168.0.169,192.168.0.1-192.168.0.9 <br>单个IP之间用英文逗号分隔，IP起始地址到结束地址之间用减号“-”分隔。<br>比如表示某两个IP段：192.168.0.1-192.168.0.9,192.168.0.100-192.168.0.129";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "14":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;游客发言许可:</font></td></tr>");
					web.Write("<tr><td style='border:1 solid #ddd;padding:12'>");
					// Code 14 has no NB2_4 checkbox; its on/off choice is the NB2_3 checkbox,
					// posting "Y" when ticked.
					web.Write("<input type=checkbox name=NB2_3 value='Y' "+web.Checked(NB2_3,"Y")+"> 允许游客发言<br>");
					web.Write("</td></tr>");
					web.Write("</table>");
					innerHTML="帮助：系统缺省设置为禁止游客发言，但对版主、管理员无效！";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "15":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;部落群组:</font>  </td></tr>");
					web.Write("<tr><td style='border:1 solid #ddd;padding:12'>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br>");
					// Code 15 keeps the first name list in a single-line NB2_3 input and the
					// second in the NB2_5 textarea.
					web.Write("酋长名单: <input size=100 name=NB2_3  value='"+NB2_3+"' style=padding:2;height:18> ( 格式：帐号,帐号)<br>");
					web.Write("成员名单: &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：只有部落群组名单中的帐号才可进入本版。格式：帐号,帐号,帐号 例如：user1,admin,user2 ，但对版主、管理员无效！";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "16":
					// With ReadMB=Y in the query string, the system template replaces the stored
					// NB2_5 in the textarea; nothing is saved until the form is submitted.
					if( web.ck("ReadMB") == "Y" )
					{
						// NB2_1 is reused only as the template id for mb.Read; the row query above
						// has already run, so it does not change which row is edited or saved.
						NB2_1="7";
						mb.Read(mbType.BBS,NB2_1,lan_Type,Style,ref Mb,ref Mb1);
						NB2_5=str.ConvertToHTM10(Mb);
					}
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;个性列表页模版:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=16&ReadMB=Y style=color:#00f>读取系统模版</a>");
					// Taller editor than other cases, and the arrow buttons below step by 300
					// instead of 100.
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:300 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-300) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',300) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助： ";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "17":
					if( web.ck("ReadMB") == "Y" )
					{
						NB2_1="9";
						mb.Read(mbType.BBS,NB2_1,lan_Type,Style,ref Mb,ref Mb1);
						NB2_5=str.ConvertToHTM10(Mb);
					}
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;个性阅读页模版:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<a href=ObraLix.aspx?We=Admin_BBS&A=D1_2&M=2,1&NB1_ID="+NB1_ID+"&NB2_2=17&ReadMB=Y style=color:#00f>读取系统模版</a>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:300 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-300) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',300) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助： ";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "18":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;列表延时显示:</font></td></tr>");
					web.Write("<tr><td style='border:1 solid #ddd;padding:12'>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("延时时间: <input size=12 name=NB2_3 value='"+NB2_3+"' onKeyPress=isnum()> 分钟 <br>");
					web.Write("VIP名单: &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：比如在荐股的版块，指定的VIP会员才可以阅读即时的荐股贴，其它会员则只能在设定的时间后才能阅读，比如：1440分钟后即一天后，但对版主、管理员无效！";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "19":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;按时开关版块:</font></td></tr>");
					web.Write("<tr><td style='border:1 solid #ddd;padding:12'>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("关闭时间: <input size=12 name=NB2_3 value='"+NB2_3+"' > 如：1,2,3,4,5,6 <br>");
					web.Write("VIP名单: &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：比如企业内部版块，指定的VIP会员(如员工)才可以在关闭后阅读贴，其它会员则只能在开放的时间时进入本版，但对版主、管理员无效！";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "20":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;博客功能:</font>  </td></tr>");
					web.Write("<tr><td style='border:1 solid #ddd;padding:12'>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br>");
					web.Write("博主帐号: <input size=30 name=NB2_3  value='"+NB2_3+"' style=padding:2;height:18><br>");
					web.Write("</td></tr>");
					web.Write("</table>");
					innerHTML="帮助：在论坛中的博客功能，只有博主可以发贴，其它会员只能回复，但对版主、管理员无效！ ";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "21":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;禁止发贴的时间段:</font></td></tr>");
					web.Write("<tr><td style='border:1 solid #ddd;padding:12'>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("关闭时间: <input size=12 name=NB2_3 value='"+NB2_3+"' onKeyPress=isnum()> 如：1,2,3,4,5,6 <br>");
					web.Write("VIP名单: &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：比如企业内部版块，指定的VIP会员(如员工)才可以在关闭后发贴，其它会员则只能在开放的时间发贴、回贴，但对版主、管理员无效！";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "22":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;链接关健字:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:200 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：在所发贴中寻找关健字，并产生链接。格式：关健字,Url|关健字,Url 例如：电脑,http://www.site1.example|整站系统,http://www.site2.example <br>注意：如果版块中所设的关键字与系统全局的关键字相同，存盘时系统将会自动去掉版块中的关键字";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "23":
					// Code 23 needs more than board-level access: a true potence.IsNull result
					// rejects the user even when IsAD would have allowed the page.
					if(potence.IsNull(m_LoginName,"68"))Msg_NoPower();
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;本版管理员:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：管理员除了可以使用前台的管理功能还能对版块进行管理设置。格式：帐号,帐号,帐号 例如：user1,admin,user2 <br>本系统的论坛模块权限从高到低的排列为: 论坛总管(论坛全部权限)，论坛管理员(论坛全部或部分权限)，版主(前台部分权限)。此设置只能由总管级的管理员设置";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "24":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;屏蔽发言名单:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：此名单只对本版有效。同时也受总论坛中的设置影响。格式：帐号,帐号,帐号 例如：user1,admin,user2 ";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "25":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;禁止发贴名单:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：此名单只对本版有效。同时也受总论坛中的设置影响。格式：帐号,帐号,帐号 例如：user1,admin,user2 ";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "26":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;审批版主的操作:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td style='border:1 solid #ddd;padding:12'>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					// "Y" or "N"; Info treats anything other than "Y" as the direct-effect case.
					web.Write("<input type=radio name=NB2_3 value='Y' "+web.Checked(NB2_3,"Y")+"> 需要审批<br>");
					web.Write("<input type=radio name=NB2_3 value='N' "+web.Checked(NB2_3,"N")+"> 无需审批<br>");
					web.Write("</td></tr>");
					web.Write("</table>");
					innerHTML="帮助：此功能是决定版主在进行管理时，是否直接生效，如果需要审批，则版主的操作不会直接生效！";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "27":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;管理员之家:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td style='border:1 solid #ddd;padding:12'>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					// Values "1" to "3" correspond to the labels in Info's code-27 switch.
					web.Write("<input type=radio name=NB2_3 value='1' "+web.Checked(NB2_3,"1")+"> 版主以上<br>");
					web.Write("<input type=radio name=NB2_3 value='2' "+web.Checked(NB2_3,"2")+"> 管理员以上<br>");
					web.Write("<input type=radio name=NB2_3 value='3' "+web.Checked(NB2_3,"3")+"> 总管以上<br>");
					web.Write("</td></tr>");
					web.Write("</table>");
					innerHTML="帮助：此功能根据权限来决定是否允许进入，比如社区管理层的会议室版块！";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				case "28":
					web.Write("<table width=100% cellspacing=1 cellpadding=2>");
					web.Write("<tr><td><font color=red>&nbsp;等级称号:</font>  &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>");
					web.Write("<tr><td>");
					web.Write("是否启用: <input type=checkbox name=NB2_4 value='Y' "+web.Checked(NB2_4,"Y")+"> <br><br>");
					web.Write("<center><textarea name=NB2_5  wrap='VIRTUAL' onkeydown=save() style=width:738;height:100 >"+NB2_5+"</textarea>");
					web.Write("<div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('NB2_5',-100) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('NB2_5',100) style=cursor:hand></div>");
					web.Write("</center></td></tr>");
					web.Write("</table>");
					innerHTML="帮助：此等级称号只对本版有效。格式：1级称号,2级称号,3级称号, 比如：列兵,排长,营长, ";
					web.Write("<script>");
					web.Write("function ck()");
					web.Write("{");
					web.Write("document.getElementById('Send').style.display='none';");
					web.Write("}");
					web.Write("</script>");
					break;
				default:
					// Codes outside 1 to 28 pass validation as digit strings but land here and
					// bounce back to the settings grid.
					web.GoTo("ObraLix.aspx?We=Admin_BBS&A=D1_1&M=2,1&NB1_ID="+NB1_ID);
					break;
			}

			// Shared helpers written after every case, so the onkeydown and onclick handlers in
			// the case markup find them.
			web.Write("<script>");
			web.Write("function AddHeight(obj,M)");
			web.Write("{");
			// Adds M to the element's rendered height and clamps at zero: a 100-pixel textarea
			// with M = -300 gives -200, which becomes 0.
			web.Write("y=eval('parseFloat(document.all.'+obj+'.offsetHeight)+M');");
			web.Write("if( y < 0 ){y=0}");
			web.Write("eval('document.all.'+obj+'.style.height=y');");
			web.Write("}");
			// Ctrl+Enter, key code 13, submits the form normally.
			web.Write("function ctlent(eventobject){if(event.ctrlKey && window.event.keyCode==13){this.document.L.submit();}}");
			web.Write("function save()");
			web.Write("{");
			// Ctrl+S, key code 83, sets CtrlS to "Y", submits into the frame named temp so the
			// page stays put, then restores CtrlS and the target and shows the saving message;
			// AdminSet sees CtrlS "Y" and answers with a script that updates MSG in the parent.
			web.Write("if(event.ctrlKey && window.event.keyCode==83){document.L.CtrlS.value='Y';document.L.target='temp';document.L.submit();document.L.CtrlS.value='';document.L.target='_self';msg();}");
			web.Write("}");
			web.Write("function msg()");
			web.Write("{");
			web.Write("document.all.MSG.innerHTML='正在存盘...';");
			web.Write("}");
			web.Write("</script>");

			// A=D1_3 and We=Admin_BBS route the post to AdminSet; NB1_ID, M and NB2_2 are carried
			// back so AdminSet edits the same row that was shown.
			web.Write( "<input type=hidden name=A value='D1_3'>" );
			web.Write( "<input type=hidden name=We value='Admin_BBS'>" );
			web.Write( "<input type=hidden name=NB1_ID value='"+NB1_ID+"'>" );
			web.Write( "<input type=hidden name=M value='"+M+"'>" );
			web.Write( "<input type=hidden name=NB2_2 value='"+web.ck("NB2_2")+"'>" );
			web.Write( "<input type=hidden name=CtrlS value=''>" );
			web.Write( "<center><br><input type=submit value=' 确 定 ' ID=Send ></center>" );
			web.Write("</form>");

			// Help text is written after the form, inside the same table cell.
			web.Write("&nbsp;&nbsp;"+innerHTML);

			web.Write("</td></tr>");
			web.Write("<tr class=bg5><td height=4 colspan=8></td></tr>");
			web.Write("</table>");
		}
		/// <summary>
		/// Saves one posted setting: validates, checks permission, applies per-code conversions,
		/// inserts or updates the row, passes the values to nb.Cache2_Write, then answers either
		/// the Ctrl+S frame or with a redirect.
		/// </summary>
		private void AdminSet()
		{
			NB nb=new NB();
			DB db=new DB();
			Str str=new Str();
			web.cfm("M");
			string Keys,TB;
			string NB1_ID,NB2_1,NB2_2,NB2_3,NB2_4,NB2_5;
			string NB1_Name;
			NB2_1="1";

			TB="QuaroLin_NB2";

			// All values come from web.cfm, the same field names the Admin form posts.
			NB1_ID=web.cfm("NB1_ID");
			NB2_2=web.cfm("NB2_2");
			NB2_3=web.cfm("NB2_3");
			NB2_4=web.cfm("NB2_4");
			NB2_5=web.cfm("NB2_5");
			NB1_Name=nb.Read(NB1_ID,"NB1_2");
			// Same digit-only rule as Admin, so the unquoted NB1_ID in the statements below is
			// always a digit string.
			if(NB1_ID=="" || NB1_Name=="" || NB2_2=="" || !IsNumber(NB1_ID) || !IsNumber(NB2_2))
			{
				web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,1&NB1_1=1");
				return;
			}
			Potence potence=new Potence();
			// Same two-level check as Admin: IsAD is consulted only when potence.IsNull is true.
			if(potence.IsNull(m_LoginName,"68"))
				if(! IsAD(m_LoginName,NB1_ID))Msg_NoPower();

			// Only codes 8, 22 and 23 get extra handling; every other code stores the posted
			// values as they are.
			switch(NB2_2)
			{
				case "8":
					BBS _BBS=new BBS();
					// Code 8 hands the posted NB2_3 and NB2_5 to PowerSet by reference, and
					// whatever it leaves in them is what gets stored.
					_BBS.PowerSet("NB2_3",ref NB2_3,ref NB2_5);
					break;
				case "22":
					Config config=new Config();
					string LW=config.Read("3");//系统关键字
					// Per the code-22 help text, keywords already present in the system-wide list
					// LW are removed from the board's list before saving.
					NB2_5=str.GetLinkWord(LW,NB2_5);
					break;
				case "23":
					// Repeats the stricter code-23 check from Admin so a direct post cannot save
					// code 23 with board-level access only.
					if(potence.IsNull(m_LoginName,"68"))Msg_NoPower();//更高权限才能设置！
					break;
			}

			// Upsert: an empty result from db.IsNull for this board, code and NB2_1 "1" means
			// insert, otherwise the existing row is updated.
			Keys="select * from "+TB+" where NB2_1='"+NB2_1+"' and NB2_2='"+NB2_2+"' and NB1_ID="+NB1_ID;
			if(db.IsNull(Keys,TB))
			{
				// NB1_ID is written as a number and the text values are quoted through SqlText;
				// NB2_2 is safe to quote raw only because it passed IsNumber.
				Keys="insert into "+TB+"(NB1_ID,NB2_1, NB2_2, NB2_3, NB2_4, NB2_5) values("+NB1_ID+",'"+NB2_1+"','"+NB2_2+"','"+SqlText(NB2_3)+"','"+SqlText(NB2_4)+"','"+SqlText(NB2_5)+"')";
				db.Write(Keys,TB);
			}
			else
			{
				Keys="update "+TB+" set NB2_3='"+SqlText(NB2_3)+"',NB2_4='"+SqlText(NB2_4)+"',NB2_5='"+SqlText(NB2_5)+"' where NB2_1='"+NB2_1+"' and NB2_2='"+NB2_2+"' and NB1_ID="+NB1_ID;
				db.Write(Keys,TB);
			}
			// Called after the database write with the same five values, so both hold the saved
			// values in the same form.
			nb.Cache2_Write(NB1_ID,NB2_2,NB2_3,NB2_4,NB2_5);
			// "Y" means the post came from Ctrl+S into the hidden frame, so only a message for the
			// parent page is written; a normal submit redirects to the settings grid.
			if(web.cfm("CtrlS")=="Y")
			{
				web.Write("<script>try{parent.document.all.MSG.innerHTML='<font color=blue>存盘完毕...</font>';}catch(e){};</script>");
			}
			else
			{
				web.GoTo("ObraLix.aspx?We=Admin_BBS&A=D1_1&M=2,1&NB1_ID="+NB1_ID);
			}
		}
		/// <summary>
		/// Read-only summary: for each setting code, reads NB2_3 to NB2_5 through nb.Read2 and
		/// writes a table row only when the code counts as enabled.
		/// </summary>
		private void Info()
		{
			NB nb=new NB();
			Str str=new Str();
			MB mb=new MB();
			string NB1_ID,NB1_Name,NB2_2,NB2_3,NB2_4,NB2_5;
			// Local M hides the field; it is reused in the management link and in the final
			// redirect.
			string M=web.ck("M");
			NB1_ID=web.ck("NB1_ID");
			NB1_Name=nb.Read(NB1_ID,"NB1_2");

			// Unlike Admin, only the board is validated here, since no code comes from the
			// request.
			if(NB1_ID=="" || NB1_Name=="" )
			{
				web.GoTo("ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,1&NB1_1=1");
				return;
			}
			Potence potence=new Potence();
			// Same two-level permission check as Admin and AdminSet.
			if(potence.IsNull(m_LoginName,"68"))
				if(! IsAD(m_LoginName,NB1_ID))Msg_NoPower();
			web.Write("<script src=js/quarolin.js></script>");
			web.Write("<table width=100% class=bg1 cellspacing=1 cellpadding=4>");
			web.Write("<tr class=bg5><td colspan=8>");
			web.Write("<table width=100% ><tr><td>&nbsp;版块名称："+NB1_Name+" &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<a href=ObraLix.aspx?A=D1_1&We=Admin_BBS&M="+M+"&NB1_ID="+NB1_ID+" >[ 进入管理页 ]</a> <a href=ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,1&NB1_1=1>[ 返回 ]</a></td></tr></table>");
			web.Write("</td></tr>");

			// Counts rows written; if it stays 0, the page redirects to the settings grid instead
			// of showing an empty summary.
			int t=0;
			web.Write("<tr class=tr_1 align=center height=30><td>功能设置名称</td><td>具体设置</td></tr>");
			
			// Code 2 is listed before code 1 so the image row comes first; the remaining codes
			// follow in numeric order.
			NB2_2="2";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center width=100>标志图</td><td><img src=img/bbs/nb/"+NB2_3+"></td></tr>");
			}

			NB2_2="1";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>版块说明</td><td>&nbsp;&nbsp;&nbsp;&nbsp;"+NB2_5+"</td></tr>");
			}

			NB2_2="3";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>版主</td><td>"+NB2_5+"</td></tr>");
			}

			NB2_2="4";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			// Cleared before the switch so a code outside "1" to "3" shows an empty cell instead
			// of the previous code's NB2_5.
			NB2_5="";
			if(NB2_4=="Y")
			{
				t+=1;
				switch(NB2_3)
				{
					case "1":NB2_5="关闭发贴栏";break;
					case "2":NB2_5="关闭回贴栏";break;
					case "3":NB2_5="关闭发贴和回贴栏";break;
				}
				web.Write("<tr class=bg5><td align=center>关闭发贴栏</td><td>"+NB2_5+"</td></tr>");
			}

			NB2_2="5";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>发贴得分</td><td>发贴:"+NB2_3+"分 , 回贴:"+NB2_5+"分</td></tr>");
			}


			NB2_2="6";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>转向链接</td><td><a href="+NB2_5+" target=_blank>"+NB2_5+"</a></td></tr>");
			}


			NB2_2="7";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>主题列表数</td><td>主题列表数:"+NB2_3+" , ，贴子列表数"+NB2_5+"</a></td></tr>");
			}

			NB2_2="8";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			// Code 8 is tested for any non-empty NB2_4 instead of "Y", matching the Admin form
			// where NB2_4 is handed to the condition editor script instead of a Y checkbox.
			if(NB2_4!="")
			{
				t+=1;
				string s1,s2;
				s1="";s2="";
				BBS bbs=new BBS();
				// The first two arguments are empty and only s2, the message text, is shown; s1 is
				// not used here.
				bbs.CK("","",NB2_3,NB2_4,NB2_5,ref s1,ref s2);//判断是否符合进入页面的条件！//显示的消息
				web.Write("<tr class=bg5><td align=center>阅读条件</td><td>"+s2+" </td></tr>");
			}

			NB2_2="9";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			// Cleared so that a stored NB2_3 other than "0", "1" or "9" yields an empty cell.
			NB2_5="";
			if(NB2_4=="Y")
			{
				t+=1;
				switch(NB2_3)
				{
					case "0":NB2_5="先发后审";break;
					case "1":NB2_5="审核";break;
					case "9":NB2_5="不审";break;
				}
				web.Write("<tr class=bg5><td align=center>审核设置</td><td>"+NB2_5+"</td></tr>");
			}

			NB2_2="10";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>黑名单</td><td>"+NB2_5+"</td></tr>");
			}

			NB2_2="11";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>贵宾名单</td><td>"+NB2_5+"</td></tr>");
			}

			NB2_2="12";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>免审名单</td><td>"+NB2_5+"</td></tr>");
			}

			NB2_2="13";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>限制IP段</td><td>"+NB2_5+"</td></tr>");
			}

			NB2_2="14";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				// Code 14's flag and text are fixed here; the stored NB2_3 and NB2_5 are read but
				// not displayed.
				web.Write("<tr class=bg5><td align=center>游客发言许可</td><td>可以</td></tr>");
			}

			NB2_2="15";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>部落群组</td><td>酋长:"+NB2_3+"<br><br>成员: "+NB2_5+"</td></tr>");
			}

			NB2_2="16";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>个性列表页</td><td>使用</td></tr>");
			}

			NB2_2="17";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>个性阅读页</td><td>使用</td></tr>");
			}

			NB2_2="18";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>列表延时显示</td><td>延时时间: "+NB2_3+"分钟, VIP名单: "+NB2_5+"</td></tr>");
			}

			NB2_2="19";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>按时开关</td><td>时间: "+NB2_3+" <br> VIP名单: "+NB2_5+"</td></tr>");
			}

			NB2_2="20";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>博客功能</td><td>博主: "+NB2_3+"</td></tr>");
			}

			NB2_2="21";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>禁止发贴的时间段</td><td>时间: "+NB2_3+" <br> VIP名单: "+NB2_5+"</td></tr>");
			}

			NB2_2="22";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>链接关健字</td><td>"+NB2_5+"</td></tr>");
			}

			NB2_2="23";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>版块管理员</td><td>"+NB2_5+"</td></tr>");
			}

			NB2_2="24";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>屏蔽发言的名单</td><td>"+NB2_5+"</td></tr>");
			}

			NB2_2="25";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			NB2_5=nb.Read2(NB1_ID,NB2_2,"NB2_5");
			if(NB2_4=="Y")
			{
				t+=1;
				web.Write("<tr class=bg5><td align=center>禁止发贴的名单</td><td>"+NB2_5+"</td></tr>");
			}

			NB2_2="26";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			if(NB2_4=="Y")
			{
				t+=1;
				// Only an exact "Y" selects the approval message; "N", empty or anything else
				// shows the direct-effect text.
				if(NB2_3=="Y")
				{
					NB2_3="版主的操作需要更高一层的管理员审批后才生效";
				}
				else
				{
					NB2_3="版主的操作直接生效";
				}
				web.Write("<tr class=bg5><td align=center>审批版主的操作</td><td>"+NB2_3+"</td></tr>");
			}

			NB2_2="27";
			NB2_3=nb.Read2(NB1_ID,NB2_2,"NB2_3");
			NB2_4=nb.Read2(NB1_ID,NB2_2,"NB2_4");
			if(NB2_4=="Y")
			{
				t+=1;
				// NB2_5 is not cleared before this switch, so a code outside "1" to "3" shows
				// whatever NB2_5 holds from the previous read.
				switch(NB2_3)
				{
					case "1":NB2_5="版主以上";break;
					case "2":NB2_5="管理员以";break;
					case "3":NB2_5="总管以上";break;
				}
				web.Write("<tr class=bg5><td align=center>管理员之家</td><td>进入本版的权限要求: "+NB2_5+"</td></tr>");
			}

			web.Write("<tr class=bg5><td height=24 colspan=8></td></tr>");
			web.Write("</table>");

			// The table has already been written when this redirect runs.
			if(t<1)
			{
				web.GoTo("ObraLix.aspx?A=D1_1&We=Admin_BBS&M="+M+"&NB1_ID="+NB1_ID);
			}
		}
		/// <summary>
		/// Tools list with one entry; its link runs D2_1 with the current M.
		/// </summary>
		private void Menu()
		{
			string M=web.ck("M");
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
			web.Write("<tr class=bg5>");
			web.Write("<td align=center><b>统计贴子</b></td>");
			web.Write("<td>重新统计各版块主题、贴子总数</td>");
			web.Write("<td align=center>");
			// The link calls IS from quarolin.js with the navigation as a string and a
			// confirmation prompt as the second argument.
			web.Write("<a href=javascript:IS('location.href=\"ObraLix.aspx?We=Admin_BBS&A=D2_1&M="+M+"\"','确定要进行操作吗？') >运行</a>");
			web.Write("</td>");
			web.Write("</tr>");

			web.Write("<tr class=bg5><td height=4 colspan=8></td></tr>");
			web.Write("</table>");
		}
		/// <summary>
		/// Recounts rows in every numbered table pair, stores the grand totals in config entries 50
		/// and 51, then stores per-board counts under setting code 101, keeping that code's
		/// existing NB2_3.
		/// </summary>
		private void D2_1()		// 统计贴子
		{
			NB nb=new NB();
			DB db=new DB();
			Str str=new Str();
			Potence pot=new Potence();
			Config config=new Config();
			string Keys,TB,B1_ID,NB2_1,NB2_3,NB2_5;
			string innerHTML="";
			// Read through web.ckm instead of web.ck, and only used to build the final redirect.
			string M=web.ckm("M");
			// A true potence.IsNull result rejects the user; there is no board-level fallback here
			// because the recount covers all boards.
			if(pot.IsNull(m_LoginName,"68"))Msg_NoPower();
			string B1_Num;
			int i,n;
			int _B1_Num,_B2_Num,_B1_Num1,_B2_Num1;
			_B1_Num=0;_B2_Num=0;_B1_Num1=0;_B2_Num1=0;

			NB2_1="24";
			// Starting values for the ref arguments; config.TableRead for entry 24 may overwrite
			// them, and only TableMax affects the loops below.
			int TableCount=200000;
			int TableNum=0;
			int TableMax=0;
			config.TableRead(NB2_1, ref TableCount, ref TableNum, ref TableMax);

			// The bound is inclusive: TableMax 2 counts QuaroLin_B1_0 to QuaroLin_B1_2 and
			// QuaroLin_B2_0 to QuaroLin_B2_2, three tables in each series; TableMax 0 still counts
			// the _0 tables.
			for(i=0;i<=TableMax;i++)
			{
				TB="QuaroLin_B1_"+i;
				Keys="select count(*) as c from "+TB;
				// Each count query's single value comes back through db.Max and is added to the
				// running total.
				_B1_Num+=db.Max(Keys,TB);
				TB="QuaroLin_B2_"+i;
				Keys="select count(*) as c from "+TB;
				_B2_Num+=db.Max(Keys,TB);
			}
			// Totals for all boards are written before the per-board pass, so they are stored even
			// if that pass fails later.
			config.Write("50",_B1_Num.ToString());
			config.Write("51",_B2_Num.ToString());
			// nb.AllID returns a comma-separated id list; empty items, such as from a trailing
			// comma, are skipped below.
			B1_Num=nb.AllID();
            string[] a;
			foreach (string a1 in a = B1_Num.Split(','))
			{
				// Per-board counters restart for each id so one board's rows are never added to
				// the next.
				_B1_Num1=0;_B2_Num1=0;
				B1_ID=a1.ToString();
				if(B1_ID=="")continue;
				for(n=0;n<=TableMax;n++)
				{
					TB="QuaroLin_B1_"+n;
					// B1_ID comes from nb.AllID, not from the request, and is placed unquoted in
					// the filter.
					Keys="select count(*) as c from "+TB+" where NB1_ID="+B1_ID;
					_B1_Num1+=db.Max(Keys,TB);
					TB="QuaroLin_B2_"+n;
					Keys="select count(*) as c from "+TB+" where NB1_ID="+B1_ID;
					_B2_Num1+=db.Max(Keys,TB);
				}
				NB2_1="101";
				// The stored NB2_3 for code 101 is read first and written back unchanged, so only
				// the two count fields change.
				NB2_3=nb.Read2(B1_ID,NB2_1,"NB2_3");
				innerHTML=_B1_Num1.ToString();
				NB2_5=_B2_Num1.ToString();
				// The B1 count goes into the NB2_4 slot and the B2 count into NB2_5, through
				// nb.Cache2_Write only, with no QuaroLin_NB2 statement in this method.
				nb.Cache2_Write(B1_ID,NB2_1,NB2_3,innerHTML,NB2_5);
			}
			web.Write("<script>alert('操作成功！')</script>");
			// After the alert, returns to the tools page with the same M.
			web.GoTo("ObraLix.aspx?We=Admin_BBS&A=Tools&M="+M+"&NB1_1=1");
		}
	}
}
