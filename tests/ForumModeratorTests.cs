using Xunit;

namespace QuaroLin.Tests
{
	/// <summary>Forum moderation (SyvaZa.aspx D5_*, D6_*) on a board made in the back office: a member posts, a moderator (board setting 3) and the administrator act.</summary>
	[Collection("site")]
	public class ForumModeratorTests
	{
		readonly Site site;
		static Browser mod, poster;
		static string board, board2;
		public ForumModeratorTests(Site site)
		{
			this.site = site;
			lock (typeof(ForumModeratorTests))
				if (board == null)
				{
					mod = site.Register("fmod", "secret9", "fmod@example.com", "版主");
					poster = site.Register("fposter", "secret9", "fposter@example.com", "发帖");
					board2 = AdminContentTests.MakeBoard(site, "ModTarget");
					board = Board("ModBoard");
					AdminContentTests.SetBoard(site, board, "3", "", "fmod");
				}
		}

		/// <summary>A board whose posting needs no points (setting 5), as new members have none.</summary>
		string Board(string name) { string id = AdminContentTests.MakeBoard(site, name); AdminContentTests.SetBoard(site, id, "5", "0", "0"); return id; }

		string B1(string b2, string col) { return site.Db("select " + col + " from QuaroLin_B1_0 where B1_ID=(select B1_ID from QuaroLin_B2_0 where B2_ID=" + b2 + ")"); }

		string Act(Browser b, string b1, string sel) { return b.Post("SyvaZa.aspx", "A", "D5_2", "NB1_ID", board, "B1_ID", b1, "B1_TB" + b1, "0", "Sel", sel); }

		[Fact]
		public void ModeratorTopsClosesRecommendsAndMovesTopics()
		{
			string b1 = B1(ForumTests.Post(site, poster, board, "mt-top", "text"), "B1_ID"), b1b = B1(ForumTests.Post(site, poster, board, "mt-move", "text"), "B1_ID");
			Assert.Contains("mt-top", mod.Get("SyvaZa.aspx?A=D5_1&NB1_ID=" + board));
			Assert.Contains("权限不够", Act(site.Member, b1, "10"));
			Act(mod, b1, "10");
			Assert.Equal("3", site.Db("select B1_7 from QuaroLin_B1_0 where B1_ID=" + b1));
			Act(mod, b1, "5");
			Assert.Equal("0", site.Db("select B1_7 from QuaroLin_B1_0 where B1_ID=" + b1));
			Act(mod, b1, "6");
			Assert.Equal("3", site.Db("select B1_5 from QuaroLin_B1_0 where B1_ID=" + b1));
			Act(mod, b1, "7");
			Assert.Equal("4", site.Db("select B1_5 from QuaroLin_B1_0 where B1_ID=" + b1));
			Assert.Contains("name=MoveID value=\"" + b1b + "\"", Act(mod, b1b, "9"));
			Assert.Contains("name=MoveID value=\"" + b1b + "\"", Act(mod, b1b, "11"));   // to a sub-board
			mod.Post("SyvaZa.aspx", "A", "D5_3", "NB1_ID", board, "MoveID", b1b, "MoveTB", "0", "SystemID", board2);
			Assert.Equal(board2, site.Db("select NB1_ID from QuaroLin_B1_0 where B1_ID=" + b1b));
			// Topics of two boards moved at once: each board's last topic is read again, an emptied board's too.
			string from = Board("ModFrom"), x = B1(ForumTests.Post(site, poster, board, "mt-x", "text"), "B1_ID"), y = B1(ForumTests.Post(site, poster, from, "mt-y", "text"), "B1_ID");
			site.Admin.Post("SyvaZa.aspx", "A", "D5_3", "NB1_ID", board, "MoveID", x + "," + y, "MoveTB", "0,0", "SystemID", board2);
			Assert.DoesNotContain("," + x + ",", site.Db("select NB2_4 from QuaroLin_NB2 where NB2_2='102' and NB1_ID=" + board));
			Assert.Equal(",,", site.Db("select NB2_4 from QuaroLin_NB2 where NB2_2='102' and NB1_ID=" + from));
		}

		[Fact]
		public void RecycleBinsRestoreAndDeleteForGood()
		{
			string t = ForumTests.Post(site, poster, board, "rb-topic", "text"), b1 = B1(t, "B1_ID"), r = ForumTests.Post(site, poster, board, "rb-reply", "text", "1", t);
			Act(mod, b1, "1");
			Assert.Equal("0", B1(t, "B1_5"));
			Assert.Contains("rb-topic", site.Admin.Get("SyvaZa.aspx?A=D5_4&NB1_ID=" + board));
			Act(site.Admin, b1, "15");
			Assert.Equal("2", B1(t, "B1_5"));
			mod.Get("SyvaZa.aspx?A=D5_5&NB1_ID=" + board + "&B2_ID=" + r + "&B1_TB=0");
			Assert.Equal("0", site.Db("select B2_6 from QuaroLin_B2_0 where B2_ID=" + r));
			Assert.Contains("rb-reply", site.Admin.Get("SyvaZa.aspx?A=D5_6&NB1_ID=" + board));
			site.Admin.Post("SyvaZa.aspx", "A", "D5_7", "NB1_ID", board, "B2_ID", r, "B1_TB" + r, "0", "Sel", "17");
			Assert.Equal("2", site.Db("select B2_6 from QuaroLin_B2_0 where B2_ID=" + r));
			mod.Get("SyvaZa.aspx?A=D5_5&NB1_ID=" + board + "&B2_ID=" + r + "&B1_TB=0");
			site.Admin.Post("SyvaZa.aspx", "A", "D5_7", "NB1_ID", board, "B2_ID", r, "B1_TB" + r, "0", "Sel", "16");
			Assert.Equal("0", site.Db("select count(*) from QuaroLin_B2_0 where B2_ID=" + r));
			Assert.Contains("权限不够", Act(mod, b1, "13"));   // hard delete needs power 70
			Act(site.Admin, b1, "13");
			Assert.Equal("0", site.Db("select count(*) from QuaroLin_B1_0 where B1_ID=" + b1));
			string t2 = ForumTests.Post(site, poster, board, "rb-empty", "text");
			Act(mod, B1(t2, "B1_ID"), "1");
			Act(site.Admin, B1(t2, "B1_ID"), "14");
			Assert.Equal("0", site.Db("select count(*) from QuaroLin_B2_0 where B2_ID=" + t2));
		}

