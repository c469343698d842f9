using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace QuaroLin.Tests
{
	/// <summary>Public pages: messages, search, home page, files (QuaroLin_Pub / QuaroLin_UpLoad).</summary>
	[Collection("site")]
	public class PublicPagesTests
	{
		readonly Site site;
		public PublicPagesTests(Site site) { this.site = site; }

		public static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");

		static string Up(Browser b, string query) { return b.Upload(query, "p.gif", Gif); }

		bool Saved(string name) { return Directory.GetFiles(site.WebRoot("Upload"), name, SearchOption.AllDirectories).Length == 1; }

		[Fact]
		public void MessagesAreSentReadTrashedAndDeleted()
		{
			Browser from = site.Register("pmfrom", "pw1", "pmfrom@example.com", "发信"), to = site.Register("pmto", "pw1", "pmto@example.com", "收信");
			Assert.Contains("name=U1_1_2 value=\"pmto\"", from.Get("QuaroLin_Msg.aspx?A=D1_0&U1_1_2=pmto&M1_1=x"));
			from.Post("QuaroLin_Msg.aspx?A=D1_1", "U1_1_2", "pmto", "M1_1", "", "M1_5", "no title");   // refused
			for (int i = 1; i <= 11; i++) from.Post("QuaroLin_Msg.aspx?A=D1_1", "U1_1_2", "pmto", "M1_1", "pmt" + (100 + i), "M1_5", "pmbody" + i);
			Func<string, string> Db = sql => site.Db(sql.Replace("M1 ", "QuaroLin_M1_0 ").Replace("U3 ", "QuaroLin_U3_0 "));
			Assert.Equal("11", Db("select count(*) from M1 where U1_1='pmfrom' and U1_1_2='pmto'"));
			Assert.Equal("11|0", Db("select (select U3_21 from U3 where U1_1='pmto')||'|'||(select U3_21 from U3 where U1_1='pmfrom')"));
			string page1 = to.Get("QuaroLin_Msg.aspx?A=D1_2"), page2 = to.Get("QuaroLin_Msg.aspx?NextPage=2&A=D1_2");
			Assert.True(page1.Contains("pmt111") && !page1.Contains("pmt101") && page2.Contains("pmt101"));
			string id = Db("select M1_ID from M1 where M1_1='pmt111'");
			Assert.Contains("pmbody11", to.Get("QuaroLin_Msg.aspx?A=D1_6&M1_ID=" + id));
			Assert.Equal("10", Db("select U3_21 from U3 where U1_1='pmto'"));
			to.Post("QuaroLin_Msg.aspx?A=D1_3", "M1_ID", id);
			string trash = to.Get("QuaroLin_Msg.aspx?A=D1_4");
			Assert.True(trash.Contains("pmt111") && trash.Contains("A=D1_4'") && !to.Get("QuaroLin_Msg.aspx?A=D1_2").Contains("pmt111"));
			to.Post("QuaroLin_Msg.aspx?A=D1_5", "M1_ID", id);
			Assert.Equal("0", Db("select count(*) from M1 where M1_ID=" + id));
		}

		[Fact]
		public void SearchFindsForumPostsByOneOrSeveralWordsWithPaging()
		{
			string nb = AdminContentTests.MakeBoard(site, "PubSearch");
			Browser poster = site.Register("pubpost", "pw1", "pubpost@example.com", "发帖人");
			AdminContentTests.SetBoard(site, nb, "5", "0", "0");
			for (int i = 1; i <= 3; i++)
			{
				ForumTests.Post(site, poster, nb, "zqfind topic" + i, "zqbody text" + i);
				Thread.Sleep(1100);   // one second apart: results are ordered by date
			}
			var guest = new Browser(site);
			Assert.Contains("name=SearchWord", guest.Get("LanlaTia.aspx"));
			string id = site.Db("select B2_ID from QuaroLin_B2_0 where B2_18='zqfind topic2'");
			string one = guest.Get("LanlaTia.aspx?A=D1_2&SearchWord=zqbody+text2");
			Assert.Contains("href=\"SyvaZa.aspx?A=D6_1&B1_TB=0&B2_ID=" + id + "\"", one);
			Assert.False(one.Contains("zqfind topic1") || one.Contains("zqfind topic3"));
			Assert.Contains("zqbody text2", guest.Get("SyvaZa.aspx?A=D6_1&B1_TB=0&B2_ID=" + id));
			site.Config("33", "2");
			try
			{
				string p1 = guest.Get("LanlaTia.aspx?A=D1_2&SearchWord=zqfind"), p2 = guest.Get("LanlaTia.aspx?NextPage=2&A=D1_2&SearchWord=zqfind");
				Assert.True(p1.Contains("zqfind topic3") && p1.Contains("zqfind topic2") && !p1.Contains("zqfind topic1"));
				Assert.True(p2.Contains("zqfind topic1") && !p2.Contains("zqfind topic2"));
			}
			finally { site.Config("33", ""); }
			Assert.Contains("window.location='LanlaTia.aspx'", guest.Get("LanlaTia.aspx?A=D1_2&SearchWord=+"));   // refused: back to the form
		}

		[Fact]
		public void HomePageAndItsRedirects()
		{
			var guest = new Browser(site);
			string home = guest.Get("index.aspx");
			Assert.True(home.Contains("<title>社区</title>") && home.Contains("<a href=QuaroLin_Msg.aspx>短信</a>") && home.Contains("欢迎光临"));
			try
			{
				site.Config("93", "Y", "0", "LanlaTia.aspx");
				Assert.Contains("name=SearchWord", guest.Get("index.aspx"));
				site.Config("93", "");
				site.Config("94", "127.0.0.1,TalvoRio.aspx");
				Assert.Contains("action=TalvoRio.aspx?A=Login", guest.Get("index.aspx"));
			}
			finally { site.Config("93", ""); site.Config("94", ""); }
			Assert.Contains("欢迎光临", guest.Get("index.aspx"));
		}

		[Fact]
		public void UploadsAreSavedAndServed()
		{
			Browser m = site.Register("pubup", "pw1", "pubup@example.com", "上传");
			Assert.True(Saved(Regex.Match(Up(m, "A=D1_1"), @"Face_\w+\.gif").Value));   // avatar
			Assert.True(Saved(Regex.Match(Up(m, "A=D1_8"), @"zj_\w+_S\.gif").Value));   // photo, its thumbnail
			string nb = AdminContentTests.MakeBoard(site, "PubIcon");
			Assert.Contains("img/bbs/nb/" + nb + ".gif", Up(site.Admin, "A=D1_7&NB1_ID=" + nb));
			Assert.True(File.Exists(site.WebRoot("img/bbs/nb/" + nb + ".gif")));
			// Forum attachment: the token the post gets downloads the file once counted; guests get nothing.
			string token = Regex.Match(Up(m, "A=D1_6"), @"\[upload_autoplay\](.*?)\[/upload_autoplay\]").Groups[1].Value;
			string f3 = site.Db("select max(F3_ID) from QuaroLin_F3_0 where U1_1='pubup'");
			Assert.Equal("0," + f3, new EvviTor.Str().ToNumUn(token, 71));
			Assert.StartsWith("GIF8", m.Get("QuaroLin_Pub.aspx?A=D1_2&File=" + token));
			Assert.Equal("1", site.Db("select F3_10 from QuaroLin_F3_0 where F3_ID=" + f3));
			Assert.Contains("window.close()", new Browser(site).Get("QuaroLin_Pub.aspx?A=D1_2&File=" + token));
			// Streaming by path, the fallback sound, the media wrapper.
			string file = new EvviTor.Str().ToNum(site.Db("select F3_5||'\\'||F3_1 from QuaroLin_F3_0 where F3_ID=" + f3), 1);
			Assert.StartsWith("GIF8", m.Get("QuaroLin_Pub.aspx?A=D1_1&File=" + file));
			Assert.StartsWith("RIFF", m.Get("QuaroLin_Pub.aspx?A=D1_1&File=-50-"));
			Assert.Contains("<img src=QuaroLin_Pub.aspx?A=D1_1&W=0&File=" + file + ">", m.Get("QuaroLin_Pub.aspx?A=D1_3&Ext=1&W=0&File=" + file));
			// A full attachment table: the next one is created (setting 41: rows per table, table, last table).
			site.Config("41", "1,0,0");
			try { Up(m, "A=D1_6"); }
			finally { site.Config("41", "200000,0,1"); }
			Assert.Equal("pubup", site.Db("select U1_1 from QuaroLin_F3_1"));
			// Admin_DB's copy tool walks every attachment table up to setting 41's last one.
			Assert.Contains("TableNoMax=1&", site.Admin.Post("ObraLix.aspx", "A", "D1_2_Post", "We", "Admin_DB", "M", "", "GoOn", "", "dbSource", "1", "dbTarget", "2", "dbMax", "50", "dbNo", "0", "Sel", "5_8"));
		}
	}
}
