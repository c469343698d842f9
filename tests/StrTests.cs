using EvviTor;
using Xunit;

namespace QuaroLin.Tests
{
	/// <summary>The string rules every part rests on, and reading a text file.</summary>
	public class StrTests
	{
		readonly Str s = new Str();

		[Fact]
		public void IsInMatchesWholeEntriesOnly()
		{
			Assert.True(s.IsIn("0", "5,0,7"));
			Assert.False(s.IsIn("0", "10,20"));   // super administrator "0" is not "10"
			Assert.False(s.IsIn("", "1,2"));
			Assert.True(s.IsIn("b", new[] { "a", "b" }));
			Assert.False(s.IsIn("c", new[] { "a", "b" }));
		}

		[Fact]
		public void ToNumRoundTripsWithAndWithoutKey()
		{
			string text = "a/b|中文,\r\n 测试\t'x'";
			Assert.Equal("-47-", s.ToNum("/"));
			Assert.Equal(text, s.ToNumUn(s.ToNum(text)));
			foreach (int key in new[] { 5, 8, 13, 30, 71 })
			{
				string coded = s.ToNum(text, key);
				Assert.DoesNotMatch(@"[,\s]", coded);
				Assert.Equal(text, s.ToNumUn(coded, key));
			}
			Assert.Equal(text, s.ToNumUn(s.ToNumUn(s.ToNum(s.ToNum(text, 5), 8), 8), 5));   // the settings files' two layers
			Assert.Equal("", s.ToNumUn("", 5));
		}

		[Fact]
		public void IsNumAndSub()
		{
			Assert.True(s.IsNum("0123"));
			Assert.False(s.IsNum(""));
			Assert.False(s.IsNum("1a"));
			Assert.False(s.IsNum("-1"));
			Assert.Equal("中文", s.Sub("中文测试", 2));
			Assert.Equal("ab", s.Sub("ab", 5));
		}

		[Fact]
		public void FileReadKeepsCharactersSplitAcrossBuffers()
		{
			string file = System.IO.Path.GetTempFileName();
			System.IO.File.WriteAllText(file, "a中文测试b");
			try { Assert.Equal("a中文测试b", new FileBelrinia().Read(file, 4)); }
			finally { System.IO.File.Delete(file); }
		}
	}
}
