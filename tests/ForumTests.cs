using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace QuaroLin.Tests
{
	/// <summary>The forum's member jobs (SyvaZa.aspx) on a board made in the back office: ftann writes, ftben reads, replies and pays.</summary>
	[Collection("site")]
	public class ForumTests
	{
		readonly Site site;
		static Browser ann, ben;
		static string root, board;
		public ForumTests(Site site)
		{
			this.site = site;
			lock (typeof(ForumTests))
				if (board == null)
				{
					site.Config("6", "50");   // new members start with 50 points
					ann = site.Register("ftann", "secret7", "ftann@example.com", "安");
					ben = site.Register("ftben", "secret7", "ftben@example.com", "本");
					site.Config("6", "0");
					root = AdminContentTests.MakeBoard(site, "FtRoot");
					site.Admin.Post("ObraLix.aspx", "A", "D2_2", "We", "Admin_NB", "M", "", "NB1_1", "1", "NB1_2", "FtBoard", "NB1_3", "1", "SubID", root);
					board = site.Db("select NB1_ID from QuaroLin_NB1 where NB1_2='FtBoard'");
					AdminContentTests.SetBoard(site, board, "5", "0", "0");                    // posting needs no points
					AdminContentTests.SetBoard(site, board, "1", "", "Ft版块说明");             // the board's description
				}
		}

		/// <summary>D2_2 as the post form sends it, on board nb (Do "" = new topic, 1 reply, 2 quote, 3 edit, 4 reward reply); returns the B2_ID of the post titled title.</summary>
		public static string Post(Site site, Browser b, string nb, string title, string body, string Do = "", string b2 = "", params string[] more)
		{
			string b1 = Do == "3" ? site.Db("select B1_ID from QuaroLin_B2_0 where B2_ID=" + b2) : "";
			b.Post("SyvaZa.aspx", new[] { "A", "D2_2", "NB1_ID", nb, "Do", Do, "B1_ID", b1, "B1_TB", "0", "B2_ID", b2, "B2_3", "0", "B2_18", title, "B2_19", body }.Concat(more).ToArray());
			return site.Db("select max(B2_ID) from QuaroLin_B2_0 where B2_18='" + title + "'");
		}
		string B1(string b2) { return site.Db("select B1_ID from QuaroLin_B2_0 where B2_ID=" + b2); }
		string Read(Browser b, string b2) { return b.Get("SyvaZa.aspx?A=D3_1&B1_TB=0&B1_ID=" + B1(b2)); }
		string U3(string name, string col) { return site.Db("select " + col + " from QuaroLin_U3_0 where U1_1='" + name + "'"); }

		[Fact]
		public void HomeFramesBoardListThreadAndOnePost()
		{
			System.Threading.Thread.Sleep(4100);   // Index_1 is cached for 3-4 seconds; the new topic is the newest
			string t = Post(site, ann, board, "ft-home", "家的内容");
			Post(site, ben, board, "ft-home-re", "回复", "1", t);
			Assert.Contains("<frameset", new Browser(site).Get("SyvaZa.aspx?Frame=Y"));
			Assert.Contains("FtBoard", ben.Get("SyvaZa.aspx?A=Left"));
			Assert.Contains("Ft版块说明", ben.Get("SyvaZa.aspx?A=Index_1"));   // a reply keeps the board's setting 1
			Assert.Contains("ft-home", ben.Get("SyvaZa.aspx?A=D2_3&NB1_ID=" + root));
			Assert.Contains("家的内容", Read(ben, t));
			Assert.Equal("1", site.Db("select B1_3 from QuaroLin_B1_0 where B1_ID=" + B1(t)));
			Assert.Contains("家的内容", ben.Get("SyvaZa.aspx?A=D6_1&B1_TB=0&B2_ID=" + t));
			site.Config("42", "1");   // Index_2 with one topic a page: each page its own list
			try
			{
				Func<string, string> links = p => string.Join(",", Regex.Matches(ben.Get("SyvaZa.aspx?A=Index_2&NextPage=" + p), "A=D3_1&B1_ID=\\d+").Cast<Match>().Select(m => m.Value));
				string p1 = links("1"), p2 = links("2");
				Assert.NotEqual("", p1); Assert.NotEqual(p1, p2);
			}
			finally { site.Config("42", "100"); }
		}

		[Fact]
		public void PostReplyQuoteEditKeepTheBackupAndAnAttachmentDownloads()
		{
			string t = Post(site, ann, board, "ft-post", "原文 [b]粗[/b]"), replies = U3("ftann", "U3_25");
			Assert.Contains("<b>粗</b>", site.Db("select B2_19 from QuaroLin_B2_0 where B2_ID=" + t));
			Assert.Contains("发表成功", ann.Get("SyvaZa.aspx?A=D2_4&NB1_ID=" + board + "&Money=0&B1_ID=" + B1(t) + "&B1_TB=0&B2_7=9"));
			string r = Post(site, ben, board, "ft-post-re", "回复它", "1", t);
			Assert.Equal(t, site.Db("select SubID from QuaroLin_B2_0 where B2_ID=" + r));
			Assert.Equal((int.Parse(replies) + 1).ToString(), U3("ftann", "U3_25"));   // replies received: the author's
			Assert.Contains("[quote]以下为引用ftann", ben.Get("SyvaZa.aspx?A=D2_1&Do=2&NB1_ID=" + board + "&B1_TB=0&B2_ID=" + t));
			Assert.Contains(">原文 [b]粗[/b]</textarea>", ann.Get("SyvaZa.aspx?A=D2_1&Do=3&NB1_ID=" + board + "&B1_TB=0&B2_ID=" + t));
			Post(site, ann, board, "ft-post2", "改后", "3", t);
			Assert.Contains("编辑于", site.Db("select B2_19 from QuaroLin_B2_0 where B2_ID=" + t));
			Assert.Equal("改后", Bak(t));
			// Attachment: QuaroLin_UpLoad D1_6 adds the token to the body; the post links QuaroLin_Pub D1_2, which downloads the file.
			Browser h = site.Register("ftcat", "secret7", "ftcat@example.com", "猫");
			string tag = Regex.Match(h.Upload("A=D1_6", "ft.txt", Encoding.UTF8.GetBytes("ft attachment")), @"\[upload_autoplay\].*?\[/upload_autoplay\]").Value;
			Post(site, ben, board, "ft-att-other", "别人先发帖");   // another member's post leaves h's pending upload alone
			Post(site, h, board, "ft-att", "附件 " + tag);
			string link = Regex.Match(site.Db("select B2_19 from QuaroLin_B2_0 where B2_18='ft-att'"), "QuaroLin_Pub.aspx\\?A=D1_2[^\"]*").Value;
			Assert.Equal("ft attachment", h.Get(link));
		}


		/// <summary>The post's text in the backup file system/#%23Bak_BBS_0.asax (Jet stand-in format).</summary>
		string Bak(string b2) { return site.Db("select B2_19 from Bak_BBS where B1_TB=0 and B2_ID=" + b2, site.WebRoot("system/#%23Bak_BBS_0.asax")); }

		[Fact]
		public void VoteAndVoterList()
		{
			string t = Post(site, ann, board, "ft-vote", "投吧", "", "", "VoteI", "Y", "T1_2", "水果", "T1_3", "苹果,A<B", "T1_1", "0", "T1_10", "7", "T1_8", "0", "T1_9", "1", "T1_6", "0");
			string t1 = site.Db("select T1_ID from QuaroLin_B2_0 where B2_ID=" + t);
			Assert.Contains("name=VoteNo value=1", Read(ben, t));
			Assert.Contains("A&lt;B", Read(ben, t));
			ben.Post("SyvaZa.aspx", "A", "D2_6", "NB1_ID", board, "B1_ID", B1(t), "B1_TB", "0", "T1_ID", t1, "T1_TB", "0", "VoteNo", "1");
			Assert.Equal("1,ftben", site.Db("select T1_4 from QuaroLin_T1_0 where T1_ID=" + t1));
			Assert.Contains("<td>ftben</td>", ann.Post("SyvaZa.aspx?A=D2_7", "T1_ID", t1, "T1_TB", "0", "VoteNo", "1"));
		}

		[Fact]
		public void EventSignUpOrganiserAndDebate()
		{
			string t = Post(site, ann, board, "ft-act", "来吧", "", "", "ActI", "Y", "F1_4", "聚会", "F1_12", "7", "F1_10", "0", "AgI", "Y", "A1_1", "辩题", "A1_2", "7", "A1_5", "0");
			string f1 = site.Db("select F1_ID from QuaroLin_B2_0 where B2_ID=" + t), a1 = site.Db("select A1_ID from QuaroLin_B2_0 where B2_ID=" + t);
			ben.Post("SyvaZa.aspx", "A", "D2_8", "NB1_ID", board, "B1_ID", B1(t), "B1_TB", "0", "F1_ID", f1, "F1_TB", "0", "F2_1", "2", "F2_4", "报名了");
			string f2 = site.Db("select F2_ID from QuaroLin_F2_0 where U1_1='ftben' and F1_ID=" + f1);
			Assert.Contains("A=D2_9&F2_2=1&F2_ID=" + f2, Read(ann, t));
			ann.Get("SyvaZa.aspx?A=D2_9&F2_2=1&F2_ID=" + f2 + "&F1_ID=" + f1 + "&F1_TB=0&NB1_ID=" + board + "&B1_ID=" + B1(t) + "&B1_TB=0");
			Assert.Equal("1", site.Db("select F2_2 from QuaroLin_F2_0 where F2_ID=" + f2));
			ben.Post("SyvaZa.aspx", "A", "D3_0", "NB1_ID", board, "B1_ID", B1(t), "B1_TB", "0", "A1_ID", a1, "A1_TB", "0", "A2_1", "1", "A2_3", "我反对");
			Assert.Contains("ftben", Regex.Match(Read(ann, t), "反方: .*?</td>").Value);
		}

		[Fact]
		public void PayToReadAndRewardAReply()
		{
			string t = Post(site, ann, board, "ft-pay", "付费内容", "", "", "B2_5", "1", "B2_5Value_1", "0", "B2_5Value_1Value_0", "5");
			Assert.Contains("累积收入积分 : 0", Read(ann, t));
			Assert.DoesNotContain("付费内容", Read(ben, t));
			ann.Get("TalvoRio.aspx?A=LoginOut");   // the author is offline: the pay still reaches her
			string points = U3("ftann", "U3_3");
			ben.Post("SyvaZa.aspx", "A", "D3_2", "B1_ID", B1(t), "B2_ID", t, "B1_TB", "0");
			Assert.Contains("付费内容", Read(ben, t));
			Assert.Contains("累积收入积分 : 5", Read(ben, t));
			Assert.Equal("45", U3("ftben", "U3_3"));
			Assert.Equal((int.Parse(points) + 5).ToString(), U3("ftann", "U3_3"));
			ann.Post("TalvoRio.aspx?A=Login", "LoginName", "ftann", "LoginPwd", "secret7", "Cook", "30");
			string s = Post(site, ann, board, "ft-reward", "回复有奖", "", "", "B2_5", "2", "B2_5Value_2", "0", "B2_5Value_2Value_0", "2");
			Post(site, ben, board, "ft-reward-re", "我来了", "4", s, "B2_ID_Do4", s);
			Assert.Contains("name=U1_1_Do4 value=\"ftben\"", Read(ann, s));
			ann.Post("SyvaZa.aspx", "A", "D3_3", "B1_ID", B1(s), "B2_ID", s, "B2_ID_Do4", s, "B1_TB", "0", "U1_1_Do4", "ftben");
			Assert.Equal("47", U3("ftben", "U3_3"));
			Assert.Contains("累积赏出积分 : 2", Read(ben, s));
			string r = Post(site, ann, board, "ft-replyfirst", "回复后可见", "", "", "B2_5", "0");
			Assert.DoesNotContain("回复后可见", Read(new Browser(site), r));   // a guest cannot reply, so the post stays hidden
		}

		[Fact]
		public void MyBoardsAreSaved()
		{
			Assert.Contains("name=SystemID value=" + board + ">", ben.Get("SyvaZa.aspx?A=D3_4"));
			ben.Post("SyvaZa.aspx", "A", "D3_5", "SystemID", board);
			Assert.Equal(board, site.Db("select U2_13 from QuaroLin_U2_0 where U1_1='ftben'"));
			Assert.Contains("name=SystemID value=" + board + " checked", ben.Get("SyvaZa.aspx?A=D3_4"));
			site.Admin.Post("ObraLix.aspx", "A", "D1_4", "We", "Admin_Road");   // a restart empties the member cache: U2_13 is read back
			Assert.Contains("name=SystemID value=" + board + " checked", ben.Get("SyvaZa.aspx?A=D3_4"));
			// The forum home is cached for all, but each visitor's own boards are his alone.
			Func<Browser, string> mine = b => Regex.Match(b.Get("SyvaZa.aspx?A=Index_1"), "ID=ListMyID.*?</table>", RegexOptions.Singleline).Value;
			Assert.Contains("NB1_ID=" + board + "&", mine(ben));
			Assert.DoesNotContain("NB1_ID=" + board + "&", mine(new Browser(site)));
		}

		[Fact]
		public void RefusedTooFewPointsAndANonNumericTopic()
		{
			string dear = AdminContentTests.MakeBoard(site, "FtDear");
			AdminContentTests.SetBoard(site, dear, "5", "5", "5");   // posting needs 5 points
			AdminContentTests.SetBoard(site, dear, "9", "1", "");    // and review
			Assert.Contains("可用积分不够", site.Member.Post("SyvaZa.aspx", "A", "D2_2", "NB1_ID", dear, "Do", "", "B2_18", "ft-poor", "B2_19", "x"));
			Assert.Equal("0", site.Db("select count(*) from QuaroLin_B2_0 where B2_18='ft-poor'"));
			string t = Post(site, ann, dear, "ft-rich", "y");
			Assert.Equal("1", site.Db("select B1_6 from QuaroLin_B1_0 where B1_ID=" + B1(t)));   // the topic waits for review too
			string list = ann.Get("SyvaZa.aspx?A=D2_3&NB1_ID=" + dear);   // a board without sub-boards lists too
			Assert.Contains("记录:", list); Assert.DoesNotContain("ft-rich", list);
			Assert.Contains("window.location='SyvaZa.aspx'", ben.Get("SyvaZa.aspx?A=D3_1&B1_TB=0&B1_ID=1%20or%201=1"));
			// Reading condition 22 "at least 1 day registered": members who registered today are refused.
			AdminContentTests.SetBoard(site, dear, "11", "", "");
			site.Admin.Post("ObraLix.aspx", "We", "Admin_BBS", "A", "D1_3", "M", "", "NB1_ID", dear, "NB2_2", "8", "NB2_3", "22", "NB2_4", "1", "NB2_3Value_22", "1", "NB2_3Dy_22", "1");
			Assert.Contains("阅读以下内容需要满足的条件", ben.Get("SyvaZa.aspx?A=D2_3&NB1_ID=" + dear));
		}
	}
}
