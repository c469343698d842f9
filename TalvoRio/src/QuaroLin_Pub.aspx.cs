/*
 * Serves stored files and embeds players for them from one page, choosing an action by the value
 * web.ck returns for "A". D1_1 maps a file token to a .QuaroLin path under the application folder,
 * falls back to a fixed system file, and passes the path to FileBelrinia.Read. D1_2 does the same
 * for a logged-in user after looking the file up in a numbered table, then adds one to that row's
 * counter. D1_3 writes an image, Flash or Windows Media Player tag whose URL points back at D1_1.
 * Page_Load must run user.Login first, because D1_2 checks LoginName.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EvviTor;
namespace TalvoRio
{
	public class QuaroLin_Pub : System.Web.UI.Page
	{
		/// <summary>
		/// These are filled by user.Login through ref parameters in Page_Load, and LoginName is
		/// what D1_2 passes to user.Online.
		/// </summary>
		private string LoginName,Hidden,Guest;
		private lanType lan_Type;
		private string Style,CssUrl,DirName;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			LoginName="";
			DirName="User";
            lan_Type = 0;
            Style = "1";
            CssUrl = "style/" + Style + "/" + lan_Type + "/" + DirName;
            User user = new User();
            user.Login(mbType.BBS, ref LoginName, ref Hidden, ref Guest);
            Web web = new Web();
            string A = web.ck("A");
            // Any other value of A, including an empty one, renders nothing.
            switch (A)
            {
                case "D1_1":
                    D1_1();
                    break;
                case "D1_2":
                    D1_2();
                    break;
                case "D1_3":
                    D1_3();
                    break;
				default:
					break;
            }
		}
		public void D1_1()
		{
			Web web=new Web();
			Str str=new Str();
			FileBelrinia filepnx=new FileBelrinia();
			Config cfg=new Config();

			string UpFile=web.ck("File");
			if(UpFile=="")
				return;
			string W=web.ck("W" );
			// Width stays 0 when W is empty or not an integer, because the conversion error is
			// swallowed, so the plain variant is chosen.
			int Width=0;
			try
			{
				Width=Convert.ToInt32(W);
			}
			catch(Exception){}
			string PreUpFile=Server.MapPath("")+"\\"+str.ToNumUn(UpFile ,1);
			// Example: if the config read returns 690 and W is 800, the path ends in
			// "_S.QuaroLin"; a W of 690 or less keeps the plain name.
			if(Width>cfg.Read("38",690))
				PreUpFile+="_S";
			PreUpFile+=".QuaroLin";
			// A path that resolves outside the application folder, or a file that does not exist,
			// is replaced by the fixed system file, so Read only receives a checked path or that
			// fixed one.
			if(!IsUnderDir(PreUpFile,Server.MapPath("")) || !filepnx.Exists(PreUpFile))
				PreUpFile=Server.MapPath("")+"\\system/wav.quarolin";
			// Clearing first discards anything already buffered, so the response holds only what
			// Read and Flush write.
			Page.Response.Clear();
			filepnx.Read(UpFile,PreUpFile ,1024000);
			web.Flush();  
			web.Clear();
		}
		public void D1_2()
		{
			Web web=new Web();
			DB db=new DB();
			FileBelrinia filepnx=new FileBelrinia();
			User user=new User();
			Str str=new Str();
			if(user.Online(LoginName ,"")==false)
			{
				web.Write("<script>window.close()</script>");
				return;
			}
			string UpFile=web.ck("File");
			if(UpFile=="")
			{
				web.Write("<script>window.close()</script>");
				return;
			}
			// The token decoded by ToNumUn is read as a comma list whose first field is the table
			// suffix and second the row id; slots not filled from the token stay empty strings in
			// Set.
			string[] UploadTable=str.ToNumUn(UpFile,71).Split(',');
			string[] Set=new string[4+8]{"","","","",  "","","","","","","",""};
			for(int i=0,c=UploadTable.Length;i<c;i++)
				Set[i]=UploadTable[i];
			string F3_ID=Set[0].ToString();
			string U1_ID=Set[1].ToString();
			long F3_Num,U1_Num;
			// Both fields must parse as long before they are put into the table name and the where
			// clause; otherwise the window is told to close.
			if(!long.TryParse(F3_ID,out F3_Num) || !long.TryParse(U1_ID,out U1_Num))
			{
				web.Write("<script>window.close()</script>");
				return;
			}
			string T="QuaroLin_F3_"+F3_ID;
			string sql="select * from "+T+" where F3_ID="+U1_ID;
			// After this call the code reads the four listed columns back from Set[0] to Set[3],
			// reusing the array that held the token fields.
			db.Read(sql,T ,"U1_1,F3_1,F3_2,F3_5",ref Set);
			string U1_1=Set[0].ToString();
			string F3_1=Set[1].ToString();
			string F3_2=Set[2].ToString();
			string F3_5=Set[3].ToString();
			string FileName=UpFile+"."+F3_2;
			string FilePath=Server.MapPath("")+"\\"+F3_5+"\\"+F3_1+".QuaroLin";
			Page.Response.Clear();
            bool needHitCountUpdate = true;
            filepnx.Read(FileName, FilePath, 1024000);
            web.Flush(); 
			web.Clear();

            // Update third party's HitCount after we have successfully sent the file content to the response
            if (needHitCountUpdate)
            {
                // F3_10 of the same row that was read is raised by one, using the same parsed ids.
                sql = "update " + T + " set F3_10=F3_10+1 where F3_ID=" + U1_ID;
                db.Write(sql, T);
            }
			// Response.End stops the request, so it has to stay after the update; moved earlier,
			// the counter would never change.
			Page.Response.End();
		}
		public void D1_3()
		{
			Web web=new Web();
            // Ext "1" emits an img tag, "2" a Flash object and "3" a Windows Media Player object,
            // each pointing back to D1_1 with the same File value; other values write nothing.
            string Ext = web.ck("Ext");
            switch (Ext)
            {
                case "1":
                    web.Write("<img src=QuaroLin_Pub.aspx?A=D1_1&W=" + UrlParam(web.ck("W")) + "&File=" + UrlParam(web.ck("File")) + ">");
                    break;
                case "2":
                    SwitchFlash(web);
                    break;
                case "3":
                    SwitchWMP(web);
                    break;
                default:
                    break;
            }
		}
        private static bool IsUnderDir(string path, string baseDir)
        {
            try
            {
                // Backslashes become forward slashes and GetFullPath resolves ".." segments, so
                // "C:\app\..\x" becomes "C:\x" and fails the prefix test.
                string full = System.IO.Path.GetFullPath(path.Replace('\\', '/'));
                // The trailing separator stops a sibling such as "C:\app2\f" from matching the
                // base "C:\app", and the comparison ignores case.
                string root = System.IO.Path.GetFullPath(baseDir.Replace('\\', '/')).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Any path that GetFullPath rejects counts as outside the base.
                return false;
            }
        }
        private static string UrlParam(string value)
        {
            // URL-encodes first and then attribute-encodes, so the value fits in a query string
            // inside an HTML attribute; null is treated as empty. Example: "a b&c" becomes
            // "a+b%26c".
            return HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(value ?? ""));
        }
        private void SwitchFlash(Web web)
        {
            // Both the object tag and the embed fallback load the file through D1_1 without W, so
            // the width check there sees 0.
            web.Write("<object classid='clsid:D27CDB6E-AE6D-11cf-96B8-444553540000' codebase='http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=7,0,19,0'");
            web.Write("width=640 height=480>");
            web.Write("<param name='movie' value='QuaroLin_Pub.aspx?A=D1_1&File=" + UrlParam(web.ck("File")) + "' />");
            web.Write("<param name='quality' value='high' /><param name=wmode value=transparent>");
            web.Write("<embed src=' QuaroLin_Pub.aspx?A=D1_1&File=" + UrlParam(web.ck("File")) + "' width=640 height=480 " );
            web.Write("pluginspage='http://www.macromedia.com/go/getflashplayer' type='application/x-shockwave-flash' width=640 height=480 wmode=transparent></embed>");
            web.Write("</object> ");
        }
        private void SwitchWMP(Web web)
        {
            // Only the URL parameter depends on the request; the other params are fixed player
            // settings.
            web.Write("<center><object id=\"myPlayer\" classid=\"CLSID:6BF52A52-394A-11d3-B153-00C04F79FAA6\" style=width:640;height=480>");//7.0 <OBJECT 
            web.Write("<param NAME=\"URL\" VALUE=\"QuaroLin_Pub.aspx?A=D1_1&File=" + UrlParam(web.ck("File")) + "\">");
            web.Write("<param NAME=\"rate\" VALUE=\"1\">");
            web.Write("<param NAME=\"balance\" VALUE=\"0\">");
            web.Write("<param NAME=\"defaultFrame\" VALUE>");
            web.Write("<param NAME=\"playCount\" VALUE=\"1\">");
            web.Write("<param NAME=\"autoStart\" VALUE=\"1\">");
            web.Write("<param NAME=\"currentMarker\" VALUE=\"0\">");
            web.Write("<param NAME=\"invokeURLs\" VALUE=\"-1\">");
            web.Write("<param NAME=\"baseURL\" VALUE>");
            web.Write("<param NAME=\"volume\" VALUE=\"50\">");
            web.Write("<param NAME=\"mute\" VALUE=\"0\">");
            web.Write("<param NAME=\"stretchToFit\" VALUE=\"1\">");
            web.Write("<param NAME=\"windowlessVideo\" VALUE=\"0\">");
            web.Write("<param NAME=\"enabled\" VALUE=\"-1\">");//7.0 performanceMode
            web.Write("<param NAME=\"enableContextMenu\" VALUE=\"-1\">");//7.0 uiMode
            web.Write("<param NAME=\"fullScreen\" VALUE=\"0\">");
            web.Write("<param NAME=\"SAMIStyle\" VALUE>");
            web.Write("<param NAME=\"SAMILang\" VALUE>");
            web.Write("<param NAME=\"SAMIFilename\" VALUE>");
            web.Write("<param NAME=\"captioningID\" VALUE>    ");
            web.Write("</object></center>");

        }
	}
}
