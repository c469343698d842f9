using System;
using System.Linq;
using Xunit;

namespace QuaroLin.Tests
{
	/// <summary>Back office: categories and forum boards (Admin_NB), templates (Admin_MB) with their preview and custom page, board settings (Admin_BBS).</summary>
	[Collection("site")]
	public class AdminContentTests
	{
		readonly Site site;
		public AdminContentTests(Site site) { this.site = site; }

		/// <summary>Makes a forum board (a root category of type 1) through Admin_NB D1_2 as the administrator; returns its NB1_ID.
		/// A board without settings lets members read and post.</summary>
		public static string MakeBoard(Site site, string name)
		{
			site.Admin.Post("ObraLix.aspx", "A", "D1_2", "We", "Admin_NB", "M", "", "NB1_1", "1", "NB1_2", name, "NB1_3", "100");
			return site.Db("select max(NB1_ID) from QuaroLin_NB1 where NB1_1='1' and NB1_2='" + name + "'");
		}

		/// <summary>Admin_BBS D1_3: board setting no switched on with the values NB2_3 and NB2_5.</summary>
		public static void SetBoard(Site site, string nb, string no, string nb3, string nb5)
		{
			site.Admin.Post("ObraLix.aspx", "We", "Admin_BBS", "A", "D1_3", "M", "", "NB1_ID", nb, "NB2_2", no, "NB2_3", nb3, "NB2_4", "Y", "NB2_5", nb5);
		}

		string Nb(string a, params string[] more)
		{
			return site.Admin.Post("ObraLix.aspx", new[] { "A", a, "We", "Admin_NB", "M", "", "NB1_1", "1" }.Concat(more).ToArray());
		}

		string Row(string id) { return site.Db("select SubID||'|'||NB1_2||'|'||NB1_3||'|'||NB1_4||'|'||NB1_5 from QuaroLin_NB1 where NB1_ID=" + id); }

		[Fact]
		public void CategoryTreeJobs()
		{
			string a = MakeBoard(site, "AcTreeA"), b = MakeBoard(site, "AcTreeB");
			Assert.Contains("AcTreeA", site.Admin.Get("ObraLix.aspx?We=Admin_NB&A=D1_3&M=&NB1_1=1"));
			Assert.Contains("name=SubID value='" + a + "'", Nb("D2_1", "NB1_ID", a, "Sel", "4"));
			Nb("D2_2", "SubID", a, "NB1_2", "AcTreeSub", "NB1_3", "100");
			string s = site.Db("select NB1_ID from QuaroLin_NB1 where NB1_2='AcTreeSub'");
			Assert.Contains("AcTreeSub", new Browser(site).Get("SyvaZa.aspx"));   // the forum sees the new sub-board at once
			Assert.Contains("name=NB1_2 value='AcTreeSub'", Nb("D2_1", "NB1_ID", s, "Sel", "2"));
			Nb("D2_3", "NB1_ID", s, "NB1_2", "AcTreeSub2", "NB1_3", "50", "NB1_4", "2", "NB1_5", "0");
			Assert.Equal(a + "|AcTreeSub2|50|2|0", Row(s));
			Assert.Contains("name=MoveID value='" + s + "'", Nb("D2_1", "NB1_ID", s, "Sel", "3"));
			Nb("D2_4", "NB1_ID", b, "MoveID", s);
			Assert.Equal(b + "|AcTreeSub2|50|2|0", Row(s));
			Nb("D2_5", "NB1_ID", a, "CopyID", b);   // Copy: b's sub-categories pasted under a
			string c = site.Db("select NB1_ID from QuaroLin_NB1 where SubID=" + a);
			Assert.Equal(a + "|AcTreeSub2|50|2|0", Row(c));
			Assert.Contains("AcTreeSub2", site.Admin.Get("ObraLix.aspx?We=Admin_BBS&A=D1_1&M=&NB1_ID=" + c));
			Nb("D2_1", "NB1_ID", a, "NB1_ID", b, "Sel", "6");   // lock, two ticked: the tree shows the first one's children only
			string tree = site.Admin.Get("ObraLix.aspx?We=Admin_NB&A=D1_3&M=&NB1_1=1");
			Assert.Contains("解 锁", tree); Assert.DoesNotContain("AcTreeB<", tree);
			site.Admin.Get("ObraLix.aspx?We=Admin_NB&A=D2_6&M=&NB1_1=1");
			Assert.Contains("AcTreeB<", site.Admin.Get("ObraLix.aspx?We=Admin_NB&A=D1_3&M=&NB1_1=1"));
			foreach (string q in new[] { "D3_1&NB1_3=-1", "D3_2&NB1_4=1", "D3_3&NB1_5=0" })
				site.Admin.Get("ObraLix.aspx?We=Admin_NB&M=&NB1_1=1&NB1_ID=" + a + "&A=" + q);
			Assert.Equal("0|AcTreeA|99|1|1", Row(a));
			Nb("D2_1", "NB1_ID", c, "Sel", "1");
			Assert.Equal("", Row(c));
		}

