/*
 * Previews a stored template picked by a numeric ID. Page_Load dispatches on the ck value for A:
 * "Demo" runs Demo, and anything else goes to WriteEnd. Demo reads the template text and its Code1
 * ID from QuaroLin_Code2, then the type code Code1_1 from QuaroLin_Code1, which picks the CSS
 * folder. It fills the Share_All and CssUrl placeholders and writes header, template and footer in
 * that order. No login call is made, so the header script gets empty LoginName and Guest values.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Security.Cryptography;

namespace TalvoRio
{
	public class QuaroLin_Temp : System.Web.UI.Page
	{
		private string LoginName;
		private string Hidden;
		private string Guest;
		private EvviTor.lanType lan_Type;
		private string Style;
		private string CssUrl;
		private string DirName;
		private DateTime BeginTime;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			LoginName="";
			DirName="User";
			lan_Type=EvviTor.lanType.BIG5;
			Style="1";
			//记时开始
			BeginTime=System.DateTime.Now;
			//实例化Web
			EvviTor.Web phpNet=new EvviTor.Web();
			string doAN=phpNet.ck("A") ;
			switch (doAN)
			{
				case "Demo":Demo();break;
				default: phpNet.WriteEnd();break;
			}
		}
		//首部////////////////////////////////////////Begin/////////////////////////////////////////////////////
		private object Begin(string PageEnd){
			EvviTor.Web phpNet=new EvviTor.Web();
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			sb.Append(phpNet.PowerBy(PageEnd));
			//Style
			sb.Append("<link rel=stylesheet href="+CssUrl+"\\style.css type=text/css>");
			//JavaScript
			sb.Append("<script>");
			sb.Append("LoginName='"+LoginName+"';");
			sb.Append("CssUrl='"+CssUrl.Replace("\\","\\\\")+"';");
			sb.Append("Guest='"+Guest+"';");
			sb.Append("</script>");
			//Return
			return sb;
		}

		//数字判断
		private static bool IsNumber(string s){
			// Accepts only ASCII 0 to 9: "42" passes, while "", "-4", "4.0" and "4 " fail.
			if(s==null || s.Length==0){return false;}
			foreach(char c in s){
				if(c<'0' || c>'9'){return false;}
			}
			return true;
		}

		//首页//////////////////////////////////////////Demo//////////////////////////////////////////////////////////
		private void Demo(){
			EvviTor.Web phpNet=new EvviTor.Web();
			string sqlString;
			string Code1;
			string Code2=phpNet.ckm("ID");
			if(Code2==""){return ;}
			// Both guards return with no output, and together they ensure that only a digit string
			// is placed into the SQL text as a number.
			if(!IsNumber(Code2)){return ;}
			string File="";
			//模板
			EvviTor.DB phpNetDB=new EvviTor.DB();
			EvviTor.MB phpNetMB=new EvviTor.MB();
			EvviTor.Str phpStr=new EvviTor.Str();
			//Read Code2
			string[] CodeString=new string[2];
			CodeString[0]="";CodeString[1]="";
			string TableName="QuaroLin_Code2";
			sqlString="select * from "+TableName+" where Code2_ID="+Code2;
			phpNetDB.Read(sqlString,TableName,"Code2_3,Code1_ID",ref CodeString);
			// Slot 0 is used as the template text and slot 1 as the Code1 ID, following the order
			// of the column list given to Read.
			File=CodeString[0].ToString();
			Code1=CodeString[1].ToString();
			//read Code1_1
			TableName="QuaroLin_Code1";
			sqlString="select * from "+TableName+" where Code1_ID="+Code1;
			string s_Type=phpNetDB.Read(sqlString,TableName,"Code1_1");
			string s_Share_All="";
			string s_Css="";
			phpNetMB.Read(EvviTor.mbType.Share,"1",lan_Type,Style,ref s_Share_All,ref s_Css);
			File=File.Replace("{--Share_All--}",s_Share_All);
			// Unlisted type codes keep DirName "User" from Page_Load; type "4", for example,
			// yields "style/1/BIG5/BBS".
			switch(s_Type){
				case "1":DirName="DIY";break;
				case "4":DirName="BBS";break;
				case "7":DirName="Show";break;
				case "8":DirName="Message";break;
				case "9":DirName="index";break;
			}
			// CssUrl is set only here, so Begin must run after this line to emit the right
			// stylesheet link.
			CssUrl="style/"+Style+"/"+lan_Type+"/"+DirName;
			File=File.Replace("{--CssUrl--}",CssUrl);
			//End
			string doPageEnd="";
			string doCss="";
			phpNetMB.Read(EvviTor.mbType.Share,"0",lan_Type,Style,ref doPageEnd,ref doCss);
			//Write
			phpNet.Write(Begin(doPageEnd));
			phpNet.Write(File);
			phpNet.Write(phpNet.End(BeginTime))	;
		}
	}
}
