using System.IO;
using Xunit;

namespace QuaroLin.Tests
{
	[Collection("site")]
	public class InstallTests
	{
		readonly Site site;
		public InstallTests(Site site) { this.site = site; }

		[Fact]
		public void InstallPageSavesTheSettingsAndRoadThatItReadsBack()
		{
			Assert.Contains("#%23MySet", string.Join(",", Directory.GetFiles(site.WebRoot("system"))));
			string[] set = File.ReadAllLines(site.WebRoot("system/#%23MySet.aspx"));
			Assert.Equal(site.Url.TrimEnd('/'), set[1]);
			Assert.Equal("0", set[2]);
			Assert.True(File.Exists(site.WebRoot("system/#%23QuaroLin_Road0.aspx")));
			// The page fills its form from Road.ReadFromRoad: every field but the login comes back as saved.
			string page = new Browser(site).Get("QuaroLin_Install.aspx");
			Assert.Contains("name=I0 value='" + Site.AccessFile + "'", page);
			Assert.Contains("name=I1 value='127.0.0.1," + site.SqlPort + "'", page);
			Assert.Contains("name=I2 value=''", page);
			Assert.Contains("name=I3 value=''", page);
			Assert.Contains("name=I4 value='QuaroLin'", page);
			Assert.Contains("name=SafeSet value='0'  checked", page);
		}
	}
}
