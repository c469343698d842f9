/*
 * Admin_MB renders and processes an admin area for page records in QuaroLin_Code1 and their
 * template records in QuaroLin_Code2, with pages grouped under NB1_ID categories. GoTo writes a
 * page header from MB.Read, sends the action code A to one D handler, then writes the footer built
 * from BeginTime. Display handlers wrap a content method in the Admin_Menu two-column layout. Save
 * handlers read submitted values, run a persistence method and redirect back to a listing. Write
 * paths reach Check(NB1_ID) before their SQL runs, and SQL text is built by concatenation using
 * SqlText for quoted values and SafeID for numeric ids. Listing methods count rows, set up
 * PageBelrinia paging, and choose an OleDb or SqlClient reader from the dbType that Road.Read
 * reports for the table.
 */
using EvviTor;
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Text;
namespace ObraLix
{
public class Admin_MB
{

 
  /// <summary>
  /// Single output helper for the whole request; every handler and render method writes through it,
  /// so output order is the order of the calls.
  /// </summary>
  private EvviTor.Web   web=new EvviTor.Web();
  /// <summary>
  /// Set only through LoginName; passed to each Admin_Menu instance and checked against the
  /// category's user list in Check.
  /// </summary>
  private string m_LoginName;
  /// <summary>
  /// Left at the enum default by the constructor and used for the header template and CssUrl;
  /// Design reassigns it in its language loop, so later reads on the same instance see the last
  /// language index.
  /// </summary>
  private lanType lan_Type;
  /// <summary>
  /// Fixed at "1"; part of CssUrl and of the DIY cache keys deleted in Stop and Code_Save.
  /// </summary>
  private string Style;
  /// <summary>
  /// Read once in the constructor; handlers and Check declare their own local M, which hides this
  /// field inside those methods.
  /// </summary>
  private string M  ; 
  /// <summary>
  /// Built once in the constructor as "style/" + Style + "/" + lan_Type + "/" + DirName, so with
  /// Style "1" it is "style/1/&lt;enum name of lan_Type&gt;/Admin"; later changes to lan_Type do
  /// not rebuild it.
  /// </summary>
  private string CssUrl ; 
  private string DirName ;
  /// <summary>
  /// Captured at construction and handed to web.End in GoTo for the footer.
  /// </summary>
  DateTime BeginTime;

  /// <summary>
  /// Sets the defaults that CssUrl depends on before CssUrl is built, so the assignment order
  /// inside this constructor matters.
  /// </summary>
  public Admin_MB()
  {
   m_LoginName="";
   DirName="Admin";
   lan_Type =default(lanType);
   Style="1";
   CssUrl="style/"+Style+"/"+lan_Type+"/"+DirName;
   BeginTime=DateTime.Now;
   M=web.ck("M") ;
  }

  /// <summary>
  /// Write-only; assign it before GoTo, because the menu and every permission check read
  /// m_LoginName.
  /// </summary>
  public string LoginName
  {
  set
  {
   m_LoginName = value ; 
  }
  }
  public void GoTo(string A)
  {
      // Loads the header and footer template pair for mbType 2 with id "0" and the current
      // language and style; only Ntop is written here.
      MB MB=new MB();
  string Ntop="";
  string Nbottom="";
	MB.Read((mbType)2 , "0",lan_Type , Style,ref Ntop,ref Nbottom);
  // The header must go out before any handler writes, since each handler's HTML is appended after
  // it.
  web.Write  (web.PowerBy(Ntop));//---必须---页头模板
  // Each recognised action code runs exactly one handler; any other value, including an empty one,
  // renders the default admin menu page instead.
  switch(A)
  {
  case "D1_1":  D1_1();break;
  case "D1_2":  D1_2();break;
  case "D1_3":  D1_3();break;
  case "D1_4":  D1_4();break;
  case "D1_5":  D1_5();break;
  case "D1_6":  D1_6();break;
  case "D1_7":  D1_7();break;
  case "D1_8":  D1_8();break;
  case "D1_9":  D1_9();break;
  
  case "D2_0":  D2_0();break;
  case "D2_1":  D2_1();break;
  case "D2_2":  D2_2();break;
  case "D2_3":  D2_3();break;
  case "D2_4":  D2_4();break;
  default:
	Admin_Menu Admin_Menu=new Admin_Menu();
	Admin_Menu.LoginName=m_LoginName;
	Admin_Menu.Default();
  break;
  }
  // Footer is written after the handler returns; a handler that ends the response itself never
  // reaches this line.
  web.Write(web.End(BeginTime)); //---必须---页头尾本
  }

 
  /// <summary>
  /// When Safe.Url_Check returns false, writes an alert and calls web.WriteEnd; every handler in
  /// GoTo calls this first.
  /// </summary>
  private void Url_Check()
  {
   Safe  Safe=new Safe();
   if(!Safe.Url_Check())
   { web.Write("<script>alert('网址来源不合法！')</script>");
     web.WriteEnd();
   }
  }

  /// <summary>
  /// Doubles each single quote so the value can sit inside a '...' SQL literal, for example O'Neil
  /// becomes O''Neil; null is returned unchanged.
  /// </summary>
  private static string SqlText(string s)
  {
   if(s==null) return s;
   return s.Replace("'","''");
  }

  /// <summary>
  /// Keeps only the digits 0-9 and commas, so "12, 5x" becomes "12,5" and "abc" becomes an empty
  /// string; commas are kept so id lists still work inside in(...) clauses, and null is returned as
  /// null.
  /// </summary>
  private static string SafeID(string ID)
  {
   if(ID==null) return ID;
   StringBuilder SB=new StringBuilder();
   foreach(char c in ID)
   {
    if((c>='0' && c<='9') || c==',') SB.Append(c);
   }
   return SB.ToString();
  }

  /// <summary>
  /// Lets the login through when the category has NB2_4 set to "Y" and Str.IsIn finds the login in
  /// NB2_5; in every other case it defers to Potence.Check_Power with code "32".
  /// </summary>
  private void Check(string NB1_ID)
  { NB NB=new NB();
    Str Str=new Str();
    Web Web=new Web();

	// This local M hides the field and is fixed to "1" for both NB.Read2 lookups.
	string M,NB1_1;                
	string A,B;
    bool intLen=false;            
	M="1"    ;
	// NB2_4 acts as the switch for the per-category user list and NB2_5 holds that list.
	NB1_1= NB.Read2(NB1_ID,M,"NB2_4")  ;
	A= NB.Read2(NB1_ID,M,"NB2_5")  ;
    // If NB2_4 is anything other than "Y", the list is ignored and intLen stays false.
    if(NB1_1=="Y")
	{
     intLen= Str.IsIn(m_LoginName, A) ; 
	}
	
    // intLen is a membership flag, not a length; when it is false the general power check decides
    // the outcome.
    if(!intLen)
    {
     Potence  Potence=new Potence();
     Potence.Check_Power(lan_Type ,  m_LoginName,"32","ObraLix.aspx");
    }
  }
 
  /// <summary>
  /// Lists the pages of category NB1_ID; the permission check runs before any menu HTML is written.
  /// </summary>
  private void D1_1()
  {
   Url_Check();
   string NB1_1 ,M,NB1_ID;
   M= web.ck("M")   ;
   NB1_ID = web.ck("NB1_ID")   ; 
   NB1_1 = web.ck("NB1_1")   ; 

   Check(NB1_ID);
	 
   Admin_Menu Admin_Menu=new Admin_Menu();
   Admin_Menu.LoginName=m_LoginName;

   // Top, Begin, the table with Left, the content call, then End must stay in this order because
   // each call writes its HTML in sequence.
   Admin_Menu.Top();
   Admin_Menu.Begin();
   web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
   web.Write("<tr>");
   web.Write("<td width=200 valign=top class=left_td>");
   Admin_Menu.Left();
   web.Write("</td>");
   web.Write("<td align=center width=80% valign=top class=left_td_right>");
   this.List(NB1_ID,NB1_1,M);
   web.Write("</td>");
   web.Write("</tr>");
   web.Write("</table>");
   Admin_Menu.End();
  }
  
   /// <summary>
   /// Shows the form for adding a page to NB1_ID, inside the same layout as D1_1.
   /// </summary>
   private void D1_2()   
   {
   Url_Check();
    string NB1_1 ,M,NB1_ID;
   M= web.ck("M")   ;
   NB1_ID = web.ck("NB1_ID")   ; 
   NB1_1 = web.ck("NB1_1")   ; 
   Check(NB1_ID);
   Admin_Menu Admin_Menu=new Admin_Menu();
   Admin_Menu.LoginName=m_LoginName;

   Admin_Menu.Top();
   Admin_Menu.Begin();
   web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
   web.Write("<tr>");
   web.Write("<td width=200 valign=top class=left_td>");
   Admin_Menu.Left();
   web.Write("</td>");
   web.Write("<td align=center width=80% valign=top class=left_td_right>");
   this.Create(NB1_ID,NB1_1,M);
   web.Write("</td>");
   web.Write("</tr>");
   web.Write("</table>");
   Admin_Menu.End();
   }

   /// <summary>
   /// Saves a new page from the Create form and returns to the page list.
   /// </summary>
   private void D1_3()  //保存
   {
   Url_Check();
   Str Str=new Str(); 
   string NB1_ID,NB1_1,M; 
    string Code1_ID,Code1_1,Code1_2,Code1_3; 
    NB1_ID=web.cfm("NB1_ID");
    NB1_1= web.cfm("NB1_1") ; 
	M=web.cfm("M");
	Code1_1=web.cfm("Code1_1");
	Code1_2=web.cfm("Code1_2");
	Code1_3=web.cfm("Code1_3");
 
    // The page number must be non-empty and numeric and the category must be given; otherwise the
    // user is sent back to the D1_2 form with the same M, NB1_ID and NB1_1.
    if(Code1_2=="" || !Str.IsNum(Code1_2) || NB1_ID=="")
    {
     web.GoTo("ObraLix.aspx?We=Admin_MB&A=D1_2&M="+M+"&NB1_ID="+NB1_ID+"&NB1_1="+NB1_1);
    }
    Check(NB1_ID);
	// Add writes an alert and ends the response when the type and number pair already exists, so
	// the redirect below only follows a successful insert.
	this.Add(NB1_ID,Code1_1,Code1_2,Code1_3);
	web.GoTo("ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_1="+NB1_1+"&NB1_ID="+NB1_ID);
   }

   /// <summary>
   /// Lists the templates of page Code1_ID; no Check here because Code_List looks up the owning
   /// category and checks it.
   /// </summary>
   private void D1_4()
   { 
      Url_Check();
      string Code1_ID,NB1_1 ,M;
      M= web.ck("M")   ;
      Code1_ID=web.ck("Code1_ID") ; 
      NB1_1 = web.ck("NB1_1")   ; 
      Admin_Menu Admin_Menu=new Admin_Menu();
      Admin_Menu.LoginName=m_LoginName;

      Admin_Menu.Top();
      Admin_Menu.Begin();
      web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
      web.Write("<tr>");
      web.Write("<td width=200 valign=top class=left_td>");
      Admin_Menu.Left();
      web.Write("</td>");
      web.Write("<td align=center width=80% valign=top class=left_td_right>");
      Code_List(Code1_ID,NB1_1,M);
      web.Write("</td>");
      web.Write("</tr>");
      web.Write("</table>");
      Admin_Menu.End();
   }

   /// <summary>
   /// Shows the new-template form for page Code1_ID; Design looks up the owning category and checks
   /// it.
   /// </summary>
   private void D1_5()   //添加模版
   {
   Url_Check();
  
    string Code1_ID,NB1_1 ,M;
    M= web.ck("M")   ;
    Code1_ID=web.ck("Code1_ID") ; 
    NB1_1 = web.ck("NB1_1")   ; 
	 
    Admin_Menu Admin_Menu=new Admin_Menu();
    Admin_Menu.LoginName=m_LoginName;

    Admin_Menu.Top();
    Admin_Menu.Begin();
    web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
    web.Write("<tr>");
    web.Write("<td width=200 valign=top class=left_td>");
    Admin_Menu.Left();
    web.Write("</td>");
    web.Write("<td align=center width=80% valign=top class=left_td_right>");
    Design(Code1_ID,NB1_1,M);
    web.Write("</td>");
    web.Write("</tr>");
    web.Write("</table>");
    Admin_Menu.End();
   }
  
