using Xunit;

namespace QuaroLin.Tests
{
	/// <summary>Back office: categories and forum boards (Admin_NB), templates (Admin_MB), board settings (Admin_BBS).</summary>
	[Collection("site")]
	public class AdminContentTests
	{
		readonly Site site;
		public AdminContentTests(Site site) { this.site = site; }

		/// <summary>Makes a forum board (a root category of type 1) through Admin_NB D1_2 as the administrator; returns its NB1_ID.</summary>
		public static string MakeBoard(Site site, string name)
		{
			site.Admin.Post("ObraLix.aspx", "A", "D1_2", "We", "Admin_NB", "M", "", "NB1_1", "1", "NB1_2", name, "NB1_3", "100");
			return site.Db("select max(NB1_ID) from QuaroLin_NB1 where NB1_1='1' and NB1_2='" + name + "'");
		}
	}
}
