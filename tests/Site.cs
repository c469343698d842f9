using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace QuaroLin.Tests
{
	/// <summary>
	/// Starts the site with the README's start command (run.sh) on free ports and a fresh data
	/// folder, and drives it over HTTP as a browser does (one cookie jar per Browser).
	/// </summary>
	public class Site : IDisposable
	{
		public readonly string Root, Data, Url;
		public readonly int SqlPort, SmtpPort;
		readonly Process run;

		public Site()
		{
			Root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(Root, "run.sh"))) Root = Path.GetDirectoryName(Root.TrimEnd('/'));
			Data = Path.Combine(Path.GetTempPath(), "quarolin-test-" + Guid.NewGuid().ToString("N"));
			int port = FreePort(); SqlPort = FreePort(); SmtpPort = FreePort();
			Url = "http://127.0.0.1:" + port + "/";
			var psi = new ProcessStartInfo("bash", "run.sh") { WorkingDirectory = Root, UseShellExecute = false };
			psi.EnvironmentVariables["PORT"] = port.ToString();
			psi.EnvironmentVariables["SQL_PORT"] = SqlPort.ToString();
			psi.EnvironmentVariables["SMTP_PORT"] = SmtpPort.ToString();
			psi.EnvironmentVariables["FCGI_PORT"] = FreePort().ToString();
			psi.EnvironmentVariables["DATA_DIR"] = Data;
			run = Process.Start(psi);
			var b = new Browser(this);
			for (int i = 0; ; i++)
			{
				try { if (b.Get("QuaroLin_Install.aspx").Contains("RegUrl")) break; } catch (Exception) { }
				if (i > 300 || run.HasExited) throw new Exception("the site did not start");
				Thread.Sleep(1000);
			}
			Install(b, "0");
			foreach (string sel in Groups) b.Post("ObraLix.aspx", "A", "D1_4", "We", "Admin_DB", "M", "", "Sel", sel);
			SetRoad(b, "2");
			Copy(b, "2", "2", "1");   // templates, Access to MSSQL
			Copy(b, "3", "2", "1");   // categories
			// Steps 5-6: two members register; "admin" becomes super administrator (group 1, power "0").
			Admin = Register("admin", "secret1", "admin@example.com", "站长");
			Member = Register("member2", "secret2", "m2@example.com", "会员二");
			Admin.Post("ObraLix.aspx", "A", "D1_2", "We", "Admin_Power", "M", "", "U5_2", "超级管理组", "U5_1", "1", "U5_4", "all");
			Admin.Post("ObraLix.aspx", "A", "D1_6", "We", "Admin_Power", "U5_ID", "1", "M", "", "U5_3", "0");
			Admin.Post("ObraLix.aspx", "A", "D1_9", "We", "Admin_Power", "M", "", "U1_1", "admin", "U4_12", "adminpw", "U5_1", "1", "U6_2", "0");
			Admin.Post("ObraLix.aspx", "A", "D1_4", "We", "Admin_Road");   // restart: the power cache is read again
		}

		/// <summary>The super administrator and a plain member, each logged in in a browser of its own.</summary>
		public readonly Browser Admin, Member;

		/// <summary>Registers a member through TalvoRio.aspx D1_2 -> D1_3; the new member is logged in in the returned browser.</summary>
		public Browser Register(string name, string pwd, string email, string nick)
		{
			var b = new Browser(this);
			b.Post("TalvoRio.aspx?A=D1_3", "LoginName", name, "LoginPwd", pwd, "LoginPwd2", pwd, "Email", email, "CName", nick, "Sex", "1");
			return b;
		}

		/// <summary>Admin_DB's 28 table groups.</summary>
		public static readonly string[] Groups = "1 1_1 1_2 1_3 1_4 1_5 4 4_1 4_2 4_3 4_4 4_5 4_6 5 5_1 5_2 5_3 5_4 5_5 5_6 5_7 5_8 6 6_1 6_2 6_3 6_4 6_5".Split(' ');

		/// <summary>Admin_Road: road 0 switched to the given kind, the other fields as installed.</summary>
		public string SetRoad(Browser b, string kind)
		{
			return b.Post("ObraLix.aspx", "A", "D1_2", "We", "Admin_Road", "Road", "0", "I0", AccessFile, "I1", "127.0.0.1," + SqlPort,
				"I2", "sa", "I3", "quarolin", "I4", "QuaroLin", "I5", kind, "I6", "");
		}

		/// <summary>Admin_DB's copy tool: D1_2_Post, then the D1_2 pages it chains to (1 = MSSQL, 2 = Access); returns the last page.</summary>
		public string Copy(Browser b, string sel, string source, string target)
		{
			b.Post("ObraLix.aspx", "A", "D1_2_Post", "We", "Admin_DB", "M", "", "GoOn", "", "dbSource", source, "dbTarget", target, "dbMax", "50", "dbNo", "0", "Sel", sel);
			string url = "ObraLix.aspx?A=D1_2&We=Admin_DB&M=&Sel=" + sel + "&dbSource=" + source + "&dbTarget=" + target + "&ClearData=&dbBegin=0&dbNo=0&TableNoMax=0&Total=0&dbMax=50", page = "";
			for (int i = 0; i < 100 && url != null; i++)
			{
				page = b.Get(url);
				var m = System.Text.RegularExpressions.Regex.Match(page, "url=\"([^\"]*)\"");
				url = m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
			}
			return page;
		}

		/// <summary>Setup step 1: the install page saved with security level None and road 0 of the given kind.</summary>
		public string Install(Browser b, string kind)
		{
			return b.Post("QuaroLin_Install.aspx", "A", "D1_2", "We", "", "Road", "0", "RegUrl", Url.TrimEnd('/'), "SafeSet", "0",
				"I0", AccessFile, "I1", "127.0.0.1," + SqlPort, "I2", "sa", "I3", "quarolin", "I4", "QuaroLin", "I5", kind, "I6", "");
		}

		public const string AccessFile = "system/#%23QuaroLin_Data.asax";

		static int FreePort()
		{
			var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
			int p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p;
		}

		/// <summary>First column of the first row of a query on the site's database, as the SQL Server stand-in keeps it,
		/// or on another SQLite file (an Access file of the Jet stand-in).</summary>
		public string Db(string sql, string file = null)
		{
			using (var c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + (file ?? Path.Combine(Data, "db", "QuaroLin.db") + ";Journal Mode=WAL")))
			{
				c.Open();
				using (var cmd = c.CreateCommand()) { cmd.CommandText = sql; return Convert.ToString(cmd.ExecuteScalar()); }
			}
		}

		/// <summary>Admin_Config D1_4 as the administrator: one setting saved as the settings page's form posts it.</summary>
		public string Config(string key, params string[] values)
		{
			var form = new List<string> { "We", "Admin_Config", "A", "D1_4", "M", "", "Sel", "", "S1_1", key };
			foreach (string v in values) { form.Add("DB" + key); form.Add(v); }
			return Admin.Post("ObraLix.aspx", form.ToArray());
		}

		public string WebRoot(string file) { return Path.Combine(Data, "www", file); }

		public void Dispose()
		{
			if (!run.HasExited) { Process.Start("kill", "-TERM " + run.Id).WaitForExit(); run.WaitForExit(30000); }
			try { Directory.Delete(Data, true); } catch (Exception) { }
		}
	}

	/// <summary>One visitor: HttpClient with its own cookies.</summary>
	public class Browser
	{
		readonly HttpClient http;
		public Browser(Site site)
		{
			http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true });
			http.BaseAddress = new Uri(site.Url);
			http.Timeout = TimeSpan.FromMinutes(3);
		}

		public string Get(string path) { return Read(http.GetAsync(path).Result); }

		public string Post(string path, params string[] nameValues)
		{
			var form = new List<KeyValuePair<string, string>>();
			for (int i = 0; i + 1 < nameValues.Length; i += 2) form.Add(new KeyValuePair<string, string>(nameValues[i], nameValues[i + 1]));
			return Read(http.PostAsync(path, new FormUrlEncodedContent(form)).Result);
		}

		/// <summary>QuaroLin_UpLoad.aspx as a browser submits it: GET for the view state, then the multipart post with the button Up.</summary>
		public string Upload(string query, string fileName, byte[] data)
		{
			string url = "QuaroLin_UpLoad.aspx?" + query, page = Get(url);
			var form = new MultipartFormDataContent();
			foreach (string f in new[] { "__VIEWSTATE", "__EVENTVALIDATION" })
				form.Add(new StringContent(System.Text.RegularExpressions.Regex.Match(page, "id=\"" + f + "\" value=\"([^\"]*)\"").Groups[1].Value), f);
			form.Add(new ByteArrayContent(data), "UpFileName", fileName);
			form.Add(new StringContent("上传"), "Up");
			return Read(http.PostAsync(url, form).Result);
		}

		static string Read(HttpResponseMessage r) { return r.Content.ReadAsStringAsync().Result; }
	}

	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<Site> { }
}
