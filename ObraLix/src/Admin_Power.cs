/*
 * Runs the back-office pages for managing groups and their permission lists, for appointing,
 * editing and removing administrators, and for the back-office password login. GoTo maps the
 * request's action code to one handler. The D1 handlers and D2_1 to D2_5 first run Url_Check and
 * Potence.Check_Power. Each handler then either draws a form or list inside the Admin_Menu frame,
 * or reads posted fields, writes to QuaroLin_U5 or QuaroLin_U6 and redirects to a list page. Every
 * generated form posts to ObraLix.aspx with hidden We, A and M fields, so each page names the
 * handler that receives it. LoginName must be set before GoTo, because handlers pass it to
 * permission checks, menus and the operator column.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;

using EvviTor;

namespace ObraLix
{
/// <summary>
/// Admin_Power 的摘要说明
/// </summary>
public class Admin_Power
{	
	/// <summary>
	/// Login name of the current user, set only through LoginName and empty until then. It goes to
	/// Check_Power, to every Admin_Menu, and into U1_1_2 as the operator on admin writes.
	/// </summary>
	string m_LoginName; 
	/// <summary>
	/// Fixed to enum value 0. It is passed to Check_Power and chooses the captions returned by
	/// Language.PowerType and Language.Power.
	/// </summary>
	lanType lan_Type; 
	string Style; 
	string M;	
	string CssUrl;
	string DirName;
	 
	public Admin_Power()
	{m_LoginName=""; DirName="Admin"; lan_Type=(lanType)0; Style="Default";
	// Joins the style name, the name of lanType value 0 and the directory, giving
	// style/Default/<that name>/Admin. List and User_List link Page.css from this path.
	CssUrl="style/"+Style+"/"+lan_Type+"/"+DirName;
	// Reads M from the request when the object is built. Each handler also reads its own local M
	// from the query or the form.
	Web k1=new Web();M=k1.ck("M"); 
	}
	/// <summary>
	/// Write-only. The handlers read m_LoginName, so set this before calling GoTo or they all run
	/// with an empty login.
	/// </summary>
	public string LoginName{set{m_LoginName=value;}}
	/// <summary>
	/// Each action code runs exactly one handler, and an unknown or empty code shows Admin_Menu's
	/// default page. The codes come in show-then-submit pairs: D1_1 draws the group form that posts
	/// as D1_2, D1_3 lists groups and posts to D1_4, D1_8 posts to D1_9, D2_1 posts to D2_2, and
	/// Login posts to D2_6.
	/// </summary>
	public void GoTo(string A)
	{			
		switch(A)
		{
		case "D1_1":D1_1();break;  
		case "D1_2":D1_2();break;  
		case "D1_3":D1_3();break;  
		case "D1_4":D1_4();break;  
		case "D1_5":D1_5();break;  
		case "D1_6":D1_6();break;  
		case "D1_7":D1_7();break;  
		case "D1_8":D1_8();break;  
		case "D1_9":D1_9();break; 
		
		case "D2_1":D2_1();break;  
		case "D2_2":D2_2();break;
		case "D2_3":D2_3();break;  
		case "D2_4":D2_4();break;
		case "D2_5":D2_5();break;
		case "D2_6":D2_6();break;
		case "D2_7":D2_7();break;
		
		case "Logout":Logout();break;  

		case "Login":Login();break; 
		default:Admin_Menu m_Menu=new Admin_Menu();m_Menu.LoginName=m_LoginName;m_Menu.Default();break;
		}
	}
	/// <summary>
	/// Asks Safe.Url_Check whether the request source passes. On failure it writes an alert script
	/// and calls WriteEnd. Every handler that uses it calls it before anything else.
	/// </summary>
	void Url_Check()
	{		
		Web k=new Web();
		Safe s=new Safe();
		if(!s.Url_Check()){k.Write("<script>alert('网址来源不合法！')</script>");k.WriteEnd();}
	}
	/// <summary>
	/// Every page handler draws the same frame. Top and Begin open the page, a 200-pixel left cell
	/// holds Menu.Left, the right cell holds the content (here Add(M)), and End closes the page.
	/// </summary>
	void D1_1()
	{
	Url_Check();
	// Each group and admin handler passes this same language, login, code "21" and return page, so
	// a rule change here must be repeated in all of them.
	Potence k=new Potence();k.Check_Power(lan_Type,m_LoginName,"21","ObraLix.aspx");
	Web k1=new Web();string M=k1.ck("M");
	Admin_Menu Menu=new Admin_Menu();Menu.LoginName=m_LoginName;
	Menu.Top();Menu.Begin();
	k1.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
	k1.Write("<tr>");
	k1.Write("<td width=200 valign=top class=left_td>");
	Menu.Left();
	k1.Write("</td>");
	k1.Write("<td align=center width=80% valign=top class=left_td_right>");	
	string NextPage=k1.ck("NextPage");
	string NextPage8=k1.ck("NextPage8");		
	string PageEnd=k1.ck("PageEnd");		
	Add(M);
	k1.Write("</td>");
	k1.Write("</tr>");
	k1.Write("</table>");
	Menu.End();
	}
	void D1_2()
	{
	Url_Check();
	Potence k=new Potence();k.Check_Power(lan_Type,m_LoginName,"21","ObraLix.aspx");
	Web k1=new Web();Str s=new Str();
	// Takes the posted add-group form. Code U5_1 and name U5_2 are required, and the code must
	// satisfy Str.IsNum before Add runs.
	string M=k1.cf("M");
	string U5_1=k1.cfa("U5_1");	
	string U5_2=k1.cfa("U5_2");
	string U5_4=k1.cfa("U5_4");
	// A new group starts with an empty permission list. Permissions are assigned later through the
	// Power form, reached from D1_4 with SelDo 3.
	string U5_3="";
	// Each failed check writes an alert whose script sends the browser back one page to the filled
	// form.
	if(U5_1==""||U5_2==""){k1.Write("<script>alert('权限名称或编码不能为空！');window.history.go(-1)</script>");k1.WriteEnd();}
	if(!s.IsNum(U5_1)){k1.Write("<script>alert('权限的编码只能用数字组成！');window.history.go(-1)</script>");k1.WriteEnd();}
	Add(M,U5_1,U5_2,U5_3,U5_4);
	}
	void D1_3()
	{
	Url_Check();
	Potence k=new Potence();k.Check_Power(lan_Type,m_LoginName,"21","ObraLix.aspx");
	Web k1=new Web();
	string M=k1.ck("M");
	string S1_1=k1.ck("S1_1");	
	Admin_Menu Menu=new Admin_Menu();Menu.LoginName=m_LoginName;
	Menu.Top();Menu.Begin();
	k1.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
	k1.Write("<tr>");
	k1.Write("<td width=200 valign=top class=left_td>");
	Menu.Left();
	k1.Write("</td>");
	k1.Write("<td align=center width=80% valign=top class=left_td_right>");		
	// List draws one page of groups inside a form. It posts the ticked U5_ID values and the chosen
	// SelDo to D1_4.
	List(M);
	k1.Write("</td>");
	k1.Write("</tr>");
	k1.Write("</table>");
	Menu.End();
	}
	void D1_4()
	{
	Url_Check();
	Potence k=new Potence();k.Check_Power(lan_Type,m_LoginName,"21","ObraLix.aspx");
	Web k1=new Web();
	string M=k1.cf("M");
	string SelDo=k1.cf("SelDo");
	string S1_1=k1.cf("S1_1");
	string U5_ID=k1.cf("U5_ID");
	Admin_Menu Menu=new Admin_Menu();Menu.LoginName=m_LoginName;
	Menu.Top();Menu.Begin();
	k1.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
	k1.Write("<tr>");
	k1.Write("<td width=200 valign=top class=left_td>");
	Menu.Left();
	k1.Write("</td>");
	k1.Write("<td align=center width=80% valign=top class=left_td_right>");		
	// U5_ID holds the values of every ticked checkbox joined by commas, for example "4,7". Admin
	// decides how many of them are used.
	Admin(SelDo,U5_ID,M);
	k1.Write("</td>");
	k1.Write("</tr>");
	k1.Write("</table>");
	Menu.End();
	}
	void D1_5()
	{
	Url_Check();	
	Potence k=new Potence();k.Check_Power(lan_Type,m_LoginName,"21","ObraLix.aspx");
	Web k1=new Web();Str s=new Str();DB db=new DB();
	string M=k1.cf("M");
  	k1.Write("<body>");
	string U5_1,U5_2,U5_4;
	string dbTB_U5="QuaroLin_U5"; //权限类型表
	string U5_ID=k1.cfa("U5_ID");
	U5_1=k1.cfa("U5_1");	
	U5_2=k1.cfa("U5_2");
	U5_4=k1.cfa("U5_4");
	// The name, the code and the hidden group id must all be non-empty, and the code must be
	// numeric, the same rules D1_2 applies.
	if(U5_1==""||U5_2==""||U5_ID==""){k1.Write("<script>alert('管理组名称或管理组编码不能为空！');window.history.go(-1)</script>");k1.WriteEnd();}
	if(!s.IsNum(U5_1)){k1.Write("<script>alert('管理组编码只能用数字组成！');window.history.go(-1)</script>");k1.WriteEnd();}
	// Looks for another group with the same code. U5_ID<> leaves out the row being edited, so
	// saving a group with its own unchanged code passes the check.
	string SQL="select * from QuaroLin_U5 where U5_1='"+SqlStr(U5_1)+"' and U5_ID<>"+SqlIds(U5_ID);
	// Only when no other row has the code does Edit update the group and the browser return to the
	// list D1_3. Otherwise an alert sends it back.
	if(db.IsNull(SQL,dbTB_U5)){Edit(U5_ID,U5_1,U5_2,U5_4,M);
	k1.GoTo("ObraLix.aspx?We=Admin_Power&A=D1_3&M="+M);}
	else{k1.Write("<script>alert('已有相同编码的管理组了！');window.history.go(-1)</script>");k1.WriteEnd();}
	}
	void D1_6()
	{
	Url_Check();
	Potence k=new Potence();k.Check_Power(lan_Type,m_LoginName,"21","ObraLix.aspx");
	Web k1=new Web();
	string M=k1.cf("M");
	string U5_3;
	string U5_ID=k1.cfa("U5_ID");	
	// U5_3 arrives as the comma-joined values of the ticked U5_3 checkboxes on the Power form.
	// Edit may collapse it to "0" before storing.
	U5_3=k1.cfa("U5_3");
  	k1.Write("<body>");

	if(U5_ID==""){k1.Write("<script>alert('非法操作！');window.history.go(-1)</script>");k1.WriteEnd();}
	Edit(U5_ID,U5_3,M);
	k1.GoTo("ObraLix.aspx?We=Admin_Power&A=D1_3&M="+M);
	}
	void D1_7()
	{
	Url_Check();
	Potence k=new Potence();k.Check_Power(lan_Type,m_LoginName,"21","ObraLix.aspx");
	Web k1=new Web();
	string U5_1;
	string M=k1.ck("M");
	U5_1=k1.ck("U5_1");	
	Admin_Menu Menu=new Admin_Menu();Menu.LoginName=m_LoginName;
	Menu.Top();Menu.Begin();
	k1.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
	k1.Write("<tr>");
	k1.Write("<td width=200 valign=top class=left_td>");
	Menu.Left();
	k1.Write("</td>");
	k1.Write("<td align=center width=80% valign=top class=left_td_right>");		
	// U5_1 is the group code taken from the name link that each List row builds. Look finds the
	// group by that code, not by id.
	Look(U5_1,M);
	k1.Write("</td>");
	k1.Write("</tr>");
	k1.Write("</table>");
	Menu.End();
	}
	void D1_8()
	{
	Url_Check();
	Potence k=new Potence();k.Check_Power(lan_Type,m_LoginName,"21","ObraLix.aspx");
	Web k1=new Web();
	string M=k1.ck("M");
	Admin_Menu Menu=new Admin_Menu();Menu.LoginName=m_LoginName;
	Menu.Top();Menu.Begin();
	k1.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
	k1.Write("<tr>");
	k1.Write("<td width=200 valign=top class=left_td>");
	Menu.Left();
	k1.Write("</td>");
	k1.Write("<td align=center width=80% valign=top class=left_td_right>");		
	User_Add(M);
	k1.Write("</td>");
	k1.Write("</tr>");
	k1.Write("</table>");
	Menu.End();
	}
	void D1_9()
	{	
	Url_Check();
	Potence k=new Potence();k.Check_Power(lan_Type,m_LoginName,"21","ObraLix.aspx");
	Web k1=new Web();Str s=new Str();	User s2=new User();
	string M=k1.ck("M");
	string U1_1,U4_12,U5_1,U6_2;
	U1_1=k1.cfa("U1_1");
	U4_12=k1.cfa("U4_12");
	U5_1=k1.cfa("U5_1");
	U6_2=k1.cfa("U6_2");
	U1_1=s.CheckEName(U1_1);
	k1.Write("<body>");
	// The account must already exist according to User.IsNull. Login and group must be non-empty,
	// and the login must not already have a row in QuaroLin_U6.
	if(s2.IsNull(U1_1)){k1.Write("<script>alert('没有这个用户');window.history.go(-1)</script>");k1.WriteEnd();}
	if(U1_1==""||U5_1==""){k1.Write("<script>alert('用户名为空或权限为空！');window.history.go(-1)</script>");k1.WriteEnd();}
	DB db=new DB();
	string SQL;
	string dbTable="QuaroLin_U6";
	SQL="select * from QuaroLin_U6 where U1_1='"+SqlStr(U1_1)+"'";
 	// A login that already has an admin row is refused here, so this path never adds a second
 	// QuaroLin_U6 row for the same U1_1.
 	if(!db.IsNull(SQL,dbTable)){k1.Write("<script>alert('已经有这个管理员!');window.history.go(-1)</script>");k1.WriteEnd();}
	// Passes the current user as the operator. After the insert the browser returns to the empty
	// add-admin form D1_8.
	User_Add(m_LoginName,U1_1,U4_12,U5_1,U6_2);
	k1.GoTo("ObraLix.aspx?We=Admin_Power&A=D1_8&M="+M);
	}
	void D2_1()
	{
	Url_Check();
	Potence k=new Potence();k.Check_Power(lan_Type,m_LoginName,"21","ObraLix.aspx");
	Web k1=new Web();
	string M=k1.ck("M");
	string U1_1=k1.ck("U5_1");
	Admin_Menu Menu=new Admin_Menu();Menu.LoginName=m_LoginName;
	Menu.Top();Menu.Begin();
	k1.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
	k1.Write("<tr>");
	k1.Write("<td width=200 valign=top class=left_td>");
	Menu.Left();
	k1.Write("</td>");
	k1.Write("<td align=center width=80% valign=top class=left_td_right>");		
	// User_List draws one page of admins. Its form posts the ticked U1_1 logins and the chosen Sel
	// to D2_2.
	User_List(M);
	k1.Write("</td>");
	k1.Write("</tr>");
	k1.Write("</table>");
	Menu.End();
	}
	void D2_2()
	{
	Url_Check();
	Potence k=new Potence();k.Check_Power(lan_Type,m_LoginName,"21","ObraLix.aspx");
	Web k1=new Web();	
	string U1_1,Sel;
	string M=k1.cf("M");
	U1_1=k1.cfa("U1_1");
	Sel=k1.cfa("Sel");
	k1.Write("<body>");
	// Needs at least one ticked login and one action. d16 is passed to alert as a script
	// identifier, not as a quoted string.
	if(U1_1==""||Sel==""){k1.Write("<script>alert(d16);window.history.go(-1)</script>");k1.WriteEnd();}
	Admin_Menu Menu=new Admin_Menu();Menu.LoginName=m_LoginName;
	Menu.Top();Menu.Begin();
	k1.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
	k1.Write("<tr>");
	k1.Write("<td width=200 valign=top class=left_td>");
	Menu.Left();
	k1.Write("</td>");
	k1.Write("<td align=center width=80% valign=top class=left_td_right>");		
	// U1_1 may hold several comma-joined logins. User decides whether all of them or only the
	// first is used.
	User(U1_1,Sel,M);
	k1.Write("</td>");
	k1.Write("</tr>");
	k1.Write("</table>");
	Menu.End();
	}
	void D2_3()
	{	
	Url_Check();
	Potence k=new Potence();k.Check_Power(lan_Type,m_LoginName,"21","ObraLix.aspx");
	Web k1=new Web();
	string M=k1.cf("M");
	string U5_1=k1.cf("U5_1");
	string U6_2=k1.cf("U6_2");
	string U1_1=k1.cf("U1_1");
	k1.Write("<body>");
	if(U1_1==""||U5_1==""){k1.Write("<script>alert(d13);window.history.go(-1)</script>");k1.WriteEnd();}
	// Saves the group code and the on/off switch posted by User_Edit's form, records the caller as
	// operator, and returns to the admin list D2_1.
	User_Edit(m_LoginName,U1_1,U5_1,U6_2);
	k1.GoTo("ObraLix.aspx?We=Admin_Power&A=D2_1&M="+M);
	}
	void D2_4()
	{	
	Url_Check();
	Potence k=new Potence();k.Check_Power(lan_Type,m_LoginName,"21","ObraLix.aspx");
	Web k1=new Web();
	string M=k1.cf("M");
	string U6_1=k1.cf("U6_1");
	string U1_1=k1.cf("U1_1");
  	k1.Write("<body>");

	if(U1_1==""){k1.Write("<script>alert('非法操作！');window.history.go(-1)</script>");k1.WriteEnd();}
	// U6_1 holds the comma-joined values of the U6_1 boxes ticked on User_PowerII's form.
	// PowerII_Write stores it for the login in U1_1.
	PowerII_Write(m_LoginName,U1_1,U6_1);
	k1.GoTo("ObraLix.aspx?We=Admin_Power&A=D2_1&M="+M);
	}
	void D2_5()
	{
	Url_Check();
	Potence k=new Potence();k.Check_Power(lan_Type,m_LoginName,"21","ObraLix.aspx");
	Web k1=new Web();
	string M=k1.cf("M");
	string U4_12;
	string U1_1=k1.cf("U1_1");
	U4_12=k1.cf("U4_12");	

	DB db=new DB();
	string SQL,LN,dbTable="QuaroLin_U2";
	// Before a password can change, the caller must have a row in QuaroLin_U6. Read returns that
	// row's U1_1, and any other result, including no row at all, writes an alert and returns
	// before the update.
	SQL="select * from QuaroLin_U6 where U1_1='"+SqlStr(m_LoginName)+"'";
	LN=db.Read(SQL,dbTable,"U1_1");
	if(LN!=m_LoginName){k1.Write("<script>alert('权限不足！');window.history.go(-1)</script>");k1.WriteEnd();return;}	
	
	else
	{
	User s=new User();
	// Stores in U4_12 of QuaroLin_U4 the value Potence.Password derives from the target login and
	// the new password, not the typed text. D2_6 derives the same value to compare against.
	s.Update(U1_1,"U4_12",k.Password(U1_1,U4_12),"QuaroLin_U4");//插入 
	}
  	k1.GoTo("ObraLix.aspx?We=Admin_Power&A=D2_1&M="+M);
	}
	void Login()
	{
	Url_Check();
	Web k1=new Web();
	string M=k1.ck("M");
	Admin_Menu Menu=new Admin_Menu();Menu.LoginName=m_LoginName;
	Menu.Top();Menu.Begin();
	k1.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
	k1.Write("<tr>");
	k1.Write("<td width=200 valign=top class=left_td>");
	Menu.Left();
	k1.Write("</td>");
	k1.Write("<td align=center width=80% valign=top class=left_td_right>");		
	// Unlike the D handlers, this page and D2_6 run without Check_Power, so any front-end user
	// reaches the password form. Login(M) checks that a front-end login exists.
	Login(M);
	k1.Write("</td>");
	k1.Write("</tr>");
	k1.Write("</table>");
	Menu.End();
	}
	void D2_6()
	{
	Url_Check();
	Web k1=new Web();
	string M=k1.cf("M");
	string LU4_12=k1.cf("U4_12");

	User s2=new User();
	// An empty m_LoginName means nobody has signed in at the front end. An alert sends the browser
	// back.
	if(m_LoginName==""){k1.Write("<script>alert('请先到前台登陆！');window.history.go(-1)</script>");k1.WriteEnd();}
	string U4_12=s2.Read(m_LoginName,"U4_12","QuaroLin_U4"); 
	String U4_12Temp;   
	Potence s=new Potence();
	// Derives the value from the login and the typed password in the same way User_Add and D2_5
	// stored it, so equality means the typed password matches the stored one.
	U4_12Temp=s.Password(m_LoginName,LU4_12);
	if(U4_12==U4_12Temp)
		{   k1.SessionWrite("Admin_Login","Y");
			k1.GoTo("ObraLix.aspx?We=Admin_Power&A=D2_7&M="+M+"&YN=Y");}
	else{k1.GoTo("ObraLix.aspx?We=Admin_Power&A=D2_7&M="+M+"&YN=N");}	
	}
	void D2_7()
	{	
	Web k1=new Web();
	string M=k1.ck("M");
	// YN comes from the query string and only chooses which message is printed. The session entry
	// written in D2_6 is the only login state this class sets.
	string YN=k1.ck("YN");
	string YN_Str="登陆失败";
	if(YN=="Y"){YN_Str="登陆成功";}
	Admin_Menu Menu=new Admin_Menu();Menu.LoginName=m_LoginName;
	Menu.Top();Menu.Begin();
	k1.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
	k1.Write("<tr>");
	k1.Write("<td width=200 valign=top class=left_td>");
	Menu.Left();
	k1.Write("</td>");
	k1.Write("<td align=center width=80% valign=top class=left_td_right>");	
	k1.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3 >");
	k1.Write("<tr class=bg1><td colspan=8>");
	k1.Write("<table width=100% ><tr><td>&nbsp;当前操作：后台登陆</td></tr></table>");
	k1.Write("</td></tr>");
	k1.Write("<tr><td height=4 colspan=8>"+YN_Str+"</td></tr>");
	k1.Write("</table>");

	k1.Write("</td>");
	k1.Write("</tr>");
	k1.Write("</table>");
	Menu.End();
	}
	/// <summary>
	/// Removes the Admin_Login session entry that D2_6 sets, then redirects to the entry page
	/// ObraLix.aspx.
	/// </summary>
	void Logout()
	{Web k1=new Web();k1.SessionClear("Admin_Login");k1.GoTo("ObraLix.aspx");}


	
	
	
	///权限
	//添加
	public void Add(string M)
	{	
	// Writes the add-group form: name U5_2 of up to 50 characters, numeric code U5_1 of up to 8,
	// and description U5_4. The hidden A=D1_2 sends the post to D1_2, and HtmlStr keeps M intact
	// inside the quoted attribute.
	Web k1=new Web();
	k1.Write("<script src=js/quarolin.js></script>");
	k1.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
	k1.Write("<table width=100% class=bg5 >");
	k1.Write("<tr class=bg1><td><table width=100% ><tr><td>&nbsp;当前操作：定义管理组</td></tr></table></td></tr>");
	k1.Write("<tr class=bg5><td>");
	k1.Write("<table width=100% >");
	k1.Write("<tr><td align=right>管理组名称：</td><td><input name=U5_2 size=30 maxlength=50 ></td></tr>");
	k1.Write("<tr><td align=right>管理组编码：</td><td><input name=U5_1 size=30 maxlength=8 onKeyPress=isnum() > 只能填数字 ( 如：1,2,3,4... )</td></tr>");
	k1.Write("<tr><td align=right>说明：</td><td><input name=U5_4 size=100 maxlength=250 ></td></tr>");
	k1.Write("<tr><td height=4 colspan=8></td></tr>");
	k1.Write("<tr><td height=4 colspan=8><hr></td></tr>");
	k1.Write("<tr><td align=center colspan=2>");
	k1.Write("<input type=hidden name=A value='D1_2'>");
	k1.Write("<input type=hidden name=We value='Admin_Power'>");
	k1.Write("<input type=hidden name=M value='"+HtmlStr(M)+"'>");
	k1.Write("<input type=submit value=' 确 定 '>");
	k1.Write("</td></tr>");
	k1.Write("</table>");
	k1.Write("</td></tr>");
	k1.Write("</table>");
	k1.Write("</form>");
	k1.Write("<script>");
	// The client-side ck() selects the first field that is empty or non-numeric and returns false
	// to cancel the submit. Txt2 and Num come from js/quarolin.js, which is loaded at the top of
	// the form.
	k1.Write("function ck()");
	k1.Write("{");
	k1.Write("if(Txt2(document.L.U5_2.value)==0) {document.L.U5_2.select(); return false;}");
	k1.Write("if(Txt2(document.L.U5_1.value)==0) {document.L.U5_1.select(); return false;}");
	k1.Write("if(Num(document.L.U5_1.value)==0) {document.L.U5_1.select(); return false;}");
	k1.Write("}");
	k1.Write("</script>");
	}
	
	/// <summary>
	/// Inserts only when no group already uses code U5_1, and otherwise writes an alert and adds
	/// nothing. After the insert, Potence.ClearPower runs before the redirect to the group list, as
	/// it does after every write to QuaroLin_U5.
	/// </summary>
	public void Add(string M,string U5_1,string U5_2,string U5_3,string U5_4)
	{
	DB db=new DB();
	Web k1=new Web();
	string SQL;
	string dbTB_U5="QuaroLin_U5"; //权限类型表
	SQL="select * from QuaroLin_U5 where U5_1='"+SqlStr(U5_1)+"'";
	if(db.IsNull(SQL,dbTB_U5))
	{
	SQL="insert into QuaroLin_U5(U5_1,U5_2,U5_3,U5_4) values('"+SqlStr(U5_1)+"','"+SqlStr(U5_2)+"','"+SqlStr(U5_3)+"','"+SqlStr(U5_4)+"')";
	db.Write(SQL,dbTB_U5);
	Potence s=new Potence();s.ClearPower();
	k1.GoTo("ObraLix.aspx?We=Admin_Power&A=D1_3&M="+M);
	}
	else
	{k1.Write("<script>alert('已有相同编码的权限');window.history.go(-1)</script>");}		
	}	
	//删除
	public void Admin(string SelDo,string U5_ID,string M)
	{	
	DB db=new DB();
	Web k1=new Web();
	string U5_ID_Temp; string[] U5_ID_Arr;
	U5_ID_Temp=U5_ID; U5_ID_Arr=U5_ID_Temp.Split(',');
	switch(SelDo)
	{
	case "1": //删除	
		string dbTB="QuaroLin_U5";string SQL;
		// SqlIds keeps only digits and commas, so "4, 7" becomes "4,7" inside the IN list.
		SQL="delete from QuaroLin_U5 where U5_ID in("+SqlIds(U5_ID)+")";
		db.Write(SQL,dbTB);
		Potence s=new Potence();s.ClearPower();
		k1.GoTo("ObraLix.aspx?We=Admin_Power&A=D1_3&M="+M);		
		break;	
	case "2": //编辑
		Edit(U5_ID_Arr[0].ToString(),M);
		break;	
	case "3": //分配权限
		Power(U5_ID_Arr[0].ToString(),M);
		break;
	default:break;	
	}	
	}
	//修改
	void Edit(string U5_ID,string M)
	{			
	// Reads the group's U5_1, U5_2 and U5_4 into a three-slot array by column order, with every
	// slot preset to an empty string. It then writes an edit form that posts to D1_5 and carries
	// U5_ID in a hidden field.
	DB db=new DB();
	Web k1=new Web();
	string dbTB="QuaroLin_U5";
	string SQL,U5_1,U5_2,U5_4;
	string[] U5=new string[3];for(int i=0;i<3;i++){U5[i]="";}
	SQL="select * from QuaroLin_U5 where U5_ID="+SqlIds(U5_ID);
	db.Read(SQL,dbTB,"U5_1,U5_2,U5_4",ref U5);
	U5_1=U5[0].ToString();
	U5_2=U5[1].ToString();
	U5_4=U5[2].ToString();

	k1.Write("<script src=js/quarolin.js></script>");
	k1.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
	k1.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3 >");
	k1.Write("<tr class=bg1><td colspan=8>");
	k1.Write("<table width=100% ><tr><td>&nbsp;当前操作：修改管理组</td></tr></table>");
	k1.Write("</td></tr>");
	k1.Write("<tr><td>");
	k1.Write("<table width=100%>");
	k1.Write("<tr><td align=right>管理组名称：</td><td><input type=text name=U5_2 value='"+HtmlStr(U5_2)+"' maxlength=50 size=30> </td></tr>");
	k1.Write("<tr><td align=right>管理组编码：</td><td><input type=text name=U5_1 value='"+HtmlStr(U5_1)+"' maxlength=8 size=30 onKeyPress=isnum()>只能填数字，比如：1,2,3,4...</td></tr>");
	k1.Write("<tr><td align=right>说明：</td><td><input type=text name=U5_4 value='"+HtmlStr(U5_4)+"' maxlength=250 size=100> </td></tr>");
	k1.Write("</td></tr>");
	k1.Write("<tr><td height=4 colspan=8></td></tr>");
	k1.Write("<tr><td height=4 colspan=8><hr></td></tr>");
	k1.Write("<tr><td align=center colspan=2>");
	k1.Write("<input type=hidden name=A value='D1_5'>");
	k1.Write("<input type=hidden name=We value='Admin_Power'>");
	k1.Write("<input type=hidden name=M value='"+HtmlStr(M)+"'>");
	k1.Write("<input type=hidden name=U5_ID value='"+HtmlStr(U5_ID)+"'>");
	k1.Write("<input type=submit value=' 确 定 '>");
	k1.Write("</td></tr>");
	k1.Write("</table>");
	k1.Write("</td></tr>");
	k1.Write("</table>");
	k1.Write("</form>");
	k1.Write("<script>");
	k1.Write("function ck()");
	k1.Write("{");
	k1.Write("if(Txt2(document.L.U5_2.value)==0) {document.L.U5_2.select(); return false;}");
	k1.Write("if(Txt2(document.L.U5_1.value)==0) {document.L.U5_1.select(); return false;}");
	k1.Write("if(Num(document.L.U5_1.value)==0) {document.L.U5_1.select(); return false;}");
	k1.Write("}");
	k1.Write("</script>");
	}
	/// <summary>
	/// Overwrites code, name and description of one group by id. It does not check that the code is
	/// unique, so callers must check first, as D1_5 does. ClearPower follows the write.
	/// </summary>
	public void Edit(string U5_ID,string U5_1,string U5_2,string U5_4,string M)
	{
	DB db=new DB();
	string SQL;
	string dbTB="QuaroLin_U5";
	SQL="update QuaroLin_U5 set U5_1='"+SqlStr(U5_1)+"',U5_2='"+SqlStr(U5_2)+"',U5_4='"+SqlStr(U5_4)+"' where U5_ID="+SqlIds(U5_ID);
	db.Write(SQL,dbTB);
	Potence s=new Potence();
	s.ClearPower();
	}
	//分配权限
	void Power(string U5_ID,string M)
	{	
	// Builds the permission form for one group. It starts with a superadmin box of value "0", then
	// for each permission type shows a clickable caption row and a grid of checkboxes. Every box
	// is named U5_3, so the post returns all ticked codes joined by commas, and k1.Checked ticks
	// the codes found in the stored list.
	DB db=new DB(); Web k1=new Web();
	string dbTB="QuaroLin_U5";
	string SQL,U5_1,U5_2,U5_3,U5_4;
	string[] U5=new string[5];for(int j=0;j<5;j++){U5[j]="";}
	SQL="select * from QuaroLin_U5 where U5_ID="+SqlIds(U5_ID);
	db.Read(SQL,dbTB,"U5_1,U5_2,U5_3,U5_4",ref U5);
	U5_1=U5[0].ToString(); U5_2=U5[1].ToString(); U5_3=U5[2].ToString(); U5_4=U5[3].ToString();
	
	k1.Write("<script src=js/quarolin.js></script>");
	k1.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
	k1.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3>");
	k1.Write("<tr class=bg1><td colspan=8>");
	k1.Write("<table width=100% ><tr><td>&nbsp;当前操作：管理组设置</td></tr></table>");
	k1.Write("</td></tr>");
	k1.Write("<tr><td>");
	k1.Write("<table width=100% cellspacing=1 cellpadding=0>");
	k1.Write("<tr height=30 ><td align=right>管理组编码：</td><td width=90% >"+HtmlStr(U5_1)+"</td></tr>"); 
	k1.Write("<tr height=30 ><td align=right>管理组名称：</td><td style=color:#f00;>"+HtmlStr(U5_2)+"</td></tr>"); 
  	k1.Write("<tr height=30 ><td align=right>说明：</td><td>"+HtmlStr(U5_4)+"</td></tr>");
	k1.Write("<tr><td colspan=2 class=bg1 align=center>");
	k1.Write("<table width=100% cellspacing=1 cellpadding=2 class=CssTB>");
	k1.Write("<tr class=bg5>");
	k1.Write("<td>");
	k1.Write("<input type=checkbox name=U5_3 value='0'"+k1.Checked("0",U5_3)+">");
	k1.Write(" 超管");
	k1.Write(" &nbsp;&nbsp;&nbsp;&nbsp;（拥有所有权限）");
	k1.Write("</td>");
	k1.Write("</tr>");
		//权限
		Language Language=new Language();
		Potence Potence=new Potence();
		string PowerType_num;
		string PowerType_Str="";
		string Power_Str="";
		// Permission types are numbered 1 through MaxNum. For each type, Read fills PowerType_Str
		// with that type's comma-joined permission codes.
		int PowerType_Max=Potence.MaxNum();
		int i1,i2,i; string[] a2;
		for(i1=1;i1<=PowerType_Max;i1++)
		{
		i=0;
		PowerType_num=i1.ToString();
		Potence.Read(PowerType_num,ref PowerType_Str,ref Power_Str);	
		a2=PowerType_Str.Split(',');
		i2=a2.Length;
		// Clicking the caption calls Co with "ID" plus the type number, the same id given to the
		// grid table written two lines below.
		k1.Write("<tr class=tr_1 height=22 onclick=Co('ID"+PowerType_num+"') ><td align=center style=font-weight:900>"+Language.PowerType(lan_Type,PowerType_num)+"</td></tr>");
		k1.Write("<tr class=bg5>");
		k1.Write("<td align=center>");
		k1.Write("<table ID=ID"+i1+" width=100% class=bg1 cellspacing=1 cellpadding=2 style=display:''>");
		for(int i3=0;i3<i2;i3++)
		{
		PowerType_num=a2[i3].ToString();
		// i counts the cells in the current row. A tr opens when i is 0 and closes after the
		// fourth cell, so each row holds four boxes.
		if(i.ToString()=="0")		{k1.Write("<tr class=bg5>");}
       	k1.Write("<td><input type=checkbox name=U5_3 value='"+PowerType_num+"'"+k1.Checked(PowerType_num,U5_3)+">&nbsp;"+Language.Power(lan_Type,PowerType_num)+"</td>");
		i=i+1;
		if (i>3){k1.Write("</tr>");i=0;}
		}
       	// Pads an unfinished row to four cells. With six codes the second row has two boxes and i
       	// is 2, so the loop adds empty cells for i4 = 2 and 3 before closing the row.
       	if(i.ToString()!="0"){for(int i4=i;i4<=3;i4++){k1.Write("<td> </td>");}	k1.Write("</tr>");}
		k1.Write("<tr class=bg5 >");
		k1.Write("<td colspan=8 align=center height=100>");
		k1.Write("</td>");
		k1.Write("</tr>");
       	k1.Write("</table>");
		k1.Write("</td>");
		k1.Write("</tr>");
		}
  		k1.Write("</table>");  
 		k1.Write("</td></tr>");

	k1.Write("<tr><td height=4 colspan=2></td></tr>"); 
  	k1.Write("<tr><td height=1 colspan=2 bgcolor=#888888></td></tr>");
  	k1.Write("<tr height=50><td align=center colspan=2>");
	k1.Write("<input type=hidden name=A value='D1_6'>");
  	k1.Write("<input type=hidden name=We value='Admin_Power'>");  	
	k1.Write("<input type=hidden name=U5_ID value='"+HtmlStr(U5_ID)+"'>");
  	k1.Write("<input type=hidden name=M value='"+HtmlStr(M)+"'>");  	
  	k1.Write("<input type=submit value=' 确 定 '>");
  	k1.Write("</td></tr>");
  	k1.Write("</table>");   
 	k1.Write("</td></tr>");
	k1.Write("</table>");  
  	k1.Write("</form>");   
	k1.Write("<script>");
	k1.Write("function ck()");
	k1.Write("{");
	// The client check only tests that the hidden U5_ID is non-empty. Leaving every box unticked
	// still submits.
	k1.Write("if(Txt2(document.L.U5_ID.value)==0) {document.L.U5_ID.select(); return false;}");
	k1.Write("}");
	k1.Write("</script>");
	}
	public void Edit(string U5_ID,string U5_3,string M)
	{
	DB db=new DB();Str s=new Str();
	string SQL;
	string dbTB="QuaroLin_U5";
	// When Str.IsIn finds "0", the superadmin value labelled as holding all permissions, the whole
	// list is replaced by "0". So "0,3,5" is stored as "0".
	if(s.IsIn("0",U5_3)){U5_3="0";}
	SQL="update QuaroLin_U5 set U5_3='"+SqlStr(U5_3)+"' where U5_ID="+SqlIds(U5_ID);
	db.Write(SQL,dbTB);	
	//清除缓存
	Potence s2=new Potence();
	s2.ClearPower();
	}
	//查看
	public void Look(string U5_1,string M)
	{			
	// Reads name, list and description by group code. It then prints each code from
	// Potence.All_Power that IsIn finds in the group's list, four per row with the same padding as
	// Power. A list containing "0" also gets a superadmin line.
	DB db=new DB();
	Web k1=new Web();
	string dbTB="QuaroLin_U5";
	string SQL,U5_2,U5_3,U5_4;
	string[] U5=new string[5];for(int i=0;i<3;i++){U5[i]="";}
	SQL="select * from QuaroLin_U5 where U5_1='"+SqlStr(U5_1)+"'";
	db.Read(SQL,dbTB,"U5_2,U5_3,U5_4",ref U5);
	U5_2=U5[0].ToString();
	U5_3=U5[1].ToString();
	U5_4=U5[2].ToString();
	k1.Write("<script src=js/quarolin.js></script>");
	k1.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3>");
	k1.Write("<tr class=bg1><td colspan=8>");
	k1.Write("<table width=100% ><tr><td>&nbsp;当前操作：查看管理组设置</td></tr></table>");
	k1.Write("</td></tr>");
	k1.Write("<tr><td>");
	k1.Write("<table width=100% cellspacing=1 cellpadding=0>");
	k1.Write("<tr><td align=right>管理组编码：</td><td width=90% >"+HtmlStr(U5_1)+"</td></tr>"); 
	k1.Write("<tr><td align=right>管理组名称：</td><td style=color:#f00;>"+HtmlStr(U5_2)+"</td></tr>"); 
  	k1.Write("<tr><td align=right>说明：</td><td>"+HtmlStr(U5_4)+"</td></tr>");
	k1.Write("<tr><td align=right>权限：</td><td></td></tr>");
	k1.Write("<tr><td colspan=2 class=bg1 align=center>");
	Potence Potence=new Potence();
	Language Language=new Language();
	Str s=new Str();
	k1.Write("<table width=100% cellspacing=1 cellpadding=2 class=CssTB>");
  	if(s.IsIn("0",U5_3)){k1.Write("<tr class=bg1><td>超管</td></tr>");}
	
	string Power_List_Str=Potence.All_Power();
	int Power_num=0;			
	string PowerII_Num;
	string[] Power_List_Str_Arr;
	int Power_List_Str_Num,j;
	Power_List_Str_Arr=Power_List_Str.Split(',');
	Power_List_Str_Num=Power_List_Str_Arr.Length;	
	k1.Write("<tr class=bg5>");
	k1.Write("<td align=center>");
	k1.Write("<table width=100% cellspacing=0 cellpadding=2>");
	for(int i3=0;i3<Power_List_Str_Num;i3++)
		{
		
		PowerII_Num=Power_List_Str_Arr[i3].ToString();
		if(s.IsIn(PowerII_Num,U5_3))
		{if(Power_num.ToString()=="0"){k1.Write("<tr class=bg5>");}
		k1.Write("<td> "+Language.Power(lan_Type,PowerII_Num)+"</td>");	
		Power_num=Power_num+1;		
		if (Power_num>3){k1.Write("</tr>");Power_num=0;}
		}
		}
       	if(Power_num.ToString()!="0"){for(j=Power_num;j<=3;j++){k1.Write("<td> </td>");}	k1.Write("</tr>");}
	k1.Write("</table>");
	k1.Write("</td>");
	k1.Write("</tr>");
			
	k1.Write("</table>");
	k1.Write("</td></tr>");
	k1.Write("</td></tr>");
	k1.Write("</table>");
	}
	//列表
	public void List(string M)
	{			
	// Draws one page of groups, 30 rows per page. Road.Read supplies the connection string and the
	// database kind, DB.Max counts the rows, and the request values NextPage, NextPageInput and
	// NextPageInputYN choose the page that PageBelrinia.Init turns into BeginDr and EndDr.
	Web k1=new Web();
	k1.Write("<script src=js/quarolin.js></script>");
	k1.Write("<form name=Reg method=post action='ObraLix.aspx' onsubmit=return(Ck2())>");
	k1.Write("<table width=100% class=bg1 cellspacing=1>");
	k1.Write("<tr align=center height=25 class=bg7>");
	k1.Write("<td>选择</td>");
	k1.Write("<td>编码</td>");
	k1.Write("<td width=200 >管理组名称</td>");
	k1.Write("<td>权限数目</td>");
	k1.Write("<td width=50% >说明</td>");
	k1.Write("</tr>");
	k1.Write("<link rel=stylesheet href="+CssUrl+"/Page.css type=text/css>");
	string dbTB="QuaroLin_U5";
	string dbConn="";
	dbType dbType=new dbType();
	Road Road=new Road();
	Road.Read(dbTB,ref dbType,ref dbConn);	
	DB DB=new DB();
	PageBelrinia Page=new PageBelrinia();
	string FieldList_Str;
	string SQL="select count(*) as c from "+dbTB; 
	int DvNum;int Default_N1; int Default_N2; DvNum=DB.Max(SQL,dbTB);
	Page.MaxDr=DvNum;Page.Url="D1_3&We=Admin_Power&M="+UrlStr(M); 
	Page.PageNum=30; 
	// Convert.ToInt16 throws on text such as "abc" or on values above 32767 such as "40000". The
	// empty catch then leaves the default page 1.
	Default_N1=1;string NextPage9=k1.ck("NextPage");try {Default_N1=Convert.ToInt16(NextPage9);} catch  (Exception){} 
	Default_N2=1;NextPage9=k1.ck("NextPageInput");try {Default_N2=Convert.ToInt16(NextPage9);} catch  (Exception){} 
	FieldList_Str=k1.ck("NextPageInputYN");
	Page.NextPage=Default_N1;Page.NextPageInput=Default_N2;Page.NextPageInputYN=FieldList_Str;
	Page.Init();
	// Fetches only the first EndDr rows, without any ordering. The reader then discards the first
	// BeginDr of them.
	SQL="select top "+Page.EndDr+" * from "+dbTB+"";
	// Only Access and MSSQL produce rows. Any other database kind leaves the table body empty,
	// while the pager and action row are still drawn.
	switch(dbType)
	{
	case dbType.Access:List_MDB(M,SQL,dbConn,Page.BeginDr,Page.EndDr);break;
	case dbType.MSSQL:List_SQL(M,SQL,dbConn,Page.BeginDr,Page.EndDr);break;
	default:break;
	}
	k1.Write("<tr class=bg5><td colspan=18>");
	k1.Write("<table width=100%>");	
	k1.Write("<tr align=center>");
	k1.Write("<td><input type=checkbox name=chkall onclick=CheckAll('Reg','U5_ID')>全选</td>");
	k1.Write("<td><input type=radio name=SelDo value='1'>删除</td>");
	k1.Write("<td><input type=radio name=SelDo value='2'>修改</td>");
	k1.Write("<td><input type=radio name=SelDo value='3'>分配权限</td>");
	k1.Write("<td>");
	k1.Write("<input type=hidden name=M value='"+HtmlStr(M)+"'>");
	k1.Write("<input type=hidden name=We value='Admin_Power'>");
  	k1.Write("<input type=hidden name=A value='D1_4'>");
	k1.Write("</td>");
	k1.Write("<td width=50% align=right><input type=submit value=' 执 行 '></td>");
	k1.Write("</table>");
	k1.Write("</td></tr>");
	k1.Write("</table>");
	k1.Write("</form>");
	// Writes the pager that PageBelrinia built from MaxDr, PageNum and Url.
	k1.Write(Page.Code("Down"));
	k1.Write("<script>");
	// Requires at least one ticked U5_ID and one chosen SelDo before submitting. d6 and d7 are
	// script identifiers passed to alert.
	k1.Write("function Ck2()");
	k1.Write("{");
	k1.Write("n=Reg.elements.length;S=0;");
	k1.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='U5_ID'){if(Reg.elements[i].checked==true){S++;}}}");
	k1.Write("if(S<1){alert(d6);return false;}");
	k1.Write("S=0;");
	k1.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='SelDo'){if(Reg.elements[i].checked==true){S++;}}}");
	k1.Write("if(S<1){alert(d7);return false;}");
	k1.Write("}");
	k1.Write("</script>");
	}
	/// <summary>
	/// Writes one group row. The permission count is the number of comma-separated parts of U5_3:
	/// "" gives 0, "3,5,9" gives 3, and "0" alone counts as 1. The name links to D1_7 by code.
	/// </summary>
	void List(string M,string U5_1,string U5_2,string U5_3,string U5_4,string U5_ID)
	{
	int S_Num=0;string[] U5_3_Arr;
	if(U5_3!="")
	{
	U5_3_Arr=U5_3.Split(',');	
	S_Num=U5_3_Arr.Length;
	}

	Web k1=new Web();
	k1.Write("<tr align=center class=bg5 height=20>");
	k1.Write("<td>");
	k1.Write("<input type=checkbox name=U5_ID value='"+HtmlStr(U5_ID)+"'>");
	k1.Write("</td>");
	k1.Write("<td>"+HtmlStr(U5_1)+"</td>");
	k1.Write("<td><a href=ObraLix.aspx?We=Admin_Power&A=D1_7&M="+UrlStr(M)+"&U5_1="+UrlStr(U5_1)+" style=color:#f00>"+HtmlStr(U5_2)+"</a></td>");
	k1.Write("<td>"+S_Num+"</td>");
	k1.Write("<td align=left>"+HtmlStr(U5_4)+"</td>");
	k1.Write("</tr>");
	}
	/// <summary>
	/// The first loop reads and discards BeginDr rows from the forward-only reader. The second
	/// renders at most EndDr-BeginDr rows and draws nothing more once Read returns false. With
	/// BeginDr 30 and EndDr 60, rows 31 to 60 are shown. The finally block disposes the connection
	/// even if opening or reading throws.
	/// </summary>
	void List_SQL(string M,string strSQL,string dbConn,int BeginDr,int EndDr)
	{
    string U5_1,U5_2,U5_3,U5_4,U5_ID;
	SqlConnection SQLConn = new SqlConnection(dbConn); 
	try
	{	
	SqlCommand cmd=new SqlCommand(strSQL);
	cmd.Connection=SQLConn;
	cmd.Connection.Open();														
    SqlDataReader odbcDr=cmd.ExecuteReader();
	for( int i=0; i< BeginDr ; i++){odbcDr.Read();}
	for( int i=BeginDr; i< EndDr ; i++)
	{	
	if(odbcDr.Read())
	{
	U5_ID=odbcDr["U5_ID"].ToString();
	U5_1=odbcDr["U5_1"].ToString();	
	U5_2=odbcDr["U5_2"].ToString();
	U5_3=odbcDr["U5_3"].ToString();
	U5_4=odbcDr["U5_4"].ToString();
	List(M,U5_1,U5_2,U5_3,U5_4,U5_ID); 
	}
	}
    cmd.Connection.Close();  
    SQLConn.Close();	
	}
	finally{if(SQLConn!=null){SQLConn.Dispose();}}
	}
	/// <summary>
	/// Does the same as List_SQL through OleDb, for the Access connection string that Road returns.
	/// Both must read the same five columns for the row writer.
	/// </summary>
	void List_MDB(string M,string strSQL,string dbConn,int BeginDr,int EndDr)
	{
    string U5_1,U5_2,U5_3,U5_4,U5_ID;
	OleDbConnection Conn = new OleDbConnection(dbConn); 
	try
	{	
	OleDbCommand cmd=new OleDbCommand(strSQL);
	cmd.Connection=Conn;
    cmd.Connection.Open();														
    OleDbDataReader odbcDr=cmd.ExecuteReader();
	for( int i=0; i< BeginDr ; i++){odbcDr.Read();}
	for( int i=BeginDr; i< EndDr ; i++)
	{	
	if(odbcDr.Read())
	{
	U5_ID=odbcDr["U5_ID"].ToString();
	U5_1=odbcDr["U5_1"].ToString();	
	U5_2=odbcDr["U5_2"].ToString();
	U5_3=odbcDr["U5_3"].ToString();
	U5_4=odbcDr["U5_4"].ToString();
	List(M,U5_1,U5_2,U5_3,U5_4,U5_ID); 
	}
	}
    cmd.Connection.Close();  
    Conn.Close();	
	}
	finally{if(Conn!=null){Conn.Dispose();}}
	}


	///管理员
	//添加
	public void User_Add(string M)
	{	
	// Writes the new-admin form: login, password, a group chosen from the options Potence.Option
	// writes, and switch U6_2, where "0" is labelled on and "1" off, with off preselected. It
	// posts to D1_9.
	Web k1=new Web();
	k1.Write("<script src=js/quarolin.js></script>");
	k1.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
	k1.Write("<table width=100% class=bg5>");
	k1.Write("<tr class=bg1><td>");
	k1.Write("<table width=100% ><tr><td>&nbsp;当前操作：管理员设定</td></tr></table>");
	k1.Write("</td></tr>");
	k1.Write("<tr class=bg5><td>");
	k1.Write("<table width=100%>");
	k1.Write("<tr><td align=right>管理员登陆帐号：</td><td width=80% ><input name=U1_1 style=width:100 maxlength=20 ></td></tr>");
	k1.Write("<tr><td align=right>管理员登陆密码：</td><td><input name=U4_12 style=width:100 maxlength=250 type=password>登陆后台的密码 </td></tr>");
	k1.Write("<tr><td align=right>权限分配：</td><td>");
	k1.Write("<select name=U5_1>");
	k1.Write("<option value=''>选择...");
	Potence Potence=new Potence();
	k1.Write(Potence.Option(""));
	k1.Write("</select>");
	k1.Write("</td></tr>");
	k1.Write("<tr><td align=right>权限开关 ：</td><td>");
	k1.Write("<input type=radio name=U6_2 value='0' >开&nbsp;&nbsp;");
	k1.Write("<input type=radio name=U6_2 value='1' checked >关");
	k1.Write("</td></tr>");
	k1.Write("<tr><td height=4 colspan=8></td></tr>");
	k1.Write("<tr><td height=4 colspan=8><hr></td></tr>");
	k1.Write("<tr><td align=center colspan=2>");
	k1.Write("<input type=hidden name=M value='"+HtmlStr(M)+"'>");
	k1.Write("<input type=hidden name=A value='D1_9'>");
	k1.Write("<input type=hidden name=We value='Admin_Power'>");
	k1.Write("<input type=submit value=' 确 定 '>&nbsp;&nbsp;");
	k1.Write("</td></tr>");
	k1.Write("</table>");
	k1.Write("</td></tr>");
	k1.Write("</table>");
	k1.Write("</form>");
	k1.Write("<script>");
	k1.Write("function ck()");
	k1.Write("{");
	k1.Write("if(Txt2(document.L.U1_1.value)==0) {document.L.U1_1.select(); return false;}");
	k1.Write("if(Txt2(document.L.U4_12.value)==0) {document.L.U4_12.select(); return false;}");
	// The group select has no select() call, so an empty choice only cancels the submit.
	k1.Write("if(Txt2(document.L.U5_1.value)==0) { return false;}");
	k1.Write("}");
	k1.Write("</script>");
	}
	/// <summary>
	/// The m_LoginName parameter hides the field and is stored as the operator in U1_1_2. U6_3 gets
	/// DateTime.Now as text in the server's current culture format. The QuaroLin_U6 row is written
	/// first, then the derived password through User.Update, then ClearAdmin runs.
	/// </summary>
	public void User_Add(string m_LoginName,string U1_1,string Password,string U5_1,string U6_2)
	{
	DB db=new DB();
	string SQL;
	string dbUserTable="QuaroLin_U6";
	User s=new User();
	Potence Potence=new Potence();
	SQL="insert into QuaroLin_U6(U1_1,U5_1,U6_2,U6_3,U1_1_2) values('"+SqlStr(U1_1)+"','"+SqlStr(U5_1)+"','"+SqlStr(U6_2)+"','"+System.DateTime.Now+"','"+SqlStr(m_LoginName)+"')";
	db.Write(SQL,dbUserTable);
	s.Update(U1_1,"U4_12",Potence.Password(U1_1,Password),"QuaroLin_U4");//插入 
	Potence.ClearAdmin();
	}
	//列表
	public void User_List(string M)
	{	
 	Web k1=new Web();
	k1.Write("<script src=js/quarolin.js></script>");	
	k1.Write("<form name=Reg method=post action='ObraLix.aspx' onsubmit=return(Ck2())>");
	k1.Write("<table width=100% class=bg1 cellspacing=1>");
	k1.Write("<tr align=center height=25 class=bg7>");
	k1.Write("<td>选择</td>");
	k1.Write("<td>隶属管理组</td>");
	k1.Write("<td>登陆帐号</td>");
	k1.Write("<td>特殊权限</td>");
	k1.Write("<td>权限开关</td>");
	k1.Write("<td>记录时间</td>");
	k1.Write("<td>操作员帐号</td>");
	k1.Write("</tr>");
	k1.Write("<link rel=stylesheet href="+CssUrl+"/Page.css type=text/css>");
	string dbTB="QuaroLin_U6"; 
	string dbConn="";
	dbType dbType=new dbType();
	Road Road=new Road();
	Road.Read(dbTB,ref dbType,ref dbConn);	
	DB DB=new DB();
	PageBelrinia Page=new PageBelrinia();
	string FieldList_Str;
	string SQL="select count(*) as c from "+dbTB; 
	int DvNum;int Default_N1; int Default_N2; DvNum=DB.Max(SQL,dbTB);
	Page.MaxDr=DvNum;Page.Url="D2_1&We=Admin_Power&M="+UrlStr(M); 
	Page.PageNum=30; 
	Default_N1=1;string NextPage9=k1.ck("NextPage");try {Default_N1=Convert.ToInt16(NextPage9);} catch  (Exception){} 
	Default_N2=1;NextPage9=k1.ck("NextPageInput");try {Default_N2=Convert.ToInt16(NextPage9);} catch  (Exception){} 
	FieldList_Str=k1.ck("NextPageInputYN");
	Page.NextPage=Default_N1;Page.NextPageInput=Default_N2;Page.NextPageInputYN=FieldList_Str;
	Page.Init();
	// Ordering by group code keeps each group's admins together, and top EndDr is applied after
	// that ordering.
	SQL="select top "+Page.EndDr+" * from "+dbTB+" order by U5_1";
	switch(dbType)
	{
	case dbType.Access:User_List_MDB(SQL,dbConn,Page.BeginDr,Page.EndDr,M);break;
	case dbType.MSSQL:User_List_SQL(SQL,dbConn,Page.BeginDr,Page.EndDr,M);break;
	default:break;
	}
	k1.Write("<tr class=bg5><td colspan=18>");
	k1.Write("<table width=100% >");	
	k1.Write("<tr align=center>");
	k1.Write("<td><input type=checkbox name=chkall onclick=CheckAll('Reg','U1_1')>全选</td>");
	k1.Write("<td><input type=radio name=Sel value='1'>删除</td>");
	k1.Write("<td><input type=radio name=Sel value='2'>编辑</td>");
	k1.Write("<td><input type=radio name=Sel value='3'>设置特权</td>");
	k1.Write("<td><input type=radio name=Sel value='4'>设置密码</td>");
	k1.Write("<td width=50% align=right>");
	k1.Write("<input type=hidden name=M value='"+HtmlStr(M)+"'>");
	k1.Write("<input type=hidden name=A value='D2_2'>");
	k1.Write("<input type=hidden name=We value='Admin_Power'>");
	k1.Write("<input type=submit value=' 执 行 '>");
	k1.Write("</td>");
	k1.Write("</table>");
	k1.Write("</td></tr>");
	k1.Write("</table>");
	k1.Write("</form>");
	k1.Write(Page.Code("Down"));
	k1.Write("<script>");
	k1.Write("function Ck2()");
	k1.Write("{");
	k1.Write("n=Reg.elements.length;S=0;");
	k1.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='U1_1'){if(Reg.elements[i].checked==true){S++;}}}");
	k1.Write("if(S<1){alert('请选择分类！');return false;}");
	k1.Write("S=0;");
	k1.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='Sel'){if(Reg.elements[i].checked==true){S++;}}}");
	k1.Write("if(S<1){alert('请选择一个要操作的功能！');return false;}");
	k1.Write("}");
	k1.Write("</script>");
	}
	void User_List(string U1_1,string U1_1_2,string U5_1,string U6_1,string U6_2,string U6_3,string M)
	{
	// Only "0" shows the on label. An empty value or any other value shows off.
	string U6_6="关";if(U6_2=="0"){U6_6="开";}
	Potence Potence=new Potence();int S_Num=0;string[] U6_1_Arr;
	// The extra-permission count splits U6_1 on commas, so "" gives 0. The group column shows
	// U5_2, which Potence.Read looks up by group code.
	if(U6_1!=""){U6_1_Arr=U6_1.Split(',');	S_Num=U6_1_Arr.Length;}
	Web k1=new Web();
	k1.Write("<tr align=center class=bg5 height=20>");
	k1.Write("<td>");
	k1.Write("<input type=checkbox name=U1_1 value='"+HtmlStr(U1_1)+"'>");
	k1.Write("</td>");
	k1.Write("<td>"+HtmlStr(Potence.Read(U5_1,"U5_2"))+"</td>");
	k1.Write("<td>"+HtmlStr(U1_1)+"</td>");
	k1.Write("<td>"+S_Num+"个</td>");
	k1.Write("<td>"+U6_6+"</td>");
	k1.Write("<td>"+HtmlStr(U6_3)+"</td>");
	k1.Write("<td>"+HtmlStr(U1_1_2)+"</td>");
	k1.Write("</tr>");
	}
	/// <summary>
	/// Uses the same skip-then-read loop as List_SQL, passing six admin columns to the row writer.
	/// The finally block disposes the connection on every exit.
	/// </summary>
	void User_List_SQL(string strSQL,string dbConn,int BeginDr,int EndDr,string M)
	{
    string U5_1,U6_1,U6_2,U6_3,U1_1,U1_1_2;
	SqlConnection SQLConn = new SqlConnection(dbConn); 
	try
	{	
	SqlCommand cmd=new SqlCommand(strSQL);
	cmd.Connection=SQLConn;
	cmd.Connection.Open();														
    SqlDataReader odbcDr=cmd.ExecuteReader();
	for( int i=0; i< BeginDr ; i++){odbcDr.Read();}
	for( int i=BeginDr; i< EndDr ; i++)
	{	
	if(odbcDr.Read())
	{
	U5_1=odbcDr["U5_1"].ToString();
	U6_1=odbcDr["U6_1"].ToString();	
	U6_2=odbcDr["U6_2"].ToString();
	U6_3=odbcDr["U6_3"].ToString();
	U1_1=odbcDr["U1_1"].ToString();
	U1_1_2=odbcDr["U1_1_2"].ToString();
	User_List(U1_1,U1_1_2,U5_1,U6_1,U6_2,U6_3,M); 
	}
	}
    cmd.Connection.Close();  
    SQLConn.Close();	
	}
	finally{if(SQLConn!=null){SQLConn.Dispose();}}
	}
	/// <summary>
	/// Same as User_List_SQL through OleDb for Access. Both must supply the same six columns.
	/// </summary>
	void User_List_MDB(string strSQL,string dbConn,int BeginDr,int EndDr,string M)
	{
    string U5_1,U6_1,U6_2,U6_3,U1_1,U1_1_2;
	OleDbConnection Conn = new OleDbConnection(dbConn); 
	try
	{	
	OleDbCommand cmd=new OleDbCommand(strSQL);
	cmd.Connection=Conn;
    cmd.Connection.Open();														
    OleDbDataReader odbcDr=cmd.ExecuteReader();
	for( int i=0; i< BeginDr ; i++){odbcDr.Read();}
	for( int i=BeginDr; i< EndDr ; i++)
	{	
	if(odbcDr.Read())
	{
	U5_1=odbcDr["U5_1"].ToString();
	U6_1=odbcDr["U6_1"].ToString();	
	U6_2=odbcDr["U6_2"].ToString();
	U6_3=odbcDr["U6_3"].ToString();
	U1_1=odbcDr["U1_1"].ToString();
	U1_1_2=odbcDr["U1_1_2"].ToString();
	User_List(U1_1,U1_1_2,U5_1,U6_1,U6_2,U6_3,M); 
	}
	}
    cmd.Connection.Close();  
    Conn.Close();	
	}
	finally{if(Conn!=null){Conn.Dispose();}}
	}
	
	//删除
	public void User(string U1_1,string Sel,string M)
	{	
	string U1_1_Temp;string[] U1_1_Arr;
	U1_1_Temp=U1_1;
	U1_1_Arr=U1_1_Temp.Split(',');
	Web k1=new Web();
	switch(Sel)
	{
	case "1": //删除
		User_Del(U1_1);
		k1.GoTo("ObraLix.aspx?We=Admin_Power&A=D2_1&M="+M);
		break;	
	case "2": //编辑
		User_Edit(U1_1_Arr[0].ToString(),M);
		break;
	case "3": //特权
		User_PowerII(U1_1_Arr[0].ToString(),M);
		break;
	case "4": //密码
		User_Password(U1_1_Arr[0].ToString(),M);
		break;

	default:break;	
	}	
	}
	//删除
	public void User_Del(string U1_1)
	{	
	DB db=new DB();
	string SQL;
	string dbUserTable="QuaroLin_U6";	
	string[] U1_1_Arr;
	string U1_1_Current;
	U1_1_Arr=U1_1.Split(',');
	
	int U1_1_Arr_Num=U1_1_Arr.Length;
	for(int i=0;i<U1_1_Arr_Num;i++)
	{
	U1_1_Current=U1_1_Arr[i].ToString();
	if(U1_1_Current!="")
	{
	SQL="delete from QuaroLin_U6 where U1_1='"+SqlStr(U1_1_Current)+"'";
	db.Write(SQL,dbUserTable);
  	}
	}
	//清除缓存
	Potence s=new Potence();
	s.ClearAdmin();
	}
	//权限
	void User_Edit(string U1_1,string M)
	{	
	// Loads the admin's group code and switch. It preselects them through Potence.Option and
	// k1.Checked, and posts to D2_3 with U1_1 hidden.
	DB db=new DB();
	Web k1=new Web();
	string dbTB="QuaroLin_U6";
	string SQL,U5_1,U6_2;
	string[] U6=new string[3];for(int i=0;i<3;i++){U6[i]="";}
	SQL="select * from QuaroLin_U6 where U1_1='"+SqlStr(U1_1)+"'";
	db.Read(SQL,dbTB,"U5_1,U6_2",ref U6);
	U5_1=U6[0].ToString();
	U6_2=U6[1].ToString();

	k1.Write("<script src=js/quarolin.js></script>");
	k1.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3 >");
	k1.Write("<tr class=bg1><td colspan=8>");
	k1.Write("<table width=100% ><tr><td>&nbsp;当前操作：权限设置</td></tr></table>");
	k1.Write("</td></tr>");
	k1.Write("<tr><td>");
	k1.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
	k1.Write("<table width=100%>");
	k1.Write("<tr><td align=right>管理员登陆帐号：</td><td width=80% >"+HtmlStr(U1_1)+"</td></tr>");
	k1.Write("<tr><td align=right>分配权限：</td><td>");
	k1.Write("<select name=U5_1>");
	k1.Write("<option value=''>选择...");
	Potence Potence=new Potence();
	k1.Write(Potence.Option(U5_1));
	k1.Write("</select>");
	k1.Write("</td></tr>");
	k1.Write("<tr><td align=right>权限开关 ：</td><td>");
	k1.Write("<input type=radio name=U6_2 value='0' "+k1.Checked("0",U6_2)+">开&nbsp;&nbsp;");
	k1.Write("<input type=radio name=U6_2 value='1' "+k1.Checked("1",U6_2)+">关");
	k1.Write("</td></tr>");
	k1.Write("<tr><td height=4 colspan=8></td></tr>");
	k1.Write("<tr><td height=4 colspan=8><hr></td></tr>");
	k1.Write("<tr><td align=center colspan=2>");
	k1.Write("<input type=hidden name=A value='D2_3'>");
	k1.Write("<input type=hidden name=We value='Admin_Power'>");
	k1.Write("<input type=hidden name=M value='"+HtmlStr(M)+"'>");
	k1.Write("<input type=hidden name=U1_1 value='"+HtmlStr(U1_1)+"'>");
	k1.Write("<input type=submit value=' 确 定 '>");
	k1.Write("</td></tr>");
	k1.Write("</table>");
	k1.Write("</form>");
	k1.Write("<script>");
	k1.Write("function ck()");
	k1.Write("{");
	// The client check requires a non-empty, numeric group code before the form can post.
	k1.Write("if(Txt2(document.L.U5_1.value,'权限')==0) {document.L.U5_1.select(); return false;}");
	k1.Write("if(Num(document.L.U5_1.value,'权限')==0) {document.L.U5_1.select(); return false;}");
	k1.Write("}");
	k1.Write("</script>");
	k1.Write("</td></tr>");
	k1.Write("</table>");
	}
	//修改
	public void User_Edit(string m_LoginName,string U1_1,string U5_1,string U6_2)
	{
	// Rewrites the group and the switch for one admin and records the caller as operator. The
	// WHERE clause matches the value that CheckEName returns for the posted login.
	DB db=new DB();
	Str s=new Str();
	String SQL;
	String dbUserTable="QuaroLin_U6";
	U1_1=s.CheckEName(U1_1);

	SQL="update QuaroLin_U6 set U5_1='"+SqlStr(U5_1)+"',U6_2='"+SqlStr(U6_2)+"',U1_1_2='"+SqlStr(m_LoginName)+"' where U1_1='"+SqlStr(U1_1)+"'";
	db.Write(SQL,dbUserTable);
	Potence s2=new Potence();
	s2.ClearAdmin();
	}
	
	//特权
	void User_PowerII(string U1_1,string M)
	{	
	// Draws the extra-privilege form. Codes already in the group's list U5_3 show a red asterisk
	// instead of a checkbox, so only codes the group lacks can be ticked, and the ticked ones come
	// from U6_1. If the group list holds "0", the superadmin box is replaced the same way.
	DB db=new DB();
	Web k1=new Web();
	Str s=new Str();
	string dbTB="QuaroLin_U6";
	string SQL,U5_1,U6_1,U6_2,U5_3;
	string[] U6=new string[3];for(int j=0;j<3;j++){U6[j]="";}
	SQL="select * from QuaroLin_U6 where U1_1='"+SqlStr(U1_1)+"'";
	db.Read(SQL,dbTB,"U5_1,U6_1,U6_2",ref U6);
	U5_1=U6[0].ToString();
	U6_1=U6[1].ToString();
	U6_2=U6[2].ToString();
	// A second lookup reads the group's permission list using the admin's group code.
	SQL="select U5_3 from QuaroLin_U5 where U5_1='"+SqlStr(U5_1)+"'";
	U5_3=db.Read(SQL,dbTB,"U5_3");	
	
	k1.Write("<script src=js/quarolin.js></script>");
	k1.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3>");
	k1.Write("<tr class=bg1><td colspan=8>");
	k1.Write("<table width=100% ><tr><td>&nbsp;当前操作：</td></tr></table>");
	k1.Write("</td></tr>");
	k1.Write("<tr><td>");
	Potence Potence=new Potence();
	k1.Write("<form name=L method=post action='ObraLix.aspx'>");
	k1.Write("<table width=100%>");
	k1.Write("<tr><td align=right>登陆帐号：</td><td width=90% >"+HtmlStr(U1_1)+"</td></tr>");
  	k1.Write("<tr><td align=right>权限：</td><td width=80% >"+HtmlStr(Potence.Read(U5_1,"U5_2"))+"</td></tr>");
	k1.Write("<tr><td align=center valign=top colspan=2>设置特权</td></tr></table>");


	k1.Write("<table width=100% cellspacing=1 cellpadding=2>");
  	k1.Write("<tr class=bg1><td>");
	if(!s.IsIn("0",U5_3)){k1.Write("<input type=checkbox name=U6_1 value='0'"+k1.Checked("0",U6_1)+">");}
	else{k1.Write("[ <font color=red>*</font> ] ");}
	k1.Write(" 超管");
  	k1.Write("</td></tr>");
	//权限
	Language Language=new Language();
	string PowerII;
	string PowerType_Str="";
	string Power_Str="";

	int i1,i2,i;
	string[] a2;

	int PowerType_Str_Num=Potence.MaxNum();

	for(i1=1;i1<=PowerType_Str_Num;i1++)
	{
	i=0;
	PowerII=i1.ToString();
	Potence.Read(PowerII,ref PowerType_Str,ref Power_Str);	

	a2=PowerType_Str.Split(',');
	i2=a2.Length;
	k1.Write("<tr class=bg1 height=22 ><td align=center style=font-weight:900>"+Language.PowerType(lan_Type,PowerII)+"</td></tr>");
     	k1.Write("<tr class=bg5>");
	k1.Write("<td align=center>");
	k1.Write("<table width=100% cellspacing=1 cellpadding=2>");
	for(int i3=0;i3<i2;i3++)
	{
	PowerII=a2[i3].ToString();
	if(i.ToString()=="0")		{k1.Write("<tr class=bg5>");}
	k1.Write("<td width=25%>");
		if(!s.IsIn(PowerII,U5_3))
       	{k1.Write("<input type=checkbox name=U6_1 value='"+PowerII+"'"+k1.Checked(PowerII,U6_1)+">");}
		else{k1.Write("[ <font color=red>*</font> ] ");}
		k1.Write(" "+Language.Power(lan_Type,PowerII)+"");
	k1.Write("</td>");
	i=i+1;
	if (i>3){k1.Write("</tr>");i=0;}
	}
  	// Pads the last row to four cells, as in Power.
  	if(i.ToString()!="0"){for(int i4=i;i4<=3;i4++){k1.Write("<td> </td>");}	k1.Write("</tr>");}
	k1.Write("</table>");
	k1.Write("</td>");
	k1.Write("</tr>");
	}
  	k1.Write("<tr><td height=4 colspan=8></td></tr>");
  	k1.Write("<tr><td height=4 colspan=8><hr></td></tr>");
  	k1.Write("<tr><td align=center colspan=2>");
	k1.Write("<input type=hidden name=A value='D2_4'>");
  	k1.Write("<input type=hidden name=We value='Admin_Power'>");  	
	k1.Write("<input type=hidden name=M value='"+HtmlStr(M)+"'>");
	k1.Write("<input type=hidden name=U1_1 value='"+HtmlStr(U1_1)+"'>");
  	k1.Write("<input type=submit value=' 确 定 '>&nbsp;&nbsp;");
  	k1.Write("</td></tr>");
  	k1.Write("</table>");  
	k1.Write("</form>");   
 	k1.Write("</td></tr>");
	k1.Write("</table>");  
	
	}

	public void PowerII_Write(string m_LoginName,string U1_1,string U6_1)	
	{
	// As with group lists, a ticked "0" collapses U6_1 to "0". The update records the caller as
	// operator, and ClearAdmin follows.
	DB db=new DB();
	Str s=new Str();
	String SQL;
	String dbUserTable="QuaroLin_U6";
	U1_1=s.CheckEName(U1_1);
	if(s.IsIn("0",U6_1)){U6_1="0";}
	SQL="update QuaroLin_U6 set U6_1='"+SqlStr(U6_1)+"',U1_1_2='"+SqlStr(m_LoginName)+"' where U1_1='"+SqlStr(U1_1)+"'";
	db.Write(SQL,dbUserTable);
	Potence s2=new Potence();
	s2.ClearAdmin();
	}

		//管理员密码
	public void User_Password(string U1_1,string M)
	{	
	// Draws the new-password form for one admin. It posts U4_12 with U1_1 hidden to D2_5, where
	// the caller's own admin row is checked before the store.
	DB db=new DB();
	Web k1=new Web();
	string dbTB="QuaroLin_U6";
	String SQL,U5_1,U6_2,U1_1_2;
	string[] U6=new string[3];for(int i=0;i<3;i++){U6[i]="";}
	SQL="select * from QuaroLin_U6 where U1_1='"+SqlStr(U1_1)+"'";
	db.Read(SQL,dbTB,"U5_1,U6_2,U1_1_2",ref U6);
	U5_1=U6[0].ToString();;
	U6_2=U6[1].ToString();
	U1_1_2=U6[2].ToString();;

	k1.Write("<script src=js/quarolin.js></script>");
	k1.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3 >");
	k1.Write("<tr class=bg1><td colspan=8>");
	k1.Write("<table width=100% ><tr><td>&nbsp;当前操作：修改密码</td></tr></table>");
	k1.Write("</td></tr>");
	k1.Write("<tr><td>");
	k1.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
	k1.Write("<table width=100%>");
	k1.Write("<tr><td align=right>管理员登陆帐号：</td><td width=80% >"+HtmlStr(U1_1)+"</td></tr>");
	k1.Write("<tr><td align=right>管理员登陆密码：</td><td><input name=U4_12 size=30 maxlength=250 type=password> 登陆后台的密码 </td></tr>");

	k1.Write("<tr><td height=4 colspan=8></td></tr>");
	k1.Write("<tr><td height=1 colspan=8 bgcolor=#888888></td></tr>");
	
	k1.Write("<tr><td align=center colspan=2>");
	k1.Write("<input type=hidden name=A value='D2_5'>");
	k1.Write("<input type=hidden name=We value='Admin_Power'>");
	k1.Write("<input type=hidden name=U1_1 value='"+HtmlStr(U1_1)+"'>");
	k1.Write("<input type=hidden name=M value='"+HtmlStr(M)+"'>");
	k1.Write("<input type=submit value=' 确 定 '>&nbsp;&nbsp;");
	k1.Write("</td></tr>");
	k1.Write("</table>");
	k1.Write("</form>");
	k1.Write("<script>");
	k1.Write("function ck()");
	k1.Write("{");
	k1.Write("if(Txt2(document.L.U4_12.value,'管理员登陆密码')==0) {document.L.U4_12.select(); return false;}");
	k1.Write("}");
	k1.Write("</script>");
	k1.Write("</td></tr>");
	k1.Write("</table>");
	}


	///后台登陆
	public void Login(string M)
	{
	// Without a front-end login, according to User.IsNull, it redirects to the entry page with a
	// prompt. Otherwise it shows the account name and a password box that posts to D2_6.
	Web k1=new Web();
	User s=new User();
	string dbTB="QuaroLin_U6";
	string SQL;
	string[] U6=new string[3];for(int i=0;i<3;i++){U6[i]="";}
	if(s.IsNull(m_LoginName)){k1.GoTo("ObraLix.aspx","请先登陆！");k1.WriteEnd();}
	DB db=new DB();
	SQL="select * from QuaroLin_U6 where U1_1='"+SqlStr(m_LoginName)+"'";
	db.Read(SQL,"QuaroLin_U6","U5_1,U6_1,U6_2",ref U6);
	string U5_1=U6[0].ToString();
	string U6_1=U6[1].ToString();
	string U6_2=U6[2].ToString();
	k1.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
	k1.Write("<table width=100% class=bg5 cellspacing=1 cellpadding=3 >");
	k1.Write("<tr class=bg1><td colspan=8>");
	k1.Write("<table width=100% ><tr><td>&nbsp;当前操作：<a href=ObraLix.aspx?We=Admin_Power&A=D1_3&M=1,2 style=color:#00f>权限设置</a> >  [ <a href=# onclick=window.history.go(-1)>返回</a> ]</td></tr></table>");
	k1.Write("</td></tr>");
	k1.Write("<tr><td align=right>帐号：</td><td width=80% >"+HtmlStr(m_LoginName)+"</td></tr>");
	k1.Write("<tr><td align=right>密码：</td><td><input name=U4_12 size=30 maxlength=250 type=password> 登陆后台的密码 </td></tr>");
	k1.Write("<tr><td height=4 colspan=8><hr></td></tr>");
	k1.Write("<tr><td align=center colspan=2>");
	k1.Write("<input type=hidden name=A value='D2_6'>");
	k1.Write("<input type=hidden name=We value='Admin_Power'>");
	k1.Write("<input type=hidden name=M value='"+HtmlStr(M)+"'>");
	k1.Write("<input type=submit value=' 登 陆 '>&nbsp;&nbsp;");
	k1.Write("</td></tr>");
	k1.Write("</table>");
	k1.Write("</form>");
	k1.Write("<script src=js/quarolin.js></script>");
	k1.Write("<script>");
	k1.Write("function ck()");
	k1.Write("{");
	k1.Write("if(Txt2(document.L.U4_12.value,'管理员登陆密码')==0) {document.L.U4_12.select(); return false;}");
	k1.Write("}");
	k1.Write("</script>");
	}

	/// <summary>
	/// Doubles each single quote so the value can sit inside a '...' SQL literal: O'Neil becomes
	/// O''Neil. Null gives an empty string.
	/// </summary>
	string SqlStr(string Value)
	{
	if(Value==null){return "";}
	return Value.Replace("'","''");
	}
	/// <summary>
	/// Keeps only digits and commas, for ids placed unquoted in SQL: "4, 7a" becomes "4,7". Null,
	/// or a value with no digits, gives an empty string.
	/// </summary>
	string SqlIds(string Value)
	{
	if(Value==null){return "";}
	System.Text.StringBuilder sb=new System.Text.StringBuilder();
	foreach(char c in Value){if((c>='0'&&c<='9')||c==','){sb.Append(c);}}
	return sb.ToString();
	}
	/// <summary>
	/// Applies HtmlEncode and then turns each apostrophe into &amp;#39;, because the generated
	/// markup places values inside single-quoted attributes such as value='...'.
	/// </summary>
	string HtmlStr(string Value)
	{
	if(Value==null){return "";}
	return System.Web.HttpUtility.HtmlEncode(Value).Replace("'","&#39;");
	}
	/// <summary>
	/// Url-encodes a value placed in a query string, so for example a space becomes + and an
	/// ampersand becomes %26.
	/// </summary>
	string UrlStr(string Value)
	{
	if(Value==null){return "";}
	return System.Web.HttpUtility.UrlEncode(Value);
	}
	
}
}
