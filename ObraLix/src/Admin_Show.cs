using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvviTor;
namespace ObraLix{
    public partial class Admin_Show{
        private string m_LoginName;
        private EvviTor.lanType lan_Type;
        private string Style;
        private string M;
        private string CssUrl;
        private string DirName;

        /// <summary>
        /// Fixed settings for every request: login name empty until the LoginName setter runs,
        /// admin folder, Chinese language and style 1.
        /// </summary>
        public Admin_Show()
        {
            m_LoginName = "";
            DirName = "Admin";

            lan_Type = EvviTor.lanType.GB2312;

            Style="1";
            // With these values the path is "style/1/GB2312/Admin", built from the enum name of
            // lan_Type, so changing the language or style changes the stylesheet folder.
            CssUrl="style/"+Style+"/"+lan_Type.ToString()+"/"+DirName;

            EvviTor.Web web=new EvviTor.Web();
            // The path goes out as a script variable before any page markup, so pages that read
            // CssUrl on the client depend on this running first.
            web.Write("<script>CssUrl='"+CssUrl+"';</script>");

            // This field is set here, but every action reads its own local M again, so the field
            // is not what the actions use.
            M=web.ck("M");

        }
        /// <summary>
        /// Write-only. It must be set before GoTo, because every permission check and every menu
        /// passes m_LoginName.
        /// </summary>
        public string LoginName{set{m_LoginName=value;}}
        /// <summary>
        /// Dispatches on the action code from the query string. Codes are matched exactly and
        /// case-sensitively, so "d1_1" or an unknown code falls to the default admin menu, not to
        /// an error. Add a case here for any new action, or it will never be reached.
        /// </summary>
        public void GoTo(string A){
             switch(A){
                case "D1_1":
                    D1_1 ();
                    break;

                case "D1_2":
                    D1_2 ();
                    break;

                case "D1_3":
                    D1_3 ();
                    break;

                case "D1_4":
                    D1_4 ();
                    break;

                case "D1_5":
                    D1_5 ();
                    break;

                case "D1_5_1":
                    D1_5_1 ();
                    break;

                case "D1_5_2":
                    D1_5_2 ();
                    break;

                case "D1_6":
                    D1_6 ();
                    break;

                case "D1_7":
                    D1_7 ();
                    break;

                case "D1_8":
                    D1_8 ();
                    break;

                case "D1_9":
                    D1_9 ();
                    break;

                case "D2_0":
                    D2_0 ();
                    break;

                case "D2_1":
                    D2_1 ();
                    break;

                case "D2_1_1":
                    D2_1_1 ();
                    break;
                case "D2_1_2":
                    D2_1_2 ();
                    break;

                case "D2_2":
                    D2_2 ();
                    break;

                case "D2_2_1":
                    D2_2_1 ();
                    break;

                case "D2_2_2":
                    D2_2_2 ();
                    break;

                case "D2_2_3":
                    D2_2_3 ();
                    break;

                case "D2_2_4":
                    D2_2_4 ();
                    break;

                case "D2_2_5":
                    D2_2_5 ();
                    break;

                case "D2_3":
                    D2_3 ();
                    break;
                case "D2_4":
                    D2_4 ();
                    break;
                case "D2_5":
                    D2_5 ();
                    break;

                case "D2_6":
                    D2_6 ();
                    break;

                case "D2_6B":
                    D2_6B ();
                    break;

                case "D2_7":
                    D2_7 ();
                    break;

                case "D2_8":
                    D2_8 ();
                    break;

                case "D2_9":
                    D2_9 ();
                    break;

                case "D3_0":
                    D3_0 ();
                    break;

                case "D3_1":
                    D3_1 ();
                    break;

                case "D3_2":
                    D3_2 ();
                    break;

                case "D3_3":
                    D3_3 ();
                    break;

                case "D3_5":
                    D3_5 ();
                    break;

                case "D3_6":
                    D3_6 ();
                    break;

                case "D3_7":
                    D3_7 ();
                    break;
                // An empty or missing action code lands here too.
                default:
                    Admin_Menu Admin_Menu =new Admin_Menu();
                    Admin_Menu.LoginName =m_LoginName;
                    Admin_Menu.Default();
                    break;
            }
        }
        