		[Fact]
		public void TemplateDesignersSaveWithCtrlS()
		{
			Assert.Contains("name=NB2_5", site.Admin.Get("ObraLix.aspx?We=Admin_NB&A=D1_4&NB1_ID=1&NB1_1=0&NB2_2=1"));
			string page = site.Admin.Post("ObraLix.aspx", "A", "D1_5", "We", "Admin_NB", "NB1_ID", "1", "M", "", "NB2_2", "1", "NB1_1", "0",
				"CtrlS", "Y", "NB2_4", "Y", "NB2_5", "acdesigner");
			Assert.Contains("存盘完毕", page);
			Assert.Equal("Y|acdesigner", site.Db("select NB2_4||'|'||NB2_5 from QuaroLin_NB2 where NB1_ID=1 and NB2_2='1'"));
		}

		string Mb(string a, params string[] more)
		{
			return site.Admin.Post("ObraLix.aspx", new[] { "A", a, "We", "Admin_MB", "M", "", "NB1_1", "0" }.Concat(more).ToArray());
		}

		[Fact]
		public void PageJobsAndDuplicateNumberRefused()
		{
			site.Admin.Post("ObraLix.aspx", "A", "D1_2", "We", "Admin_NB", "M", "", "NB1_1", "0", "NB1_2", "AcTplCat", "NB1_3", "100");
			string cat = site.Db("select NB1_ID from QuaroLin_NB1 where NB1_2='AcTplCat'");
			Assert.Contains("name=Code1_2", site.Admin.Get("ObraLix.aspx?We=Admin_MB&A=D1_2&M=&NB1_ID=" + cat + "&NB1_1=0"));
			Mb("D1_3", "NB1_ID", cat, "Code1_3", "AcPage", "Code1_2", "701", "Code1_1", "1");
			string id = site.Db("select Code1_ID from QuaroLin_Code1 where Code1_3='AcPage'");
			Assert.Contains("AcPage", site.Admin.Get("ObraLix.aspx?We=Admin_MB&A=D1_1&M=&NB1_ID=" + cat + "&NB1_1=0"));
			Assert.Contains("已有相同模编号的版存在", Mb("D1_3", "NB1_ID", cat, "Code1_3", "AcDup", "Code1_2", "701", "Code1_1", "1"));
			Assert.Equal("1", site.Db("select count(*) from QuaroLin_Code1 where Code1_1='1' and Code1_2='701'"));
			string edit = Mb("D2_2", "NB1_ID", cat, "Code1_ID", id, "Sel", "2");
			Assert.Contains("name=Code1_3 value='AcPage'", edit);
			Assert.Contains("A=D1_3&M=2,5&NB1_1=0 >类别设置", edit);
			Mb("D2_3", "NB1_ID", cat, "Code1_ID", id, "Code1_3", "AcPage2", "Code1_2", "702", "Code1_1", "1");
			Assert.Equal("1|702|AcPage2", site.Db("select Code1_1||'|'||Code1_2||'|'||Code1_3 from QuaroLin_Code1 where Code1_ID=" + id));
			string move = Mb("D2_2", "NB1_ID", cat, "Code1_ID", id, "Sel", "3");
			Assert.Contains("name=Sel value='3' checked", move);   // the move form's check needs a Sel radio
			Assert.Contains("name=NB1_ID value='1'", move);
			Mb("D2_4", "NB1_ID", "1", "Code1_ID", id, "Sel", "3");
			Assert.Equal("1", site.Db("select NB1_ID from QuaroLin_Code1 where Code1_ID=" + id));
			Mb("D2_2", "NB1_ID", "1", "Code1_ID", id, "Sel", "1");
			Assert.Equal("0", site.Db("select count(*) from QuaroLin_Code1 where Code1_ID=" + id));
		}

