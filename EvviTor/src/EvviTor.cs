/*
 * Request helpers and a pager for ASP.NET pages. Web reads request values through
 * HttpContext.Current, passes most through one of three quoting filters, and wraps redirects,
 * cookies, session, application state and response output. It also fetches remote pages over HTTP
 * and builds HTML fragments. PageBelrinia is filled through its setters, then Init derives the
 * page bounds; Code renders those bounds as pager HTML and Get_strSQL turns them into a nested TOP
 * query. Every member that touches HttpContext.Current needs a live request, and the session
 * members also need session state.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;
using System.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Data.SqlClient;

namespace EvviTor
{
	public class Web
	{

		//方法ISIn
		public string IsIn( string str, string JH )
		{
			// Returns the strings "Y" or "N" rather than a bool; Checked and Selected test for
			// "Y".
			string OK = "N";


			// An empty value or list is never a member. Null is not caught here and throws at the
			// Split below.
			if ( str == "" || JH == "" )
			{
				return OK;
			}

			// The match is exact and case-sensitive, with no trimming of list items. For example
			// IsIn("3", "1,3,5") gives "Y", but IsIn("3", "1, 3") gives "N" because the item is "
			// 3".
			foreach ( string Jh in JH.Split( ',' ) )
			{
				if ( Jh.ToString() == str )
				{
					OK = "Y";
					break;
				}
			}
			return OK;
		}





		/// <summary>
		/// Shared filter for ck, cf and cq. It doubles single quotes, deletes every space, and
		/// turns ';' and '(' into the numeric character references &amp;#59; and &amp;#40;. For
		/// example "a b;(" becomes "ab&amp;#59;&amp;#40;".
		/// </summary>
		private string str_ck( string a )
		{
			System.Text.StringBuilder ck = new System.Text.StringBuilder();
			ck.Append( a );
			ck.Replace( "'", "''" ).Replace( " ", "" ).Replace( ";", "&#59;" ).Replace( "(", "&#40;" );

			return ck.ToString();
		}

		//方法ck,cf,cq   ck字符串是asp的request.querystring("")+request.form()集合的还字符串,cf字符串是asp的request.form()集合的还字符串,
		//cq字符串是asp的request.querystring()集合的还字符串
		public string ck( string a )
		{
			// Appending a null string adds nothing, so a missing key yields "" instead of null.
			// Request[a] looks in the query string, the form, cookies and server variables, in
			// that order.
			System.Text.StringBuilder ck = new System.Text.StringBuilder();
			ck.Append( HttpContext.Current.Request[a] );
			return str_ck( ck.ToString() );
		}

		/// <summary>
		/// Same filtering as ck, but reads only posted form fields.
		/// </summary>
		public string cf( string a )
		{
			System.Text.StringBuilder ck = new System.Text.StringBuilder();
			ck.Append( HttpContext.Current.Request.Form[a] );
			return str_ck( ck.ToString() );
		}

		/// <summary>
		/// Same filtering as ck, but reads only the query string.
		/// </summary>
		public string cq( string a )
		{
			System.Text.StringBuilder ck = new System.Text.StringBuilder();
			ck.Append( HttpContext.Current.Request.QueryString[a] );
			return str_ck( ck.ToString() );
		}

		/// <summary>
		/// Lighter filter used by cka, cfa and cqa. It only doubles single quotes, so spaces,
		/// semicolons and parentheses are kept.
		/// </summary>
		private string str_cka( string a )
		{
			System.Text.StringBuilder cka = new System.Text.StringBuilder();
			cka.Append( a );
			cka.Replace( "'", "''" );
			return cka.ToString();
		}

		//rs使用
		public string cka( string a )
		{
			System.Text.StringBuilder cka = new System.Text.StringBuilder();
			cka.Append( HttpContext.Current.Request[a] );
			return str_cka( cka.ToString() );
		}

		public string cfa( string a )
		{
			System.Text.StringBuilder cka = new System.Text.StringBuilder();
			cka.Append( HttpContext.Current.Request.Form[a] );
			return str_cka( cka.ToString() );
		}

		/// <summary>
		/// Raw form value with no filtering. A missing field still comes back as "" because of the
		/// StringBuilder append.
		/// </summary>
		public string cfn( string a )
		{
			System.Text.StringBuilder cfn = new System.Text.StringBuilder();
			cfn.Append( HttpContext.Current.Request.Form[a] );
			return cfn.ToString();
		}

		public string cqa( string a )
		{
			System.Text.StringBuilder cka = new System.Text.StringBuilder();
			cka.Append( HttpContext.Current.Request.QueryString[a] );
			return str_cka( cka.ToString() );
		}

		/// <summary>
		/// Filter for the ...m readers. It works like str_ck but keeps spaces. The last Replace
		/// undoes the semicolon rewrite inside non-breaking-space entities: "&amp;nbsp;" first
		/// becomes "&amp;nbsp&amp;#59;" and is then restored to "&amp;nbsp;".
		/// </summary>
		private string str_ckm( string a )
		{
			System.Text.StringBuilder ck = new System.Text.StringBuilder();
			ck.Append( a );
			ck.Replace( "'", "''" ).Replace( ";", "&#59;" ).Replace( "(", "&#40;" ).Replace( "&nbsp&#59;", "&nbsp;" );

			return ck.ToString();
		}

		public string ckm( string a )
		{
			System.Text.StringBuilder ck = new System.Text.StringBuilder();
			ck.Append( HttpContext.Current.Request[a] );
			return str_ckm( ck.ToString() );
		}

		public string cfm( string a )
		{
			System.Text.StringBuilder ck = new System.Text.StringBuilder();
			ck.Append( HttpContext.Current.Request.Form[a] );
			return str_ckm( ck.ToString() );
		}

		public string cqm( string a )
		{
			System.Text.StringBuilder ck = new System.Text.StringBuilder();
			ck.Append( HttpContext.Current.Request.QueryString[a] );
			return str_ckm( ck.ToString() );
		}

		/// <summary>
		/// Identical to cfn: the form value is returned without any replacement.
		/// </summary>
		public string cfo( string a )
		{
			System.Text.StringBuilder ck = new System.Text.StringBuilder();
			ck.Append( HttpContext.Current.Request.Form[a] );

			return ck.ToString();
		}

		//跳页方法      
		public void GoTo( string Url )
		{
			// The script changes location at once. The meta refresh is a fallback that fires after
			// one second. The URL is JavaScript-encoded for the script string and
			// attribute-encoded for the meta tag.
			HttpContext.Current.Response.Write( "<body oncontextmenu='return false'><script>window.location='" + HttpUtility.JavaScriptStringEncode( Url ) + "';</script>" +
			 "<meta http-equiv='refresh' content='1;url=\"" + HttpUtility.HtmlAttributeEncode( Url ) + "\"\'>" );
			// Ending the response stops the page here, so no code after a GoTo call sends output.
			HttpContext.Current.Response.End();
		}


		public void GoTo( string Url, string Msg )
		{
			// The alert runs before the location change, so the message is shown first and the
			// redirect follows once it is dismissed.
			HttpContext.Current.Response.Write( "<body oncontextmenu='return false'><script>alert('" + HttpUtility.JavaScriptStringEncode( Msg ) + "')</script><script>window.location='" + HttpUtility.JavaScriptStringEncode( Url ) + "';</script>" +
				"<meta http-equiv='refresh' content='1;url=\"" + HttpUtility.HtmlAttributeEncode( Url ) + "\"\'>" );
			HttpContext.Current.Response.End();
		}

		//radio,checkbox选则检查。

		public string Checked( string Value, string JH )
		{
			// Returns an attribute fragment, with spaces on both sides, for direct concatenation
			// into an input tag. An empty string means the option is not checked.
			string OK = "";

			if ( Value == "" || JH == "" )
			{
				return OK;
			}

			if ( IsIn( Value, JH ) == "Y" )
			{
				OK = " checked ";
			}
			return OK;
		}

		//选下拉菜单

		public string Selected( string Value, string JH )
		{
			// Same rule as Checked but produces the option attribute used in select lists. JH may
			// hold several comma-separated values, which allows multi-select lists.
			string OK = "";

			if ( Value == "" || JH == "" )
			{
				return OK;
			}

			if ( IsIn( Value, JH ) == "Y" )
			{
				OK = " selected ";
			}
			return OK;
		}


		//asp的request.servervariables("REMOTE_ADDR")服务器请使用IP

		public string IP()
		{

			// Appending through a StringBuilder turns a null address into "".
			System.Text.StringBuilder ip = new System.Text.StringBuilder();
			ip.Append( HttpContext.Current.Request.UserHostAddress );
			return ip.ToString();
		}

		//方法CookiesWrite,CookiesWriteMinute,CookiesRead,读写Cookies

		public void CookiesWrite( string CookiesName, string Value, double Time_Day )
		{
			// Setting Response.Cookies[name] creates the cookie if it is missing. Expiry is
			// measured from the server's local clock. A negative day count gives a past date,
			// which deletes the cookie in the browser.
			HttpContext.Current.Response.Cookies[CookiesName].Value = Value;
			HttpContext.Current.Response.Cookies[CookiesName].Expires = DateTime.Now.AddDays( Time_Day );
		}

		public void CookiesWriteMinute( string CookiesName, string Value, int Time_Minute )
		{
			HttpContext.Current.Response.Cookies[CookiesName].Value = Value;
			HttpContext.Current.Response.Cookies[CookiesName].Expires = DateTime.Now.AddMinutes( Time_Minute );
		}

		/// <summary>
		/// A missing cookie gives "" instead of null, so callers can compare strings directly.
		/// </summary>
		public string CookiesRead( string CookiesName )
		{
			if ( HttpContext.Current.Request.Cookies[CookiesName] == null )
			{
				return "";
			}
			else
			{
				return HttpContext.Current.Request.Cookies[CookiesName].Value;
			}
		}

		//方法Path根目录相对路径全局
		public string Path()
		{
			// MapPath with an empty path resolves to the physical folder of the current request,
			// not necessarily the application root.
			return HttpContext.Current.Server.MapPath( "" );
		}


		//编解码
		public string UrlEncode( string str )
		{
			return HttpContext.Current.Server.UrlEncode( str );
		}
		public string UrlDecode( string str )
		{
			return HttpContext.Current.Server.UrlDecode( str );
		}

		//方法ServerName
		//返回域名

		public string ServerName()
		{
			// Same value that Domain returns.
			return HttpContext.Current.Request.ServerVariables["SERVER_NAME"].ToString();
		}

		//方法写SessionRead,清除SessionClear,读取Session

		public void SessionWrite( string Name, string Value )
		{
			HttpContext.Current.Session[Name] = Value;
		}

		public void SessionClear( string Name )
		{
			// Sets the entry to null instead of removing the key; SessionRead then returns "".
			HttpContext.Current.Session[Name] = null;
		}

		public string SessionRead( string Name )
		{
			System.Text.StringBuilder SessionValue = new System.Text.StringBuilder();
			// Appending a null or missing entry yields "". A non-string value is stored as its
			// ToString text.
			SessionValue.Append( HttpContext.Current.Session[Name] );
			return SessionValue.ToString();
		}

		//方法ASP.net的写Response

		public void Write( object str )
		{
			HttpContext.Current.Response.Write( str );
		}

		public void Redirect( string Url )
		{
			// Response.Redirect ends the current response after sending the redirect.
			HttpContext.Current.Response.Redirect( Url );
		}

		public void Transfer( string Url )
		{
			// Transfer runs the target page in the same request and ends this one. Excute runs the
			// target and then returns to the caller.
			HttpContext.Current.Server.Transfer( Url );
		}

		public void Excute( string Url )
		{
			HttpContext.Current.Server.Execute( Url );
		}



		public void WriteEnd()
		{
			HttpContext.Current.Response.End();
		}

		public void Flush()
		{
			HttpContext.Current.Response.Flush();
		}

		public void Clear()
		{
			HttpContext.Current.Response.Clear();
		}


		//重启Application
		public void Restart()
		{
			// The lock keeps other requests from reading application state while RemoveAll empties
			// it.
			HttpContext.Current.Application.Lock();
			HttpContext.Current.Application.RemoveAll();
			HttpContext.Current.Application.UnLock();
		}

		//计算运行时间
		public double RunTime( DateTime BeginTime )
		{
			// Wall-clock seconds since BeginTime, including fractions. End uses it to fill the
			// page-time span.
			return DateTime.Now.Subtract( BeginTime ).TotalSeconds;
		}

		//验证页面来源地

		public bool Url_Check( string RegUrl )
		{
			// RegUrl is a comma-separated list of allowed referrer starts. Only the list is
			// lowercased; the referrer keeps its case.
			Str str = new Str();
			string Refurl = "";
			//传入的URl以逗号分隔
			string[] arrUrl;
			arrUrl = RegUrl.ToLower().Split( ',' );
			System.Text.StringBuilder a = new System.Text.StringBuilder();
			a.Append( HttpContext.Current.Request.UrlReferrer );

			Refurl = a.ToString();
			//URL为空则表示非本页面提交
			if ( Refurl != "" )
			{
				for ( int i = 0; i < arrUrl.Length; i++ )
				{
					// Each entry is compared with the result of Str.Sub on the referrer and the
					// entry's length. The first equal entry returns true. A request with no
					// referrer never matches.
					if ( arrUrl[i].ToString() == str.Sub( Refurl, arrUrl[i].Length ) )
					{
						return true;
					}
				}
			}

			return false;
		}



		//方法FileExp,得到扩展组件后缀路径

		public string FileExp( string Exp )
		{
			// Maps a file extension, dot included and in any case, to a short type name. Null
			// throws at ToLower.
			string aa = "";
			Exp = Exp.ToLower();
			switch ( Exp )
			{
				case ".gif":
					aa = "gif";
					break;
				case ".jpg":
					aa = "jpg";
					break;
				case ".png":
					aa = "png";
					break;
				case ".ppt":
					aa = "ppt";
					break;
				case ".bmp":
					aa = "bmp";
					break;
				case ".wmv":
					aa = "wav";
					break;
				case ".wma":
					aa = "wav";
					break;
				case ".arj":
					aa = "arj";
					break;
				case ".asp":
					aa = "asp";
					break;
				case ".aspx":
					aa = "asp";
					break;
				case ".av":
					aa = "av";
					break;
				case ".avi":
					aa = "av";
					break;
				case ".cad":
					aa = "cad";
					break;
				case ".chm":
					aa = "chm";
					break;
				case ".com":
					aa = "com";
					break;
				case ".dll":
					aa = "dll";
					break;
				case ".doc":
					aa = "doc";
					break;
				case ".exe":
					aa = "exe";
					break;
				case ".htm":
					aa = "htm";
					break;
				case ".html":
					aa = "htm";
					break;
				case ".img":
					aa = "img";
					break;
				case ".mdb":
					aa = "mdb";
					break;
				case ".mid":
					aa = "mid";
					break;
				case ".mp3":
					aa = "mp3";
					break;
				case ".mpg":
					aa = "mpg";
					break;
				case ".rar":
					aa = "rar";
					break;
				case ".zip":
					aa = "rar";
					break;
				case ".ace":
					aa = "rar";
					break;
				case ".real":
					aa = "real";
					break;
				case ".rm":
					aa = ".real";
					break;
				case ".rmvb":
					aa = ".real";
					break;
				case ".sql":
					aa = "sql";
					break;
				case ".swf":
					aa = "swf";
					break;
				case ".txt":
					aa = "txt";
					break;
				case ".wav":
					aa = "wav";
					break;
				case ".xls":
					aa = "xls";
					break;
				// Any extension not listed, including "", falls back to "sql".
				default:
					aa = "sql";
					break;
			}

			return aa;
		}



		//方法swf swf
		public string swf( string FileName, string width, string height )
		{
			// Builds nested object and embed markup for the given file. FileName, width and height
			// are inserted exactly as passed, with no encoding or quoting of the sizes.
			System.Text.StringBuilder ck = new System.Text.StringBuilder();

			ck.Append( "<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=7,0,19,0\" width=" + width + " height=" + height + ">" );
			ck.Append( "<param name=\"movie\" value=\"" + FileName + "\" />" );
			ck.Append( "<param name=\"quality\" value=\"high\" /><param name=wmode value=transparent>" );
			ck.Append( "<embed src=\"" + FileName + "\" width=" + width + " height=" + height + " pluginspage=\"http://www.macromedia.com/go/getflashplayer\" type=\"application/x-shockwave-flash\" width=" + width + " height=" + height + " wmode=transparent></embed>" );
			ck.Append( "</object> " );

			return ck.ToString();
		}

		//方法Height获得图片高宽,指定相同宽，获得图片高度
		public int Height( int W1, int W, int H )
		{
			// Integer scaling that keeps the aspect ratio. With W1=200, W=800, H=600 it gives
			// 200*600/800=150. Multiplying first avoids losing precision early, and the result is
			// truncated. W=0 throws DivideByZeroException.
			return W1 * H / W;
		}

		//方法Width获得图片高宽,指定相同高，获得图片宽度
		public int Width( int H1, int W, int H )
		{
			// Mirror of Height. With H1=150, W=800, H=600 it gives 150*800/600=200. H=0 throws.
			return H1 * W / H;
		}

		//方法Domain，返回当前域名
		public string Domain()
		{
			return HttpContext.Current.Request.ServerVariables["SERVER_NAME"].ToString();
		}

		//方法PowerBy
		public string PowerBy( string PageEnd )
		{
			// The CSS class and element ids come from the session id, so each visitor's page gets
			// its own names. This needs session state enabled.
			System.Text.StringBuilder ck = new System.Text.StringBuilder();
			Config zt = new Config();
			string divid = "p" + HttpContext.Current.Session.SessionID;

			ck.Append( "<style>" );
			ck.Append( "A." + divid + "{color:#000;font-size:12px}" );
			ck.Append( "A." + divid + ":active{color:#000;font-size:12px;text-decoration:none}" );
			ck.Append( "A." + divid + ":hover{color:#f00;font-size:12px;text-decoration:underline}" );
			ck.Append( "A." + divid + ":visited{color:#000;;font-size:12px}" );
			ck.Append( "</style>" );
			// The footer table starts 10000px above the page and hidden. The scripts below place
			// it and reveal it later.
			ck.Append( "<table cellspacing=0 cellpadding=0 ID=td" + divid + " width=98% border=0 style=position:absolute;top:-10000;z-index:999;style=display:nonen >" );
			ck.Append( "<tr>" );
			ck.Append( "<td align=center>" );
			ck.Append( "<div style=line-height:150%;padding:4 >" );
			// The credit link appears only when the setting read under this key equals "1".
			if ( zt.Read( "79" ) == "1" )
			{
				ck.Append( "<a href=http://www.quarolin.com class=" + divid + " target=_blank>" );
				ck.Append( " Powered By QuaroLin.Com " );
				ck.Append( " Version 5.0 " );
				ck.Append( "MS-SQL" );
				ck.Append( " Free " );
				ck.Append( "</a>" );
			}

			ck.Append( "<div>" + PageEnd + "</div>" );
			// The span with ID PageRunTime is written only when this setting is "1". End's script
			// fills it and uses try/catch for when it is absent.
			if ( zt.Read( "78" ) == "1" )
			{
				ck.Append( "<div>页面执行时间: <span ID=PageRunTime>0</span> 秒</div>" );
			}
			ck.Append( "</div>" );
			ck.Append( "</td>" );
			ck.Append( "</tr>" );
			ck.Append( "</table>" );
			// Every 200 ms the footer is moved to 12px below the div named by divid. It relies on
			// the browser exposing elements with an id as global names. After 6 s a second timer
			// clears the display style.
			ck.Append( "<script>setInterval('try{document.getElementById(\"td" + divid + "\").style.top=" + divid + ".offsetHeight+12}catch(e){}',200)</script>" );
			ck.Append( "<script>setInterval('try{document.getElementById(\"td" + divid + "\").style.display=\"\"}catch(e){}',6000)</script>" );
			// The returned markup ends by opening this div. Page content written after PowerBy
			// goes inside it, and End must be called to close it.
			ck.Append( "<div ID=" + divid + ">" );

			return ck.ToString();
		}

		//方法End，显示使用时间
		public string End( DateTime BeginTime )
		{
			// Closes the div that PowerBy opened and writes the elapsed seconds into the
			// PageRunTime span. The number uses the server's culture format when it is
			// concatenated.
			return "</div><script>try{document.getElementById('PageRunTime').innerHTML='" + RunTime( BeginTime ) + "';}catch(e){}</script>";
		}



		public string GetSourceCode( string url )
		{
			// Sends a POST with an empty form body, with content length 0 and a fresh cookie jar
			// for each call, and returns the whole response body.
			Stream outstream = null;
			Stream instream = null;
			StreamReader sr = null;

			HttpWebResponse response = null;   //采用POST
			HttpWebRequest request = null;

			//要POST的数据
			Encoding encoding = Encoding.Default;
			byte[] byteArray = encoding.GetBytes( "" );
			string result = "";
			try
			{
				request = WebRequest.Create( url ) as HttpWebRequest;
				CookieContainer cookieContainer = new CookieContainer();
				request.CookieContainer = cookieContainer;
				// Redirects are followed automatically, and the cookie container lets cookies set
				// during redirects be sent on the next hop.
				request.AllowAutoRedirect = true;  // 模拟回车过去重定向 
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				request.ContentLength = byteArray.Length;
				outstream = request.GetRequestStream();
				outstream.Write( byteArray, 0, byteArray.Length );
				outstream.Close();
				response = request.GetResponse() as HttpWebResponse;
				instream = response.GetResponseStream();
				// The body is decoded with the system default encoding whatever charset the server
				// declares.
				sr = new StreamReader( instream, encoding );

				result = sr.ReadToEnd();
				return result;
			}
			catch ( Exception )
			{
				// Any failure, including a bad URL, a network error or an HTTP error status,
				// returns "". Failure cannot be told apart from an empty page.
				return "";
			}
		}



		/// <summary>根据url返回HTML代码</summary>
		/// <param name="Url">采集目标url</param>
		public string GetS( string Url )
		{
			#region Get请求
			// Plain GET with no try/catch, so request and network errors reach the caller, unlike
			// GetSource and GetSourceCode.
			WebRequest wReq = WebRequest.Create( Url );
			// 获取服务器端的响应。

			WebResponse wResp = wReq.GetResponse();
			long contentLength = wResp.ContentLength;
			WebHeaderCollection responsHeaders = wResp.Headers;
			string name;
			for ( int i = 0; i < responsHeaders.Count; i++ )
			{
				name = responsHeaders.Keys.ToString();
				if ( name == "Content-Type" )
				{
					string respchar;
					respchar = responsHeaders.ToString();
					string pattern = @"charset=(.*)$";
					string respchar_Only = Regex.Match( respchar, pattern ).Groups[1].Value;
				}
			}

			Stream s = wResp.GetResponseStream();
			// The body is first decoded with the system default encoding.
			StreamReader sr = new StreamReader( s, Encoding.Default );
			string Html = "";
			string aaa = "";
			aaa = sr.ReadToEnd();

			wResp.Close();
			sr.Close();
			// Only the exact lowercase tag "<body>" is removed; a body tag with attributes or
			// other casing stays.
			string strSource = aaa.Replace( "<body>", "" );
			string str = string.Empty;
			Encoding utf8 = Encoding.UTF8;
			Encoding gb2312 = Encoding.GetEncoding( "gb2312" );

			// Text is encoded to gb2312, converted to UTF-8 bytes and decoded as UTF-8. The net
			// result is the same text, except that characters gb2312 cannot represent come back as
			// replacement characters.
			byte[] bytes = gb2312.GetBytes( strSource );
			byte[] bytes1 = Encoding.Convert( gb2312, utf8, bytes );
			char[] chars = new char[utf8.GetCharCount( bytes1, 0, bytes1.Length )];
			utf8.GetChars( bytes1, 0, bytes1.Length, chars, 0 );
			str = new string( chars );
			Html = str;
			return Html;
			#endregion
		}





		/// <summary>
		/// 访问URL，返回页面内容
		/// </summary>
		/// <param name="URL"></param>
		/// <returns></returns>
		public string GetSource( string URL )
		{
			// WebRequest.Create is outside the try, so a malformed URL throws instead of returning
			// "".
			WebRequest myReq = WebRequest.Create( URL );
			try
			{

				WebResponse wResp = myReq.GetResponse();
				Stream s = wResp.GetResponseStream();
				long contentLength = wResp.ContentLength;//get the page length
				WebHeaderCollection responsHeaders = wResp.Headers;
				string respchar = "";
				for ( int i = 0; i < responsHeaders.Count; i++ )
				{
					// Headers are scanned by index for Content-Type. The charset is whatever
					// follows "charset=" to the end of that header value.
					string name = responsHeaders.Keys[i];
					if ( name == "Content-Type" )
					{

						respchar = responsHeaders.Get( i );
						string pattern = @"charset=(.*)$";
						respchar = Regex.Match( respchar, pattern ).Groups[1].Value;
					}
				}
				string result = "";
				// A missing charset or gb2312 is read with the system default encoding. Every
				// other charset, for example iso-8859-1, is read as UTF-8 (code page 65001).
				if ( respchar == "" || respchar.ToLower() == "gb2312" )
				{
					StreamReader sr = new StreamReader( s, Encoding.Default );
					result = sr.ReadToEnd();
					s.Close();
					sr.Close();
				}
				else
				{
					StreamReader sr = new StreamReader( s, Encoding.GetEncoding( 65001 ) );
					result = sr.ReadToEnd();
					s.Close();
					sr.Close();
				}
				result.ToLower();
				return result;
			}
			catch
			{
				return "";
			}
		}




		public string getPageFromURL( string url )
		{
			string s = "";
			// KeepAlive is off, so the connection is closed after this single request.
			HttpWebRequest hwrequest = (HttpWebRequest)WebRequest.Create( url );
			hwrequest.KeepAlive = false;
			//建立连接
			try
			{
				HttpWebResponse hwresponse = (HttpWebResponse)hwrequest.GetResponse();
				Encoding translateEncoding = Encoding.Default;
				Stream instream = hwresponse.GetResponseStream();
				StreamReader readin = new StreamReader( instream, translateEncoding );
				//创建读取流

				int intLength = 256;
				// The body is read in 256-character chunks and joined by string concatenation
				// until Read returns 0 at end of stream.
				char[] inputData = new char[intLength];
				//给一固定值到读取的长度

				int intOutput = readin.Read( inputData, 0, intLength );
				//读取流内容以及长度（读取项，开始，读取的长度）

				//循环获取页面内容啦
				while ( intOutput > 0 )
				{
					string strTemp = new string( inputData, 0, intOutput );
					s = s + strTemp;
					intOutput = readin.Read( inputData, 0, intLength );
				}
				//关闭连接
				hwresponse.Close();
				return s;
			}
			catch ( WebException e )
			{

				// On a WebException the result is an error message string containing the URL and
				// the exception text, not "". Callers receive it as if it were page content.
				// Exceptions of other types propagate.
				s = "在请求URL为：" + url + "的页面时产生错误，错误信息为" + e.ToString();
				return s;
			}


		}
	}


	/// <summary>
	/// Pager state holder. Set MaxDr (total rows), PageNum (rows per page) and NextPage, and
	/// optionally ToPageEnd, NextPageInput and NextPageInputYN. Then call Init before reading
	/// EndDr, BeginDr or TopNum, or calling Code or Get_strSQL.
	/// </summary>
	public class PageBelrinia
	{
		/// <summary>
		/// After Init, m_NextPage is the current page (1-based, or 0 when there are no rows) and
		/// m_MaxPage the page count. m_EndDr and m_BeginDr are the row bounds of the page, and
		/// m_TopNum is the row count on it.
		/// </summary>
		private int m_NextPage, m_NextPageInput, m_MaxDr, m_EndDr, m_BeginDr,
			m_MaxPage, m_PageNum, m_TopNum;
		private string m_NextPageInputYN, m_Url,
			m_ToPageEnd,
			m_HrefLast, m_UrlLast, m_HrefNext, m_UrlNext, m_HrefFirst,
			m_HrefLast10, m_HrefNext10, m_HrefEnd, m_Submit;


        /// <summary>
        /// The first, back-ten, forward-ten and last link faces are single characters drawn in the
        /// webdings font. The previous and next faces are text labels.
        /// </summary>
        public PageBelrinia()
        {
            m_NextPage = 0;
            m_NextPageInput = 0;
            m_NextPageInputYN = "";

            m_MaxDr = 0;
            m_EndDr = 0;
            m_BeginDr = 0;
            m_MaxPage = 0;
            m_PageNum = 0;
            m_TopNum = 0;

            m_Url = "";
            m_ToPageEnd = "";

            m_HrefLast = "<font class=PageCss3>上页</font>";
            m_UrlLast = "";
            m_HrefNext = "<font class=PageCss3>下页</font>";
            m_UrlNext = "";
            m_HrefFirst = "<font face=webdings>9</font>";
            m_HrefLast10 = "<font face=webdings>7</font>";
            m_HrefNext10 = "<font face=webdings>8</font>";
            m_HrefEnd = "<font face=webdings>:</font>";
            m_Submit = "<input type=submit value=' GO ' class=PageCss4>";
        }


        public string Url
        {
            set { this.m_Url = value; }
        }
        public string ToPageEnd
        {
            set { this.m_ToPageEnd = value; }
        }
        public int NextPage
        {
            set { this.m_NextPage = value; }
        }
        public int NextPageInput
        {
            set { this.m_NextPageInput = value; }
        }
        public string NextPageInputYN
        {
            set { this.m_NextPageInputYN = value; }
        }
        public int PageNum
        {
            set { this.m_PageNum = value; }
        }
        public int MaxDr
        {
            get { return m_MaxDr; }
            set { this.m_MaxDr = value; }
        }
        public int EndDr
        {
            get { return m_EndDr; }
        }
        public int BeginDr
        {
            get { return m_BeginDr; }
        }
        public int TopNum
        {
            get { return m_TopNum; }
        }


        /// <summary>
        /// Must run after the setters and before Code or Get_strSQL, because those read the fields
        /// it derives.
        /// </summary>
        public void Init()
        {

            // When the pager's own form was posted, the hidden "Y" flag makes the typed page
            // number win over the query-string page.
            if ( m_NextPageInputYN == "Y" )
            {
                m_NextPage = m_NextPageInput;
            }
            if ( m_NextPage < 1 ) m_NextPage = 1;
            // A page size below 1 falls back to 18, which also prevents division by zero in the
            // next line.
            if ( m_PageNum < 1 ) m_PageNum = 18;
            m_MaxPage = m_MaxDr / m_PageNum;
            // Ceiling division. MaxDr=45 and PageNum=10 give 4, and the remainder of 5 makes it 5
            // pages.
            if ( m_MaxDr % m_PageNum > 0 ) m_MaxPage++;
            int end_temp = 0;
            end_temp = m_NextPage * m_PageNum;
            m_EndDr = end_temp;
            // A page past the end, or ToPageEnd "Y", jumps to the last page. With 45 rows, 10 per
            // page and NextPage=7, this sets NextPage=5, EndDr=45 and end_temp=50.
            if ( end_temp > m_MaxDr || m_ToPageEnd == "Y" ) { m_NextPage = m_MaxPage; m_EndDr = m_MaxDr; end_temp = m_MaxPage * m_PageNum; }
            m_BeginDr = m_EndDr - m_PageNum;
            if ( m_BeginDr < 0 ) m_BeginDr = 0;
            // Rows on the current page. In that example 45-50+10 gives 5 for the short last page.
            // A full page such as NextPage=2 gives 20-20+10=10.
            m_TopNum = m_EndDr - end_temp + m_PageNum;
            // With no rows MaxPage is 0, so NextPage becomes 0. EndDr is raised to 1 so that TOP
            // queries stay valid, and TopNum becomes a full page.
            if ( m_EndDr < 1 ) { m_EndDr = 1; m_TopNum = m_PageNum; }
            if ( m_TopNum < 0 ) m_TopNum = m_PageNum;
        }

        public string Code( string FormName )
        {
            System.Text.StringBuilder code = new System.Text.StringBuilder();
            int begin, end, i;
            // The URL is attribute-encoded for the links and hidden field; the raw value is kept
            // only in m_UrlLast and m_UrlNext.
            string url = HttpUtility.HtmlAttributeEncode( m_Url );
            code.Append( "<script>" );
            code.Append( "function pk" + FormName + "()" );
            code.Append( "{" );
            // The submit check calls page-level Txt and Num functions on the typed page. A result
            // of 0 from either selects the box and cancels the submit.
            code.Append( "if(Txt(document.Pg" + FormName + ".NextPageInput.value)==0){document.Pg" + FormName + ".NextPageInput.select();return false; }" );
            code.Append( "if(Num(document.Pg" + FormName + ".NextPageInput.value)==0){document.Pg" + FormName + ".NextPageInput.select();return false; }" );
            code.Append( "return;" );
            code.Append( "}" );
            code.Append( "</script>" );
            code.Append( "<form name=Pg" + FormName + " method=post action=# onsubmit=return(pk" + FormName + "())><input type=hidden name=A value='" + url + "'>" );
            code.Append( "<table width=100% cellspacing=0 cellpadding=0>" );
            code.Append( "<td align=right>" );
            code.Append( "<table cellspacing=1 cellpadding=2 class=PageEnd>" );
            code.Append( "<tr class=PageCss2 align=center>" );
            code.Append( "<td class=PageCss1>&nbsp;<font class=PageCss3>记录:</font>" + m_MaxDr + "/" + m_PageNum + "&nbsp;</td>" );
            code.Append( "<td class=PageCss1>" + m_NextPage + "/" + m_MaxPage + "<font class=PageCss3>页</font>&nbsp;</td>" );

            code.Append( "<td>" );
            // The field itself is replaced by the wrapped link, so after Code runs m_HrefLast
            // holds anchor markup. On page 1 the link targets NextPage=0, which Init raises to 1.
            if ( m_NextPage > 0 )
            {
                m_HrefLast = "<a class=link1 href='?NextPage=" + ( m_NextPage - 1 ) + "&A=" + url + "'>" + m_HrefLast + "</a>";
                m_UrlLast = "NextPage=" + ( m_NextPage - 1 ) + "&A=" + m_Url;
            }
            code.Append( m_HrefLast );
            code.Append( "</td><td>" );
            // No next link on the last page; the plain label from the constructor is shown
            // instead.
            if ( m_NextPage < m_MaxPage )
            {
                m_HrefNext = "<a class=Pagelink href='?NextPage=" + ( m_NextPage + 1 ) + "&A=" + url + "'>" + m_HrefNext + "</a>";
                m_UrlNext = "NextPage=" + ( m_NextPage + 1 ) + "&A=" + m_Url;
            }
            code.Append( m_HrefNext );
            code.Append( "</td>" );
            // The first-page link also sends NextPage=0 and relies on Init raising it to 1.
            code.Append( "<td><a class=Pagelink href='?NextPage=0&A=" + url + "' >" + m_HrefFirst + "</a></td>" );
            if ( m_NextPage > 9 )
            {
                code.Append( "<td><a class=Pagelink href='?NextPage=" + ( m_NextPage - 10 ) + "&A=" + url + "' >" + m_HrefLast10 + "</a></td>" );
            }
            // Shows up to five pages on each side of the current one, clamped to 1..MaxPage. With
            // NextPage=3 and MaxPage=20 the numbers 1 to 8 appear. The current page is printed
            // unlinked.
            begin = m_NextPage - 5;
            end = m_NextPage + 5;
            if ( begin < 1 )
            {
                begin = 1;
            }
            if ( end > m_MaxPage )
            {
                end = m_MaxPage;
            }
            for ( i = begin; i <= end; i++ )
            {
                if ( m_NextPage.ToString() == i.ToString() )
                {
                    code.Append( "<td class=PageNow><u><i>" + i + "</i></u></td>" );
                }
                else
                {
                    code.Append( "<td><a class=Pagelink href='?NextPage=" + i + "&A=" + url + "' >" + i + "</a></td>" );
                }
            }
            // The jump-ten links appear only when ten pages exist in that direction: back when
            // NextPage > 9, forward when at least ten pages remain.
            if ( m_MaxPage - m_NextPage > 9 )
            {
                code.Append( "<td><a class=Pagelink href='?NextPage=" + ( m_NextPage + 10 ) + "&A=" + url + "' >" + m_HrefNext10 + "</a></td>" );
            }
            code.Append( "<td><a class=Pagelink href='?NextPage=" + m_MaxPage + "&A=" + url + "' >" + m_HrefEnd + "</a></td>" );
            code.Append( "<td><input class=PageCss5 type=text name='NextPageInput' size=3 maxlength=10  value='" + m_NextPage + "'></td>" );
            // Posts "Y" together with the typed page so that Init takes NextPageInput on the next
            // request.
            code.Append( "<td><input class=PageCss5 type=hidden name='NextPageInputYN' value='Y'></td>" );
            code.Append( "<td>" + m_Submit + "</td>" );
            code.Append( "</tr>" );
            code.Append( "</table>" );
            code.Append( "</td>" );
            code.Append( "</table>" );
            code.Append( "</form>" );

            return code.ToString();
        }
        /// <summary>
        /// Data is spread over tables named TableName_0 to TableName_TableNo. Where and Order are
        /// pasted in as written, so they need their own leading space and keywords, and Order must
        /// be an ORDER BY clause with no direction, because " DESC" is appended to it.
        /// </summary>
        public string Get_strSQL( int TableNo, string TableName, string Where, string Order )
        {
            System.Text.StringBuilder m_strSQL = new System.Text.StringBuilder();

            string strSQL_temp = "";
            string strSQL2, strSQL3;
            int i;
            if ( TableNo > 0 )
            {
                // Each table contributes its first EndDr rows in descending order, and UNION ALL
                // joins them. This is enough, because no row beyond a table's own first EndDr can
                // be among the overall first EndDr.
                for ( i = 0; i <= TableNo; i++ )
                {
                    m_strSQL.Append( " select top " + this.EndDr + " * from (" );
                    m_strSQL.Append( " select top " + this.EndDr + " * from " + TableName + "_" + i + Where + Order + " DESC" );
                    m_strSQL.Append( " ) A" + i + " " );
                    if ( i < TableNo )
                    {
                        m_strSQL.Append( " union all " );
                    }
                }
            }
            else
            {
                m_strSQL.Append( " select top " + EndDr + " * from " + TableName + "_" + TableNo + Where + Order + " DESC" );
            }
            // Takes the overall first EndDr rows in descending order across all joined tables.
            strSQL2 = "select top " + this.EndDr + " * from (" + m_strSQL + ") a  " + Order + " DESC";

            // Of those, keeps the last TopNum rows by taking TOP in ascending order. With EndDr=20
            // and TopNum=10 this gives rows 11 to 20 of the descending order. The outer query
            // sorts them descending again for display.
            strSQL3 = "select top " + this.TopNum + " * from (" + strSQL2 + ") b " + Order;
            strSQL_temp = "select top " + this.TopNum + " * from (" + strSQL3 + ") c " + Order + " Desc";
            return strSQL_temp;
        }

    }
}