        /// <summary>
        /// Origin check shared by all actions. Every action calls it first, before the permission
        /// check and before any output, so a refused request gets only the alert.
        /// </summary>
        private void Url_Check(){
            EvviTor.Web web=new EvviTor.Web();
            EvviTor.Safe BELRINIASafe=new EvviTor.Safe();
            if (BELRINIASafe.Url_Check()==false)
            {
                web.Write("<script>alert('网址来源不合法！')</script>");
                web.WriteEnd();
            }
        }
        //网站模块
        private void D1_1()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            // Every action in this class checks the same permission code "44" against
            // ObraLix.aspx. Changing it in one place lets that action and the rest go out of
            // step.
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            // This local M hides the field of the same name. It is read from the query string
            // because this page is reached by a link.
            string M=web.ck("M");
            Admin_Menu Admin=new Admin_Menu();
            Admin.LoginName =m_LoginName;
            Admin.Top();
            Admin.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Admin.Left();
            web.Write("</td>");

            web.Write("<td align=center width=80% valign=top class=left_td_right>");
            Add (M);
            web.Write("</td>");

            web.Write("</tr>");
            web.Write("</table>");
            Admin.End();
        }
        /// <summary>
        /// Saves a new module from a posted form, then redirects to the module list (D1_3).
        /// </summary>
        private void D1_2()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            EvviTor.Str Str=new EvviTor.Str();

            // Posted actions read M with cf, and link actions read it with ck. M must stay in the
            // redirect so the list opens in the same place.
            string M=web.cf("M");

            string Show1_1=web.cf("Show1_1");
            string Show1_2=web.cf("Show1_2");
            string Show1_3=web.cf("Show1_3");
            string Show1_4=web.cf("Show1_4");
            string Show1_5=web.cf("Show1_5");
            string Show1_6=web.cf("Show1_6");
            string Show1_7=web.cf("Show1_7");
            string NB1_ID=web.cf("NB1_ID");

            // The name is passed through CheckEName before the empty test. A value that this
            // reduces to empty is rejected with the same message as a blank field.
            Show1_2=Str.CheckEName(Show1_2);