		[Fact]
		public void TemplateJobsReachTheCustomPage()
		{
			Mb("D1_3", "NB1_ID", "1", "Code1_3", "AcDiy", "Code1_2", "711", "Code1_1", "1");
			string c1 = site.Db("select Code1_ID from QuaroLin_Code1 where Code1_3='AcDiy'");
			Func<string> diy = () => new Browser(site).Get("QuaroLin_Diy.aspx?C1=1&C2=711");
			Func<string> last = () => site.Db("select max(Code2_ID) from QuaroLin_Code2 where Code1_ID=" + c1);
			Assert.Contains("name=Code2_3", site.Admin.Get("ObraLix.aspx?We=Admin_MB&A=D1_5&M=&NB1_1=0&Code1_ID=" + c1));
			Mb("D1_6", "Code1_ID", c1, "Code2_6", "1", "Code2_7", "1", "Code2_1", "AcStyle", "Code2_5", "Share_All", "Code2_5", "Share", "Code2_3", "{--Share_All--}{--Share--}<p>diy one</p>");
			string c2 = last();
			Assert.Contains("QuaroLin_Temp.aspx?A=Demo&ID=" + c2, site.Admin.Get("ObraLix.aspx?We=Admin_MB&A=D1_4&M=&NB1_1=0&Code1_ID=" + c1));
			string demo = new Browser(site).Get("QuaroLin_Temp.aspx?A=Demo&ID=" + c2);
			Assert.True(demo.Contains("diy one") && demo.Contains("<a href=SyvaZa.aspx>論壇</a>"));
			site.Admin.Get("ObraLix.aspx?We=Admin_MB&A=D2_0&M=&NB1_1=0&Code2_ID=" + c2 + "&Code1_ID=" + c1);
			Assert.Contains("會員中心</a></div><div>自訂頁面</div><p>diy one</p>", diy());
			Mb("D1_6", "Code1_ID", c1, "Code2_6", "1", "Code2_7", "1", "Code2_1", "AcStyle", "Code2_3", "<p>diy two</p>");
			string c3 = last();
			site.Admin.Get("ObraLix.aspx?We=Admin_MB&A=D2_0&M=&NB1_1=0&Code2_ID=" + c3 + "&Code1_ID=" + c1);
			Assert.Contains("diy two", diy());   // activating clears the page's cache
			Assert.Contains("name=CtrlS", site.Admin.Get("ObraLix.aspx?We=Admin_MB&A=D1_8&M=&NB1_1=0&Code2_ID=" + c3));
			Assert.Contains("存盘完毕", Mb("D1_9", "CtrlS", "Y", "Code1_ID", c1, "Code2_ID", c3, "Code2_6", "1", "Code2_7", "1", "Code2_1", "AcStyle", "Code2_3", "<p>diy three</p>"));
			Assert.Contains("diy three", diy());   // so does saving
			site.Admin.Get("ObraLix.aspx?We=Admin_MB&A=D2_1&M=&NB1_1=0&Code1_ID=" + c1 + "&Code2_ID=" + c3);
			string copy = last();
			Assert.Equal("0|<p>diy three</p>", site.Db("select Code2_2||'|'||Code2_3 from QuaroLin_Code2 where Code2_ID=" + copy));
			site.Admin.Get("ObraLix.aspx?We=Admin_MB&A=D1_7&M=&NB1_1=0&Code1_ID=" + c1 + "&Code2_ID=" + copy);
			Assert.Equal(c2 + "," + c3, site.Db("select group_concat(Code2_ID) from QuaroLin_Code2 where Code1_ID=" + c1));
		}

		[Fact]
		public void BoardSettingsOverviewAndRecount()
		{
			string id = MakeBoard(site, "AcTribe");
			Assert.Contains("A=D2_1", site.Admin.Get("ObraLix.aspx?We=Admin_BBS&A=Tools&M="));
			Assert.Contains("NB2_2=28>等级称号", site.Admin.Get("ObraLix.aspx?We=Admin_BBS&A=D1_1&M=&NB1_ID=" + id));
			Assert.Contains("酋长名单", site.Admin.Get("ObraLix.aspx?We=Admin_BBS&A=D1_2&M=&NB1_ID=" + id + "&NB2_2=15"));
			Assert.Contains("存盘完毕", site.Admin.Post("ObraLix.aspx", "A", "D1_3", "We", "Admin_BBS", "NB1_ID", id, "M", "", "NB2_2", "15",
				"CtrlS", "Y", "NB2_4", "Y", "NB2_3", "acchief", "NB2_5", "member2"));
			Assert.Contains("酋长:acchief", site.Admin.Get("ObraLix.aspx?We=Admin_BBS&A=D1_4&M=&NB1_ID=" + id));
			// Only the tribe's chief and members may enter the board.
			Assert.DoesNotContain("部落群组", site.Register("acchief", "secret9", "acchief@example.com", "酋长").Get("SyvaZa.aspx?A=D2_3&NB1_ID=" + id));
			Assert.Contains("部落群组", site.Register("acoutsider", "secret9", "acout@example.com", "外人").Get("SyvaZa.aspx?A=D2_3&NB1_ID=" + id));
			Assert.Contains("操作成功", site.Admin.Get("ObraLix.aspx?We=Admin_BBS&A=D2_1&M="));
			Assert.Equal(site.Db("select count(*) from QuaroLin_B1_0"), site.Db("select S1_2 from QuaroLin_S1 where S1_1='50'"));
		}
	}
}
