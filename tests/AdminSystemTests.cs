using System;
using System.IO;
using System.Linq;
using Xunit;

namespace QuaroLin.Tests
{
	/// <summary>Back office: menus, roads, database tools, settings, groups and administrators, members (ObraLix.aspx).</summary>
	[Collection("site")]
	public class AdminSystemTests
	{
		readonly Site site;
		public AdminSystemTests(Site site) { this.site = site; }

		string G(string q) { return site.Admin.Get("ObraLix.aspx?" + q); }
		string P(params string[] f) { return site.Admin.Post("ObraLix.aspx", f); }
		string Pw(params string[] f) { return P(new[] { "We", "Admin_Power", "M", "1,2" }.Concat(f).ToArray()); }

		/// <summary>A group through Admin_Power D1_2, its powers through D1_6; returns its U5_ID.</summary>
		string Group(string code, string powers)
		{
			Pw("A", "D1_2", "U5_1", code, "U5_2", "组" + code, "U5_4", "说明" + code);
			string id = site.Db("select U5_ID from QuaroLin_U5 where U5_1='" + code + "'");
			if (powers != null) Pw("A", "D1_6", "U5_ID", id, "U5_3", powers);
			return id;
		}

		[Fact]
		public void MenusOpen()
		{
			Assert.Contains("当前操作员: admin", G(""));
			Assert.Contains("We=Admin_Config&A=D1_1&M=1,1", G("M=1"));
			string m2 = G("M=2");
			Assert.Contains("We=Admin_User&A=D1_1&M=2,0", m2);
			Assert.Contains("We=Admin_Config&A=D1_3&M=2,4&Sel=4", m2);   // avatar settings page
			Assert.Contains("name=S1_1 value='45'", G("We=Admin_Config&A=D1_3&M=2,4&Sel=4"));
		}

		[Fact]
		public void RoadIsSavedTestedAndSiteRestarted()
		{
			Assert.Contains("name=I5 value=0", G("We=Admin_Road&A=D1_1&M=1,3&Road=5"));
			P("A", "D1_2", "We", "Admin_Road", "Road", "5", "I0", "system/r5.asax", "I1", "srv5", "I2", "u5", "I3", "p5", "I4", "Db5", "I5", "0", "I6", "");
			string page = G("We=Admin_Road&A=D1_1&M=1,3&Road=5");   // Stop: road 5 keeps routing to road 0
			Assert.Contains("name=I4 value='Db5'", page);
			Assert.Contains("name=I5 value=0  checked", page);
			Assert.Contains("We=Admin_DB&A=Tools", page);
			Assert.Contains("MSSQL数据库连接成功", P("A", "D1_3", "We", "Admin_Road", "I0", Site.AccessFile, "I1", "127.0.0.1," + site.SqlPort, "I2", "sa", "I3", "quarolin", "I4", "QuaroLin"));
			Assert.Contains("网站已重起", G("We=Admin_Road&A=D1_4&M=1,1"));
		}

		[Fact]
		public void DatabaseToolPagesOpenAndRefuseAnEmptyChoice()
		{
			Assert.Contains("name=Sel value=6_5", G("We=Admin_DB&A=D1_3&M=1,3"));
			Assert.Contains("请选择一项功能", P("A", "D1_4", "We", "Admin_DB", "M", "", "Sel", ""));
			Assert.Contains("name=dbTarget value=2", G("We=Admin_DB&A=D1_1&M=1,3"));
		}

		[Fact]
		public void MsSqlWritesGivenIdsBetweenInsertOnAndOff()
		{
			var sql = new EvviTor.MS_SQL { ConnSet = "server=127.0.0.1," + site.SqlPort + "; uid=sa; pwd=quarolin; database=QuaroLin" };
			sql.InsertOn("QuaroLin_B3");
			sql.Write("insert into QuaroLin_B3(B3_ID,U1_1) values(900001,'ins')");
			sql.InsertOff("QuaroLin_B3");
			Assert.Equal("ins", site.Db("select U1_1 from QuaroLin_B3 where B3_ID=900001"));
			Assert.ThrowsAny<Exception>(() => sql.Write("insert into QuaroLin_B3(B3_ID,U1_1) values(900002,'off')"));
		}

