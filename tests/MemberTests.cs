using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Xunit;

namespace QuaroLin.Tests
{
	/// <summary>TalvoRio.aspx, the member centre, driven as a member does it.</summary>
	[Collection("site")]
	public class MemberTests
	{
		readonly Site site;
		public MemberTests(Site site) { this.site = site; }

		// Registers, then lands on D1_4 as the page's script sends the browser there.
		Browser New(string name, string pwd = "pw1")
		{
			var b = site.Register(name, pwd, name + "@example.com", "昵" + name);
			b.Get("TalvoRio.aspx?A=D1_4");
			return b;
		}
		string Card(Browser b, string name) { return b.Get("TalvoRio.aspx?A=LookUser&LoginName=" + name); }
		[Fact]
		public void LoginKeepsTheMemberInTheSessionOrInTheRememberedCookie()
		{
			New("mclogin");
			var b = new Browser(site);
			Assert.Contains("原因：密码错误", b.Post("TalvoRio.aspx?A=Login", "LoginName", "mclogin", "LoginPwd", "bad", "Cook", "0"));
			Assert.Contains("登陆成功", b.Post("TalvoRio.aspx?A=Login", "LoginName", "mclogin", "LoginPwd", "pw1", "Cook", "0"));
			Assert.Contains("帐号:mclogin", b.Get("TalvoRio.aspx?A=D1_4"));
			// "Remember": the cookie alone, without the session, logs the member in.
			Assert.Contains("帐号:mclogin", WithCookieOnly(site.Url + "TalvoRio.aspx?A=D1_4", "mclogin", "pw1"));
			// Setting 8 "0" closes member logins: the failure is reported and nobody is logged in.
			var c = new Browser(site);
			try
			{
				site.Config("8", "0");
				Assert.Contains("登陆失败", c.Post("TalvoRio.aspx?A=Login", "LoginName", "mclogin", "LoginPwd", "pw1", "Cook", "0"));
				Assert.DoesNotContain("帐号:mclogin", c.Get("TalvoRio.aspx?A=D1_4"));
			}
			finally { site.Config("8", "1"); }
		}

		// Logs in with Cook=30 and opens url with only the belrinia_4 cookie that login set.
		static string WithCookieOnly(string url, string name, string pwd)
		{
			var form = new Dictionary<string, string> { { "LoginName", name }, { "LoginPwd", pwd }, { "Cook", "30" } };
			var r = new HttpClient().PostAsync(url.Replace("A=D1_4", "A=Login"), new FormUrlEncodedContent(form)).Result;
			var get = new HttpRequestMessage(HttpMethod.Get, url);
			get.Headers.Add("Cookie", r.Headers.GetValues("Set-Cookie").First(c => c.StartsWith("belrinia_4=")).Split(';')[0]);
			return new HttpClient().SendAsync(get).Result.Content.ReadAsStringAsync().Result;
		}

		[Fact]
		public void RegisterWritesTheMemberRowsAndRefusesATakenNameEmailOrNickname()
		{
			Assert.Contains("A=D1_4", new Browser(site).Post("TalvoRio.aspx?A=D1_3", "LoginName", "mcreg", "LoginPwd", "pw1", "LoginPwd2", "pw1", "Email", "mcreg@example.com", "CName", "注册者", "Sex", "2"));
			Assert.Equal("0", site.Db("select U1_TB from QuaroLin_U1 where U1_1='mcreg'"));
			Assert.Equal("注册者", site.Db("select U2_2 from QuaroLin_U2_0 where U1_1='mcreg'"));
			Assert.Equal("2", site.Db("select U3_2 from QuaroLin_U3_0 where U1_1='mcreg'"));
			Assert.Equal("mcreg@example.com", site.Db("select U4_2 from QuaroLin_U4_0 where U1_1='mcreg'"));
			string[] f = { "LoginName", "mcreg", "LoginPwd", "pw1", "LoginPwd2", "pw1", "Email", "x@example.com", "CName", "别名", "Sex", "1" };
			Assert.Contains("帐号已被使用", new Browser(site).Post("TalvoRio.aspx?A=D1_3", f));
			f[1] = "mcreg2"; f[7] = "mcreg@example.com";
			Assert.Contains("此E-Mail已被使用", new Browser(site).Post("TalvoRio.aspx?A=D1_3", f));
			f[7] = "y@example.com"; f[9] = "注册者";
			Assert.Contains("昵称已被使用", new Browser(site).Post("TalvoRio.aspx?A=D1_3", f));
			Assert.Equal("", site.Db("select U1_1 from QuaroLin_U1 where U1_1='mcreg2'"));
		}

