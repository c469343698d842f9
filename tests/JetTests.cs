using System;
using System.IO;
using Xunit;

namespace QuaroLin.Tests
{
	/// <summary>The Access (Jet) paths: the copy tool into the default database, and road 0 of kind Access.</summary>
	[Collection("site")]
	public class JetTests
	{
		readonly Site site;
		public JetTests(Site site) { this.site = site; }

		string Access(string sql) { return site.Db(sql, site.WebRoot(Site.AccessFile)); }

		[Fact]
		public void CopyToolCopiesMembersFromMssqlIntoAccess()
		{
			Assert.Equal("0", Access("select count(*) from QuaroLin_U1"));
			string page = site.Copy(site.Admin, "4", "1", "2");
			Assert.Contains("累积完成总数", page);
			Assert.Equal(site.Db("select count(*) from QuaroLin_U1"), Access("select count(*) from QuaroLin_U1"));
			Assert.Equal("1", Access("select count(*) from QuaroLin_U1 where U1_1='admin'"));
		}

		[Fact]
		public void AccessRoadReadsTheDefaultDatabase()
		{
			var guest = new Browser(site);   // at security level None the back office opens to anyone
			try
			{
				site.SetRoad(guest, "1");
				Assert.Contains("name=I5 value=1  checked", guest.Get("ObraLix.aspx?We=Admin_Road&A=D1_1&Road=0"));
				Assert.Contains("添加新网页", guest.Get("ObraLix.aspx?We=Admin_MB&A=D1_1&NB1_ID=1"));
				Assert.Contains("默认模版", guest.Get("ObraLix.aspx?We=Admin_NB&A=D1_3&NB1_1=0"));
				Assert.Contains("欢迎光临", guest.Get("index.aspx"));
			}
			finally { site.SetRoad(guest, "2"); }
		}
	}
}