            web.Write("<body>");
            // The checks run in a fixed order: title, then name, then numbers. The alerts d32, d33
            // and d34 are script variables that the page must already define.
            if (Show1_1=="")
            {
                web.Write("<script>alert(d32);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Show1_2=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            // Show1_3, Show1_4 and Show1_7 must all pass IsNum. Show1_5 and Show1_6 are not
            // checked here.
            if (Str.IsNum(Show1_3)==false || Str.IsNum(Show1_4)==false || Str.IsNum(Show1_7)==false)
            {
                web.Write("<script>alert(d34);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            // The module ID comes from the form as NB1_ID and is passed first, ahead of the
            // fields.
            Add(NB1_ID,Show1_1,Show1_2,Show1_3,Show1_4,Show1_5,Show1_6,Show1_7);
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D1_3&M="+M);
        }
        /// <summary>
        /// Module list, the redirect target after every module-level change.
        /// </summary>
        private void D1_3()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            string M=web.ck("M");
            Admin_Menu Admin=new Admin_Menu();
            Admin.LoginName =m_LoginName;
            Admin.Top();
            Admin.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Admin.Left();
            web.Write("</td>");

            web.Write("<td align=center width=80% valign=top class=left_td_right>");
            List (M);
            web.Write("</td>");

            web.Write("</tr>");
            web.Write("</table>");
            Admin.End();
        }
        /// <summary>
        /// Batch operation on the modules ticked in the list. SelDo and Show1_ID are read with cfm,
        /// unlike the single-value reads elsewhere.
        /// </summary>
        private void D1_4()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            
            string M=web.ck("M");
            string SelDo=web.cfm("SelDo");
            string Show1_ID=web.cfm("Show1_ID");

            Admin_Menu Admin=new Admin_Menu();
            Admin.LoginName =m_LoginName;
            Admin.Top();
            Admin.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Admin.Left();
            web.Write("</td>");

            web.Write("<td align=center width=80% valign=top class=left_td_right>");
            // "this." is needed here because the local variable Admin, an Admin_Menu, hides the
            // method of the same name.
            this.Admin (SelDo,Show1_ID,M);
            web.Write("</td>");

            web.Write("</tr>");
            web.Write("</table>");
            Admin.End();
        }
        /// <summary>
        /// Saves an edited module. Unlike the add action, there is no name field and no CheckEName.
        /// Show1_ID is the required key, and a missing ID shows the d33 message.
        /// </summary>
        private void D1_5()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            EvviTor.Str Str=new EvviTor.Str();
            
            string M=web.cf("M");

            string Show1_1=web.cf("Show1_1");
            string Show1_ID=web.cf("Show1_ID");
            string Show1_3=web.cf("Show1_3");
            string Show1_4=web.cf("Show1_4");
            string Show1_5=web.cf("Show1_5");
            string Show1_6=web.cf("Show1_6");
            string Show1_7=web.cf("Show1_7");

            web.Write("<body>");
            if (Show1_1=="")
            {
                web.Write("<script>alert(d32);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Show1_ID=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Str.IsNum(Show1_3)==false || Str.IsNum(Show1_4)==false || Str.IsNum(Show1_7)==false)
            {
                web.Write("<script>alert(d34);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            Edit(Show1_ID,Show1_1,Show1_3,Show1_4,Show1_5,Show1_6,Show1_7);
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D1_3&M="+M);
        }

        /// <summary>
        /// Sets the sort value Show1_7 of one module from a link, then returns to the module list.
        /// The value is not checked with IsNum here, unlike the edit form.
        /// </summary>
        private void D1_5_1()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            
            string M=web.ck("M");
            string Show1_ID=web.ck("Show1_ID");
            string Show1_7=web.ck("Show1_7");

            web.Write("<body>");
            if (Show1_ID=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            Index_1(Show1_ID,Show1_7);
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D1_3&M="+M);
        }
        /// <summary>
        /// Sets the on/off value Show1_6 of one module from a link. It is passed unchanged, with no
        /// check of its content.
        /// </summary>
        private void D1_5_2()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            
            string M=web.ck("M");
            string Show1_ID=web.ck("Show1_ID");
            string Show1_6=web.ck("Show1_6");

            web.Write("<body>");
            if (Show1_ID=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            Open_1(Show1_ID,Show1_6);
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D1_3&M="+M);
        }
        /// <summary>
        /// Lists the second-level entries of the module given by Show1_ID. Module-entry actions
        /// redirect here with the same Show1_ID.
        /// </summary>
        private void D1_6()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            
            string M=web.ck("M");
            string Show1_ID=web.ck("Show1_ID");

            Admin_Menu Admin=new Admin_Menu();
            Admin.LoginName =m_LoginName;
            Admin.Top();
            Admin.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Admin.Left();
            web.Write("</td>");

            web.Write("<td align=center width=80% valign=top class=left_td_right>");
            List (Show1_ID,M);
            web.Write("</td>");

            web.Write("</tr>");
            web.Write("</table>");
            Admin.End();
        }
        /// <summary>
        /// Adds an entry under module Show1_ID, then returns to that module's entry list.
        /// </summary>
        private void D1_7()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            EvviTor.Str Str=new EvviTor.Str();

            string M=web.cf("M");

            string Show2_1=web.cf("Show2_1");
            string Show2_2=web.cf("Show2_2");
            string Show2_3=web.cf("Show2_3");
            string Show2_4=web.cf("Show2_4");
            string Show2_5=web.cf("Show2_5");
            string Show2_6=web.cf("Show2_6");
            string Show1_ID=web.cf("Show1_ID");

            // As with the module name, the value is cleaned by CheckEName before it is tested for
            // empty and for being numeric.
            Show2_2=Str.CheckEName(Show2_2);

            web.Write("<body>");
            // A missing parent module uses message d36, kept apart from the d33 used for a missing
            // own key.
            if (Show1_ID=="")
            {
                web.Write("<script>alert(d36);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Show2_1=="")
            {
                web.Write("<script>alert(d32);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Show2_2=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Str.IsNum(Show2_2)==false || Str.IsNum(Show2_4)==false)
            {
                web.Write("<script>alert(d34);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            Add2(Show1_ID,Show2_1,Show2_2,Show2_3,Show2_4,Show2_5,Show2_6);
            // Show1_ID must stay in the redirect, or D1_6 opens without a parent module.
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D1_6&M="+M+"&Show1_ID="+Show1_ID);
        }
        /// <summary>
        /// Batch operation on the entries ticked under one module. M comes from the form, and the
        /// other values are read with cfm.
        /// </summary>
        private void D1_8()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();

            string M=web.cf("M");
            
            string SelDo=web.cfm("SelDo");
            string Show1_ID=web.cfm("Show1_ID");
            string Show2_ID=web.cfm("Show2_ID");

            Admin_Menu Admin=new Admin_Menu();
            Admin.LoginName =m_LoginName;
            Admin.Top();
            Admin.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Admin.Left();
            web.Write("</td>");
            web.Write("<td align=center width=80% valign=top class=left_td_right>");
            // Same name clash as in D1_4: "this." selects the method, not the local menu object.
            this.Admin (SelDo,Show1_ID,Show2_ID,M);
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
            Admin.End();
        }
        /// <summary>
        /// Saves an edited entry. Only Show2_4 is tested as a number. Show1_ID is used only to pick
        /// the list to return to and is not checked for empty.
        /// </summary>
        private void D1_9()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            EvviTor.Str Str=new EvviTor.Str();

            string M=web.cf("M");

            string Show2_1=web.cf("Show2_1");
            string Show1_ID=web.cf("Show1_ID");
            string Show2_ID=web.cf("Show2_ID");
            string Show2_3=web.cf("Show2_3");
            string Show2_4=web.cf("Show2_4");
            string Show2_5=web.cf("Show2_5");
            string Show2_6=web.cf("Show2_6");

            web.Write("<body>");
            if (Show2_1=="")
            {
                web.Write("<script>alert(d32);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Show2_ID=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Str.IsNum(Show2_4)==false )
            {
                web.Write("<script>alert(d34);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            // This Edit overload also receives M, unlike the module edit.
            Edit(Show1_ID,Show2_ID,Show2_1,Show2_3,Show2_4,Show2_5,Show2_6,M);
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D1_6&M="+M+"&Show1_ID="+Show1_ID);
        }
        //网站模块第二次分类
        private void D2_0()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            EvviTor.Str Str=new EvviTor.Str();

            string M=web.cf("M");
            string Show3_1=web.cf("Show3_1");
            string Show3_2=web.cf("Show3_2");
            string Show3_3=web.cf("Show3_3");
            string Show3_4=web.cf("Show3_4");
            string Show3_5=web.cf("Show3_5");
            string Show3_9=web.cf("Show3_9");
            string Show3_10=web.cf("Show3_10");
            string Show3_11=web.cf("Show3_11");
            string Show3_4_N,Show2_ID;
            Show2_ID=web.cf("Show2_ID");
            // Show3_4_N is a copy of Show3_4 taken before validation and passed as its own last
            // argument, so both carry the same posted value.
            Show3_4_N=Show3_4;
            Show3_2=Str.CheckEName(Show3_2);

            web.Write("<body>");
            if (Show2_ID=="")
            {
                web.Write("<script>alert(d36);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Show3_1=="")
            {
                web.Write("<script>alert(d32);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Show3_2=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            // Show3_2 must be numeric as well as non-empty after CheckEName. Show3_4 and Show3_11
            // must also pass IsNum.
            if (Str.IsNum(Show3_2)==false || Str.IsNum(Show3_4)==false || Str.IsNum(Show3_11)==false)
            {
                web.Write("<script>alert(d34);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            Add_Sub(Show2_ID,Show3_1,Show3_2,Show3_3,Show3_4,Show3_5,Show3_9,Show3_10,Show3_11,Show3_4_N);
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D2_1&M="+M+"&Show2_ID="+Show2_ID);
        }
        /// <summary>
        /// Sub-category list for entry Show2_ID, the return page for the D2_2 group and for D2_0
        /// and D2_3.
        /// </summary>
        private void D2_1()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            
            string M=web.ck("M");
            string Show2_ID=web.ck("Show2_ID");


            Admin_Menu Admin=new Admin_Menu();
            Admin.LoginName =m_LoginName;
            Admin.Top();
            Admin.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Admin.Left();
            web.Write("</td>");

            web.Write("<td align=center width=80% valign=top class=left_td_right>");
            List_Sub (Show2_ID,M);
            web.Write("</td>");

            web.Write("</tr>");
            web.Write("</table>");
            Admin.End();
        }
        /// <summary>
        /// Sets the sort value of one entry from a link. The alerts here are literal text rather
        /// than the shared d-variables.
        /// </summary>
        private void D2_1_1()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            EvviTor.Str Str=new EvviTor.Str();
            
            string M=web.ck("M");
            string Show1_ID=web.ck("Show1_ID");
            string Show2_ID=web.ck("Show2_ID");
            string Show2_4=web.ck("Show2_4");

            web.Write("<body>");
            if (Show2_ID=="")
            {
                web.Write("<script>alert('请填写编码！');window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Str.IsNum(Show2_4.Substring(Show2_4.StartsWith("-") ? 1 : 0))==false)
            {
                web.Write("<script>alert('请填数字！');window.history.go(-1)</script>");
                web.WriteEnd();
            }
            Index(Show2_ID,Show2_4);
            // Show1_ID is not checked here but is needed in the redirect so the entry list reopens
            // under the right module.
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D1_6&M="+M+"&Show1_ID="+Show1_ID);
        }
        /// <summary>
        /// Switches one entry on or off through Open2, then returns to the parent module's entry
        /// list.
        /// </summary>
        private void D2_1_2()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            
            string M=web.ck("M");
            string Show1_ID=web.ck("Show1_ID");
            string Show2_ID=web.ck("Show2_ID");
            string Show2_5=web.ck("Show2_5");
            

            web.Write("<body>");
            if (Show2_ID=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            Open2(Show2_ID,Show2_5);
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D1_6&M="+M+"&Show1_ID="+Show1_ID);
        }

        /// <summary>
        /// Batch operation on ticked sub-categories. All three values come from the query string
        /// with ckm, unlike the form-based batch actions above.
        /// </summary>
        private void D2_2()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();

            string M=web.ck("M");

            string SelDo=web.ckm("SelDo");
            string Show2_ID=web.ckm("Show2_ID");
            string Show3_ID=web.ckm("Show3_ID");

            Admin_Menu Admin=new Admin_Menu();
            Admin.LoginName =m_LoginName;
            Admin.Top();
            Admin.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Admin.Left();
            web.Write("</td>");
            web.Write("<td align=center width=80% valign=top class=left_td_right>");
            Admin_Sub (SelDo,Show2_ID,Show3_ID,M);
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
            Admin.End();
        }
        /// <summary>
        /// Sets sort value Show3_4 of one sub-category. Both the parent and the own ID must be
        /// present.
        /// </summary>
        private void D2_2_1()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            EvviTor.Str Str=new EvviTor.Str();
            
            string M=web.ck("M");
            string Show3_ID=web.ck("Show3_ID");
            string Show2_ID=web.ck("Show2_ID");
            string Show3_4=web.ck("Show3_4");

            web.Write("<body>");
            if (Show2_ID==""||Show3_ID=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Str.IsNum(Show3_4.Substring(Show3_4.StartsWith("-") ? 1 : 0))==false)
            {
                web.Write("<script>alert(d34);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            Index_3(Show3_ID,Show3_4);
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D2_1&M="+M+"&Show2_ID="+Show2_ID);
        }
        /// <summary>
        /// Shows the upload form for one sub-category. Show2_ID is carried so the form can return
        /// to the right list.
        /// </summary>
        private void D2_2_2()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            
            string M=web.ck("M");
            string Show2_ID=web.ck("Show2_ID");
            string Show3_ID=web.ck("Show3_ID");

            Admin_Menu Admin=new Admin_Menu();
            Admin.LoginName =m_LoginName;
            Admin.Top();
            Admin.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Admin.Left();
            web.Write("</td>");

            web.Write("<td align=center width=80% valign=top class=left_td_right>");
            UpLoad (Show2_ID,Show3_ID,M);
            web.Write("</td>");

            web.Write("</tr>");
            web.Write("</table>");
            Admin.End();
        }
        /// <summary>
        /// Receives the upload form. Fields are read with cfa and M with cf.
        /// </summary>
        private void D2_2_3()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            EvviTor.Str Str=new EvviTor.Str();
            
            string M=web.cf("M");
            string Show3_ID=web.cfa("Show3_ID");
            string Show2_ID=web.cfa("Show2_ID");
            string Show3_6=web.cfa("Show3_6");
            string fl;
            string Show3_8=web.cfa("Show3_8");
            string Show3_12=web.cfa("Show3_12");
            string Show3_13=web.cfa("Show3_13");
            string Show3_14=web.cfa("Show3_14");
            string Show3_7=web.cfa("Show3_7");
            // File type to stored code: "gif" becomes "1" and "swf" becomes "2". Any other
            // non-empty value is stored as sent, for example "jpg" stays "jpg". An empty value
            // becomes "1".
            fl=Show3_7;
                switch (Show3_7)
                {
                    case "gif":
                        fl="1";
                        break;

                    case "swf":
                        fl="2";
                        break;
                }
            if (fl=="")
            {
                fl="1";
            }

            web.Write("<body>");
            if (Show2_ID==""||Show3_ID=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            // Only Show3_12 is required to be numeric. The file fields Show3_6 and Show3_8 are
            // passed without checks.
            if (Str.IsNum(Show3_12)==false)
            {
                web.Write("<script>alert(d34);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            UpLoad(Show3_ID,Show3_6,fl,Show3_8,Show3_12,Show3_13,Show3_14,M);
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D2_1&M="+M+"&Show2_ID="+Show2_ID);
        }
        /// <summary>
        /// Sets the second ordering value Show3_11 through Index_2. It is separate from the Show3_4
        /// order set by D2_2_1.
        /// </summary>
        private void D2_2_4()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            EvviTor.Str Str=new EvviTor.Str();
            
            string M=web.ck("M");
            string Show3_ID=web.ck("Show3_ID");
            string Show2_ID=web.ck("Show2_ID");
            string Show3_11=web.ck("Show3_11");

            web.Write("<body>");
            if (Show2_ID==""||Show3_ID=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Str.IsNum(Show3_11.Substring(Show3_11.StartsWith("-") ? 1 : 0))==false)
            {
                web.Write("<script>alert(d34);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            Index_2(Show3_ID,Show3_11);
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D2_1&M="+M+"&Show2_ID="+Show2_ID);
        }
        /// <summary>
        /// Switches one sub-category on or off. The value Show3_5 is passed unchanged.
        /// </summary>
        private void D2_2_5()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            
            string M=web.ck("M");
            string Show3_ID=web.ck("Show3_ID");
            string Show2_ID=web.ck("Show2_ID");
            string Show3_5=web.ck("Show3_5");

            web.Write("<body>");
            if (Show2_ID==""||Show3_ID=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            Open3(Show3_ID,Show3_5);
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D2_1&M="+M+"&Show2_ID="+Show2_ID);
        }
        /// <summary>
        /// Saves an edited sub-category. There is no name field, so no CheckEName. Show2_ID is used
        /// only for the redirect and is not checked for empty.
        /// </summary>
        private void D2_3()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            EvviTor.Str Str=new EvviTor.Str();

            string M=web.cf("M");

            string Show3_1=web.cf("Show3_1");
            string Show2_ID=web.cf("Show2_ID");
            string Show3_ID=web.cf("Show3_ID");
            string Show3_3=web.cf("Show3_3");
            string Show3_4=web.cf("Show3_4");
            string Show3_5=web.cf("Show3_5");
            string Show3_9=web.cf("Show3_9");
            string Show3_10=web.cf("Show3_10");
            string Show3_11=web.cf("Show3_11");

            web.Write("<body>");
            if (Show3_1=="")
            {
                web.Write("<script>alert(d32);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Show3_ID=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Str.IsNum(Show3_4)==false || Str.IsNum(Show3_11)==false)
            {
                web.Write("<script>alert(d34);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            Edit_Sub(Show3_ID,Show3_1,Show3_3,Show3_4,Show3_5,Show3_9,Show3_10,Show3_11);
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D2_1&M="+M+"&Show2_ID="+Show2_ID);
        }
        /// <summary>
        /// Lists the display entries of sub-category Show3_ID. Both IDs are carried because the
        /// page and its redirects need the parent too.
        /// </summary>
        private void D2_4()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            
            string M=web.ck("M");
            string Show2_ID=web.ck("Show2_ID");
            string Show3_ID=web.ck("Show3_ID");

            Admin_Menu Admin=new Admin_Menu();
            Admin.LoginName =m_LoginName;
            Admin.Top();
            Admin.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=left_td>");
            Admin.Left();
            web.Write("</td>");

            web.Write("<td align=center width=80% valign=top class=left_td_right>");
            List_Show (Show2_ID,Show3_ID,M);
            web.Write("</td>");

            web.Write("</tr>");
            web.Write("</table>");
            Admin.End();
        }
        /// <summary>
        /// Adds a display entry with only a title (Show4_1). Both parent IDs are required and use
        /// message d36.
        /// </summary>
        private void D2_5()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            
            string M=web.cf("M");
            string Show4_1=web.cf("Show4_1");
            string Show3_ID=web.cf("Show3_ID");
            string Show2_ID=web.cf("Show2_ID");

            web.Write("<body>");
            if (Show2_ID==""||Show3_ID=="")
            {
                web.Write("<script>alert(d36);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Show4_1=="")
            {
                web.Write("<script>alert(d32);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            Add_Show(Show3_ID,Show4_1);

            // Both Show2_ID and Show3_ID go back into the URL, because D2_4 needs both to rebuild
            // its view.
            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D2_4&M="+M+"&Show2_ID="+Show2_ID+"&Show3_ID="+Show3_ID);
        }
        /// <summary>
        /// Sets the order value Show4_5 of one display entry. M is read from the form, while the
        /// IDs come from the query string.
        /// </summary>
        private void D2_6()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            EvviTor.Str Str=new EvviTor.Str();
            
            string M=web.cf("M");
            string Show2_ID=web.ck("Show2_ID");
            string Show3_ID=web.ck("Show3_ID");
            string Show4_ID=web.ck("Show4_ID");
            string Show4_5=web.ck("Show4_5");

            web.Write("<body>");
            if (Show2_ID==""||Show3_ID==""||Show4_ID=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Str.IsNum(Show4_5.Substring(Show4_5.StartsWith("-") ? 1 : 0))==false)
            {
                web.Write("<script>alert(d34);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            Index_4(Show4_ID,Show4_5);

            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D2_4&M="+M+"&Show2_ID="+Show2_ID+"&Show3_ID="+Show3_ID);
        }
        /// <summary>
        /// Like D2_6, but sets a separate value, Show4_15, through Index_4B. Both checks are
        /// identical, so the two values are handled independently.
        /// </summary>
        private void D2_6B()
        {
            Url_Check();
            EvviTor.Potence BELRINIAPotence=new EvviTor.Potence();
            BELRINIAPotence.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");
            EvviTor.Web web=new EvviTor.Web();
            EvviTor.Str Str=new EvviTor.Str();
            
            string M=web.cf("M");
            string Show2_ID=web.ck("Show2_ID");
            string Show3_ID=web.ck("Show3_ID");
            string Show4_ID=web.ck("Show4_ID");
            string Show4_15=web.ck("Show4_15");

            web.Write("<body>");
            if (Show2_ID==""||Show3_ID==""||Show4_ID=="")
            {
                web.Write("<script>alert(d33);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            if (Str.IsNum(Show4_15.Substring(Show4_15.StartsWith("-") ? 1 : 0))==false)
            {
                web.Write("<script>alert(d34);window.history.go(-1)</script>");
                web.WriteEnd();
            }
            Index_4B(Show4_ID,Show4_15);

            web.GoTo("ObraLix.aspx?We=Admin_Show&A=D2_4&M="+M+"&Show2_ID="+Show2_ID+"&Show3_ID="+Show3_ID);
        }
    }
}