		[Fact]
		public void MemberCardLogoutAndLoggedOutPage()
		{
			var b = New("mccard");
			Assert.Contains("帐号:admin 昵称:站长", Card(b, "admin"));
			Assert.Contains("邮箱:admin@example.com", Card(b, "admin"));
			b.Get("TalvoRio.aspx?A=LoginOut");
			Assert.Contains("请先登陆", b.Get("TalvoRio.aspx?A=D1_4"));
			Assert.Contains("您尚未登录或已退出", b.Get("TalvoRio.aspx?A=D1_5"));
			Assert.DoesNotContain("LoginName=mccard>", b.Get("TalvoRio.aspx?A=Online"));
		}

		[Fact]
		public void WhoIsOnlineListsTheMember()
		{
			New("mconline");
			Assert.Contains("LoginName=mconline>昵mconline</a>", site.Member.Get("TalvoRio.aspx?A=Online"));
		}

		[Fact]
		public void ProfileAndAvatarAreSavedAndAnotherMembersAreRefused()
		{
			var b = New("mcprof");
			Assert.Contains("name=U2_7 value=1 checked", b.Get("TalvoRio.aspx?A=D1_7"));
			b.Post("TalvoRio.aspx?A=D1_8", "U1_1", "mcprof", "CName", "新<昵称>", "U2_4", "face/2.gif", "U2_5", "", "U2_7", "1", "U2_8", "我的签名", "U2_10", "1", "U3_2", "2");
			Assert.Equal("新昵称|我的签名|2", site.Db("select U2_2||'|'||U2_8||'|'||U3_2 from QuaroLin_U2_0 a join QuaroLin_U3_0 b on a.U1_1=b.U1_1 where a.U1_1='mcprof'"));
			Assert.Contains("<img src=face/2.gif border=0><br>认证:1 隐藏:N 签名:我的签名", Card(b, "mcprof"));
			Assert.Contains("你没有权限", b.Post("TalvoRio.aspx?A=D1_8", "U1_1", "member2", "CName", "x", "U2_7", "1"));
			Assert.Equal("会员二", site.Db("select U2_2 from QuaroLin_U2_0 where U1_1='member2'"));
		}

		[Fact]
		public void ChangePasswordChecksTheOldOne()
		{
			var b = New("mcpwd");
			var other = new Browser(site);
			Assert.Contains("登陆成功", other.Post("TalvoRio.aspx?A=Login", "LoginName", "mcpwd", "LoginPwd", "pw1", "Cook", "30"));
			Assert.Contains("name=LoginPwd_OLD", b.Get("TalvoRio.aspx?A=D1_9"));
			Assert.Contains("密码错误", b.Post("TalvoRio.aspx?A=D2_0", "LoginPwd_OLD", "bad", "LoginPwd", "pw2", "LoginPwd2", "pw2"));
			Assert.Contains("密码修改成功", b.Post("TalvoRio.aspx?A=D2_0", "LoginPwd_OLD", "pw1", "LoginPwd", "pw2", "LoginPwd2", "pw2"));
			Assert.Contains("帐号:mcpwd", b.Get("TalvoRio.aspx?A=D1_4"));
			Assert.Contains("请先登陆", other.Get("TalvoRio.aspx?A=D1_4"));   // a login remembered with the old password ends
			Assert.Contains("登陆成功", new Browser(site).Post("TalvoRio.aspx?A=Login", "LoginName", "mcpwd", "LoginPwd", "pw2", "Cook", "0"));
			Assert.Contains("密码错误", new Browser(site).Post("TalvoRio.aspx?A=Login", "LoginName", "mcpwd", "LoginPwd", "pw1", "Cook", "0"));
		}

