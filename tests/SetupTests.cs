using Xunit;

namespace QuaroLin.Tests
{
	/// <summary>Setup steps 1-4 as the fixture did them through the site's pages.</summary>
	[Collection("site")]
	public class SetupTests
	{
		readonly Site site;
		public SetupTests(Site site) { this.site = site; }

		string TestDb(string accessFile)
		{
			return new Browser(site).Post("QuaroLin_Install.aspx", "A", "D1_3", "We", "", "Road", "0", "I0", accessFile, "I1", "127.0.0.1," + site.SqlPort,
				"I2", "sa", "I3", "quarolin", "I4", "QuaroLin", "I5", "2", "I6", "");
		}

		[Fact]
		public void TestDatabaseReportsBothConnections()
		{
			string page = TestDb(Site.AccessFile);
			Assert.Contains("Access连接成功", page);
			Assert.Contains("MSSQL数据库连接成功", page);
			Assert.Contains("Access数据库连接出错", TestDb("system/missing.asax"));
		}

		[Fact]
		public void EveryTableGroupWasCreated()
		{
			foreach (string t in new[] { "QuaroLin_S1", "QuaroLin_NB2", "QuaroLin_Code2", "QuaroLin_U2_0", "QuaroLin_U6", "QuaroLin_B2_0", "QuaroLin_F3_0", "QuaroLin_Show5_0" })
				Assert.Equal("1", site.Db("select count(*) from sqlite_master where type='table' and name='" + t + "'"));
			// A group created twice is refused, as SQL Server refuses an existing table.
			Assert.Contains("失败", new Browser(site).Post("ObraLix.aspx", "A", "D1_4", "We", "Admin_DB", "M", "", "Sel", "1"));
		}

		[Fact]
		public void RoadZeroIsMssqlAndTheDefaultDataWasCopied()
		{
			Assert.Contains("name=I5 value=2  checked", new Browser(site).Get("ObraLix.aspx?We=Admin_Road&A=D1_1&Road=0"));
			Assert.Equal("45", site.Db("select count(*) from QuaroLin_Code1 where Code1_ID<=45"));
			Assert.Equal("47", site.Db("select count(*) from QuaroLin_Code2 where Code2_ID<=47"));
			Assert.Equal("默认模版", site.Db("select NB1_2 from QuaroLin_NB1 where NB1_ID=1"));
		}
	}
}