		[Fact]
		public void ReviewQueueApprovesAndRejects()
		{
			string nb = Board("ReviewBoard");
			AdminContentTests.SetBoard(site, nb, "9", "1", "");
			string ok = ForumTests.Post(site, poster, nb, "rq-ok", "text"), bad = ForumTests.Post(site, poster, nb, "rq-bad", "text");
			string other = Board("ReviewOther");
			AdminContentTests.SetBoard(site, other, "9", "1", "");
			ForumTests.Post(site, poster, other, "rq-other", "text");
			Assert.Equal("1", site.Db("select B2_7 from QuaroLin_B2_0 where B2_ID=" + ok));
			string list = site.Admin.Get("SyvaZa.aspx?A=D6_3&NB1_ID=" + nb);
			Assert.Contains("B2_ID=" + ok + "&B1_TB=0&NB1_ID=" + nb + ">rq-ok", list);
			Assert.Contains("B2_ID=" + bad + "&B1_TB=0&NB1_ID=" + nb + ">rq-bad", list);
			Assert.DoesNotContain(">rq-other", list);   // another board's post waiting for review
			string view = "B2_ID=" + ok + "&B1_TB=0&B1_ID=" + B1(ok, "B1_ID") + "&SubID=0&NB1_ID=" + nb;
			Assert.Contains("A=D6_5&" + view, site.Admin.Get("SyvaZa.aspx?A=D5_9&B2_ID=" + ok + "&B1_TB=0&NB1_ID=" + nb));
			Assert.Contains("没有权限", site.Member.Get("SyvaZa.aspx?A=D6_5&" + view));
			Assert.Equal("1", site.Db("select B2_7 from QuaroLin_B2_0 where B2_ID=" + ok));
			site.Admin.Get("SyvaZa.aspx?A=D6_5&" + view);
			Assert.Equal("9", site.Db("select B2_7 from QuaroLin_B2_0 where B2_ID=" + ok));
			Assert.Equal("9", B1(ok, "B1_6"));
			site.Admin.Get("SyvaZa.aspx?A=D6_4&B2_ID=" + bad + "&B1_TB=0&NB1_ID=" + nb);
			Assert.Equal("0", site.Db("select B2_6 from QuaroLin_B2_0 where B2_ID=" + bad));
		}

		[Fact]
		public void RewardPunishAndItsLog()
		{
			string b2 = ForumTests.Post(site, poster, board, "rp-post", "text");
			string gold = site.Db("select U3_4 from QuaroLin_U3_0 where U1_1='fposter'");
			Assert.Contains("请等待管理员审批", mod.Post("SyvaZa.aspx", "A", "D6_6", "B2_ID", b2, "B1_TB", "0", "Sel", "5", "MoneyType", "3", "Money", "40000", "MoneyTxt", "rp-good"));
			string b3 = site.Db("select B3_ID from QuaroLin_B3 where B3_7='rp-good'");
			Assert.Equal("0", site.Db("select B3_4 from QuaroLin_B3 where B3_ID=" + b3));
			Assert.Contains("A=D6_8&Sel=1&B3_ID=" + b3, site.Admin.Get("SyvaZa.aspx?A=D6_7&Where=1"));
			site.Admin.Get("SyvaZa.aspx?A=D6_8&Sel=1&B3_ID=" + b3);
			Assert.Equal("1", site.Db("select B3_4 from QuaroLin_B3 where B3_ID=" + b3));
			Assert.Equal((int.Parse(gold) + 40000).ToString(), site.Db("select U3_4 from QuaroLin_U3_0 where U1_1='fposter'"));
			Assert.Contains("操作成功！", site.Admin.Post("SyvaZa.aspx", "A", "D6_6", "B2_ID", b2, "B1_TB", "0", "Sel", "6", "MoneyType", "3", "Money", "4", "MoneyTxt", "rp-bad"));
			Assert.Equal((int.Parse(gold) + 39996).ToString(), site.Db("select U3_4 from QuaroLin_U3_0 where U1_1='fposter'"));
			site.Admin.Post("SyvaZa.aspx", "A", "D6_9", "B3_ID", b3 + ",x", "Sel", "1");   // refused by IsIdList
			mod.Post("SyvaZa.aspx", "A", "D6_9", "B3_ID", b3, "Sel", "1");   // refused: deleting needs forum power 68
			Assert.Equal("1", site.Db("select count(*) from QuaroLin_B3 where B3_ID=" + b3));
			site.Admin.Post("SyvaZa.aspx", "A", "D6_9", "B3_ID", b3, "Sel", "1");
			Assert.Equal("0", site.Db("select count(*) from QuaroLin_B3 where B3_ID=" + b3));
		}
	}
}
