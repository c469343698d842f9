/*
 * Renders the admin pages that list user accounts, apply bulk actions to them and recount users,
 * writing all output through one shared EvviTor.Web instance. GoTo writes a shared header
 * template, dispatches on the action key to one handler and then writes the footer. The list
 * handler builds a nested TOP query so that only one page of rows is read, runs it on Access or
 * SQL Server depending on the configured connection, and renders each row from cached user fields.
 * Its form posts back with action D1_2, which Admin applies to the checked accounts before
 * redirecting to D1_1. LoginName should be set before GoTo, because the handlers pass it to the
 * permission checks and the menu.
 */
using System;
using EvviTor;
using System.Data;
using System.Web;
using System.Web.Security;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace ObraLix
{
	public class Admin_User
	{
		/// <summary>
		/// Write-only through LoginName; it is handed to every Admin_Menu and Check_Power call, and
		/// stays empty if the caller never sets it.
		/// </summary>
		string m_LoginName;
		EvviTor.lanType lan_Type;
		string Style;
		string CssUrl;
		string M;
		string DirName;
		DateTime BeginTime;
		/// <summary>
		/// Every method writes through this single instance, so the order of the calls is the order
		/// of the HTML.
		/// </summary>
		EvviTor.Web web=new EvviTor.Web();
		public Admin_User()
		{
			m_LoginName="";
			DirName="Admin";
			lan_Type=EvviTor.lanType.GB2312;
			Style="1";
			// An enum concatenated into a string gives its member name, so the defaults make
			// "style/1/GB2312/Admin".
			CssUrl="style/"+Style+"/"+lan_Type+"/"+DirName;
			// Taken when the object is built and passed to web.End when GoTo finishes.
			BeginTime=DateTime.Now;
			M=web.ck("M");
		}
		public string LoginName
		{
			set{m_LoginName=value;}
		}
		/// <summary>
		/// Any unrecognised key, including null, falls to the default branch and shows the admin
		/// menu's Default page.
		/// </summary>
		public void GoTo(string A)
		{
			EvviTor.MB thisMB=new MB();
			string M_Top="",M_Bottom="";
			thisMB.Read(EvviTor.mbType.Share,"0",lan_Type,Style,ref M_Top,ref M_Bottom);
			web.Write(web.PowerBy(M_Top));
			switch(A)
			{
				case "Tools":
					Tools();
					break;
				case "D1_1":
					D1_1();
					break;
				case "D1_2":
					D1_2();
					break;
				case "D2_1":
					D2_1();
					break;
				default:
					Admin_Menu thisIndex=new Admin_Menu();
					thisIndex.LoginName=m_LoginName;
					thisIndex.Default();
					break;
			}
			web.Write(web.End(BeginTime));
		}
		/// <summary>
		/// Tools, D1_1 and D1_2 call this first, before the menu or list output starts.
		/// </summary>
		void Url_Check()
		{
			EvviTor.Safe thisSafe=new Safe();
			if(thisSafe.Url_Check()==false)
			{
				web.Write("<script>alert('网址来源不合法！')</script>");
				web.WriteEnd();
			}
		}
		void Tools()
		{
			Url_Check();
			Admin_Menu thisIndex=new Admin_Menu();
			thisIndex.LoginName=m_LoginName;
			thisIndex.Top();
			thisIndex.Begin();
			web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
			web.Write("<tr>");
			web.Write("<td width=200 valign=top class=left_td>");
			thisIndex.Left();
			web.Write("</td>");
			web.Write("<td align=center width=80% valign=top class=left_td_right>");
			Menu();
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</table>");
			thisIndex.End();
		}
		/// <summary>
		/// Uses permission code "18", the same code D1_2 checks, so the list and its bulk actions
		/// need the same right.
		/// </summary>
		void D1_1()
		{
			string M=web.ck("M");
			string Sel=web.ck("Sel");
			Url_Check();
			EvviTor.Potence thisPower=new Potence();
			thisPower.Check_Power(lan_Type,m_LoginName,"18","ObraLix.aspx");
			Admin_Menu thisIndex=new Admin_Menu();
			thisIndex.LoginName=m_LoginName;
			thisIndex.Top();
			thisIndex.Begin();
			web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
			web.Write("<tr>");
			web.Write("<td width=200 valign=top class=left_td>");
			thisIndex.Left();
			web.Write("</td>");
			web.Write("<td align=center width=80% valign=top class=left_td_right>");
			web.ck("NextPage");
			web.ck("NextPage8");
			web.ck("PageEnd");
			string SearchWord,SearchSel,SelOrder,Desc,Clear;
			SearchWord=web.ckm("SearchWord");
			SearchSel=web.ckm("SearchSel");
			SelOrder=web.ckm("SelOrder");
			Desc=web.ckm("Desc");
			Clear=web.ckm("Clear");
			List(Sel,M,SearchSel,SearchWord,SelOrder,Desc,Clear);
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</table>");
			thisIndex.End();
		}
		void D1_2()
		{
			string M=web.ck("M");
			string Sel=web.ck("Sel");
			Url_Check();
			EvviTor.Potence thisPower=new Potence();
			thisPower.Check_Power(lan_Type,m_LoginName,"18","ObraLix.aspx");
			Admin_Menu thisIndex=new Admin_Menu();
			thisIndex.LoginName=m_LoginName;
			thisIndex.Top();
			thisIndex.Begin();
			web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
			web.Write("<tr>");
			web.Write("<td width=200 valign=top class=left_td>");
			thisIndex.Left();
			web.Write("</td>");
			web.Write("<td align=center width=80% valign=top class=left_td_right>");
			Admin(Sel,M);
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</table>");
			thisIndex.End();
		}
		/// <summary>
		/// Writes a search form (SL) that posts back to D1_1, then a second form (Reg) that holds
		/// the header row, one row per account on the current page, the bulk-action controls and
		/// the pager. The column header buttons call By, which stores the number in SelOrder and
		/// resubmits SL.
		/// </summary>
		public void List(string Sel,string M,string SearchSel,string SearchWord,string SelOrder,string Desc,string Clear)
		{
			EvviTor.Str thisStr=new EvviTor.Str();
			EvviTor.Config thisConfig=new Config();
			web.Write("<script src=js/quarolin.js></script>");
			web.Write("<form name=SL method=post action=ObraLix.aspx >");
			web.Write("<table width=100% class=bg5 cellspacing=1>");
			web.Write("<tr align=center height=25>");
			web.Write("<td align=center>");
			web.Write("&nbsp;&nbsp;&nbsp;&nbsp;按帐号查找：<input name=SearchWord value='"+HttpUtility.HtmlEncode(SearchWord)+"'>  <input type=submit value=' 搜 索 '>");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("<input type=hidden name=SelOrder value='"+HttpUtility.HtmlEncode(SelOrder)+"' >");
			web.Write("<input type=hidden name=M value='"+HttpUtility.HtmlEncode(M)+"' >");
			web.Write("<input type=hidden name=Sel value='"+HttpUtility.HtmlEncode(Sel)+"' >");
			web.Write("<input type=hidden name=A value=D1_1 >");
			web.Write("<input type=hidden name=We value='Admin_User' >");
			web.Write("</form>");
			web.Write("</table>");
			web.Write("<style>");
			web.Write(".bt{background-color:#eee;border 1 solid:#fff;height:18}");
			web.Write("</style>");
			web.Write("<script>");
			web.Write("function By(a)");
			web.Write("{");
			web.Write("SL.SelOrder.value=a;send();");
			web.Write("}");
			web.Write("function send()");
			web.Write("{");
			web.Write("document.all.SL.submit();");
			web.Write("}");
			web.Write("</script>");
			web.Write("<link rel=stylesheet href="+CssUrl+"/Page.css type=text/css>");
			web.Write("<form name=Reg method=post action=ObraLix.aspx onsubmit=return(Ck2())>");
			web.Write("<table width=100% class=bg1 cellspacing=1>");
			web.Write("<tr align=center height=25 class=bg7>");
			web.Write("<td width=40>选择</td>");
			web.Write("<td><input type=button value=' 帐号 ' class=bt onclick=By('1')></td>");
			web.Write("<td><input type=button value='性别' class=bt onclick=By('2')></td>");
			web.Write("<td><input type=button value=' 认证 ' class=bt onclick=By('3')></td>");
			web.Write("<td><input type=button value=' 积分 ' class=bt onclick=By('5')></td>");
			web.Write("<td><input type=button value='积分池' class=bt onclick=By('6')></td>");
			web.Write("<td><input type=button value=' 发贴 ' class=bt onclick=By('7')></td>");
			web.Write("<td><input type=button value=' 虚拟币 ' class=bt onclick=By('8')></td>");
			web.Write("<td><input type=button value='离线' class=bt onclick=By('10')></td>");
			web.Write("<td><input type=button value=' IP地址 ' class=bt onclick=By('11')></td>");
			web.Write("</tr>");
			string DbConn="QuaroLin_U1";
			web.Write("<link rel=stylesheet href="+CssUrl+"/Page.css type=text/css>");
			string dbConn="";
			dbType DbType=dbType.Access;
			EvviTor.Road thisRoad=new EvviTor.Road();
			thisRoad.Read(DbConn,ref DbType,ref dbConn);
			DB thisDB=new DB();
			PageBelrinia thisPage=new PageBelrinia();
			string NextPageInputYN;
			// MaxDr is the total row count of the table and feeds the pager's page arithmetic.
			string strSql="select count(*) as c from "+DbConn;
			int MaxDr=thisDB.Max(strSql,DbConn);
			thisPage.MaxDr=MaxDr;
			// The pager links carry M and SearchWord, so a search stays in effect when moving
			// between pages.
			thisPage.Url="D1_1&We=Admin_User&M="+M+"&SearchWord="+SearchWord;
			thisPage.PageNum=30;
			int NextPage=1;
			string m_NextPage;
			m_NextPage=web.ck("NextPage");
			// A value that isn't a number in the Int16 range throws and is ignored, so "abc" or
			// "40000" leaves page 1.
			try{NextPage=System.Convert.ToInt16(m_NextPage);}
			catch(Exception){}
			int NextPageInput=1;
			m_NextPage=web.ck("NextPageInput");
			try{NextPageInput=System.Convert.ToInt16(m_NextPage);}
			catch(Exception){}
			NextPageInputYN=web.ck("NextPageInputYN");
			thisPage.NextPage=NextPage;
			thisPage.NextPageInput=NextPageInput;
			thisPage.NextPageInputYN=NextPageInputYN;
			thisPage.Init();
			string strSql1,strSql2,strSql3;
			// The three queries page by nesting: the first takes the EndDr newest rows, the second
			// keeps the TopNum oldest of those, and the third puts them back in newest-first
			// order. If Init gives EndDr 90 and TopNum 30, rows 61 to 90 by descending U1_ID are
			// shown.
			strSql1="select top "+thisPage.EndDr+" * from "+DbConn+" order by U1_ID Desc";
			if(SearchWord!="")
			{
				// The @SearchWord placeholder is bound in List_SQL or List_MDB, and the value is
				// wrapped in wildcards there.
				strSql1="select top "+thisPage.EndDr+" * from "+DbConn+" where U1_1 like @SearchWord order by U1_ID Desc";
			}
			strSql2="select top "+thisPage.TopNum+" * from ("+strSql1+")a order by U1_ID ";
			strSql3="select top "+thisPage.TopNum+" * from ("+strSql2+")b order by U1_ID Desc";
			// A database type other than these two renders no account rows, and the rest of the
			// table is still written.
			switch(DbType)
			{
				case dbType.Access:
					List_MDB(strSql3,thisPage.BeginDr,thisPage.EndDr,dbConn,SearchWord);
					break;
				case dbType.MSSQL:
					List_SQL(strSql3,thisPage.BeginDr,thisPage.EndDr,dbConn,SearchWord);
					break;
			}
			web.Write("<tr>");
			web.Write("<td colspan=18 ID=OT style=display:none>");
			web.Write("积分：<input name=U3_3 value='0' size=5 maxlength=5> ( 输入正分则加，输入负分则减 )");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("<tr class=bg5>");
			web.Write("<td colspan=18>");
			web.Write("<table width=100% >");
			web.Write("<tr align=center>");
			// The checkboxes written by List(U1_1) share the name U1_1, so the form posts the
			// checked accounts together and Admin splits them on commas.
			web.Write("<td align=left>&nbsp;&nbsp;<input type=checkbox name=chkall onclick=CheckAll('Reg','U1_1')>全选</td>");
			web.Write("<td><input type=radio name=SelDo value='1'>删除</td>");
			web.Write("<td><input type=radio name=SelDo value='2'>认证</td>");
			web.Write("<td><input type=radio name=SelDo value='3'>取消认证</td>");
			web.Write("<td>");
			web.Write("<input type=hidden name=M value='"+HttpUtility.HtmlEncode(M)+"'>");
			web.Write("<input type=hidden name=Sel value='"+HttpUtility.HtmlEncode(Sel)+"'>");
			web.Write("<input type=hidden name=A value='D1_2'>");
			web.Write("<input type=hidden name=We value='Admin_User'>");
			web.Write("</td>");
			web.Write("<td width=30% align=right><input type=submit value=' 执 行 '></td>");
			web.Write("</table>");
			web.Write("</form>");
			web.Write(thisPage.Code("Down"));
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</table>");
			web.Write("<script>");
			// Ck2 blocks the submit unless at least one account checkbox and one SelDo radio are
			// checked, and shows the text of element d43 or d53 otherwise.
			web.Write("function Ck2()");
			web.Write("{");
			web.Write("n=Reg.elements.length;S=0;");
			web.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='U1_1'){if(Reg.elements[i].checked==true){S++;}}}");
			web.Write("if(S<1){alert(d43.innerHTML);return false;}");
			web.Write("S=0;");
			web.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='SelDo'){if(Reg.elements[i].checked==true){S++;}}}");
			web.Write("if(S<1){alert(d53.innerHTML);return false;}");
			web.Write("}");
			web.Write("</script>");
		}
		/// <summary>
		/// Reads at most EndDr minus BeginDr rows; with BeginDr 60 and EndDr 90 that is 30. When
		/// the reader runs out early, the remaining iterations do nothing.
		/// </summary>
		void List_SQL(string strSQL,int BeginDr,int EndDr,string dbConn,string SearchWord)
		{
			using (SqlConnection myConnection = new SqlConnection(dbConn)) 
			{   
				SqlCommand myCommand = new SqlCommand(strSQL);
				if(SearchWord!="")
				{
					// Wrapping gives a contains match: "ann" becomes "%ann%".
					myCommand.Parameters.AddWithValue("@SearchWord","%"+SearchWord+"%");
				}
				myCommand.Connection = myConnection;        
				myCommand.Connection.Open();   
				SqlDataReader myDataReader=myCommand.ExecuteReader();	
				for(int i=BeginDr;i<EndDr;i++)
				{
					if(myDataReader.Read())
					{
						List(myDataReader["U1_1"].ToString());
					}
				}
				myCommand.Connection.Close();
				myConnection.Close();	
			}	
		}
		void List_MDB(string strSQL,int BeginDr,int EndDr,string dbConn,string SearchWord)
		{
			using (OleDbConnection myConnection = new OleDbConnection(dbConn)) 
			{   
				OleDbCommand myCommand = new OleDbCommand(strSQL);
				if(SearchWord!="")
				{
					// OleDb binds parameters by position rather than by name; the query has only
					// one, so this value fills it.
					myCommand.Parameters.AddWithValue("@SearchWord","%"+SearchWord+"%");
				}
				myCommand.Connection = myConnection;        
				myCommand.Connection.Open();   
				OleDbDataReader myDataReader=myCommand.ExecuteReader();	
				for(int i=BeginDr;i<EndDr;i++)
				{
					if(myDataReader.Read())
					{
						List(myDataReader["U1_1"].ToString());
					}
				}
				myCommand.Connection.Close();
				myConnection.Close();
			}	
		}

		/// <summary>
		/// Renders one table row for an account from its cached U3 fields, not from the row the
		/// reader returned.
		/// </summary>
		void List(string U1_1)
		{
			//缓存
			EvviTor.User m_User=new User();
			string U3_1=m_User.ReadCache(U1_1,"U3_1");
			string U3_2=m_User.ReadCache(U1_1,"U3_2");
			string U3_3=m_User.ReadCache(U1_1,"U3_3");
			string U3_4=m_User.ReadCache(U1_1,"U3_4");
			string U3_5=m_User.ReadCache(U1_1,"U3_5");
			string U3_6=m_User.ReadCache(U1_1,"U3_6");
			string U3_13=m_User.ReadCache(U1_1,"U3_13");
			string U3_14=m_User.ReadCache(U1_1,"U3_14");
			string U3_16=m_User.ReadCache(U1_1,"U3_16");
			string U3_20=m_User.ReadCache(U1_1,"U3_20");
			// Any U3_2 value other than "2" or "3", including empty, shows the same label as "1".
			string Sex="男";
			if(U3_2=="1")
			{
				Sex="男";
			}
			else if(U3_2=="2")
			{
				Sex="女";
			}
			else if(U3_2=="3")
			{
				Sex="保密";
			}
			string U1_2="未认证";
			// Only U3_1 equal to "1" counts as verified, which is the value Admin's action "2"
			// writes.
			if(U3_1=="1")
			{
				U1_2="认证";
			}
			int U3_15=0;
			// Shows the whole days elapsed since U3_20; 3.9 days shows as 3. A non-empty value
			// that doesn't parse as a date throws here.
			if(U3_20!="")
			{
				TimeSpan TS=System.DateTime.Now-Convert.ToDateTime(U3_20);
				U3_15=(int)TS.TotalDays;
			}
			web.Write("<tr align=center class=bg5 height=20>");
			web.Write("<td><input type=checkbox name=U1_1 value='"+U1_1+"'></td>");
			web.Write("<td><a href=TalvoRio.aspx?A=D1_4&U1_1="+U1_1+" target=_blank>"+U1_1+"</a></td>");
			web.Write("<td>"+Sex+"</td>");
			//认证
			web.Write("<td>"+U1_2+"</td>");
			web.Write("<td align=right>"+U3_3+"分</td>");
			web.Write("<td align=right>"+U3_5+"分</td>");
			web.Write("<td align=right>"+U3_6+"篇</td>");
			web.Write("<td align=right>"+U3_4+"币</td>");
			web.Write("<td align=right>"+U3_15+"天</td>");
			web.Write("<td>"+U3_16+"</td>");
			web.Write("</tr>");
		}
		/// <summary>
		/// Applies the chosen SelDo to each comma-separated account in the posted U1_1 list,
		/// skipping empty entries. "1" deletes the account, "2" sets U3_1 to "1" in QuaroLin_U3,
		/// and "3" sets it to "0". Each of these then redirects to the list with M and Sel. Any
		/// other SelDo does nothing and does not redirect.
		/// </summary>
		public void Admin(string Sel,string M)
		{
			EvviTor.User m_User=new User();
			DB thisDB=new DB();
			string FirstURL,U1_1;
			string SelDo=web.cf("SelDo");
			FirstURL=web.cfm("U1_1");
			// Posting "a,b" gives two entries, and both are processed.
			string[] a=FirstURL.Split(',') ;
			int MaxNum=a.Length;
			switch(SelDo)
			{
				case "1":
					for(int i=0;i<MaxNum;i++)
					{
						U1_1=a[i].ToString();
						if(U1_1!="")
						{
							m_User.Del(U1_1);
						}
					}
					web.GoTo("ObraLix.aspx?We=Admin_User&A=D1_1&M="+M+"&Sel="+Sel);
					break;
				case "2":
					for(int i=0;i<MaxNum;i++)
					{
						U1_1=a[i].ToString();
						if(U1_1!="")
						{
							m_User.Update(U1_1,"U3_1","1","QuaroLin_U3");
						}
					}
					web.GoTo("ObraLix.aspx?We=Admin_User&A=D1_1&M="+M+"&Sel="+Sel);
					break;
				case "3":
					for(int i=0;i<MaxNum;i++)
					{
						U1_1=a[i].ToString();
						if(U1_1!="")
						{
							m_User.Update(U1_1,"U3_1","0","QuaroLin_U3");
						}
					}
					web.GoTo("ObraLix.aspx?We=Admin_User&A=D1_1&M="+M+"&Sel="+Sel);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Renders the tools table; its only entry links to D2_1 after the IS confirmation, with M
		/// URL-encoded inside the link.
		/// </summary>
		void Menu()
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
			web.Write("<td align=center><b>统计用户</b></td>");
			web.Write("<td>重新统计用户总数</td>");
			web.Write("<td align=center>");
			web.Write("<a href=javascript:IS('location.href=\"ObraLix.aspx?We=Admin_User&A=D2_1&M="+HttpUtility.UrlEncode(M)+"\"','确定要进行操作吗？') >运行</a>");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("<tr class=bg5><td height=4 colspan=8></td></tr>");
			web.Write("</table>");
		}
		/// <summary>
		/// Requires permission code "67". It counts every row of QuaroLin_U1, stores the count
		/// under config key "55", clears key "56", alerts, and redirects back to Tools with M and
		/// NB1_1.
		/// </summary>
		private void D2_1()
		{
			EvviTor.Potence thisPower=new Potence();
			thisPower.Check_Power(lan_Type,m_LoginName,"67","ObraLix.aspx");
			EvviTor.Config thisConfig=new Config();
			EvviTor.DB thisDB=new DB();
			string NB1_1=web.ckm("NB1_1");
			string M=web.ckm("M");
			string strSql;
			string DbConn="QuaroLin_U1";
			strSql="select count(*) as c from "+DbConn;
			int MaxDr=thisDB.Max(strSql,DbConn);
			thisConfig.Write("55",MaxDr.ToString());
			thisConfig.Write("56","");
			web.Write("<script>alert('统计完成！')</script>");
			web.GoTo("ObraLix.aspx?We=Admin_User&A=Tools&M="+M+"&NB1_1="+NB1_1+"");
		}
	}
}
