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

		static string Read(HttpResponseMessage r) { return r.Content.ReadAsStringAsync().Result; }
	}

	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<Site> { }
}