   /// <summary>
   /// Saves a new template posted by the Design form, then returns to the template list of that
   /// page.
   /// </summary>
   private void D1_6()  //保存
   {
   Url_Check();
   string Code1_ID,Code2_1,Code2_2,Code2_3,Code2_5,Code2_6,Code2_7,M; 
   string NB1_1 =web.cfa("NB1_1") ; 
	M= web.cfa("M")  ;
   Code1_ID= web.cfa("Code1_ID"); 
   Code2_1 = web.cfa("Code2_1") ;  
   Code2_3 = web.cfa("Code2_3"); 
   // New templates always start with status "0", the value Code_List shows as the 停用 link that
   // leads to D2_0.
   Code2_2="0";
   Code2_5 = web.cfa("Code2_5") ;  
   Code2_6 = web.cfa("Code2_6") ;  
   Code2_7=web.cfa("Code2_7"); 

   // Both the page id and the style code are required; an empty one ends the response before any
   // database access.
   if(Code1_ID=="")
   {web.WriteEnd();}
   if(Code2_7=="")
   {web.WriteEnd();}

   string strSQL,NB1_ID;
   DB DB=new DB();
   // The owning category comes from the page record, so the permission check follows the stored
   // category rather than anything the form posted.
   strSQL="select * from QuaroLin_Code1 where Code1_ID="+SafeID(Code1_ID);
   NB1_ID= DB.Read(strSQL,"QuaroLin_Code1", "NB1_ID");
   Check(NB1_ID);
   this.Design_Save(Code1_ID,Code2_1,Code2_2,Code2_3,Code2_5,Code2_6,Code2_7);
   web.GoTo("ObraLix.aspx?We=Admin_MB&A=D1_4&M="+M+"&NB1_1="+NB1_1+"&Code1_ID="+Code1_ID);
   }

   /// <summary>
   /// Deletes one template; the owning category is found through a subquery from Code2_ID, and
   /// Code1_ID is only carried into the redirect.
   /// </summary>
   private void D1_7()  //删除
   {
   Url_Check();
   string Code1_ID,Code2_ID; 
   string NB1_1=web.ck("NB1_1");
   string M=web.ck("M");
   Code1_ID=web.cka("Code1_ID"); 
   Code2_ID=web.cka("Code2_ID"); 
   
    if(Code2_ID=="" || Code1_ID=="")
   {
   web.Write("<script>alert('非法操作！');window.history.go(-1)</script>");
   web.WriteEnd();
   }

   string strSQL,NB1_ID;
   DB DB=new DB();
   strSQL="select * from QuaroLin_Code1 where Code1_ID=(select Code1_ID from QuaroLin_Code2 where Code2_ID="+SafeID(Code2_ID)+")";
   NB1_ID= DB.Read(strSQL,"QuaroLin_Code1", "NB1_ID");
   Check(NB1_ID);
 
   this.Del(Code2_ID);
     web.GoTo("ObraLix.aspx?We=Admin_MB&A=D1_4&M="+M+"&NB1_1="+NB1_1+"&Code1_ID="+Code1_ID);
   }

   /// <summary>
   /// Shows the edit form for one template; the alert goes back two history steps.
   /// </summary>
   private void D1_8()  //修改
   {
   Url_Check();
  
     string  NB1_1,Code2_ID,M;
    M= web.ck("M")   ;
	Code2_ID= web.ck("Code2_ID") ; 
    NB1_1 = web.ck("NB1_1")   ; 

   if(Code2_ID=="")
   {
       web.Write("<script>alert('非法操作！');window.history.go(-2)</script>");
	   web.WriteEnd();
   }

  Admin_Menu Admin_Menu=new Admin_Menu();
  Admin_Menu.LoginName=m_LoginName;

  Admin_Menu.Top();
  Admin_Menu.Begin();
  web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
  web.Write("<tr>");
  web.Write("<td width=200 valign=top class=left_td>");
  Admin_Menu.Left();
  web.Write("</td>");
  web.Write("<td align=center width=80% valign=top class=left_td_right>");
  Code_Edit(Code2_ID ,NB1_1,M);
  web.Write("</td>");
  web.Write("</tr>");
  web.Write("</table>");
  Admin_Menu.End();
   }

   /// <summary>
   /// Saves the template edit form; Code_Save looks up and checks the owning category itself.
   /// </summary>
   private void D1_9()  //修改保存
   {
   Url_Check();
   string NB1_ID, NB1_1,Code1_ID,Code2_ID,Code2_1,Code2_3,Code2_5,Code2_6,Code2_7,M,CtrlS;
   NB1_1 = web.cf("NB1_1")   ; 
   M= web.cf("M") ;
   string CtrlS2=web.cf("CtrlS");
   Code1_ID= web.cfa("Code1_ID");
   Code2_ID= web.cfa("Code2_ID");  

   Code2_1 = web.cfa("Code2_1")  ;  
   Code2_3 = web.cfa("Code2_3")  ;  
   Code2_5 = web.cfa("Code2_5")  ;  
   Code2_6 = web.cfa("Code2_6")  ;  
   Code2_7 = web.cfa("Code2_7")  ;  

   // Template id, page id and style code are all required before saving.
   if(Code2_ID=="" || Code1_ID=="" || Code2_7=="")
   {
   web.Write("<script>alert('非法操作！');window.history.go(-1)</script>");
   web.WriteEnd();
   }

   this.Code_Save(Code1_ID, Code2_ID, Code2_1,Code2_3,Code2_5,Code2_6,Code2_7);
   // CtrlS is "Y" only when the Ctrl+S script in Code_Edit posted the form into its "temp" target;
   // then the reply writes a script that updates the parent page's MSG element instead of
   // redirecting, so the editor stays open.
   if(CtrlS2=="Y")
   {
   web.Write("<script>try{parent.document.all.MSG.innerHTML='<font color=blue>存盘完毕!</font>';}catch(e){};</script>");
   }else
   {           
   web.GoTo("ObraLix.aspx?We=Admin_MB&A=D1_4&M="+M+"&NB1_1="+NB1_1+"&Code1_ID="+Code1_ID);
   }
   }

   /// <summary>
   /// Makes the chosen template the active one for its page, language and style; Stop does the
   /// lookup and the permission check.
   /// </summary>
   private void D2_0()  //模版管理 标签设置停用
   {
   Url_Check();
   string Code1_ID,Code2_ID,M,NB1_ID,NB1_1 ;

   NB1_1=web.ck("NB1_1");
   M = web.ck("M")             ; 
   Code1_ID=web.cka("Code1_ID")  ; 
   Code2_ID=web.cka("Code2_ID")  ;  

   if(Code2_ID=="" || Code1_ID=="")
   {
		   web.Write("<script>alert('非法操作！');window.history.go(-1)</script>");
		   web.WriteEnd();
   }
   
   this.Stop(Code1_ID,Code2_ID);
    web.GoTo("ObraLix.aspx?We=Admin_MB&A=D1_4&M="+M+"&NB1_1="+NB1_1+"&Code1_ID="+Code1_ID);

   }
   /// <summary>
   /// Duplicates one template through Copy; only Code2_ID is required, and Code1_ID is only used
   /// for the redirect.
   /// </summary>
   private void D2_1()  //模版管理 备份
   {
   Url_Check();
   string Code1_ID,Code2_ID,M,NB1_ID,NB1_1 ;
   NB1_1=web.ck("NB1_1");
   M =  web.ck("M")             ; 
   Code1_ID=web.cka("Code1_ID")  ; 
   Code2_ID=web.cka("Code2_ID")  ;  
   

   if(Code2_ID=="")
   {
		   web.Write("<script>alert('非法操作！');window.history.go(-1)</script>");
		   web.WriteEnd();
   }

   this.Copy(Code2_ID);
   web.GoTo("ObraLix.aspx?We=Admin_MB&A=D1_4&M="+M+"&NB1_1="+NB1_1+"&Code1_ID="+Code1_ID);

   }

   /// <summary>
   /// Runs the batch action chosen on the page list: Sel picks delete, edit or move and Code1_ID
   /// carries the ticked page ids.
   /// </summary>
   private void D2_2()  //模版管理 批量处理
   {
   Url_Check();
  
    string Sel,Code1_ID,NB1_ID,M,NB1_1 ;
					  
	Sel     = web.cfa("Sel")  ; 
    Code1_ID=web.cfa("Code1_ID")  ; 
    NB1_ID=web.cfm("NB1_ID");
   M = web.cf("M")             ; 
   NB1_1= web.cf("NB1_1")   ; 
   // With no pages ticked, the alert goes back two history steps.
   if(Code1_ID=="")
   {
		   web.Write("<script>alert('选择操作！');window.history.go(-2)</script>");
		   web.WriteEnd();
   }

  Admin_Menu Admin_Menu=new Admin_Menu();
  Admin_Menu.LoginName=m_LoginName;

  Admin_Menu.Top();
  Admin_Menu.Begin();
  web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
  web.Write("<tr>");
  web.Write("<td width=200 valign=top class=left_td>");
  Admin_Menu.Left();
  web.Write("</td>");
  web.Write("<td align=center width=80% valign=top class=left_td_right>");
  // Admin redirects for delete, or renders the edit or move form inside this layout for the other
  // choices.
  this.Admin(Code1_ID,Sel,NB1_ID,NB1_1,M);
  web.Write("</td>");
  web.Write("</tr>");
  web.Write("</table>");
  Admin_Menu.End();
   }
   
   /// <summary>
   /// Saves the page edit form rendered by the four-argument Code1_Edit.
   /// </summary>
   private void D2_3()  //更新模板编辑
   {
   Url_Check();
   string NB1_ID,NB1_1,Code1_ID,Code1_1,Code1_2,Code1_3,M;
    NB1_1 = web.cf("NB1_1")   ; 
	NB1_ID=web.cf("NB1_ID")   ; 
	M= web.cf("M")   ;
    Code1_ID= web.cf("Code1_ID") ; 
    Code1_1 = web.cf("Code1_1")  ;  
    Code1_2 = web.cf("Code1_2")  ;  
    Code1_3 = web.cf("Code1_3")  ;  

   if(Code1_ID=="")
   {
		   web.Write("<script>alert('非法操作！');window.history.go(-1)</script>");
		   web.WriteEnd();
   }
   // Checks the category posted with the form before the update.
   Check(NB1_ID);
   Code1_Edit(Code1_ID,Code1_1,Code1_2,Code1_3,NB1_ID,NB1_1,M)     ;
	web.GoTo("ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_1="+NB1_1+"&NB1_ID="+NB1_ID+"&Code1_ID="+Code1_ID);
   }

   /// <summary>
   /// Moves the ticked pages to the category posted from the move form built in Admin.
   /// </summary>
   private void D2_4()  //更新模板移动
   {
   Url_Check();
   string NB1_ID, NB1_1,Code1_ID,M;
    NB1_1 = web.cf("NB1_1")   ; 
   NB1_ID=web.cf("NB1_ID")   ; 
   M= web.cf("M")   ;
    Code1_ID= web.cf("Code1_ID") ; 
    
   if(Code1_ID=="")
   {
		   web.Write("<script>window.history.go(-1)</script>");
		   web.WriteEnd();
   }
   // The permission check is on the destination category NB1_ID.
   Check(NB1_ID);
	
  // Code1_ID may be a comma list here, so several pages move in one update.
  Code1_Move(Code1_ID, NB1_ID);

    web.GoTo("ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_1="+NB1_1+"&NB1_ID="+NB1_ID+"&Code1_ID="+Code1_ID);

   }

 //公开方法

