/*
 * Stores a registered URL and a SafeType level in a file under Web.Path() and reads them back to
 * decide whether a URL check applies. Write produces the file and Read parses it, falling back to
 * defaults. Url_Check passes at the None and Low levels and otherwise defers to Web.Url_Check with
 * the stored URL.
 */
using System;
using EvviTor;
namespace EvviTor
{
    public class Safe
    {
        private string SafeSet_File = "\\system\\#%23MySet.aspx";
        public int ConvertToType(string SafeSet)
        {
            try
            {
                return Convert.ToInt16(SafeSet);
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
       /// <summary>
       /// The first line is an inline ASP.NET block that writes a meta refresh to ../index.aspx and
       /// ends the response, so a request for the file shows no settings. The URL and the numeric
       /// level follow on their own lines.
       /// </summary>
       public void Write(string RegUrl,SafeType safe_Type)
       {
           Web W=new Web();
           System.Text.StringBuilder SB=new System.Text.StringBuilder();
           SB.Append("<%Response.Write(\"<meta http-equiv=refresh content='0;url=../index.aspx'>\");Response.End();%>\r\n");
           SB.Append(RegUrl);
           SB.Append("\r\n");
           SB.Append(Convert.ToInt16(safe_Type));
           string SafePath=W.Path() + SafeSet_File;
		   System.IO.StreamWriter Stream = new System.IO.StreamWriter(SafePath);
		   Stream.Write(SB.ToString());
		   Stream.Close();
       }
		public void Read(ref string RegUrl, ref SafeType safe_Type)
		{
            Web W=new Web();
             System.Text.StringBuilder SB=new System.Text.StringBuilder();
            // These defaults are returned when the file is missing or unreadable, since the catch
            // swallows every exception.
            RegUrl="http://127.0.0.1";
            safe_Type= SafeType.None;
            string SafePath=W.Path()+SafeSet_File;
            try
	        {
		        System.IO.StreamReader r=new System.IO.StreamReader(SafePath,System.Text.Encoding.Default,true);
                System.Web.HttpContext.Current.Application.Lock();
                r.ReadLine();
		        RegUrl=r.ReadLine();
                safe_Type =(EvviTor.SafeType)this.ConvertToType(r.ReadLine());
                System.Web.HttpContext.Current.Application.UnLock();
                r.Close();
	        }
	        catch (System.Exception)
	        {
		
	        }
		}
		public bool Url_Check()
		{
			string RegUrl="";
			SafeType safe_Type= SafeType.None;
			this.Read(ref RegUrl,ref safe_Type);
			if (safe_Type== SafeType.None||safe_Type== SafeType.Low)
			{
				return true;
			}
			Web W=new Web();
			return W.Url_Check(RegUrl);
		}
    }
}
