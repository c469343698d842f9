/*
 * Routes each request on this page to one admin handler class. On load it calls User.Login, which
 * receives LoginName, Hidden and Guest by reference, then writes a script include and reads the
 * values keyed "A" and "We" through the Web helper. The "We" value selects the handler class.
 * Every handler gets LoginName assigned before GoTo is called with the "A" value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EvviTor;

namespace ObraLix
{
	public class ObraLix : System.Web.UI.Page
	{
		private string LoginName="";
		private string Hidden,Guest;
		EvviTor.lanType lan_Type=EvviTor.lanType.GB2312;
		string Style="1",CssUrl,DirName="User";
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// With the default field values this yields "style/1/GB2312/User", since the enum
			// value is concatenated by its name.
			CssUrl="style/"+Style+"/"+lan_Type+"/"+DirName;
			User thisUser=new User();
			// LoginName starts as "" and is passed by reference, so Login can overwrite it before
			// the handlers below read it.
			thisUser.Login(mbType.Share,ref LoginName,ref Hidden,ref Guest);
			Web thisWeb=new EvviTor.Web();
			thisWeb.Write("<script src=js/quarolin.js></script>");	//各页的表单检查和提示(alert(d6)等)都在这里
			string A=thisWeb.ck("A");
			string We=thisWeb.ck("We");
			// Case labels match exactly and are case-sensitive.
			switch(We)
			{
				case "Admin_Road":
					Admin_Road thisRoad=new Admin_Road();
					thisRoad.LoginName=LoginName;
					thisRoad.GoTo(A);
					break;
				case "Admin_NB":
					Admin_NB thisNB=new Admin_NB();
					thisNB.LoginName=LoginName;
					thisNB.GoTo(A);
					break;
				case "Admin_MB":
					Admin_MB thisMB=new Admin_MB();
					thisMB.LoginName=LoginName;
					thisMB.GoTo(A);
					break;
				case "Admin_DB":
					Admin_DB thisDB=new Admin_DB();
					thisDB.LoginName=LoginName;
					thisDB.GoTo(A);
					break;
				case "Admin_Config":
					Admin_Config thisConfig=new Admin_Config();
					thisConfig.LoginName=LoginName;
					thisConfig.GoTo(A);
					break;
				case "Admin_Power":
					Admin_Power thisPower=new Admin_Power();
					thisPower.LoginName=LoginName;
					thisPower.GoTo(A);
					break;
				case "Admin_Show":
					Admin_Show thisShow=new Admin_Show();
					thisShow.LoginName=LoginName;
					thisShow.GoTo(A);
					break;
				case "Admin_File":
					Admin_File thisFile=new Admin_File();
					thisFile.LoginName=LoginName;
					thisFile.GoTo(A);
					break;
				case "Admin_User":
					Admin_User thisUser1=new Admin_User();
					thisUser1.LoginName=LoginName;
					thisUser1.GoTo(A);
					break;
				case "Admin_BBS":
					Admin_BBS thisBBS=new Admin_BBS();
					thisBBS.LoginName=LoginName;
					thisBBS.GoTo(A);
					break;
				// Any unlisted or null "We" value ends up here.
				default:
					Admin_Menu thisIndex=new Admin_Menu();
					thisIndex.LoginName=LoginName;
					thisIndex.GoTo(A);
					break;
			}
		}
	}
}