   public void Create(string NB1_ID, string NB1_1, string M )
   {
 	   // Renders the new-page form: a breadcrumb to the parent and current category, links to
 	   // child categories, fields for name and number, and one radio button per page type.
 	   MB MB=new MB();
       NB NB=new NB();
	    string NB1_2,Subs,Supers,SuperID;
		Supers="";  Subs="";  SuperID="";
		NB1_2=NB.Read(NB1_ID,"NB1_2");
        SuperID= NB.ParentID(NB1_ID);
        Supers= NB.Read( SuperID,"NB1_2");
        Subs=NB.SubID_All(NB1_ID);  
        string S=Subs;
        string[] Subss =S.Split(',');
        int Row=Subss.Length;

         web.Write("<script src=js/quarolin.js></script>");
            web.Write ("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
            web.Write ("<table width=100% class=bg5>"); 
			web.Write ("<tr class=bg1>"); 
                web.Write ("<td>"); 
                web.Write ("<table width=100% >"); 
				web.Write ("<tr><td>"); 
		        web.Write ("类型 > "); 
		         web.Write ("<a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+SuperID+"&NB1_1="+NB1_1+" >"+Supers+"</a>");
			    // A node that is its own parent is shown once in the breadcrumb rather than twice.
			    if(SuperID != NB1_ID)
				{
				 web.Write ( " > <a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+NB1_ID+"&NB1_1="+NB1_1+" >"+NB1_2+"</a> ");
				}
		         web.Write (" > <a href=ObraLix.aspx?We=Admin_MB&A=D1_2&M="+M+"&NB1_ID="+NB1_ID+"&NB1_1="+NB1_1+"   >添加新网页</a>");
				 web.Write ("</td></tr>"); 
                 web.Write ("</table>"); 
                 web.Write ("</td>"); 
                 web.Write ("</tr>"); 
                 web.Write ("<tr>"); 
                 web.Write ("<td>"); 
                 web.Write ("<table>"); 
			      web.Write ("<tr>"); 
				  for(int i=0;i<Row;i++)
				  {
				  Subs=Subss[i].ToString();
                    // Empty entries from splitting the child id list, such as after a trailing
                    // comma, produce no cell.
                    if(Subs !="")
					{
					NB1_2= NB.Read(Subs,"NB1_2");
			      web.Write ("<td>"); 
					web.Write ("<img src="+CssUrl+"/img/open.gif align=absmiddle > <a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+Subs+"&NB1_1="+NB1_1+" >"+NB1_2+"</a>");
				        web.Write ("</td>"); 
					}
				}
                 web.Write ("</tr>"); 
		 web.Write ("</table>"); 
		 web.Write ("</td>"); 
		 web.Write ("</tr>");
				
                 
			 web.Write ("<tr class=bg5>");  
	           web.Write ("<td>"); 
               web.Write ("<table width=100%  ID=CC>"); 
               web.Write ("<tr><td height=4 colspan=8></td></tr>"); 
					web.Write ("<tr><td height=1 colspan=8 bgcolor=#888888></td></tr>"); 
               web.Write ("<tr><td height=4 colspan=8></td></tr>"); 
				 web.Write ("<tr><td colspan=8 align=center class=bg7>添加新页面</td></tr>");
				 web.Write ("<tr><td align=right>页面名称</td><td><input type=text name=Code1_3 value='' maxlength=50 size=50> </td></tr>");
				 web.Write ("<tr><td align=right>页面编码</td><td><input type=text name=Code1_2 value='' maxlength=3 size=4 onKeyPress=isnum()>帮助：只能填数字，100以内的页码作为系统专用，自定义的页面请使用大于100小于999的页码</td></tr>");
             web.Write ("<tr><td align=right valign=top>页面所属</td>"); 
             web.Write ("<td valign=top>"); 
                    int NB1_MaxNum=0;   string mm="";
					int Num=1;
					Num=0;
					NB1_MaxNum=MB.TypeNum;
					web.Write ("<table width=100% cellspacing=1 class=bg1>"); 
					// The loop is inclusive, so MB.TypeNum of 9 gives ten radios; Num opens a row
					// at 0 and closes it after seven cells, which gives rows of seven.
					for(int i=0;i<=NB1_MaxNum;i++)
					{
					mm=i.ToString();
					if(Num<1){
			    web.Write ("<tr>"); 
					}
			       web.Write ("<td>"); 
                        web.Write ("<input type=radio name=Code1_1 value='"+mm+"' >"+MB.Name((mbType)i)+""); 
						web.Write ("</td>"); 
					Num++;
					 if(Num>6){
					 Num=0;
			     web.Write ("</tr>"); 
				 }
					}
						  web.Write ("</table>"); 
              web.Write ("</td>"); 
              web.Write ("</tr>"); 
               web.Write ("<tr><td height=4 colspan=8></td></tr>"); 
					web.Write ("<tr><td height=1 colspan=8 bgcolor=#888888></td></tr>"); 
              web.Write ("<tr><td height=4 colspan=8 ></td></tr>"); 
              web.Write ("<tr>"); 
              web.Write ("<td align=center colspan=2>"); 
              web.Write ("<input type=hidden name=M value='"+M+"'>"); 
              web.Write ("<input type=hidden name=NB1_1 value='"+NB1_1+"'>"); 
              // These hidden fields route the submit through ObraLix.aspx to Admin_MB action D1_3
              // with the category and menu state.
              web.Write ("<input type=hidden name=A value='D1_3'>"); 
              web.Write ("<input type=hidden name=We value='Admin_MB'>"); 
              web.Write ("<input type=hidden name=NB1_ID value='"+NB1_ID+"'>"); 
              web.Write ("<input type=submit value=' 确 定 '>&nbsp;&nbsp;"); 
              web.Write (" <br><br>"); 
              web.Write ("</td>"); 
              web.Write ("</tr>"); 
               web.Write ("</table>"); 
               web.Write ("</td>"); 
               web.Write ("</tr>"); 
               web.Write ("</table>"); 
               web.Write ("</form>"); 
                web.Write ("<script>"); 
                web.Write ("function ck()"); 
                web.Write ("{"); 
				// The client check blocks the submit unless the name passes Txt2, the number
				// passes Num and a page type radio is ticked; those helpers are expected from
				// js/quarolin.js.
				web.Write ("if(Txt2(document.L.Code1_3.value)==0) {document.L.Code1_3.select(); return false;}"); 
                web.Write ("if(Num(document.L.Code1_2.value)==0) {document.L.Code1_2.select(); return false;}"); 
                web.Write ("if(Checked('L','Code1_1')==0) { return false;}"); 
                web.Write ("}"); 
                web.Write ("</script>"); 
   }


   /// <summary>
   /// Inserts a page only when no existing row has the same type Code1_1 and number Code1_2
   /// anywhere in the table; otherwise alerts and ends the response.
   /// </summary>
   public void Add(string NB1_ID,string Code1_1,string Code1_2,string Code1_3 )
   {
   DB DB =new DB();
   string strSQL;
   string tb="QuaroLin_Code1";
   // The duplicate test ignores the category, so the same type and number under another category
   // also counts as a clash.
   strSQL = "select * from QuaroLin_Code1 where Code1_1='"+SqlText(Code1_1)+"' and  Code1_2='"+SqlText(Code1_2)+"'";
   if(DB.IsNull(strSQL,tb))
   {
   // NB1_ID goes in unquoted after SafeID, so it must be a numeric id.
   strSQL= "insert into QuaroLin_Code1(Code1_1,Code1_2,Code1_3,NB1_ID) values('"+SqlText(Code1_1)+"','"+SqlText(Code1_2)+"','"+SqlText(Code1_3)+"',"+SafeID(NB1_ID)+")";
       DB.Write  (strSQL,tb); 
	   return;
   }else
   {
   web.Write ("<script>alert('已有相同模编号的版存在！');window.history.go(-1)</script>"); 
   web.WriteEnd();
   }
   }

   /// <summary>
   /// Renders the paged list of pages in category NB1_ID inside a form that posts batch actions to
   /// D2_2; an empty NB1_ID renders nothing.
   /// </summary>
   public void List(string NB1_ID, string NB1_1,string M)
   {
	if(NB1_ID=="")
	{return;}
     NB NB=new NB();

	    string NB1_2,Subs,Supers,SuperID;
		NB1_2=NB.Read(NB1_ID,"NB1_2");
        SuperID= NB.ParentID(NB1_ID);
        Supers= NB.Read( SuperID,"NB1_2");

         web.Write ("<script src=js/quarolin.js></script>");
            web.Write ("<form name=Reg method=post action='ObraLix.aspx' onsubmit=return(Ck2())>");
            web.Write ("<table width=100% class=bg5>"); 
			web.Write ("<tr class=bg1>"); 
                web.Write ("<td>"); 
                web.Write ("<table width=100% >"); 
				web.Write ("<tr><td>"); 
 		        web.Write ( "类型:"+NB.Name(NB1_1)+" > "); 
			    // Fixed link to the category settings in Admin_NB.
			    web.Write ("<a href=ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,5&NB1_1=0 >类别设置</a> > ");
		         web.Write ("<a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+SuperID+"&NB1_1="+NB1_1+" >"+Supers+"</a>");
			    if(SuperID != NB1_ID)
				{
				 web.Write ( " > <a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+NB1_ID+"&NB1_1="+NB1_1+" >"+NB1_2+"</a> ");
				}
		         web.Write (" > <a href=ObraLix.aspx?We=Admin_MB&A=D1_2&M="+M+"&NB1_ID="+NB1_ID+"&NB1_1="+NB1_1+"   >添加新网页</a>");
				 web.Write ("</td></tr>"); 
                 web.Write ("</table>"); 
                 web.Write ("</td>"); 
                 web.Write ("</tr>"); 
                 web.Write ("<tr>"); 
                 web.Write ("<td>"); 
                 web.Write ("<table>"); 
			      web.Write ("<tr>"); 
                  Subs=NB.SubID_All(NB1_ID);  
                  string S=Subs;
                  string[] Subss =S.Split(',');
                  int Row=Subss.Length;
                  Subs="";
				  for(int i=0;i<Row;i++)
				  {
					Subs=Subss[i].ToString();
                    if(Subs !="")
					{
			      web.Write ("<td><img src="+CssUrl+"/img/open.gif align=absmiddle > <a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+Subs+"&NB1_1="+NB1_1+" >"+NB.Read(Subs,"NB1_2")+"</a>&nbsp;&nbsp;</td>"); 
					}
				}
                 web.Write ("</tr>"); 
		 web.Write ("</table>"); 
		 web.Write ("</td>"); 
		 web.Write ("</tr>"); 
		 web.Write ("</table>"); 

            web.Write ("<table width=100% class=bg1 cellspacing=1>"); 
              web.Write ("<tr align=center height=25 class=bg7>"); 
              web.Write ("<td colspan=2 >ID</td>"); 
              web.Write ("<td>网页名称</td><td>网页编码</td>"); 
              web.Write ("<td>所属类别</td>"); 
              web.Write ("<td>前台调用方法</td>"); 
              web.Write ("</tr>"); 

                web.Write ("<link rel=stylesheet href="+CssUrl+"/Page.css type=text/css>"); 
			   string tbn,cn, strSQL;
               tbn="QuaroLin_Code1";
			   cn   = "" ;
               dbType dbt=default(dbType);
               Road Road=new Road();
               // Road.Read reports the database type and connection string for this table; they
               // decide which reader method runs below.
               Road.Read(tbn,ref dbt,ref cn); //读取数据库路径及库类型

               DB DB =new DB();

 
               PageBelrinia Page = new PageBelrinia();
 
               strSQL= "select count(*) as c from "+tbn+" where NB1_ID="+SafeID(NB1_ID);
               // The row count for this category drives paging.
               int Max=DB.Max(strSQL,tbn);
               Page.MaxDr=Max;

               Page.Url="D1_1&We=Admin_MB&M="+M+"&NB1_1="+NB1_1+"&NB1_ID="+NB1_ID;

               Page.PageNum=30;
               int NextPage=1;
               // A value that makes Convert.ToInt16 throw, such as an empty or non-numeric string
               // or a number above 32767, leaves the page number at 1.
               string strJs=web.ck("NextPage");
               try
               {
               NextPage = Convert.ToInt16(strJs);
               }catch (Exception) {}

               int NextPageInput=1;
               strJs=web.ck("NextPageInput");
               try
               {
               NextPageInput = Convert.ToInt16(strJs);
               }catch (Exception){}
 
                

               strJs=web.ck("NextPageInputYN");
               Page.NextPage=NextPage;
               Page.NextPageInput=NextPageInput;
               Page.NextPageInputYN=strJs;

               Page.Init(); 
               // With no pages in the category the user is sent straight to the add-page form.
               if(Page.MaxDr<1){
				   web.GoTo("ObraLix.aspx?We=Admin_MB&A=D1_2&M="+M+"&NB1_ID="+NB1_ID+"&NB1_1="+NB1_1);
			   }
               // Fetches the first EndDr rows and lets the reader skip BeginDr of them; if Init
               // gives 30 and 60, rows 31 to 60 are shown.
               strSQL="select top "+Page.EndDr+" * from "+tbn+" where NB1_ID="+SafeID(NB1_ID)+" order by Code1_ID";
			   // Any database type other than Access or MSSQL renders no rows.
			   switch(dbt)
			   {
				case 	dbType.Access:
					    List_MDB(strSQL,cn,Page.BeginDr,Page.EndDr,NB1_1,M);
				break;
			   case dbType.MSSQL:   
					     List_SQL(strSQL,cn,Page.BeginDr,Page.EndDr,NB1_1,M);                 
				break;
			   default:break;
			  }


              web.Write ("<tr class=bg5>");  
	             web.Write ("<td colspan=18>");  
                 web.Write ("<table width=100% >");  
				   web.Write ("<tr align=center>");  
                   // The bottom row stays inside the Reg form, so the ticked Code1_ID boxes from
                   // each row and the Sel choice are posted together.
                   web.Write ("<td><input type=checkbox name=chkall onclick=CheckAll(this.form)>全选</td>");  
                   web.Write ("<td><input type=radio name=Sel value='1'>删除</td>");  
                   web.Write ("<td><input type=radio name=Sel value='2'>修改</td>");  
                   web.Write ("<td><input type=radio name=Sel value='3'>移动</td>");  
                   web.Write ("<td><input type=hidden name=NB1_ID value='"+NB1_ID+"'></td>");  
                   web.Write ("<td>");  
                   web.Write ("<input type=hidden name=A value='D2_2'>"); 
                   web.Write ("<input type=hidden name=We value='Admin_MB'>"); 
                   web.Write ("<input type=hidden name=M value='"+M+"'>"); 
                   web.Write ("<input type=hidden name=NB1_1 value='"+NB1_1+"'>"); 
                   web.Write ("</td>"); 
                   web.Write ("<td width=70% align=right><input type=submit value=' 执 行 '></td>");  
				   web.Write ("</tr>");  
				 web.Write ("</table>");  
	           web.Write ("</td></tr>"); 
             web.Write ("</table>");  
             web.Write ("</form>");  
             web.Write (Page.Code("Down"));  
					web.Write ("<script>"); 
				  web.Write ("function Ck2()"); 
				  web.Write ("{"); 
				 // Ck2 blocks the submit unless at least one Code1_ID box and one Sel radio are
				 // ticked.
				 web.Write ("n=Reg.elements.length;S=0;"); 
				 web.Write ("for(i=0;i<n;i++){if(Reg.elements[i].name=='Code1_ID'){if(Reg.elements[i].checked==true){S++;}}}"); 
				  web.Write ("if(S<1){return false;}"); 
				 web.Write ("S=0;"); 
				 web.Write ("for(i=0;i<n;i++){if(Reg.elements[i].name=='Sel'){if(Reg.elements[i].checked==true){S++;}}}"); 
				  web.Write ("if(S<1){return false;}"); 
				  web.Write ("}"); 
					web.Write ("</script>"); 
   }

   /// <summary>
   /// Checks the category, then handles Sel "1" delete, "2" edit or "3" move for the posted page
   /// ids; other values do nothing.
   /// </summary>
   public void Admin(string Code1_ID,string Sel,string NB1_ID, string NB1_1,string M)
   {
    Check(NB1_ID);
	string[] arrSel=Code1_ID.Split(',');
     MB MB=new MB();
		switch(Sel)
	    {
		case "1":  
			         // Delete passes the whole comma list to both Code1_Del and MB.Clear, then
			         // returns to the page list.
			         Code1_Del(Code1_ID);
		             MB.Clear(Code1_ID);
					 web.GoTo("ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_1="+NB1_1+"&&NB1_ID="+NB1_ID);
    			 break;   
		// Edit uses only the first ticked id, so "7,9" edits page 7.
		case "2":  Code1_Edit(arrSel[0].ToString(),NB1_ID,NB1_1, M);
			break;   
		case "3":  
				  // Builds the hidden fields and submit button for a form posting to D2_4 with the
				  // full id list, which Admin_NB.List places under its category chooser.
				  StringBuilder SB=new StringBuilder();
				SB.Append ("<table width=100% >"); 
				SB.Append ("<tr align=center>"); 
				SB.Append ("<td>");
				SB.Append ("<input type=hidden name=M value='"+M+"'>"); 
				SB.Append ("<input type=hidden name=A value='D2_4'>"); 
				SB.Append ("<input type=hidden name=We value='Admin_MB'>"); 
				SB.Append ("<input type=radio name=Sel value='3' checked style=display:none>"); 
				SB.Append ("</td>");
				SB.Append ("<td><input type=hidden name=NB1_1 value='"+NB1_1+"'></td>"); 
				SB.Append ("<td><input type=hidden name=Code1_ID value='"+Code1_ID+"'></td>"); 
				SB.Append ("<td width=30% align=right><input type=submit value=' 确 定 '></td>"); 
				SB.Append ("</tr>"); 
				SB.Append ("</table>"); 
				Admin_NB N=new Admin_NB();
				string NB1_ID2="radio";
				N.List(NB1_1, M, NB1_ID2,SB.ToString());
			break;   
		default: break;   
		}   
   }

   /// <summary>
   /// Deletes each page in the comma list whose templates DB.IsNull reports as empty; for the
   /// others it writes an alert and goes on with the next id.
   /// </summary>
   public void Code1_Del(string Code1_ID)
   {

   string strSQL2;
   string cn="",strSQL,C;
   string[] arr= Code1_ID.Split(',');
   int Num=arr.Length;
 
   DB DB=new DB();
   MB MB=new MB();

   StringBuilder B=new StringBuilder();
   string tbn="QuaroLin_Code1";
   dbType dbt=default(dbType);
   Road Road=new Road();
   // The database type picks between running each delete at once and sending one batch.
   Road.Read(tbn,ref dbt,ref cn);

   switch(dbt)
   {
    default:break;
	case dbType.Access: //目标数据库是MDB

	for(int a=0;a<Num;a++)
	{

	 // Each id passes through SafeID before it is placed in SQL.
	 C=SafeID(arr[a].ToString());
    
	 strSQL2="select * from QuaroLin_Code2 where Code1_ID="+C;

	 if(DB.IsNull(strSQL2,tbn))
	 {

	 // The page row and any rows of it in QuaroLin_Code2 are removed as two separate writes, then
	 // that page's cache entry is cleared.
	 strSQL="delete from QuaroLin_Code1 where Code1_ID="+C;
     DB.Write  (strSQL,tbn);
	 strSQL="delete from QuaroLin_Code2 where Code1_ID="+C;
     DB.Write  (strSQL,tbn);

	 MB.Clear(C);
	 }else
	 {
		web.Write ("<script>alert('里面还有模版存在，不能删除！ ')</script>");
	 }
	}    
	break;

	case dbType.MSSQL:   //// 目标数据库是SQL

	for(int a=0;a<Num;a++)
	{
	 C=SafeID(arr[a].ToString());
   
	 strSQL2="select * from QuaroLin_Code2 where Code1_ID="+C;

	 if(DB.IsNull(strSQL2,tbn))
	 {

	  // On MSSQL the statements are collected into one string and sent in a single write after the
	  // loop.
	  B.Append("delete from QuaroLin_Code1 where Code1_ID="+C);
      B.Append("\r\n");
	  B.Append("delete from QuaroLin_Code2 where Code1_ID="+C);
     MB.Clear(Code1_ID);
	 }else
	 {
		web.Write ("<script>alert('里面还有模版存在，不能删除！ ')</script>");
	 }
	}
        strSQL2=B.ToString();
		// Nothing is written when no page qualified for deletion.
		if(strSQL2 !="")
	 {DB.Write(strSQL2,tbn);}
	  B.Length=0;		
	break;
   }
}

   /// <summary>
   /// Renders the edit form for one page, prefilled from its record, with a form that posts to
   /// D2_3.
   /// </summary>
   private void Code1_Edit(string Code1_ID,string NB1_ID, string NB1_1,string M)
   {
   
   DB DB=new DB();
   MB MB=new MB();
   NB NB=new NB();
		  string tbn= "QuaroLin_Code1";
       string strSQL,NB1_2,Code1_1,Code1_2,Code1_3,Supers,SuperID,SubID_All,SubID_1;
       string[] arr= new string[5];
       for(int i=0;i<5;i++){arr[i]="";}
       strSQL="select * from QuaroLin_Code1 where Code1_ID="+SafeID(Code1_ID);
       // DB.Read fills arr in the order of the column list, so arr[1] to arr[3] hold type, number
       // and name.
       DB.Read( strSQL, tbn, "Code1_ID,Code1_1,Code1_2,Code1_3", ref arr);
       Code1_1=arr[1].ToString();
       Code1_2=arr[2].ToString();
       Code1_3=arr[3].ToString();
              
		// Checks the category handed in by the caller before showing the page's data.
		Check(NB1_ID);
   	 NB1_2=NB.Read(NB1_ID,"NB1_2");
     SubID_All=NB.Read(NB1_ID,"SubID");
	 SubID_1 = NB.Read(SubID_All,"NB1_2"); 
	 NB1_2=NB.Read(NB1_ID,"NB1_2"); 
    SuperID= NB.ParentID(NB1_ID);
    Supers= NB.Read( SuperID,"NB1_2");
    SubID_All=NB.SubID_All(NB1_ID);  
    string S=SubID_All;
    string[] Subss =S.Split(',');
    int Row=Subss.Length;

         web.Write("<script src=js/quarolin.js></script>");
            web.Write ("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>"); 
            web.Write ("<table width=100% class=bg5>"); 
			web.Write ("<tr class=bg1>"); 
                web.Write ("<td>"); 
                web.Write ("<table width=100% >"); 
				web.Write ("<tr><td>"); 
		        web.Write ("类型:"+NB.Name(NB1_1)+" > "); 
			    web.Write ("<a href=ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,5&NB1_1=0 >类别设置</a> > ");
		         web.Write ("<a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+SuperID+"&NB1_1="+NB1_1+" >"+Supers+"</a>");
			    if(SuperID != NB1_ID)
				{
				 web.Write ( " > <a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+NB1_ID+"&NB1_1="+NB1_1+" >"+NB1_2+"</a> ");
				}
		         web.Write (" > <a href=ObraLix.aspx?We=Admin_MB&A=D1_2&M="+M+"&NB1_ID="+NB1_ID+"&NB1_1="+NB1_1+"   >添加新网页</a>");
				 web.Write ("</td></tr>"); 
                 web.Write ("</table>"); 
                 web.Write ("</td>"); 
                 web.Write ("</tr>"); 
                 web.Write ("<tr>"); 
                 web.Write ("<td>"); 
                 web.Write ("<table>"); 
			      web.Write ("<tr>"); 
				  for(int i=0;i<Row;i++)
				  {
				  SubID_All=Subss[i].ToString();
                    if(SubID_All !="")
					{
					NB1_2= NB.Read(SubID_All,"NB1_2");
			      web.Write ("<td>"); 
					web.Write ("<img src="+CssUrl+"/img/open.gif align=absmiddle > <a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+SubID_All+"&NB1_1="+NB1_1+" >"+NB1_2+"</a>");
				        web.Write ("</td>"); 
					}
				}
                 web.Write ("</tr>"); 
		 web.Write ("</table>"); 
		 web.Write ("</td>"); 
		 web.Write ("</tr>"); 
		 web.Write ("</table>"); 
             web.Write ("<table width=100% >"); 
              web.Write ("<tr><td align=right>页面名称</td><td><input type=text name=Code1_3 value='"+Code1_3+"' maxlength=50 size=50> </td></tr>"); 
              web.Write ("<tr><td align=right>页面编码</td><td><input type=text name=Code1_2 value='"+Code1_2+"' maxlength=3 size=4 onKeyPress=isnum()>帮助：只能填数字，100以内的页码作为系统专用，自定义的页面请使用大于100小于999的页码</td></tr>"); 
              web.Write ("<tr><td align=right valign=top>页面所属</td>"); 
              web.Write ("<td valign=top>"); 
                    int NB1_MaxNum=0;int Num=0;  string mm="";
					NB1_MaxNum= MB.TypeNum;
					web.Write ("<table width=100% cellspacing=1 cellspadding=2 class=bg1>"); 
					// Same seven-per-row radio grid as Create, with the page's current type ticked
					// through web.Checked.
					for(int i=0;i<=NB1_MaxNum;i++)
					{
					mm=i.ToString();
					if(Num<1)
					{
			    web.Write ("<tr>"); 
					}
			       web.Write ("<td>"); 
                        web.Write ("<input type=radio name=Code1_1 value='"+mm+"' "+web.Checked(Code1_1,mm)+">"+MB.Name((mbType)i)+""); 
						web.Write ("</td>"); 
					    Num++;
					   if(Num>6){
					 Num=0;
			     web.Write ("</tr>"); 
				 }
					}
						  web.Write ("</table>"); 
              web.Write ("</td>"); 
              web.Write ("</tr>"); 
              web.Write ("<tr><td height=4 colspan=8><hr></td></tr>"); 
              web.Write ("<tr><td align=center colspan=2>"); 
              web.Write ("<input type=hidden name=A value='D2_3'>"); 
              web.Write ("<input type=hidden name=We value='Admin_MB'>"); 
              web.Write ("<input type=hidden name=NB1_ID value='"+NB1_ID+"'>"); 
              web.Write ("<input type=hidden name=NB1_1 value='"+NB1_1+"'>"); 
              web.Write ("<input type=hidden name=M value='"+M+"'>"); 
              // Code1_ID travels as a hidden field so D2_3 updates the same record.
              web.Write ("<input type=hidden name=Code1_ID value='"+Code1_ID+"'>"); 
              web.Write ("<input type=submit value=' 确 定 '>&nbsp;&nbsp;"); 
              web.Write (" <br><br></td></tr>"); 
               web.Write ("</table>"); 
               web.Write ("</form>"); 
                web.Write ("<script>"); 
                web.Write ("function ck()"); 
                web.Write ("{"); 
				web.Write ("if(Txt2(document.L.Code1_3.value)==0) {document.L.Code1_3.select(); return false;}"); 
                web.Write ("if(Num(document.L.Code1_2.value)==0) {document.L.Code1_2.select(); return false;}"); 
                web.Write ("if(Checked('L','Code1_1')==0) {return false;}"); 
                web.Write ("}"); 
                web.Write ("</script>"); 
   }

   /// <summary>
   /// Updates a page's type, number and name when no other row has the same three values, then
   /// clears the cache for the new type and number.
   /// </summary>
   public void Code1_Edit(string Code1_ID,string Code1_1, string Code1_2, string Code1_3, string NB1_ID, string NB1_1,string M)
   {
   	Str Str=new Str();
	DB DB =new DB();
    string strSQL;
	   string tbn= "QuaroLin_Code1";
        // A non-numeric number ends the response without a message.
        if(!Str.IsNum(Code1_2))  web.WriteEnd();
		// The clash test compares all three fields and skips the page's own id, so another row
		// with the same type and number but a different name does not block the update, unlike the
		// insert test in Add.
		strSQL= "select * from QuaroLin_Code1 where Code1_1='"+SqlText(Code1_1)+"' and  Code1_2='"+SqlText(Code1_2)+"' and  Code1_3='"+SqlText(Code1_3)+"' and Code1_ID<>"+SafeID(Code1_ID);
        if(DB.IsNull(strSQL,tbn))
		{
        strSQL= "update QuaroLin_Code1 set Code1_1='"+SqlText(Code1_1)+"',Code1_2='"+SqlText(Code1_2)+"',Code1_3='"+SqlText(Code1_3)+"' where Code1_ID="+SafeID(Code1_ID);
        DB.Write  (strSQL,tbn); 
		MB MB=new MB();
		MB.Clear(Code1_1,Code1_2);
		return;
		}else
		{
		web.Write ("<script>alert('已有相同记录');window.history.go(-1)</script>"); 
		web.WriteEnd();
		}
   }

   /// <summary>
   /// Moves every page in the comma list to category NB1_ID with one update, then clears their
   /// cache entries.
   /// </summary>
   public void Code1_Move(string Code1_ID, string NB1_ID)
   {
   DB DB=new DB();
   MB MB=new MB();
   string strSQL="";
   string tbn= "QuaroLin_Code1";
    // SafeID keeps the commas, so "4,7" becomes in(4,7).
    strSQL= "update QuaroLin_Code1 set NB1_ID='"+SafeID(NB1_ID)+"' where Code1_ID in("+SafeID(Code1_ID)+")" ; 
     DB.Write(strSQL,tbn);  
	 MB.Clear(Code1_ID);
   }

   /// <summary>
   /// Writes one page-list row: a checkbox in the outer form, id, name linking to the page's
   /// templates, number, type and a ready-made link text for the front end.
   /// </summary>
   private void List(string Code1_1, string Code1_2, string Code1_3, string Code1_ID, string NB1_1,string M)
   {
	MB MB=new MB();
	mbType tp = default(mbType);
	tp=(mbType)MB.ConvertToType(Code1_1);
	string Href="";
    Str Str=new Str();
    // Type "1" links to the DIY page with C1 and C2 set; types "3", "4" and "9" link to fixed
    // pages; "0", "10" and every other type get an empty link.
    switch(Code1_1)
    {
	case "0":
	case "10":
    break;
    case "1":  //查看DIY列表 
	Href="<a href=QuaroLin_DIY.aspx?C1="+Code1_1+"&C2="+Code1_2+" >"+Code1_3+"</a>";
	break;
	case "3":  //查看注册会员列表
	Href="<a href=TalvoRio.aspx>"+Code1_3+"</a>";
	break;
	case "4":  //查看BBS列表
	Href="<a href=SyvaZa.aspx>"+Code1_3+"</a>";
	break;
	case "9":  //设为首页
	Href="<a href=index.aspx>"+Code1_3+"</a>";
	break;
	default: break;
	}
	Href=Str.ConvertToHTM(Href)   ;              // 字符串转换HTML
	web.Write        ("<tr align=center class=bg5 height=20>");
    web.Write        ("<td><input type=checkbox name=Code1_ID value='"+Code1_ID+"'></td>"); 
    web.Write        ("<td>"+Code1_ID+"</td>"); 
    web.Write        ("<td align=left><a href=ObraLix.aspx?We=Admin_MB&A=D1_4&M="+M+"&NB1_1="+NB1_1+"&Code1_ID="+Code1_ID+" >"+Code1_3+"</a></td>"); 
    web.Write        ("<td>"+Code1_2+"</td>"); 
    web.Write        ("<td>( "+Code1_1+" ) "+MB.Name(tp)+"</td>"); 
    // The link text sits in an input box whose click selects it for copying.
    web.Write        ("<td><input size=65 value='"+Href+"' onclick=this.select()></td>"); 
    web.Write        ("</tr>"); 
 }

   /// <summary>
   /// Runs the page query on SQL Server, reads past the first BeginDr rows, and renders rows up to
   /// EndDr, stopping when the reader has no more.
   /// </summary>
   private void List_SQL(string strSQL, string dbConn, int BeginDr, int EndDr,string NB1_1,string M)
   {
       string Code1_ID, Code1_1,Code1_2,Code1_3;
	   SqlConnection Conn =new SqlConnection(dbConn);
       try
       {
       SqlCommand Comm =new SqlCommand(strSQL);
       Comm.Connection=Conn;
       Comm.Connection.Open();
       SqlDataReader DR =Comm.ExecuteReader();
       // Skipping rows this way needs the query to return at least EndDr rows in display order,
       // which the top and order by clauses in List provide.
       for(int i=0;i<BeginDr;i++)
       {
              DR.Read();
       }
       for(int i=BeginDr;i<EndDr;i++)
       {
        if(DR.Read())
          {
            Code1_ID    = DR["Code1_ID"].ToString();
            Code1_1 = DR["Code1_1"].ToString();
            Code1_2 = DR["Code1_2"].ToString();
            Code1_3 = DR["Code1_3"].ToString();
			List( Code1_1, Code1_2,  Code1_3, Code1_ID,NB1_1,M);
          }
       }
       Comm.Connection.Close();
       Conn.Close();
       }finally
	   {
       if( Conn != null){((IDisposable) Conn).Dispose();}
	   }
   }


   /// <summary>
   /// Same paging and rendering as List_SQL over an OleDb connection for Access.
   /// </summary>
   private void List_MDB(string strSQL, string dbConn, int BeginDr, int EndDr,string NB1_1,string M)
   {
       string Code1_ID, Code1_1,Code1_2,Code1_3;
       OleDbConnection Conn    =new OleDbConnection(dbConn);
       try
       {
       OleDbCommand Comm =new OleDbCommand(strSQL);
       Comm.Connection=Conn;
       Comm.Connection.Open();
       OleDbDataReader DR =Comm.ExecuteReader();
       for(int i=0;i<BeginDr;i++)
       {
              DR.Read();
       }
       for(int i=BeginDr;i<EndDr;i++)
       {
        if(DR.Read())
          {
            Code1_ID    = DR["Code1_ID"].ToString();
            Code1_1 = DR["Code1_1"].ToString();
            Code1_2 = DR["Code1_2"].ToString();
            Code1_3 = DR["Code1_3"].ToString();
			List(Code1_1, Code1_2,  Code1_3, Code1_ID,NB1_1,M);
          }
       }
       Comm.Connection.Close();
       Conn.Close();
       }finally
	   {
       if( Conn != null){((IDisposable) Conn).Dispose();}
	   }
  }

   /// <summary>
   /// Renders the paged template list of one page: breadcrumb, child categories, and rows from
   /// QuaroLin_Code2 ordered by language, style and id.
   /// </summary>
   public void Code_List(string Code1_ID, string NB1_1,string M)
   {
   DB DB=new DB();
   NB NB=new NB();
   string strSQL,NB1_ID,NB1_2,NB1_3,Supers,SuperID,Code1_2;
    string[] arr=new string[3]; arr[0]="";arr[1]="";arr[2]="";
       strSQL="select * from QuaroLin_Code1 where Code1_ID="+SafeID(Code1_ID);
       // The columns come back in the given order, so NB1_2 here holds the page name from Code1_3,
       // not a category name.
       DB.Read( strSQL,"QuaroLin_Code1", "NB1_ID,Code1_2,Code1_3", ref arr);
       NB1_ID=arr[0].ToString();
       Code1_2=arr[1].ToString();
       NB1_2 =arr[2].ToString();
   	// The category used for the permission check is the one stored on the page record.
   	Check( NB1_ID);
   	 NB1_3=NB.Read(NB1_ID,"NB1_2");
    SuperID= NB.ParentID(NB1_ID);
    Supers= NB.Read( SuperID,"NB1_2");
    // Child links here come from NB.SubNext, while the other screens use NB.SubID_All.
    string Subs=NB.SubNext(NB1_ID);  
    string S=Subs;
    string[] Subss =S.Split(',');
    int Row=Subss.Length;

         web.Write("<script src=js/quarolin.js></script>");
            web.Write ("<table width=100% class=bg5>"); 
			web.Write ("<tr class=bg1>"); 
                web.Write ("<td>"); 
                web.Write ("<table width=100% >"); 
				web.Write ("<tr><td>"); 
		        web.Write ("类型:"+NB.Name(NB1_1)+" > "); 
		         web.Write ("<a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+SuperID+"&NB1_1="+NB1_1+" >"+Supers+"</a>");
			    if(SuperID != NB1_ID)
				{
				 web.Write ( " > <a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+NB1_ID+"&NB1_1="+NB1_1+" >"+NB1_3+"</a> ");
				}
		         web.Write (" > <a href=ObraLix.aspx?We=Admin_MB&A=D1_4&M="+M+"&Code1_ID="+Code1_ID+"&NB1_1="+NB1_1+"   >"+NB1_2+" </a>");
		         web.Write (" > <a href=ObraLix.aspx?We=Admin_MB&A=D1_5&M="+M+"&Code1_ID="+Code1_ID+"&NB1_1="+NB1_1+"   >添加新模版</a>");
				 web.Write ("</td></tr>"); 
                 web.Write ("</table>"); 
                 web.Write ("</td>"); 
                 web.Write ("</tr>"); 
                 web.Write ("<tr>"); 
                 web.Write ("<td>"); 
                 web.Write ("<table>"); 
			      web.Write ("<tr>"); 
				  for(int i=0;i<Row;i++)
				  {
				  Subs=Subss[i].ToString();
                    if(Subs !="")
					{
			      web.Write ("<td>");
					web.Write ("<img src="+CssUrl+"/img/open.gif align=absmiddle > <a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+Subs+"&NB1_1="+NB1_1+" >"+NB.Read(Subs,"NB1_2")+"</a>&nbsp;&nbsp;");
				        web.Write ("</td>"); 
					}
				}
                 web.Write ("</tr>"); 
		 web.Write ("</table>"); 
		 web.Write ("</td>"); 
		 web.Write ("</tr>"); 
		 web.Write ("</table>"); 

            web.Write ("<table width=100% class=bg1 cellspacing=1>"); 
              web.Write ("<tr align=center height=25 class=bg7>"); 
              web.Write ("<td>语言种类</td>"); 
              web.Write ("<td>风格名称</td>"); 
              web.Write ("<td>状态</td>"); 
              web.Write ("<td>预览</td>"); 
              web.Write ("<td>最后更新时间</td>"); 
              web.Write ("<td>管理 / 操作</td>"); 
              web.Write ("</tr>"); 
                web.Write ("<link rel=stylesheet href="+CssUrl+"/Page.css type=text/css>"); 
               string tbn,cn;
               tbn="QuaroLin_Code2";
               cn   = "" ;
               dbType dbt=default(dbType);
               Road Road=new Road();
               Road.Read(tbn,ref dbt,ref cn); 

               PageBelrinia Page = new PageBelrinia();
 
               // Unlike List, an empty count does not redirect; the table is just written with no
               // rows.
               strSQL= "select count(*) as c from "+tbn+" where Code1_ID="+SafeID(Code1_ID);
               int Max=DB.Max(strSQL,tbn);
               Page.MaxDr=Max;

               Page.Url="D1_4&We=Admin_MB&M="+M+"&NB1_1="+NB1_1+"&Code1_ID="+Code1_ID;

               Page.PageNum=30;
               int NextPage=1;
               string strJs=web.ck("NextPage");
               try
               {
               NextPage = Convert.ToInt16(strJs);
               }catch (Exception){}

               int NextPageInput=1;
               strJs=web.ck("NextPageInput");
               try
               {
               NextPageInput = Convert.ToInt16(strJs);
               }catch (Exception){}
 
                

               strJs=web.ck("NextPageInputYN");
               Page.NextPage=NextPage;
               Page.NextPageInput=NextPageInput;
               Page.NextPageInputYN=strJs;

               Page.Init(); 

               // Ordering by Code2_6 then Code2_7 keeps the templates of one language and style
               // next to each other.
               strSQL="select top "+Page.EndDr+" * from "+tbn+" where Code1_ID="+SafeID(Code1_ID)+" order by Code2_6,Code2_7,Code2_ID";


			   switch(dbt)
			   {
				case 	dbType.Access:
					Code_List_MDB(Code1_ID,NB1_2, NB1_1,M,strSQL,Page.BeginDr,Page.EndDr,cn);
				break;
			   case dbType.MSSQL:   
					     Code_List_SQL(Code1_ID, NB1_2,NB1_1,M,strSQL,Page.BeginDr,Page.EndDr,cn);                 
				break;
			   default:break;
			  }
              
          web.Write ("</table>");  
          web.Write (Page.Code("Down"));   

					web.Write ("<script>"); 
				  web.Write ("function Ck2()"); 
				  web.Write ("{"); 
				 web.Write ("n=Reg.elements.length;S=0;"); 
				 web.Write ("for(i=0;i<n;i++){if(Reg.elements[i].name=='Code1_ID'){if(Reg.elements[i].checked==true){S++;}}}"); 
				  web.Write ("if(S<1){return false;}"); 
				 web.Write ("S=0;"); 
				 web.Write ("for(i=0;i<n;i++){if(Reg.elements[i].name=='Sel'){if(Reg.elements[i].checked==true){S++;}}}"); 
				  web.Write ("if(S<1){return false;}"); 
				  web.Write ("}"); 
					web.Write ("</script>"); 
   }

   /// <summary>
   /// Writes one template row: language name, style code and name linking to the edit form, status,
   /// preview, last update and delete, edit and backup links.
   /// </summary>
   private void Code_List(string Code1_ID,string Code1_3, string Code2_ID, string Code2_1,string Code2_2,string Code2_3, string Code2_4, string Code2_6, string Code2_7, string NB1_1,string M)
   {
    string Href="";
    if(Code2_2=="0")
	{Href="<a href=ObraLix.aspx?We=Admin_MB&A=D2_0&M="+M+"&NB1_1="+NB1_1+"&Code2_ID="+Code2_ID+"&Code1_ID="+Code1_ID+" >已停用</a>";}
	  
	Language Lan=new Language();
	lanType  Lan_Type=default(lanType);
	// Code2_6 is turned into a language through Language.ConvertToType for the name column.
	Lan_Type=(lanType)Lan.ConvertToType(Code2_6);
	 web.Write ("<tr align=center class=bg5 height=20>"); 
	  web.Write ("<td>"+Lan.Name(Lan_Type)+"</td>"); 
	  web.Write ("<td align=left  title=' 风格编码："+Code2_7+" '>"); 
	  web.Write ("<a href=ObraLix.aspx?We=Admin_MB&A=D1_8&M="+M+"&NB1_1="+NB1_1+"&Code2_ID="+Code2_ID+" >"+Code2_7+". "+Code2_1+"</a>"); 
	   web.Write ("</td>"); 
	  web.Write ("<td>"); 
	   // Status "0" shows a 停用 link to D2_0 that makes this template active; any other value shows
	   // a plain red 启用.
	   if(Code2_2=="0")
	   {
	    web.Write ("<a href=ObraLix.aspx?We=Admin_MB&A=D2_0&M="+M+"&NB1_1="+NB1_1+"&Code2_ID="+Code2_ID+"&Code1_ID="+Code1_ID+" >停用</a>"); 
	   }else
	   {
	    web.Write ("<span style=color:#f00>启用</span>"); 
	   }
	   web.Write("</td>"); 
	  web.Write ("<td><a href=QuaroLin_Temp.aspx?A=Demo&ID="+Code2_ID+" target=_blank>预览</a></td>"); 
	  web.Write ("<td>"+Code2_4+"</td>"); 
	  web.Write ("<td>"); 
	   // Delete goes through the IS confirmation script before moving to D1_7.
	   web.Write (" <a href=javascript:IS(\"window.location.href='ObraLix.aspx?We=Admin_MB&A=D1_7&M="+M+"&NB1_1="+NB1_1+"&Code2_ID="+Code2_ID+"&Code1_ID="+Code1_ID+"'\",'真的删除吗？') ><img src="+CssUrl+"/img/Del.gif onmouseover=this.src='"+CssUrl+"/img/Del_ON.gif' onmouseout=this.src='"+CssUrl+"/img/Del.gif' title='Del'></a>  &nbsp;&nbsp;&nbsp;&nbsp;"); 
	   
	   web.Write (" <a href=ObraLix.aspx?We=Admin_MB&A=D1_8&M="+M+"&NB1_1="+NB1_1+"&Code2_ID="+Code2_ID+" ><img src="+CssUrl+"/img/Modify.gif onmouseover=this.src='"+CssUrl+"/img/Modify_ON.gif' onmouseout=this.src='"+CssUrl+"/img/Modify.gif'  title='Edit'></a>  &nbsp;&nbsp;&nbsp;&nbsp;"); 
	  
	   web.Write (" <a href=ObraLix.aspx?We=Admin_MB&A=D2_1&M="+M+"&NB1_1="+NB1_1+"&Code1_ID="+Code1_ID+"&Code2_ID="+Code2_ID+" ><img src="+CssUrl+"/img/Bakup.gif onmouseover=this.src='"+CssUrl+"/img/Bakup_ON.gif' onmouseout=this.src='"+CssUrl+"/img/Bakup.gif'   title='Bak'></a> "); 
	   
	   web.Write ("</td>"); 
      web.Write ("</tr>"); 
   }

   /// <summary>
   /// Reads template rows on SQL Server with the same skip-then-render paging and hands each row to
   /// the row writer; Code1_3 receives the page name from Code_List.
   /// </summary>
   private void Code_List_SQL(string Code1_ID,string Code1_3, string NB1_1,string M,string strSQL, int BeginDr, int EndDr,string dbConn)
   {
        string Code2_ID,Code2_1,Code2_2,Code2_3,Code2_4,Code2_6,Code2_7;
       SqlConnection Conn =new SqlConnection(dbConn);
       try
       {
       SqlCommand Comm =new SqlCommand(strSQL);
       Comm.Connection=Conn;
       Comm.Connection.Open();
       SqlDataReader DR =Comm.ExecuteReader();
       for(int i=0;i<BeginDr;i++)
       {
              DR.Read();
       }
       for(int i=BeginDr;i<EndDr;i++)
       {
        if(DR.Read())
          {
            Code2_ID    = DR["Code2_ID"].ToString();
            Code2_1 = DR["Code2_1"].ToString();
            Code2_2 = DR["Code2_2"].ToString();
            Code2_3 = DR["Code2_3"].ToString();
            Code2_4 = DR["Code2_4"].ToString();
            Code2_6 = DR["Code2_6"].ToString();
            Code2_7 = DR["Code2_7"].ToString();
			Code_List(Code1_ID,Code1_3, Code2_ID,  Code2_1,Code2_2,Code2_3,Code2_4,Code2_6,Code2_7, NB1_1,M);
          }
       }
       Comm.Connection.Close();
       Conn.Close();
       }finally
	   {
       if( Conn != null){((IDisposable) Conn).Dispose();}
	   }
   }


   /// <summary>
   /// Access version of Code_List_SQL with the same paging and column reads.
   /// </summary>
   private void Code_List_MDB(string Code1_ID,string Code1_3, string NB1_1,string M,string strSQL, int BeginDr, int EndDr,string dbConn)
   {
        string Code2_ID,Code2_1,Code2_2,Code2_3,Code2_4,Code2_6,Code2_7;
       OleDbConnection Conn    =new OleDbConnection(dbConn);
       try
       {
       OleDbCommand Comm =new OleDbCommand(strSQL);
       Comm.Connection=Conn;
       Comm.Connection.Open();
       OleDbDataReader DR =Comm.ExecuteReader();
       for(int i=0;i<BeginDr;i++)
       {
              DR.Read();
       }
       for(int i=BeginDr;i<EndDr;i++)
       {
        if(DR.Read())
          {
            Code2_ID    = DR["Code2_ID"].ToString();
            Code2_1 = DR["Code2_1"].ToString();
            Code2_2 = DR["Code2_2"].ToString();
            Code2_3 = DR["Code2_3"].ToString();
            Code2_4 = DR["Code2_4"].ToString();
            Code2_6 = DR["Code2_6"].ToString();
            Code2_7 = DR["Code2_7"].ToString();
			Code_List(Code1_ID, Code1_3,Code2_ID, Code2_1,Code2_2,Code2_3,Code2_4,Code2_6,Code2_7, NB1_1,M);
          }
       }
       Comm.Connection.Close();
       Conn.Close();
       }finally
	   {
       if( Conn != null){((IDisposable) Conn).Dispose();}
	   }
  }

   /// <summary>
   /// Renders the new-template form for one page: breadcrumb, language select, style code, name,
   /// body text and one checkbox per tag from MB.Diy.
   /// </summary>
   public void Design(string Code1_ID,string NB1_1,string M)
   {
  	 DB DB=new DB();
  	 NB NB=new NB();
    web.Write("<script src=js/quarolin.js></script>");
   string strSQL,NB1_ID,NB1_2,Code1_1,Code1_2,Code1_3,Supers,SuperID;
    string[] arr=new string[4]; arr[0]="";arr[1]="";arr[2]="";arr[3]="";
       strSQL="select * from QuaroLin_Code1 where Code1_ID="+SafeID(Code1_ID);
       // DB.Read fills arr in the order of the column list: category, type, number, name.
       DB.Read( strSQL,"QuaroLin_Code1", "NB1_ID,Code1_1,Code1_2,Code1_3", ref arr);
       NB1_ID=arr[0].ToString();
       Code1_1=arr[1].ToString();
       Code1_2=arr[2].ToString();
       Code1_3 =arr[3].ToString();
              
		// Permission is checked on the stored category before the form is shown.
		Check(NB1_ID);
   	 NB1_2=NB.Read(NB1_ID,"NB1_2");
    SuperID= NB.ParentID(NB1_ID);
    Supers= NB.Read( SuperID,"NB1_2");
    string Subs=NB.SubID_All(NB1_ID);  
    string S=Subs;
    string[] Subss =S.Split(',');
    int Row=Subss.Length;

            web.Write ("<table width=100% class=bg5>"); 
			web.Write ("<tr class=bg1>"); 
                web.Write ("<td>"); 
                web.Write ("<table width=100% >"); 
				web.Write ("<tr><td>"); 
		        web.Write ("类型:"+NB.Name(NB1_1)+" > "); 
		         web.Write ("<a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+SuperID+"&NB1_1="+NB1_1+" >"+Supers+"</a>");
			    if(SuperID != NB1_ID)
				{
				 web.Write ( " > <a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+NB1_ID+"&NB1_1="+NB1_1+" >"+NB1_2+"</a> ");
				}
		         web.Write (" > <a href=ObraLix.aspx?We=Admin_MB&A=D1_4&M="+M+"&Code1_ID="+Code1_ID+"&NB1_1="+NB1_1+"   >"+Code1_3+" ( "+Code1_2+" )</a>");
		         web.Write (" > <a href=ObraLix.aspx?We=Admin_MB&A=D1_5&M="+M+"&Code1_ID="+Code1_ID+"&NB1_1="+NB1_1+"   >添加新模版</a>");
				 web.Write ("</td></tr>"); 
                 web.Write ("</table>"); 
                 web.Write ("</td>"); 
                 web.Write ("</tr>"); 
                 web.Write ("<tr>"); 
                 web.Write ("<td>"); 
                 web.Write ("<table>"); 
			      web.Write ("<tr>"); 
				  for(int i=0;i<Row;i++)
				  {
				  Subs=Subss[i].ToString();
                    if(Subs !="")
					{
			      web.Write ("<td>"); 
					web.Write ("<img src="+CssUrl+"/img/open.gif align=absmiddle > <a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+Subs+"&NB1_1="+NB1_1+" >"+NB.Read(Subs,"NB1_2")+"</a>");
				        web.Write ("</td>"); 
					}
				}
                 web.Write ("</tr>"); 
		 web.Write ("</table>"); 
		 web.Write ("</td>"); 
		 web.Write ("</tr>"); 
		 web.Write ("</table>"); 

           web.Write ("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
        web.Write ("<table width=100%  class=bg1 cellspacing=1 cellpadding=2>"); 
        web.Write ("<tr class=bg5><td align=right>页面名称:</td><td>"+Code1_3+" ( "+Code1_2+" )</td></tr>"); 
        web.Write ("<tr class=bg5>");
        web.Write ("<td align=right>语言种类:</td>");
        web.Write ("<td>");
        web.Write ("<select name=Code2_6 >");
        Language Lan=new Language();
    	 int Lan_TypeMax = 0;
    	 int Lan_TypeMin = 0;
    	 string aa="";
       Lan_TypeMax=Lan.TypeNum;
			  // The language loop stops before Lan.TypeNum, unlike the inclusive page type loop in
			  // Create.
			  for(int i=Lan_TypeMin;i<Lan_TypeMax;i++)
			  {
			   aa=i.ToString();
			   lan_Type=(lanType)i;
				web.Write("<option value='"+aa+"'>"+Lan.Name(lan_Type));
			  }
        web.Write ("</select>");
        web.Write ("</td>");
        web.Write ("</tr>");  
        web.Write ("<tr class=bg5><td align=right>风格编码:</td><td><input name=Code2_7 size=8 maxlength=8 onKeyPress=isnum()> 只能填数字</td></tr>"); 
        web.Write ("<tr class=bg5><td align=right>风格名称:</td><td><input name=Code2_1 size=50 maxlength=50 ></td></tr>"); 
		  web.Write ("<tr class=bg5><td colspan=2 align=center><textarea style=width:760;height:390;FONT-FAMILY:Tahoma,宋体 name=Code2_3></textarea></td></tr>"); 
		   
		 MB MB= new MB();
		 string NBTags=MB.Diy(Code1_1,Code1_2);
		 string[] arrTags=NBTags.Split(',');
      int aaa=0;
      int Row2 =arrTags.Length;
        web.Write ("<tr class=bg5>"); 
        web.Write ("<td align=right valign=top>标签变量:<br><input type=checkbox name=chkall onclick=CheckAll('L','Code2_5')></td>"); 
        web.Write ("<td>"); 
		 // MB.Diy returns a comma list; an empty result would still split into one empty entry, so
		 // this test keeps that from becoming a blank checkbox.
		 if(NBTags !="")
       { 	
	    web.Write ("<table class=bg1 cellspacing=1 cellpadding=2 >"); 
		  for(int i=0;i<Row2;i++)
		  {
		  NBTags=arrTags[i].ToString();
		 // Tags go four per row: aaa opens a row at 0 and closes it after the fourth cell.
		 if(aaa<1 ){
		 web.Write ("<tr class=bg5>"); 
		 }
		 aaa++;
		     web.Write ("<td><input type=checkbox name=Code2_5 value='"+NBTags+"'>"+i+". {--"+NBTags+"--}&nbsp;&nbsp;</td>"); 
				 if(aaa>3){
				 aaa=0;
		 web.Write ("</tr>"); 
		 }
			}
			// A partial last row is padded with 4 - aaa empty cells, so six tags give a second row
			// of two tags plus two blank cells.
			if(aaa>0){
			for(int i=aaa;i<=3;i++){
             web.Write ("<td></td>"); 
			 }
		 web.Write ("</tr>"); 
		 }
		  web.Write ("</table>"); 
		 }
		  web.Write ("</td>"); 
		 web.Write ("</tr>"); 
		  web.Write ("<tr class=bg5><td height=4 colspan=8></td></tr>"); 
		 web.Write ("<tr class=bg5><td></td><td align=center>"); 
		  web.Write ("<input type=hidden name=M value='"+M+"'>"); 
		  web.Write ("<input type=hidden name=NB1_1 value='"+NB1_1+"'>"); 
		  web.Write ("<input type=hidden name=A value='D1_6'>"); 
		  web.Write ("<input type=hidden name=We value='Admin_MB'>"); 
		  web.Write ("<input type=hidden name=Code1_ID value='"+Code1_ID+"'>"); 
		  web.Write ("<input type=submit value=' 确 定 '>&nbsp;&nbsp;"); 
		  web.Write (" <br><br></td></tr>"); 
          web.Write ("</table>"); 
          web.Write ("</form>"); 
          web.Write ("<script>"); 
          web.Write ("function ck()"); 
          web.Write ("{"); 
				// The client check requires text in the template body.
				web.Write ("if(Txt2(document.L.Code2_3.value)==0) {document.L.Code2_3.select(); return false;}"); 
          web.Write ("}"); 
          web.Write ("</script>"); 
   }

   /// <summary>
   /// Inserts one template row with the posted fields and stamps Code2_4 with the current server
   /// time as text.
   /// </summary>
   public void Design_Save(string Code1_ID, string Code2_1,string Code2_2, string Code2_3, string Code2_5, string Code2_6, string Code2_7)
   {
    DB DB=new DB();
   string strSQL;
   string tbn="QuaroLin_Code2";
   // Code1_ID goes in unquoted after SafeID, the text fields are quoted through SqlText, and the
   // time string takes the server's culture format.
   strSQL= "insert into QuaroLin_Code2(Code1_ID,Code2_1,Code2_2,Code2_3,Code2_4,Code2_5, Code2_6, Code2_7) values("
	+SafeID(Code1_ID)+",'"+SqlText(Code2_1)+"','"+SqlText(Code2_2)+"','"+SqlText(Code2_3)+"','"+System.DateTime.Now+"','"+SqlText(Code2_5)+"','"+SqlText(Code2_6)+"','"+SqlText(Code2_7)+"')";
   DB.Write  (strSQL,tbn); 
   }

   /// <summary>
   /// Deletes one template by id and clears its cache entry through MB.Clear2.
   /// </summary>
   public void Del(string Code2_ID)
   {
   DB DB=new DB();
   MB MB=new MB();
   string strSQL;
   string tbn="QuaroLin_Code2";
    strSQL= "delete from QuaroLin_Code2 where Code2_ID="+SafeID(Code2_ID); 
     DB.Write  (strSQL,tbn);
     MB.Clear2(Code2_ID);
   }

   /// <summary>
   /// Makes one template the active one: finds its page, checks the category, resets every template
   /// of that page with the same language and style to "0", then sets the chosen one to "9".
   /// </summary>
   public void Stop(string Code1_ID,string Code2_ID)
   {
   string Code2_6,Code2_7,strSQL;
   string tbn="QuaroLin_Code2";
   tbn="QuaroLin_Code2";
   string[] arr=new string[3];
   for(int i=0;i<3;i++){arr[i]="";}
   DB DB=new DB();
   MB MB=new MB();
		   // The page is found from the template id, so the permission check follows the stored
		   // ownership.
		   strSQL="select * from QuaroLin_Code1 where Code1_ID=(select Code1_ID from QuaroLin_Code2 where Code2_ID="+SafeID(Code2_ID)+")";
		   string[] C1={"","",""};
		   DB.Read(strSQL,"QuaroLin_Code1","NB1_ID,Code1_1,Code1_2",ref C1);
		   string NB1_ID=C1[0];
		   Check(NB1_ID);
       strSQL="select * from "+tbn+" where Code2_ID="+SafeID(Code2_ID); 
       // Reads the chosen template's language and style, which define the group that is reset.
       DB.Read(strSQL, tbn, "Code2_6,Code2_7", ref arr);
       Code2_6=arr[0].ToString();
       Code2_7=arr[1].ToString();
       // The reset must run before the activation; in the other order the chosen template would be
       // reset too. With templates 5, 6 and 7 in one group, Stop on 6 leaves 5 and 7 at "0" and 6
       // at "9".
       strSQL= "update "+tbn+" set Code2_2='0' where Code1_ID="+SafeID(Code1_ID)+" and Code2_6='"+SqlText(Code2_6)+"' and Code2_7='"+SqlText(Code2_7)+"'"; 
       DB.Write(strSQL,tbn);
       strSQL= "update QuaroLin_Code2 set Code2_2='9' where Code2_ID="+SafeID(Code2_ID); 
       DB.Write(strSQL,tbn);
     	 MB.Clear(Code1_ID);
	   // Only type "1" pages have a DIY cache entry, built from the type, number, language name
	   // and style.
	   if(C1[1]=="1")	//杂页：清除QuaroLin_Diy.cs的页面缓存
	   {
        App   App=new App();
	    // Convert.ToInt32 throws if the template's Code2_6 is not numeric.
	    App.Del("DIY_"+C1[1]+"_"+C1[2]+"_"+(lanType)Convert.ToInt32(Code2_6)+"_"+Style);
	   }
   }

   /// <summary>
   /// Inserts a copy of one template under the same page as an inactive template with a
   /// time-stamped name.
   /// </summary>
   public void Copy(string Code2_ID)
   {

   string Code1_ID,Code2_1,Code2_2,Code2_3,Code2_5,Code2_6,Code2_7,strSQL,tbn, ss;
    tbn="QuaroLin_Code2";
	string[] arr= new string[9];
	int i;
    for( i=0;i<9;i++){arr[i]="";}
   DB DB=new DB();
    strSQL="select * from "+tbn+" where Code2_ID="+SafeID(Code2_ID); 
    // DB.Read fills arr in column order, so arr[4] to arr[6] are Code2_5, Code2_6 and Code2_7.
    DB.Read( strSQL, tbn, "Code1_ID,Code2_1,Code2_2,Code2_3,Code2_5,Code2_6,Code2_7", ref arr);
    Code1_ID=arr[0].ToString();
    // Name and body get their quotes doubled here because they are placed in the insert below
    // without SqlText.
    Code2_1=arr[1].Replace("'","''").ToString();
	// The copy always starts with status "0", so it never takes over from the active template.
	Code2_2="0";
    Code2_3=arr[3].Replace("'","''").ToString();
    Code2_5=arr[4].ToString();
    Code2_6=arr[5].ToString();
    Code2_7=arr[6].ToString();

    strSQL="select * from QuaroLin_Code1 where Code1_ID="+Code1_ID;
    string NB1_ID= DB.Read(strSQL,"QuaroLin_Code1", "NB1_ID");
	 // The permission check uses the category of the page the template belongs to.
	 Check(NB1_ID);

    ss=Code2_1;
    string[] arrss =ss.Split('.');
       // Keeps the text before the first dot and adds the current time, so "Blue" and "Blue.old"
       // both become "Blue." followed by the time, and copying a copy replaces its old stamp.
       Code2_1=arrss[0]+"."+System.DateTime.Now;
   strSQL= "insert into QuaroLin_Code2(Code1_ID,Code2_1,Code2_2,Code2_3,Code2_4,Code2_5,Code2_6,Code2_7) values("
	+Code1_ID+",'"+Code2_1+"','"+Code2_2+"','"+Code2_3+"','"+System.DateTime.Now+"','"+SqlText(Code2_5)+"','"+SqlText(Code2_6)+"','"+SqlText(Code2_7)+"')";
   DB.Write(strSQL,tbn); 
   }

   /// <summary>
   /// Renders the full edit form for one template, prefilled from its record and its page, with a
   /// Ctrl+S quick save and a form posting to D1_9.
   /// </summary>
   public void Code_Edit(string Code2_ID, string NB1_1,string M)
   {
    string Code1_ID,Code1_1="0",Code1_2,Code1_3,Code2_1,Code2_2,Code2_3,Code2_5,Code2_6,Code2_7,NB1_ID;
    string[] arr=new string[8];
	int i;
    for( i=0;i<8;i++){arr[i]="";}
   Str Str=new Str();
   NB NB=new NB();
   DB DB=new DB();
    string strSQL,tbn;
    tbn="QuaroLin_Code2";
    strSQL="select * from QuaroLin_Code2 where Code2_ID="+SafeID(Code2_ID);
    DB.Read( strSQL,tbn, "Code1_ID,Code2_1,Code2_2,Code2_3,Code2_5,Code2_6,Code2_7", ref arr);
    Code1_ID=arr[0].ToString();
    Code2_1=arr[1].ToString();
    // Status and body are passed through Str.ConvertToHTM10 before they are placed in the form.
    Code2_2=Str.ConvertToHTM10(arr[2].ToString());
    Code2_3=Str.ConvertToHTM10(arr[3].ToString());
    Code2_5=arr[4].ToString();
    Code2_6=arr[5].ToString();
    Code2_7=arr[6].ToString();
    // arr is cleared before reuse so a failed second read cannot leave template values in the page
    // fields.
    for( i=0;i<8;i++){arr[i]="";}
    tbn="QuaroLin_Code1";
    strSQL="select * from QuaroLin_Code1 where Code1_ID="+Code1_ID;
    DB.Read( strSQL,tbn, "NB1_ID,Code1_1,Code1_2,Code1_3", ref arr);
    NB1_ID=arr[0].ToString();
    Code1_1=arr[1].ToString();
    Code1_2=arr[2].ToString();
    Code1_3 =arr[3].ToString();
    // The NB1_1 argument is replaced by the category's stored NB1_1, so the breadcrumb and hidden
    // field follow the record.
    NB1_1=NB.Read(NB1_ID,"NB1_1");
    string NB1_2=NB.Read(NB1_ID,"NB1_2");
    string Subs=NB.Read(NB1_ID,"SubID");
    string NB1_3=NB.Read(Subs,"NB1_2");
		// The check runs after the reads but before any form HTML is written.
		Check( NB1_ID);
         web.Write("<script src=js/quarolin.js></script>");
    string Supers,SuperID,SubID_All;
    SuperID= NB.ParentID(NB1_ID);
    Supers= NB.Read( SuperID,"NB1_2");
    SubID_All=NB.SubID_All(NB1_ID);  
    string S=SubID_All;
    string[] Subss =S.Split(',');
    int Row=Subss.Length;
            web.Write ("<table width=100% class=bg5>"); 
			web.Write ("<tr class=bg1>"); 
                web.Write ("<td>"); 
                web.Write ("<table width=100% >"); 
				web.Write ("<tr><td>"); 
		        web.Write ("类型:"+NB.Name(NB1_1)+" > "); 
		         web.Write ("<a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+SuperID+"&NB1_1="+NB1_1+" >"+Supers+"</a>");
			    if(SuperID != NB1_ID)
				{
				 web.Write ( " > <a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+NB1_ID+"&NB1_1="+NB1_1+" >"+NB1_2+"</a> ");
				}
		         web.Write (" > <a href=ObraLix.aspx?We=Admin_MB&A=D1_4&M="+M+"&Code1_ID="+Code1_ID+"&NB1_1="+NB1_1+"   >"+Code1_3+" </a>");
		         web.Write (" > <a href=ObraLix.aspx?We=Admin_MB&A=D1_5&M="+M+"&Code1_ID="+Code1_ID+"&NB1_1="+NB1_1+"   >添加新模版</a>");
				 web.Write ("</td></tr>"); 
                 web.Write ("</table>"); 
                 web.Write ("</td>"); 
                 web.Write ("</tr>"); 
                 web.Write ("<tr>"); 
                 web.Write ("<td>"); 
                 web.Write ("<table>"); 
			      web.Write ("<tr>"); 
				  for(int i2=0;i2<Row;i2++)
				  {
				  SubID_All=Subss[i2].ToString();
                    if(SubID_All !="")
					{
					NB1_3= NB.Read(SubID_All,"NB1_2");
			      web.Write ("<td>"); 
					web.Write ("<img src="+CssUrl+"/img/open.gif align=absmiddle > <a href=ObraLix.aspx?We=Admin_MB&A=D1_1&M="+M+"&NB1_ID="+SubID_All+"&NB1_1="+NB1_1+" >"+NB1_3+"</a>");
				        web.Write ("</td>"); 
					}
				}
                 web.Write ("</tr>"); 
		 web.Write ("</table>"); 
		 web.Write ("</td>"); 
		 web.Write ("</tr>"); 
		 web.Write ("</table>"); 
           web.Write ("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
        web.Write ("<table width=100% class=bg1>"); 
        web.Write ("<tr class=bg5><td align=right>页面名称</td><td><b>"+Code1_3+"</b> </td></tr>"); 
        web.Write ("<tr class=bg5>");
        web.Write ("<td align=right>语言种类:</td>");
        web.Write ("<td>");
        web.Write ("<select name=Code2_6 >");
        Language Lan=new Language();
    	 lanType  Lan_Type=default(lanType);
    	 int    Lan_TypeMax=Lan.TypeNum;
    	  string aa="";
			  for(i=0;i<Lan_TypeMax;i++)
			  {
			   aa=i.ToString();
			   Lan_Type=(lanType)i;
				// The template's current language is preselected through web.Selected.
				web.Write("<option value='"+aa+"' "+web.Selected(Code2_6,aa)+">"+Lan.Name(Lan_Type));
			  }
        web.Write ("</select>");
        web.Write ("</td>");
        web.Write ("</tr>");  
        web.Write ("<tr class=bg5><td align=right>风格编码:</td><td><input name=Code2_7 size=8 maxlength=8 value='"+Code2_7+"' onKeyPress=isnum()> 只能填数字</td></tr>"); 
        web.Write ("<tr class=bg5><td align=right>风格名称</td><td><input name=Code2_1 size=50 maxlength=50 value='"+Code2_1+"'>Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span></td></tr>"); 
        web.Write ("<tr class=bg5>"); 
		 web.Write ("<td colspan=2 align=center>"); 
			// The body textarea calls save on each key press, which is how Ctrl+S is caught.
			web.Write ("<textarea style=width:760;height:640;FONT-FAMILY:Tahoma,宋体 name=Code2_3 onkeydown=save()>"+Code2_3+"</textarea>"); 
			 web.Write ("<center><div style=padding:4 ><img src="+CssUrl+"/img/arrow_up.gif onclick=AddHeight('Code2_3',-300) style=cursor:hand> <img src="+CssUrl+"/img/arrow_down.gif onclick=AddHeight('Code2_3',300) style=cursor:hand></div></center>"); 
        web.Write ("</td>"); 
        web.Write ("</tr>"); 


		 MB MB= new MB();
		 string NBTags=MB.Diy(Code1_1,Code1_2);
		 string[] arrTags=NBTags.Split(',');
      int aaa=0;
      int Row2 =arrTags.Length;
        web.Write ("<tr class=bg5>"); 
        web.Write ("<td align=right valign=top>标签变量<br><input type=checkbox name=chkall onclick=CheckAll('L','Code2_5')></td>"); 
        web.Write ("<td>"); 
		 if(NBTags !="")
       { 	
	    web.Write ("<table class=bg1 cellspacing=1 cellpadding=2 >"); 
		  for(i=0;i<Row2;i++)
		  {
		  aa=i.ToString();
		  NBTags=arrTags[i].ToString();
		 if(aaa<1 ){
		 web.Write ("<tr class=bg5>"); 
		 }
		 aaa++;
		     // Each tag checkbox is ticked when web.Checked matches it against the stored Code2_5.
		     web.Write ("<td><input type=checkbox name=Code2_5 value='"+NBTags+"' "+web.Checked(NBTags,Code2_5)+" >"+aa+". {--"+NBTags+"--}&nbsp;&nbsp;</td>"); 
				 if(aaa>3){
				 aaa=0;
		 web.Write ("</tr>"); 
		 }
			}
			// Same four-per-row padding as in Design.
			if(aaa>0){
			for(i=aaa;i<=3;i++){
             web.Write ("<td></td>"); 
			 }
		 web.Write ("</tr>"); 
		 }
		  web.Write ("</table>"); 
		 }
		  web.Write ("</td>"); 
		 web.Write ("</tr>"); 
        web.Write ("<tr class=bg5><td height=4 colspan=2></td></tr>"); 
        web.Write ("<tr class=bg5><td align=center colspan=2>"); 
        web.Write ("<input type=hidden name=A value='D1_9'>"); 
        web.Write ("<input type=hidden name=We value='Admin_MB'>"); 
        web.Write ("<input type=hidden name=NB1_1 value='"+NB1_1+"'>"); 
        web.Write ("<input type=hidden name=M value='"+M+"'>"); 
        web.Write ("<input type=hidden name=CtrlS value=''>"); 
        web.Write ("<input type=hidden name=Code1_ID value='"+Code1_ID+"'>"); 
        web.Write ("<input type=hidden name=Code2_ID value='"+Code2_ID+"'>"); 
        web.Write ("<input type=submit value=' 确 定 '>&nbsp;&nbsp;"); 
        web.Write (" <br><br></td></tr>"); 
        web.Write ("</table>"); 
        web.Write ("</form>");
        web.Write ("<script>"); 
        web.Write ("function AddHeight(obj,M)"); 
        web.Write ("{"); 
	     // AddHeight changes the element's height by M pixels, 300 up or down from the arrows, and
	     // never goes below 0.
	     web.Write ("y=eval('parseFloat(document.all.'+obj+'.offsetHeight)+M');"); 
					web.Write ("if( y < 0 ){y=0}"); 
                web.Write ("eval('document.all.'+obj+'.style.height=y');"); 
        web.Write ("}"); 
        web.Write ("function ck()"); 
        web.Write ("{"); 
        web.Write ("if(Txt2(document.L.Code2_3.value)==0) {document.L.Code2_3.select(); return false;}"); 
        web.Write ("}"); 
        web.Write ("</script>"); 
         web.Write ("<script>"); 
         web.Write ("function save()"); 
         web.Write ("{"); 
         // On Ctrl+S the form is posted with CtrlS set to "Y" into the "temp" target, then CtrlS
         // and the target are reset so a normal submit redirects as usual.
         web.Write ("if(event.ctrlKey && window.event.keyCode==83){document.L.CtrlS.value='Y';document.L.target='temp';document.L.submit();document.L.CtrlS.value='';document.L.target='_self';msg();}"); 
         web.Write ("}"); 
					web.Write ("function msg()"); 
					web.Write ("{"); 
					web.Write ("document.all.MSG.innerHTML='存盘中...';"); 
					web.Write ("}"); 
         web.Write ("</script>"); 
   }

   /// <summary>
   /// Updates one template's name, body, tags, language and style, stamps the time, and clears the
   /// page cache; type "1" pages also lose their DIY cache entry.
   /// </summary>
   public void Code_Save(string Code1_ID,string Code2_ID, string Code2_1, string Code2_3, string Code2_5, string Code2_6, string Code2_7)
   {
	   DB DB= new DB();
	   MB MB=new MB();
		string[] arr= new string[3];
	   arr[0]=""; arr[1]=""; arr[2]="";
	   string strSQL=  "select * from QuaroLin_Code1 where Code1_ID="+SafeID(Code1_ID);
       // The page record gives the category to check and the type and number for the DIY cache
       // key.
       DB.Read( strSQL,"QuaroLin_Code1", "NB1_ID,Code1_1,Code1_2", ref arr);
       string NB1_ID=arr[0].ToString();
       string Code1_1=arr[1].ToString();
       string Code1_2=arr[2].ToString();

	   	Check( NB1_ID);
	   string tbn="QuaroLin_Code2";
	   strSQL= "update QuaroLin_Code2 set Code2_1='"+SqlText(Code2_1)+"',Code2_3='"+SqlText(Code2_3)+"',Code2_4='" +System.DateTime.Now
			  +"',Code2_5='"+SqlText(Code2_5)+"',Code2_6='"+SqlText(Code2_6)+"',Code2_7='"+SqlText(Code2_7)+"' where Code2_ID="+SafeID(Code2_ID);
       DB.Write  (strSQL,tbn); 
     	 // The page cache is cleared right after the write, so the next request reads the new
     	 // content.
     	 MB.Clear2(Code2_ID); // 清除页面的缓存
	   // Type "1" pages also keep a DIY cache entry with the same key format as in Stop.
	   if(Code1_1=="1")
	   {
        App   App=new App();
	    // Convert.ToInt32 throws if the posted Code2_6 is not numeric.
	    string ss_ApplicationCacheKey = "DIY_"+Code1_1+"_"+Code1_2+"_"+(lanType)Convert.ToInt32(Code2_6)+"_"+Style;
	   App.Del( ss_ApplicationCacheKey);
	   }   
   
   }
 }
}