		[Fact]
		public void SettingsAreSavedShownAgainAndStatisticsReset()
		{
			Assert.Contains("name=DB18", G("We=Admin_Config&A=D1_3&M=1,1&Sel=1"));
			P("A", "D1_4", "We", "Admin_Config", "M", "1,1", "Sel", "1", "S1_1", "18,62", "DB18", "77", "DB62", "9");
			Assert.Equal("77", site.Db("select S1_2 from QuaroLin_S1 where S1_1='18'"));
			Assert.Contains("name=DB18 value='77'", G("We=Admin_Config&A=D1_3&M=1,1&Sel=1"));
			Assert.Equal("9", site.Db("select S1_2 from QuaroLin_S1 where S1_1='62'"));
			G("We=Admin_Config&A=ResetWeb&M=1,1");
			Assert.Equal("0", site.Db("select S1_2 from QuaroLin_S1 where S1_1='62'"));
		}

		[Fact]
		public void InstallPageIsDeletedAndCreatedAgain()
		{
			string file = site.WebRoot("QuaroLin_Install.aspx"), text = File.ReadAllText(file);
			try
			{
				Assert.Contains("删除成功", P("A", "D1_7", "We", "Admin_Config", "M", "1,1", "Sel", "0"));
				Assert.False(File.Exists(file));
				Assert.Contains("color:#00f>不存在", G("We=Admin_Config&A=D1_6&M=1,1"));
				Assert.Contains("创建成功", P("A", "D1_7", "We", "Admin_Config", "M", "1,1", "Sel", "1"));
				Assert.Contains("RegUrl", new Browser(site).Get("QuaroLin_Install.aspx"));
			}
			finally { File.WriteAllText(file, text); }
		}

		[Fact]
		public void SecurityLevelLetsOnlyMembersWithThePowerIn()
		{
			string url = site.Url.TrimEnd('/');
			Assert.Contains("name=SafeSet value='0'  checked", G("We=Admin_Config&A=D1_1&M=1,1"));
			try
			{
				P("A", "D1_2", "We", "Admin_Config", "RegUrl", url, "SafeSet", "1");
				Assert.Contains("name=SafeSet value='1'  checked", G("We=Admin_Config&A=D1_1&M=1,1"));
				Group("8401", "18");
				var editor = site.Register("asec_ed", "secret9", "asec_ed@example.com", "编");
				Pw("A", "D1_9", "U1_1", "asec_ed", "U4_12", "edpw", "U5_1", "8401", "U6_2", "0");
				const string list = "ObraLix.aspx?We=Admin_User&A=D1_1&M=2,0&Sel=1";
				Assert.Contains("value='asec_ed'", editor.Get(list));   // a new administrator's power counts at once
				Assert.Contains("alert('需要", editor.Get("ObraLix.aspx?We=Admin_Power&A=D1_3"));
				string refused = site.Register("asec_mb", "secret9", "asec_mb@example.com", "员").Get(list);
				Assert.Contains("alert('需要", refused);
				Assert.DoesNotContain("value='asec_ed'", refused);
				site.Install(new Browser(site), "2");   // from level Low on, only a super administrator saves the install page
				Assert.Equal("1", File.ReadAllLines(site.WebRoot("system/#%23MySet.aspx"))[2]);
				site.Install(site.Admin, "2");
				Assert.Equal("0", File.ReadAllLines(site.WebRoot("system/#%23MySet.aspx"))[2]);
			}
			finally { P("A", "D1_2", "We", "Admin_Config", "RegUrl", url, "SafeSet", "0"); }
			Assert.Equal("0", File.ReadAllLines(site.WebRoot("system/#%23MySet.aspx"))[2]);
		}

		[Fact]
		public void GroupsAreAddedEditedGivenPowersAndPaged()
		{
			Assert.Contains("name=U5_4", G("We=Admin_Power&A=D1_1&M=1,2"));
			Assert.Contains("只能用数字", Pw("A", "D1_2", "U5_1", "8x5", "U5_2", "坏组", "U5_4", ""));
			string id = Group("8501", null);
			Assert.Contains("说明8501", G("We=Admin_Power&A=D1_3&M=1,2"));
			Assert.Contains("value='说明8501'", Pw("A", "D1_4", "SelDo", "2", "U5_ID", id));
			Pw("A", "D1_5", "U5_ID", id, "U5_1", "8501", "U5_2", "改组", "U5_4", "改说明");
			Assert.Contains("name=U5_3 value='94'", Pw("A", "D1_4", "SelDo", "3", "U5_ID", id));
			Assert.Contains("A=D1_3", Pw("A", "D1_6", "U5_ID", id, "U5_3", "67,94"));
			Assert.Equal("8501|改组|67,94|改说明", site.Db("select U5_1||'|'||U5_2||'|'||U5_3||'|'||U5_4 from QuaroLin_U5 where U5_ID=" + id));
			Assert.Contains("用户工具宝库", G("We=Admin_Power&A=D1_7&M=1,2&U5_1=8501"));
			for (int i = 0; i < 31; i++) Group("86" + i.ToString("00"), null);
			string last = site.Db("select max(U5_ID) from QuaroLin_U5"), box = "name=U5_ID value='" + last + "'";
			Assert.DoesNotContain(box, G("We=Admin_Power&A=D1_3&M=1,2"));
			Assert.Contains(box, G("We=Admin_Power&A=D1_3&M=1,2&NextPage=99"));
			Pw("A", "D1_4", "SelDo", "1", "U5_ID", site.Db("select group_concat(U5_ID) from QuaroLin_U5 where U5_1 like '86__'"));
			Assert.Equal("0", site.Db("select count(*) from QuaroLin_U5 where U5_1 like '86__'"));
		}

