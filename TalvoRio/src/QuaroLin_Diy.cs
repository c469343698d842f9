/*
 * Renders a page for the logged-in visitor from a cached template body wrapped in a header and
 * footer. Page_Load sets the language, style and CSS folder, fills LoginName, Hidden and Guest
 * through User.Login, then calls Index. Index keys the cache on the ckm values for C1 and C2 plus
 * language and style. On a miss it reads the template, fills in the shared fragments and the CSS
 * path, and stores the result, so later requests skip that work. Output goes out as Begin, then
 * the cached body, then End with the start time.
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
	public class QuaroLin_Diy : System.Web.UI.Page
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
			DirName="Diy";
			lan_Type=EvviTor.lanType.BIG5;
			// With Style "1" and BIG5, the enum name goes into the string, giving CssUrl
			// "style/1/BIG5/Diy".
			Style="1";
			//更换CSS目录
			CssUrl="style/"+Style+"/"+lan_Type+"/"+DirName;
			//记时开始
			BeginTime=System.DateTime.Now;
			//实例化User
			EvviTor.User phpNet_User=new EvviTor.User();
			//读取状态帐号密码判断是否合法
			phpNet_User.Login(EvviTor.mbType.DIY,ref LoginName,ref Hidden,ref Guest);
			//首页
			Index();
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
			// Backslashes are doubled so they survive inside the single-quoted JavaScript string.
			sb.Append("CssUrl='"+CssUrl.Replace("\\","\\\\")+"';");
			sb.Append("Guest='"+Guest+"';");
			sb.Append("</script>");
			//Return
			return sb;
		}

		//首页//////////////////////////////////////////Index//////////////////////////////////////////////////////////
		private void Index(){
			EvviTor.Web phpNet=new EvviTor.Web();
			EvviTor.App phpNetApp=new EvviTor.App();
			EvviTor.MB phpNetMB=new EvviTor.MB();
			string ClassA,ClassB;
			//第一次更新
			string s_File="";
			string s_Share="";
			ClassA=phpNet.ckm("C1");
			ClassB=phpNet.ckm("C2");
			string Cache_File="DIY_"+ClassA+"_"+ClassB+"_"+lan_Type+"_"+Style;
			// An empty read means there is no cached body for this key yet; each different
			// combination of C1, C2, language and style gets its own entry.
			if(phpNetApp.Read(Cache_File)==""){
				//模板
				EvviTor.Str phpStr=new EvviTor.Str();
				EvviTor.mbType mbT=new EvviTor.mbType();
				mbT=EvviTor.mbType.DIY;
				mbT=(EvviTor.mbType)phpNetMB.ConvertToType(ClassA);
				phpNetMB.Read(mbT,ClassB,lan_Type,Style,ref s_File,ref s_Share);
				//取得信息
				if(phpStr.IsIn("Share_All",s_Share)){
					string doPageEnd="";
					string doCss="";
					phpNetMB.Read(EvviTor.mbType.Share,"1",lan_Type,Style,ref doPageEnd,ref doCss);
					s_File=s_File.Replace("{--Share_All--}",doPageEnd);
				}
				if(phpStr.IsIn("Share",s_Share)){
					string doPageEnd="";
					string doCss="";
					phpNetMB.Read(EvviTor.mbType.DIY,"0",lan_Type,Style,ref doPageEnd,ref doCss);
					s_File=s_File.Replace("{--Share--}",doPageEnd);
				}
				// The CSS path is substituted before caching, so the stored body already holds it.
				s_File=s_File.Replace("{--CssUrl--}",CssUrl);
				phpNetApp.Write(Cache_File,s_File);
			}
			//End
			string s_PageEnd="";
			string s_Css="";
			// The footer fragment is read on every request rather than cached, and it reaches the
			// header through the PowerBy call in Begin.
			phpNetMB.Read(EvviTor.mbType.Share,"0",lan_Type,Style,ref s_PageEnd,ref s_Css);
			//输出
			phpNet.Write(Begin(s_PageEnd));
			phpNet.Write(phpNetApp.Read(Cache_File));
			phpNet.Write(phpNet.End(BeginTime));
		}
	}
}
