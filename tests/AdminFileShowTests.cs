using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace QuaroLin.Tests
{
	/// <summary>Back office: file manager (Admin_File) and avatars (Admin_Show), as the administrator does them.</summary>
	[Collection("site")]
	public class AdminFileShowTests
	{
		readonly Site site;
		public AdminFileShowTests(Site site) { this.site = site; }

		/// <summary>Posts a form to ObraLix.aspx; q is "name=value&amp;..." (values taken literally).</summary>
		string Do(string we, string q)
		{
			return site.Admin.Post("ObraLix.aspx", ("We=" + we + "&M=2,4&" + q).Split('&')
				.SelectMany(p => new[] { p.Substring(0, p.IndexOf('=')), p.Substring(p.IndexOf('=') + 1) }).ToArray());
		}
		string F(string q) { return Do("Admin_File", "A=D1_3&" + q); }
		string Show(string q) { return Do("Admin_Show", q); }
		string Get(string q) { return site.Admin.Get("ObraLix.aspx?We=Admin_Show&M=2,4&" + q); }
		string Row(string cols, string table, string where) { return site.Db("select " + cols + " from QuaroLin_" + table + " where " + where); }
		bool Has(string p) { return File.Exists(site.WebRoot(p)) || Directory.Exists(site.WebRoot(p)); }

		/// <summary>The encoded name that D1_2's listing of dir gives a file for its right-click menu.</summary>
		string FileId(string dir, string name)
		{
			string page = site.Admin.Get("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + Uri.EscapeDataString(dir));
			return Regex.Match(page, @"SetFile\('([-0-9]+)'\) ><a href=" + dir + "/" + name + " ").Groups[1].Value;
		}

		[Fact]
		public void FileManagerJobs()
		{
			F("Sel=7&path=&NewDirName=afs");
			F("Sel=6&path=/afs&NewFileName=a.txt");
			string id = FileId("/afs", "a.txt");
			Assert.Contains("name=A value='D1_7'", F("Sel=1&path=/afs&FileName=" + id));
			Do("Admin_File", "A=D1_7&path=/afs&FileName=a.txt&Save=&TXT=hello 文件");
			Assert.Equal("hello 文件", File.ReadAllText(site.WebRoot("afs/a.txt")));
			F("Sel=5&path=/afs&FileName=" + id + "&NewFileName=b.txt");
			F("Sel=7&path=/afs&NewDirName=s1"); F("Sel=7&path=/afs&NewDirName=s2");
			id = FileId("/afs", "b.txt");
			Assert.Contains("name=A value='D1_6'", F("Sel=3&path=/afs&FileName=" + id));   // copy, paste into s1
			Do("Admin_File", "A=D1_6&path=/afs&CutToPath=%2fafs%5cs1");
			Assert.Contains("name=A value='D1_5'", F("Sel=2&path=/afs&FileName=" + id));   // cut, paste into s2
			Do("Admin_File", "A=D1_5&path=/afs&CutToPath=%2fafs%5cs2");
			Assert.True(Has("afs/s1/b.txt") && Has("afs/s2/b.txt") && !Has("afs/b.txt"));
			Assert.Contains("name=A value='D1_8'", F("Sel=8&path=/afs&PathName=s2"));   // cut folder s2, paste into s1
			Do("Admin_File", "A=D1_8&path=/afs&CutToPath=%2fafs%5cs1");
			F("Sel=10&path=/afs&PathName=s1&NewDirName=s3");
			Assert.True(Has("afs/s3/s2/b.txt") && Has("afs/s3/b.txt") && !Has("afs/s1"));
			F("Sel=4&path=/afs/s3&FileName=" + FileId("/afs/s3", "b.txt"));
			Assert.True(Has("afs/s3/s2/b.txt") && !Has("afs/s3/b.txt"));
			F("Sel=9&path=/afs&PathName=s3");
			Assert.False(Has("afs/s3"));
		}

		[Fact]
		public void UploadIntoAFolderAndNothingOutsideTheSiteRoot()
		{
			F("Sel=7&path=&NewDirName=afu");
			Assert.Contains("A=D1_2&path=%2fafu", new Browser(site).Upload("We=Admin_File&A=D1_2&path=%2fafu", "up.txt", Encoding.UTF8.GetBytes("up")));
			Assert.Equal("up", File.ReadAllText(site.WebRoot("afu/up.txt")));
			Assert.NotEqual("", FileId("/afu", "up.txt"));
			string url = site.Url.TrimEnd('/');
			try
			{
				// From security level Low on, a visitor without the file-manager power saves nothing.
				site.Admin.Post("ObraLix.aspx", "A", "D1_2", "We", "Admin_Config", "RegUrl", url, "SafeSet", "1");
				new Browser(site).Upload("We=Admin_File&A=D1_2&path=%2fafu", "guest.txt", Encoding.UTF8.GetBytes("x"));
				Assert.False(Has("afu/guest.txt"));
			}
			finally { site.Admin.Post("ObraLix.aspx", "A", "D1_2", "We", "Admin_Config", "RegUrl", url, "SafeSet", "0"); }
			// Refused: names leading out of the web root create or save nothing there.
			F("Sel=6&path=/afu&NewFileName=../../afu-out.txt");
			F("Sel=7&path=&NewDirName=../afu-out");
			Assert.Contains("存盘失败", Do("Admin_File", "A=D1_7&path=&FileName=../afu-out.txt&Save=Y&TXT=x"));
			Assert.False(File.Exists(Path.Combine(site.Data, "afu-out.txt")) || Directory.Exists(Path.Combine(site.Data, "afu-out")));
		}

		/// <summary>An avatar root category (Admin_NB, NB1_1=4), its set (D1_1 -> D1_2) and one category (D1_7);
		/// returns NB1_ID, Show1_ID, Show2_ID.</summary>
		string[] MakeSet(string code)
		{
			site.Admin.Post("ObraLix.aspx", "A", "D1_2", "We", "Admin_NB", "M", "2,4", "NB1_1", "4", "NB1_2", "Av" + code, "NB1_3", "0");
			string nb = Row("NB1_ID", "NB1", "NB1_2='Av" + code + "'");
			Assert.Contains("name=Show1_2", Get("A=D1_1&NB1_1=4&NB1_ID=" + nb));
			Show("A=D1_2&NB1_ID=" + nb + "&Show1_1=型象" + code + "&Show1_5=&Show1_2=" + code + "&Show1_3=120&Show1_4=180&Show1_6=N&Show1_7=10");
			string s = Row("Show1_ID", "Show1", "Show1_2='" + code + "'");
			Show("A=D1_7&Show1_ID=" + s + "&Show2_1=大类1&Show2_6=&Show2_2=1&Show2_3=&Show2_4=50&Show2_5=Y");
			return new[] { nb, s, Row("Show2_ID", "Show2", "Show1_2='" + code + "'") };
		}

		[Fact]
		public void AvatarSetsAndCategories()
		{
			string[] t = MakeSet("ASA");
			string s = t[1], c = t[2];
			Assert.Contains("型象ASA", Get("A=D1_3"));
			Assert.Contains("name=A value='D1_5'", Show("A=D1_4&SelDo=2&Show1_ID=" + s));
			Show("A=D1_5&Show1_ID=" + s + "&Show1_1=甲&Show1_5=注&Show1_3=100&Show1_4=150&Show1_6=N&Show1_7=5");
			Get("A=D1_5_1&Show1_ID=" + s + "&Show1_7=-1"); Get("A=D1_5_2&Show1_ID=" + s + "&Show1_6=Y");
			Assert.Equal("甲|100|150|Y|4", Row("Show1_1||'|'||Show1_3||'|'||Show1_4||'|'||Show1_6||'|'||Show1_7", "Show1", "Show1_ID=" + s));
			Show("A=D1_7&Show1_ID=" + s + "&Show2_1=大类2&Show2_6=&Show2_2=2&Show2_3=&Show2_4=40&Show2_5=N");
			Assert.Contains("大类2", Get("A=D1_6&Show1_ID=" + s));
			Assert.Contains("name=A value='D1_9'", Show("A=D1_8&SelDo=2&Show1_ID=" + s + "&Show2_ID=" + c));
			Show("A=D1_9&Show1_ID=" + s + "&Show2_ID=" + c + "&Show2_1=发型&Show2_6=&Show2_3=&Show2_4=60&Show2_5=Y");
			Get("A=D2_1_1&Show1_ID=" + s + "&Show2_ID=" + c + "&Show2_4=-1"); Get("A=D2_1_2&Show1_ID=" + s + "&Show2_ID=" + c + "&Show2_5=N");
			Assert.Contains("请填数字", Get("A=D2_1_1&Show1_ID=" + s + "&Show2_ID=" + c + "&Show2_4=--1"));   // one sign only: "--" would start an SQL comment
			Assert.Equal("发型|59|N", Row("Show2_1||'|'||Show2_4||'|'||Show2_5", "Show2", "Show2_ID=" + c));
			Show("A=D1_8&SelDo=1&Show1_ID=" + s + "&Show2_ID=" + Row("Show2_ID", "Show2", "Show1_2='ASA' and Show2_2='2'"));
			Assert.Equal("1", Row("count(*)", "Show2", "Show1_2='ASA'"));
			Show("A=D1_4&SelDo=1&Show1_ID=" + s);   // a set that still has categories is kept
			Assert.Equal("1", Row("count(*)", "Show1", "Show1_ID=" + s));
		}

		/// <summary>An avatar image uploaded through QuaroLin_UpLoad.aspx A=a: the path it writes into the parent form's field, saved under the web root.</summary>
		string Uploaded(string a, string field)
		{
			string page = site.Admin.Upload("A=" + a, "p.gif", PublicPagesTests.Gif);
			string path = Regex.Match(page, @"parent\.document\.L\." + field + @"\.value='(Show/ASB/1/1/\w+\.gif)'").Groups[1].Value;
			Assert.True(File.Exists(site.WebRoot(path)), page);
			return path;
		}

		[Fact]
		public void AvatarSubcategoriesItemsAndFrontEndContents()
		{
			string[] t = MakeSet("ASB");
			string nb = t[0], s = t[1], c = t[2], sc = "&Show2_ID=" + c + "&Show3_ID=";
			foreach (string k in new[] { "1", "2" })
				Show("A=D2_0&Show2_ID=" + c + "&Show3_1=小类" + k + "&Show3_10=&Show3_2=" + k + "&Show3_3=&Show3_4=50&Show3_5=N&Show3_9=1&Show3_11=50");
			string sub = Row("Show3_ID", "Show3", "Show1_2='ASB' and Show3_2='1'"), sub2 = Row("Show3_ID", "Show3", "Show1_2='ASB' and Show3_2='2'");
			Assert.Contains("小类2", Get("A=D2_1&Show2_ID=" + c));
			Assert.Contains("name=A value='D2_3'", Get("A=D2_2&SelDo=2" + sc + sub2));   // 修改 opens the form, deletes nothing
			Show("A=D2_2&SelDo=1" + sc + sub2);   // 删除
			Assert.Equal("", Row("Show3_1", "Show3", "Show3_ID=" + sub2));
			Show("A=D2_3" + sc + sub + "&Show3_1=帽子&Show3_10=&Show3_3=&Show3_4=40&Show3_5=N&Show3_9=2&Show3_11=30");
			foreach (string q in new[] { "D2_2_1&Show3_4=-1", "D2_2_4&Show3_11=1", "D2_2_5&Show3_5=Y" }) Get("A=" + q + sc + sub);
			Assert.Contains("name=A value='D2_2_3'", Get("A=D2_2_2" + sc + sub));
			string img = Uploaded("D1_3_2" + sc + sub + "&AB=B", "Show3_14");   // the default image (female, bottom) into the page's field
			Show("A=D2_2&SelDo=1" + sc + "999999");   // deleting an id that has no row removes no folder
			Assert.True(Has(img));
			Show("A=D2_2_3" + sc + sub + "&Show3_6=Show/m.gif&Show3_8=Show/f.gif&Show3_12=45&Show3_13=&Show3_14=" + img + "&Show3_7=gif");
			Assert.Equal("帽子|39|31|Y|2|Show/m.gif|1|45", Row("Show3_1||'|'||Show3_4||'|'||Show3_11||'|'||Show3_5||'|'||Show3_9||'|'||Show3_6||'|'||Show3_7||'|'||Show3_12", "Show3", "Show3_ID=" + sub));
			Assert.Contains("name=Show3_14 size=80 value='" + img + "'", Get("A=D2_2_2" + sc + sub));
			// Items
			Show("A=D2_5" + sc + sub + "&Show4_1=红帽"); Show("A=D2_5" + sc + sub + "&Show4_1=蓝帽");
			string i1 = Row("Show4_ID", "Show4", "Show1_2='ASB' and Show4_1='红帽'"), i2 = Row("Show4_ID", "Show4", "Show1_2='ASB' and Show4_1='蓝帽'");
			Assert.Contains("红帽", Get("A=D2_4" + sc + sub));
			Assert.Contains("name=A value='D2_8'", Get("A=D2_7" + sc + sub + "&Show4_ID=" + i1));
			img = Uploaded("D1_4" + sc + sub + "&Show4_ID=" + i1, "Show4_2");
			Show("A=D2_8" + sc + sub + "&Show4_ID=" + i1 + "&Show4_1=红帽子&Show4_2=" + img + "&Show4_3=Show/b.gif&Show4_4=1&Show4_5=10&Show4_6=20"
				+ "&Show4_7=100&Show4_8=5&Show4_9=0&Show4_10=99&Show4_11=牌&Show4_12=gif&Show4_13=2&Show4_14=1&Show4_15=30&Show4_16=&Show4_17="
				+ "&Show4_18=15&Show4_19=1&Show4_20=0&Show4_21=1&Show4_22=0&Show4_23=&Show4_24=");
			Get("A=D2_6" + sc + sub + "&Show4_ID=" + i1 + "&Show4_5=-1"); Get("A=D2_6B" + sc + sub + "&Show4_ID=" + i1 + "&Show4_15=1");
			Assert.Contains("<img src='" + img + "'", Get("A=D2_7" + sc + sub + "&Show4_ID=" + i1));
			Assert.Equal("红帽子|9|20|牌|1|31|15", Row("Show4_1||'|'||Show4_5||'|'||Show4_6||'|'||Show4_11||'|'||Show4_12||'|'||Show4_15||'|'||Show4_18", "Show4", "Show4_ID=" + i1));
			Show("A=D2_9&SelDo=1" + sc + sub + "&Show4_ID=" + i2);
			Assert.Equal("0", Row("count(*)", "Show4", "Show4_ID=" + i2));
			// Overview of the set's subcategories, with their layer order
			Assert.Contains("帽子", Get("A=D3_0&Show1_ID=" + s));
			Get("A=D3_1&Show1_ID=" + s + "&Show3_ID=" + sub + "&Show3_4=-1");
			Assert.Equal("38", Row("Show3_4", "Show3", "Show3_ID=" + sub));
			// Front-end category contents: search the set's items, assign one to the category, remove it
			string nbq = "&NB1_ID=" + nb + "&NB1_1=4";
			Assert.Contains("<option value=" + sub + ">帽子", Get("A=D3_7&Show2_ID=" + c));
			Assert.Contains("name=Show4_ID value='" + i1 + "'", Show("A=D3_5" + nbq + "&Show2_ID=" + c + "&Show3_ID=" + sub));
			Show("A=D3_6" + nbq + "&Show2_ID=" + c + "&Show3_ID=" + sub + "&Show4_ID=" + i1);
			Assert.Equal(nb, Row("NB1_ID", "Show4", "Show4_ID=" + i1));
			Assert.Contains("name=Show4_ID value='" + i1 + "'", Get("A=D3_2" + nbq));
			Show("A=D3_3" + nbq + "&Show4_ID=" + i1);
			Assert.Equal("0", Row("NB1_ID", "Show4", "Show4_ID=" + i1));
		}
	}
}