		// D2_2 with the security question, an ID card, the e-mail and address hidden.
		Browser Detailed(string name)
		{
			var b = New(name);
			Assert.Contains("修改成功", b.Post("TalvoRio.aspx?A=D2_2", "U1_1", name, "U4_1", "", "U4_2", name + "@example.com", "U4_3", "ID-" + name, "U4_4", "139", "U4_5", "",
				"U4_6", "", "U4_7", "一号路", "U4_2Hidden", "2", "U4_7Hidden", "7", "U4_9", "问题", "U4_10", "答案", "U4_11", "", "U4_12", "", "U4_13", "-2"));
			return b;
		}

		[Fact]
		public void DetailedProfileIsSavedAndItsHiddenItemsStayOffTheCard()
		{
			var b = Detailed("mcdetail");
			Assert.Equal("ID-mcdetail|一号路|,2,,,,7", site.Db("select U4_3||'|'||U4_7||'|'||U4_8 from QuaroLin_U4_0 where U1_1='mcdetail'"));
			Assert.Contains("name=U4_3 value=\"ID-mcdetail\"", b.Get("TalvoRio.aspx?A=D2_1"));
			string card = Card(site.Member, "mcdetail");
			Assert.Contains("邮箱: 身份证:ID-mcdetail 手机:139", card);
			Assert.DoesNotContain("一号路", card);
		}

		[Fact]
		public void RecoverPasswordShowsItWhenTheAnswersMatch()
		{
			Detailed("mcrecover");
			var g = new Browser(site);
			Assert.Contains("name=U4_10", g.Get("TalvoRio.aspx?A=D2_3"));
			Assert.Contains("资料错误", g.Post("TalvoRio.aspx?A=D2_4", "U1_1", "mcrecover", "U4_9", "问题", "U4_10", "错", "Sel", "0"));
			Assert.Contains("您的密码是: pw1", g.Post("TalvoRio.aspx?A=D2_4", "U1_1", "mcrecover", "U4_9", "问题", "U4_10", "答案", "Sel", "0"));
			New("mcnoanswer");   // no question and answer set: nothing to match
			Assert.Contains("资料错误", g.Post("TalvoRio.aspx?A=D2_4", "U1_1", "mcnoanswer", "U4_9", "", "U4_10", "", "Sel", "0"));
		}

		[Fact]
		public void TestMailAndPasswordMailReachTheSmtpServer()
		{
			string[] server = { "127.0.0.1", site.SmtpPort.ToString(), "web@example.com", "" };
			site.Config("11", server);
			Assert.Equal(string.Join(",", server), site.Db("select S1_2 from QuaroLin_S1 where S1_1='11'"));
			var f = new[] { "S1_1", "11", "MailTo", "mctest@example.com", "Sel", "12", "M", "", "We", "Admin_Config", "A", "D1_5" }.Concat(server.SelectMany(v => new[] { "DB11", v }));
			Assert.Contains("发送成功", site.Admin.Post("ObraLix.aspx", f.ToArray()));
			New("mcmail");
			Assert.Contains("发送成功", new Browser(site).Post("TalvoRio.aspx?A=D2_4", "U1_1", "mcmail", "Sel", "1"));
			string log = File.ReadAllText(Path.Combine(site.Data, "mail.log"));
			Assert.Contains("To: mctest@example.com", log);
			Assert.Contains("To: mcmail@example.com", log);
		}

		[Fact]
		public void PointsAreExchangedForVirtualCoins()
		{
			Browser b;
			try { site.Config("6", "250"); b = New("mcpoints"); }   // points a new member starts with
			finally { site.Config("6", "0"); }
			Assert.Contains("点数:250", b.Get("TalvoRio.aspx?A=D2_7"));
			b.Post("TalvoRio.aspx?A=D2_8", "Sel", "2", "Money", "250");   // 100 points a coin
			Assert.Equal("50|2", site.Db("select U3_3||'|'||U3_4 from QuaroLin_U3_0 where U1_1='mcpoints'"));
			Assert.Contains("虚拟币:2", b.Get("TalvoRio.aspx?A=D2_7"));
		}
	}
}