		[Fact]
		public void AdministratorsAreAddedEditedAndLogIn()
		{
			Group("8701", "18");
			var b = site.Register("apw_ad", "secret9", "apw_ad@example.com", "管");
			Assert.Contains("name=U4_12", G("We=Admin_Power&A=D1_8&M=1,2"));
			Pw("A", "D1_9", "U1_1", "apw_ad", "U4_12", "pw1", "U5_1", "8701", "U6_2", "0");
			Assert.Contains("value='apw_ad'", G("We=Admin_Power&A=D2_1&M=1,2"));
			Assert.Contains("name=U6_2", Pw("A", "D2_2", "U1_1", "apw_ad", "Sel", "2"));
			Pw("A", "D2_3", "U1_1", "apw_ad", "U5_1", "8701", "U6_2", "1");
			Assert.Contains("name=U6_1 value='23'", Pw("A", "D2_2", "U1_1", "apw_ad", "Sel", "3"));
			Pw("A", "D2_4", "U1_1", "apw_ad", "U6_1", "23,32");
			Assert.Equal("8701|23,32|1", site.Db("select U5_1||'|'||U6_1||'|'||U6_2 from QuaroLin_U6 where U1_1='apw_ad'"));
			Func<string, string> login = pw => b.Post("ObraLix.aspx", "A", "D2_6", "We", "Admin_Power", "M", "", "U4_12", pw);
			Assert.Contains("document.L.U4_12", b.Get("ObraLix.aspx?We=Admin_Power&A=Login"));
			Assert.Contains("YN=Y", login("pw1"));
			Assert.Contains("name=U4_12", Pw("A", "D2_2", "U1_1", "apw_ad", "Sel", "4"));
			Pw("A", "D2_5", "U1_1", "apw_ad", "U4_12", "pw2");
			Assert.Contains("YN=N", login("pw1"));
			Assert.Contains("YN=Y", login("pw2"));
			Assert.Contains("登陆成功", b.Get("ObraLix.aspx?We=Admin_Power&A=D2_7&M=&YN=Y"));
			Assert.Contains("location='ObraLix.aspx'", b.Get("ObraLix.aspx?We=Admin_Power&A=Logout"));
		}

		[Fact]
		public void MembersAreFoundVerifiedDeletedAndCounted()
		{
			site.Register("aus_one", "secret9", "aus1@example.com", "一");
			site.Register("aus_two", "secret9", "aus2@example.com", "二");
			Assert.Contains("A=D2_1", G("We=Admin_User&A=Tools&M=2,0"));
			string found = P("A", "D1_1", "We", "Admin_User", "M", "2,0", "Sel", "1", "SearchWord", "aus_");
			Assert.Contains("value='aus_two'", found);
			Assert.DoesNotContain("value='member2'", found);
			Assert.Contains("CheckAll('Reg','U1_1')", found);
			Func<string, string, string> act = (sel, who) => P("A", "D1_2", "We", "Admin_User", "M", "2,0", "Sel", "1", "SelDo", sel, "U1_1", who);
			act("2", "aus_one,aus_two");
			Assert.Equal("1", site.Db("select U3_1 from QuaroLin_U3_0 where U1_1='aus_two'"));
			act("3", "aus_two");
			Assert.Equal("0", site.Db("select U3_1 from QuaroLin_U3_0 where U1_1='aus_two'"));
			act("1", "aus_one");
			Assert.Equal("0", site.Db("select count(*) from QuaroLin_U1 where U1_1='aus_one'"));
			Assert.Contains("统计完成", G("We=Admin_User&A=D2_1&M=2,0"));
			Assert.Equal(site.Db("select count(*) from QuaroLin_U1"), site.Db("select S1_2 from QuaroLin_S1 where S1_1='55'"));
		}
	}
}
