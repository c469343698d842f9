/*
 * Maps numeric or string keys to fixed Chinese interface labels and returns one of them for a
 * requested lanType. Every lookup writes into three per-instance string fields, one per language,
 * and the private Txt switch then reads back the field that matches the requested lanType,
 * returning an empty string for any other value. Name is the only method that fills the three
 * fields with different text. The public tables fill only the GB2312 field and copy it across
 * before reading, so each language receives the same Chinese text. The fields persist between
 * calls, and every table switch except Road's leaves them untouched on an unmatched key, so a
 * result can depend on the previous call made on the same instance.
 */
using System;

namespace EvviTor {
	/// <summary>
	/// All lookups on one instance overwrite the same three fields and then read them back. If two
	/// calls on a shared instance interleave, one can return the text the other wrote.
	/// </summary>
	public class Language {
		/// <summary>
		/// Holds 3, the number of languages that Txt and Name tell apart. Changing it does not
		/// change which cases those switches handle.
		/// </summary>
		public int TypeNum = 3;
		/// <summary>
		/// Output buffer that every lookup writes first. It keeps its last value across calls, and
		/// that value is what an unmatched key in most tables hands back.
		/// </summary>
		private string txt_GB2312 = "";
		/// <summary>
		/// Receives its own text only from Name. Every public table overwrites it with a copy of
		/// txt_GB2312 before reading, so after such a call it equals that field.
		/// </summary>
		private string txt_BIG5 = "";
		/// <summary>
		/// Like txt_BIG5, this field gets distinct text only from Name and otherwise holds the
		/// copied GB2312 label. Without the copy it would still show whatever Name last stored.
		/// </summary>
		private string txt_English = "";
		/// <summary>
		/// Only reads the fields and never writes them, so its result depends entirely on which
		/// method filled them last.
		/// </summary>
		private string Txt(lanType lan_Type) {//呼叫对应内容
			string re = "";
			// Both the argument and each case label are cast to int, so matching is by the enum's
			// numeric value. A lanType produced from any other integer goes to default.
			switch ((int)lan_Type) {
				case ((int)lanType.GB2312):
					re = txt_GB2312;
					break;
				case ((int)lanType.BIG5):
					re = txt_BIG5;
					break;
				case ((int)lanType.English):
					re = txt_English;
					break;

				// Leaves re as the empty string, so an unrecognised language yields that value
				// instead of throwing.
				default:
					break;
			}

			return re;
		}
		/// <summary>
		/// The only method that writes three separate texts. The public lookups copy txt_GB2312
		/// into the other two fields before reading; the private tables set txt_GB2312 alone.
		/// </summary>
		public string Name(lanType lan_Type) {
			// For the language being named, the first two fields get its name written in Chinese
			// and the third gets its English name. For example, Name(lanType.English) stores "英文"
			// in both Chinese fields and "English" in the third, and Txt then returns "English".
			// Name(lanType.BIG5) returns "中文(繁体)".
			switch ((int)lan_Type) {
				case ((int)lanType.GB2312):
					txt_GB2312 = "中文(简体)";
					txt_BIG5 = "中文(简体)";
					txt_English = "Chinese";
					break;
				case ((int)lanType.BIG5):
					txt_GB2312 = "中文(繁体)";
					txt_BIG5 = "中文(繁体)";
					txt_English = "Chinese";
					break;
				case ((int)lanType.English):
					txt_GB2312 = "英文";
					txt_BIG5 = "英文";
					txt_English = "English";
					break;
				// An unknown lanType leaves all three fields as the previous call set them. Txt
				// then returns the empty string for that value anyway, so the stale text is not
				// exposed here.
				default:
					break;
			}

			// Reads back with the same lanType that chose the case above, so each language comes
			// out in its own field's wording.
			return Txt(lan_Type);
		}

		//字符串转换数字
		public int ConvertToType(string Language) {
			// Convert.ToInt16 parses the string with the current culture and returns 0 for a null
			// string. Text that is not an integer throws FormatException. A value outside
			// -32768..32767, such as "40000", throws OverflowException. A successful result is
			// widened from short to int on return.
			try {
				return Convert.ToInt16(Language);
			}
			catch (Exception) {
				// Both parse failures end here and become -1. The input "-1" also parses to -1, so
				// the return value alone does not show whether parsing succeeded.
				return -1;
			}
		}

		#region 版权来源语言
		/// <summary>
		/// Keys are the ints 1 to 30. Any other key leaves txt_GB2312 unchanged. Like the other
		/// private tables it returns nothing, so the text has to be read afterwards through Txt,
		/// and for BIG5 or English only after it has been copied into those fields.
		/// </summary>
		void GB2312T(int TextNo) {
			switch (TextNo) {
				case 1:
					txt_GB2312 = "";
					break;
				case 2:
					txt_GB2312 = "";
					break;
				case 3:
					txt_GB2312 = "";
					break;
				case 4:
					txt_GB2312 = "";
					break;
				case 5:
					txt_GB2312 = "";
					break;
				case 6:
					txt_GB2312 = "";
					break;
				case 7:
					txt_GB2312 = "";
					break;
				case 8:
					txt_GB2312 = "";
					break;
				case 9:
					txt_GB2312 = "";
					break;
				case 10:
					txt_GB2312 = "";
					break;
				case 11:
					txt_GB2312 = "";
					break;
				case 12:
					txt_GB2312 = "";
					break;
				case 13:
					txt_GB2312 = "";
					break;
				case 14:
					txt_GB2312 = "";
					break;
				case 15:
					txt_GB2312 = "";
					break;
				case 16:
					txt_GB2312 = "";
					break;
				case 17:
					txt_GB2312 = "";
					break;
				case 18:
					txt_GB2312 = "";
					break;
				case 19:
					txt_GB2312 = "";
					break;
				case 20:
					txt_GB2312 = "";
					break;
				case 21:
					txt_GB2312 = "";
					break;
				case 22:
					txt_GB2312 = "";
					break;
				case 23:
					txt_GB2312 = "";
					break;
				case 24:
					txt_GB2312 = "";
					break;
				case 25:
					txt_GB2312 = "";
					break;
				case 26:
					txt_GB2312 = "";
					break;
				case 27:
					txt_GB2312 = "";
					break;
				case 28:
					txt_GB2312 = "";
					break;
				case 29:
					txt_GB2312 = "";
					break;
				case 30:
					txt_GB2312 = "";
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Takes the key first and the language second, the reverse of YesNo, PowerType, Power and
		/// Admin_Config. Swapped arguments fail to compile, because one parameter is a string and
		/// the other a lanType.
		/// </summary>
		public string Sex(string TextNo, lanType lan_Type) {//性别
			// Only txt_GB2312 holds a label here. It is copied to the BIG5 and English fields
			// before the read.
			switch (TextNo) {
				// Keys are compared as exact strings, so "1" matches but "01" and " 1" do not. For
				// example, Sex("2", lanType.BIG5) sets "女", copies it to the other two fields, and
				// Txt returns "女".
				case "1":
					txt_GB2312 = "男";
					break;
				case "2":
					txt_GB2312 = "女";
					break;
				case "3":
					txt_GB2312 = "保密";
					break;

				// An unmatched key, including null, leaves txt_GB2312 as the previous lookup on
				// this instance left it. The copy below then spreads that earlier text, so it is
				// what gets returned.
				default:
					break;

			}

			txt_BIG5 = txt_English = txt_GB2312;
			// All three fields now hold the same string, so the lanType argument only decides
			// between that label and the empty string that Txt gives for an unknown language.
			return Txt(lan_Type);
		}

		/// <summary>
		/// Only the exact strings "Y" and "N" match, case-sensitively. "y", "Yes" or null fall to
		/// default and keep the previous text.
		/// </summary>
		public string YesNo(lanType lan_Type, string TextNo) {//是/否
			switch (TextNo) {
				case "Y":
					txt_GB2312 = "是";
					break;
				case "N":
					txt_GB2312 = "否";
					break;

				// No reset here, so after YesNo(lan, "Y") a following YesNo(lan, "X") on the same
				// instance also returns "是".
				default:
					break;

			}

			// The copy makes the answer identical for all three languages. Without it, the BIG5
			// and English fields would still hold whatever Name or an earlier lookup put there,
			// and Txt would return that instead.
			txt_BIG5 = txt_English = txt_GB2312;
			return Txt(lan_Type);
		}
		/// <summary>
		/// String keys "0" to "5". The method sets only txt_GB2312 and returns nothing, so the
		/// label is visible only through a later Txt(lanType.GB2312) or after a copy into the other
		/// fields.
		/// </summary>
		void NB(string TextNo) {
			switch (TextNo) {
				case "0":
					txt_GB2312 = "模板";
					break;
				case "1":
					txt_GB2312 = "论坛";
					break;
				case "2":
					txt_GB2312 = "新闻";
					break;
				case "3":
					txt_GB2312 = "下载";
					break;
				case "4":
					txt_GB2312 = "虚拟型象";
					break;
				case "5":
					txt_GB2312 = "企业";
					break;

				default:
					break;

			}
		}
		/// <summary>
		/// String keys "0" to "10". Matching is on the whole string, so "10" and "1" select
		/// different labels. Unmatched keys keep the previous text.
		/// </summary>
		void MB(string TextNo) {
			switch (TextNo) {
				case "0":
					txt_GB2312 = "自定义";
					break;
				case "1":
					txt_GB2312 = "杂页代码";
					break;
				case "2":
					txt_GB2312 = "系统共享";
					break;
				case "3":
					txt_GB2312 = "用户中心";
					break;
				case "4":
					txt_GB2312 = "社区论坛";
					break;
				case "5":
					txt_GB2312 = "文章系统";
					break;
				case "6":
					txt_GB2312 = "个人主页";
					break;
				case "7":
					txt_GB2312 = "型像中心";
					break;
				case "8":
					txt_GB2312 = "短讯中心";
					break;
				case "9":
					txt_GB2312 = "首页";
					break;
				case "10":
					txt_GB2312 = "企业中心";
					break;

				default:
					break;

			}
		}
		/// <summary>
		/// String keys "0" to "18". Some labels here reappear in Power under other keys: "13" here
		/// and "89" there both give "封锁的IP地址", and "18" here matches "93" there. The two tables are
		/// numbered independently, so a key valid for one does not select the same label in the
		/// other.
		/// </summary>
		public string PowerType(lanType lan_Type, string TextNo) {
			switch (TextNo) {
				case "0":
					txt_GB2312 = "论坛审核设置";
					break;
				case "1":
					txt_GB2312 = "基本参数设置";
					break;
				case "2":
					txt_GB2312 = "数据库参数设置";
					break;
				case "3":
					txt_GB2312 = "用户中心参数设置";
					break;
				case "4":
					txt_GB2312 = "型像中心参数设置";
					break;
				case "5":
					txt_GB2312 = "论坛参数设置";
					break;
				case "6":
					txt_GB2312 = "网站禁词设置";
					break;
				case "7":
					txt_GB2312 = "论坛审核员设置";
					break;
				case "8":
					txt_GB2312 = "论坛免审名单";
					break;
				case "9":
					txt_GB2312 = "论坛贵宾名单";
					break;
				case "10":
					txt_GB2312 = "论坛黑名单";
					break;
				case "11":
					txt_GB2312 = "论坛屏蔽名单";
					break;
				case "12":
					txt_GB2312 = "邮箱设置";
					break;
				case "13":
					txt_GB2312 = "封锁的IP地址";
					break;
				case "14":
					txt_GB2312 = "本站黑名单";
					break;
				case "15":
					txt_GB2312 = "本站要攻击的名单";
					break;
				case "16":
					txt_GB2312 = "等级称号";
					break;
				case "17":
					txt_GB2312 = "水印设置";
					break;
				case "18":
					txt_GB2312 = "首页转移";
					break;

				// Keys outside "0" to "18", or null, skip every assignment, so the caller receives
				// whatever text the instance held before.
				default:
					break;

			}

			// The copy happens after the switch, so it also spreads stale text when no case
			// matched.
			txt_BIG5 = txt_English = txt_GB2312;
			return Txt(lan_Type);
		}

		/// <summary>
		/// Keys are the strings "0" to "100", compared exactly, so numbers must be formatted
		/// without padding, sign or decimals. For example, 7.ToString() gives "7", which selects
		/// "新人注册状态". "07" matches nothing.
		/// </summary>
		public string Power(lanType lan_Type, string TextNo) {
			switch (TextNo) {
				case "0":
					txt_GB2312 = "";
					break;
				case "1":
					txt_GB2312 = "网站默认风格";
					break;
				case "2":
					txt_GB2312 = "网站默认语言";
					break;
				case "3":
					txt_GB2312 = "审核关键字眼";
					break;
				case "4":
					txt_GB2312 = "禁用帐号和昵称";
					break;
				case "5":
					txt_GB2312 = "网站指纹";
					break;
				case "6":
					txt_GB2312 = "新人积分";
					break;
				case "7":
					txt_GB2312 = "新人注册状态";
					break;
				case "8":
					txt_GB2312 = "是否允许多人同号";
					break;
				case "9":
					txt_GB2312 = "注册帐号是否发信";
					break;
				case "10":
					txt_GB2312 = "注册帐号发信内容";
					break;
				case "11":
					txt_GB2312 = "windows内置发信接口设置";
					break;
				case "12":
					txt_GB2312 = "兼容其它登陆密码";
					break;
				case "13":
					txt_GB2312 = "掉线时间";
					break;
				case "14":
					txt_GB2312 = "允许登陆失败次数";
					break;
				case "15":
					txt_GB2312 = "设置水印";
					break;
				case "16":
					txt_GB2312 = "发贴加积分数";
					break;
				case "17":
					txt_GB2312 = "回贴加积分数";
					break;
				case "18":
					txt_GB2312 = "后台用户列表翻页数";
					break;
				case "19":
					txt_GB2312 = "等级称号";
					break;
				case "20":
					txt_GB2312 = "缺省可用的功能";
					break;
				case "21":
					txt_GB2312 = "定义权限";
					break;
				case "22":
					txt_GB2312 = "设置管理员";
					break;
				case "23":
					txt_GB2312 = "分类管理";
					break;
				case "24":
					txt_GB2312 = "论坛数据库最大表号";
					break;
				case "25":
					txt_GB2312 = "投票数据库最大表号";
					break;
				case "26":
					txt_GB2312 = "活动数据库最大表号";
					break;
				case "27":
					txt_GB2312 = "辩论数据库最大表号";
					break;
				case "28":
					txt_GB2312 = "缓存帐号的最大时间";
					break;
				case "29":
					txt_GB2312 = "帐号数据库最大表号";
					break;
				case "30":
					txt_GB2312 = "论坛阅读翻页值";
					break;
				case "31":
					txt_GB2312 = "金币兑换积分的比例";
					break;
				case "32":
					txt_GB2312 = "模版管理权限";
					break;
				case "33":
					txt_GB2312 = "论坛列表翻页值";
					break;
				case "34":
					txt_GB2312 = "数据库管理权限";
					break;
				case "35":
					txt_GB2312 = "资源管理器";
					break;
				case "36":
					txt_GB2312 = "人民币兑换虚拟币的比例";
					break;
				case "37":
					txt_GB2312 = "论坛里允许上传的文件类型";
					break;
				case "38":
					txt_GB2312 = "论坛上传图的缩小值";
					break;
				case "39":
					txt_GB2312 = "关闭注册的时间";
					break;
				case "40":
					txt_GB2312 = "设置资源管理上传文件类型";
					break;
				case "41":
					txt_GB2312 = "上传文件数据库最大表号";
					break;
				case "42":
					txt_GB2312 = "论坛总览式首页列表数";
					break;
				case "43":
					txt_GB2312 = "社区发贴得分值";
					break;
				case "44":
					txt_GB2312 = "虚拟型像管理";
					break;
				case "45":
					txt_GB2312 = "虚拟型像换行数";
					break;
				case "46":
					txt_GB2312 = "型像中心前台物品列表换行数";
					break;
				case "47":
					txt_GB2312 = "虚拟型像每页物品数";
					break;
				case "48":
					txt_GB2312 = "论坛默认首页";
					break;
				case "49":
					txt_GB2312 = "论坛发贴是否自动给分";
					break;
				case "50":
					txt_GB2312 = "论坛主题总数";
					break;
				case "51":
					txt_GB2312 = "论坛帖子总数";
					break;
				case "52":
					txt_GB2312 = "论坛今日发贴数";
					break;
				case "53":
					txt_GB2312 = "论坛昨日发贴数";
					break;
				case "54":
					txt_GB2312 = "论坛最高日发贴";
					break;
				case "55":
					txt_GB2312 = "总共注册会员人数";
					break;
				case "56":
					txt_GB2312 = "最新注册会员";
					break;
				case "57":
					txt_GB2312 = "今日发贴时间";
					break;
				case "58":
					txt_GB2312 = "论坛最高日发贴时间";
					break;
				case "59":
					txt_GB2312 = "网站统计记录起始时间";
					break;
				case "60":
					txt_GB2312 = "网站最高在线纪录";
					break;
				case "61":
					txt_GB2312 = "网站最高在线纪录发生时间";
					break;
				case "62":
					txt_GB2312 = "论坛最高在线纪录";
					break;
				case "63":
					txt_GB2312 = "论坛最高在线纪录发生时间";
					break;
				case "64":
					txt_GB2312 = "最新注册会员注册时间";
					break;
				case "65":
					txt_GB2312 = "论坛工具宝库";
					break;
				case "66":
					txt_GB2312 = "系统工具宝库";
					break;
				case "67":
					txt_GB2312 = "用户工具宝库";
					break;
				case "68":
					txt_GB2312 = "论论前台总管";
					break;
				case "69":
					txt_GB2312 = "积分池转换系数";
					break;
				case "70":
					txt_GB2312 = "回收站管理";
					break;
				case "71":
					txt_GB2312 = "审核权限";
					break;
				case "72":
					txt_GB2312 = "审核设置";
					break;
				case "73":
					txt_GB2312 = "审核员名单";
					break;
				case "74":
					txt_GB2312 = "版块标志图大小";
					break;
				case "75":
					txt_GB2312 = "审批版主的操作";
					break;
				case "76":
					txt_GB2312 = "论坛黑名单";
					break;
				case "77":
					txt_GB2312 = "论坛屏蔽名单";
					break;
				case "78":
					txt_GB2312 = "关闭执行时间显示";
					break;
				case "79":
					txt_GB2312 = "关闭版权显示";
					break;
				case "80":
					txt_GB2312 = "论坛免审名单";
					break;
				case "81":
					txt_GB2312 = "论坛贵宾名单";
					break;
				case "82":
					txt_GB2312 = "数据库工具宝库";
					break;
				case "83":
					txt_GB2312 = "复制数据库";
					break;
				case "84":
					txt_GB2312 = "前台平铺页标题长度";
					break;
				case "85":
					txt_GB2312 = "后台管理员登陆开关";
					break;
				case "86":
					txt_GB2312 = "";
					break;
				case "87":
					txt_GB2312 = "";
					break;
				case "88":
					txt_GB2312 = "备份论坛的文件编号";
					break;
				case "89":
					txt_GB2312 = "封锁的IP地址";
					break;
				case "90":
					txt_GB2312 = "本站黑名单";
					break;
				case "91":
					txt_GB2312 = "本站要攻击的名单";
					break;
				case "92":
					txt_GB2312 = "发贴后N分钟内可编辑";
					break;
				case "93":
					txt_GB2312 = "首页转移";
					break;
				case "94":
					txt_GB2312 = "域名指向";
					break;
				case "95":
					txt_GB2312 = "";
					break;
				case "96":
					txt_GB2312 = "";
					break;
				case "97":
					txt_GB2312 = "";
					break;
				case "98":
					txt_GB2312 = "";
					break;
				case "99":
					txt_GB2312 = "";
					break;
				case "100":
					txt_GB2312 = "";
					break;


				// Keys above "100" and non-numeric keys change nothing, so the previous label is
				// returned.
				default:
					break;

			}

			// The same copy-then-read step as the other public tables. The lanType only chooses
			// between this shared label and the empty string Txt gives for an unknown language.
			txt_BIG5 = txt_English = txt_GB2312;
			return Txt(lan_Type);
		}
		/// <summary>
		/// Unlike every other table, this switch's default also assigns a label. Any key outside
		/// "1" to "4", null included, overwrites the field, so this method never leaves earlier
		/// text in place.
		/// </summary>
		void Road(string TextNo) {
			switch (TextNo) {
				case "1":
					txt_GB2312 = "模板数据库";
					break;
				case "2":
					txt_GB2312 = "分类数据库";
					break;
				case "3":
					txt_GB2312 = "帐号数据库";
					break;
				case "4":
					txt_GB2312 = "论坛数据库";
					break;

				// Fallback for every unmatched key. For example, Road("5") and Road(null) both set
				// "缺省数据库".
				default:
					txt_GB2312 = "缺省数据库";
					break;

			}

		}
		/// <summary>
		/// Keys are the ints 1 to 46 and are looked up directly. Several labels keep leading and
		/// trailing spaces, such as " 搜 索 " and " 帐号 ", and that padding is part of the text the
		/// caller receives.
		/// </summary>
		void Admin_User(int TextNo) {
			switch (TextNo) {
				case 1:
					txt_GB2312 = "当前操作：工具宝库";
					break;
				case 2:
					txt_GB2312 = "工具名称";
					break;
				case 3:
					txt_GB2312 = "功能说明";
					break;
				case 4:
					txt_GB2312 = "操作";
					break;
				case 5:
					txt_GB2312 = "统计用户";
					break;
				case 6:
					txt_GB2312 = "重新统计用户总数";
					break;
				case 7:
					txt_GB2312 = "运行";
					break;
				case 8:
					txt_GB2312 = "查找按：";
					break;
				case 9:
					txt_GB2312 = "选择...";
					break;
				case 10:
					txt_GB2312 = "帐号";
					break;
				case 11:
					txt_GB2312 = "昵称";
					break;
				case 12:
					txt_GB2312 = "帮派组织";
					break;
				case 13:
					txt_GB2312 = "IP";
					break;
				case 14:
					txt_GB2312 = "连续未登陆天数＞";
					break;
				case 15:
					txt_GB2312 = "连续未登陆天数＜";
					break;
				case 16:
					txt_GB2312 = "连续未登陆天数＝";
					break;
				case 17:
					txt_GB2312 = "关键字：";
					break;
				case 18:
					txt_GB2312 = " 搜 索 ";
					break;
				case 19:
					txt_GB2312 = "清空";
					break;
				case 20:
					txt_GB2312 = "选择";
					break;
				case 21:
					txt_GB2312 = " 帐号 ";
					break;
				case 22:
					txt_GB2312 = "性别";
					break;
				case 23:
					txt_GB2312 = " 认证 ";
					break;
				case 24:
					txt_GB2312 = " 积分 ";
					break;
				case 25:
					txt_GB2312 = "积分池";
					break;
				case 26:
					txt_GB2312 = " 发贴 ";
					break;
				case 27:
					txt_GB2312 = " 虚拟币 ";
					break;
				case 28:
					txt_GB2312 = "离线";
					break;
				case 29:
					txt_GB2312 = " IP地址 ";
					break;
				case 30:
					txt_GB2312 = "积分：";
					break;
				case 31:
					txt_GB2312 = " ( 输入正分则加，输入负分则减 )";
					break;
				case 32:
					txt_GB2312 = "全选";
					break;
				case 33:
					txt_GB2312 = "删除";
					break;
				case 34:
					txt_GB2312 = "认证";
					break;
				case 35:
					txt_GB2312 = "取消认证";
					break;
				case 36:
					txt_GB2312 = "修改资料";
					break;
				case 37:
					txt_GB2312 = "修改密码";
					break;
				case 38:
					txt_GB2312 = "修改积分";
					break;
				case 39:
					txt_GB2312 = " 执 行 ";
					break;
				case 40:
					txt_GB2312 = "保密";
					break;
				case 41:
					txt_GB2312 = "男";
					break;
				case 42:
					txt_GB2312 = "女";
					break;
				case 43:
					txt_GB2312 = "分";
					break;
				case 44:
					txt_GB2312 = "篇";
					break;
				case 45:
					txt_GB2312 = "币";
					break;
				case 46:
					txt_GB2312 = "天";
					break;

				default:
					break;

			}
		}
		/// <summary>
		/// Int keys 1 to 24. Several labels end with a full-width colon, "每次转换数：" for example, so
		/// they can be followed directly by a value. Unmatched keys keep the previous text.
		/// </summary>
		void Admin_DB(int TextNo) {
			switch (TextNo) {
				case 1:
					txt_GB2312 = "当前操作：工具宝库";
					break;
				case 2:
					txt_GB2312 = "选择来源数据库";
					break;
				case 3:
					txt_GB2312 = "工具名称";
					break;
				case 4:
					txt_GB2312 = "功能说明";
					break;
				case 5:
					txt_GB2312 = "操作";
					break;
				case 6:
					txt_GB2312 = "复制数据库";
					break;
				case 7:
					txt_GB2312 = "把一种数据库的数据复制到另一种数据库中去";
					break;
				case 8:
					txt_GB2312 = "运行";
					break;
				case 9:
					txt_GB2312 = "MS SQL数据库";
					break;
				case 10:
					txt_GB2312 = "Access数据库";
					break;
				case 11:
					txt_GB2312 = "选择目标数据库";
					break;
				case 12:
					txt_GB2312 = "选择要转换的数据表";
					break;
				case 13:
					txt_GB2312 = "每次转换数量：";
					break;
				case 14:
					txt_GB2312 = "条";
					break;
				case 15:
					txt_GB2312 = "从第几条记录开始";
					break;
				case 16:
					txt_GB2312 = "请选择好参数！";
					break;
				case 17:
					txt_GB2312 = "数据库来源：";
					break;
				case 18:
					txt_GB2312 = "目标数据库：";
					break;
				case 19:
					txt_GB2312 = "正在操作表：";
					break;
				case 20:
					txt_GB2312 = "每次转换数：";
					break;
				case 21:
					txt_GB2312 = "已经转换数：";
					break;
				case 22:
					txt_GB2312 = "当前转换数：";
					break;
				case 23:
					txt_GB2312 = "跳过转换数：";
					break;
				case 24:
					txt_GB2312 = "转换工作已完成！";
					break;

				default:
					break;

			}
		}
		/// <summary>
		/// Int keys 1 to 17, one case per label. As in the other private tables, an unmatched key
		/// leaves txt_GB2312 unchanged.
		/// </summary>
		void Admin_File(int TextNo) {
			switch (TextNo) {
				case 1:
					txt_GB2312 = "目录列表";
					break;
				case 2:
					txt_GB2312 = "编辑";
					break;
				case 3:
					txt_GB2312 = "剪切";
					break;
				case 4:
					txt_GB2312 = "复制";
					break;
				case 5:
					txt_GB2312 = "删除";
					break;
				case 6:
					txt_GB2312 = "重命名";
					break;
				case 7:
					txt_GB2312 = "名称";
					break;
				case 8:
					txt_GB2312 = "大小";
					break;
				case 9:
					txt_GB2312 = "日期";
					break;
				case 10:
					txt_GB2312 = "选择上传文件：";
					break;
				case 11:
					txt_GB2312 = "创建新文件";
					break;
				case 12:
					txt_GB2312 = "创建文件夹";
					break;
				case 13:
					txt_GB2312 = "粘贴";
					break;
				case 14:
					txt_GB2312 = "路径：";
					break;
				case 15:
					txt_GB2312 = "文件名：";
					break;
				case 16:
					txt_GB2312 = "Ctrl + S 存盘";
					break;
				case 17:
					txt_GB2312 = " 存 盘 ";
					break;

				default:
					break;

			}
		}
		/// <summary>
		/// The parameter is named LanNo, but like TextNo elsewhere it selects a label, with valid
		/// keys 1 to 54. It does not select a language.
		/// </summary>
		void Admin_Power(int LanNo) {
			switch (LanNo) {
				case 1:
					txt_GB2312 = "当前操作：";
					break;
				case 2:
					txt_GB2312 = "管理组名称：";
					break;
				case 3:
					txt_GB2312 = "管理组编码：";
					break;
				case 4:
					txt_GB2312 = " 只能填数字 ( 如：1,2,3,4... )";
					break;
				case 5:
					txt_GB2312 = "说明：";
					break;
				case 6:
					txt_GB2312 = " 确 定 ";
					break;
				case 7:
					txt_GB2312 = "定义管理组";
					break;
				case 8:
					txt_GB2312 = "修改管理组";
					break;
				case 9:
					txt_GB2312 = "管理组设置";
					break;
				case 10:
					txt_GB2312 = "查看管理组设置";
					break;
				case 11:
					txt_GB2312 = "选择";
					break;
				case 12:
					txt_GB2312 = "编码";
					break;
				case 13:
					txt_GB2312 = "管理组名称";
					break;
				case 14:
					txt_GB2312 = "权限数目";
					break;
				case 15:
					txt_GB2312 = "说明";
					break;
				case 16:
					txt_GB2312 = "全选";
					break;
				case 17:
					txt_GB2312 = "删除";
					break;
				case 18:
					txt_GB2312 = "修改";
					break;
				case 19:
					txt_GB2312 = "分配权限";
					break;
				case 20:
					txt_GB2312 = " 执 行 ";
					break;
				case 21:
					txt_GB2312 = "管理员设定";
					break;
				case 22:
					txt_GB2312 = "管理员登陆帐号：";
					break;
				case 23:
					txt_GB2312 = "管理员登陆密码：";
					break;
				case 24:
					txt_GB2312 = " 登陆后台的密码 ";
					break;
				case 25:
					txt_GB2312 = "权限分配：";
					break;
				case 26:
					txt_GB2312 = "选择...";
					break;
				case 27:
					txt_GB2312 = "权限开关 ：";
					break;
				case 28:
					txt_GB2312 = "开";
					break;
				case 29:
					txt_GB2312 = "关";
					break;
				case 30:
					txt_GB2312 = "选择";
					break;
				case 31:
					txt_GB2312 = "隶属管理组";
					break;
				case 32:
					txt_GB2312 = "登陆帐号";
					break;
				case 33:
					txt_GB2312 = "特殊权限";
					break;
				case 34:
					txt_GB2312 = "权限开关";
					break;
				case 35:
					txt_GB2312 = "记录时间";
					break;
				case 36:
					txt_GB2312 = "操作员帐号";
					break;
				case 37:
					txt_GB2312 = "全选";
					break;
				case 38:
					txt_GB2312 = "设置密码";
					break;
				case 39:
					txt_GB2312 = "请选择分类！";
					break;
				case 40:
					txt_GB2312 = "请选择一个要操作的功能！";
					break;
				case 41:
					txt_GB2312 = "权限设置";
					break;
				case 42:
					txt_GB2312 = "权限";
					break;
				case 43:
					txt_GB2312 = "特权设置";
					break;
				case 44:
					txt_GB2312 = "登陆帐号：";
					break;
				case 45:
					txt_GB2312 = "权限：";
					break;
				case 46:
					txt_GB2312 = "设置特权：";
					break;
				case 47:
					txt_GB2312 = "修改密码";
					break;
				case 48:
					txt_GB2312 = "权限设置";
					break;
				case 49:
					txt_GB2312 = "返回";
					break;
				case 50:
					txt_GB2312 = " 登 陆 ";
					break;
				case 51:
					txt_GB2312 = "请先到前台登陆！";
					break;
				case 52:
					txt_GB2312 = "后台登陆";
					break;
				case 53:
					txt_GB2312 = "登陆失败";
					break;
				case 54:
					txt_GB2312 = "登陆成功";
					break;


				default:
					break;

			}
		}
		/// <summary>
		/// Int keys 1 to 100. Keys 88 and 89 give check-box symbols instead of words. As elsewhere,
		/// an unmatched key keeps the previous text.
		/// </summary>
		void Admin_Show(int LanNo) {
			switch (LanNo) {
				case 1:
					txt_GB2312 = "当前操作";
					break;
				case 2:
					txt_GB2312 = "创建型象";
					break;
				case 3:
					txt_GB2312 = "型象名称";
					break;
				case 4:
					txt_GB2312 = "备注";
					break;
				case 5:
					txt_GB2312 = "编码";
					break;
				case 6:
					txt_GB2312 = "只能填英文或数字 ( 如：ABC_1,2,3,4... )";
					break;
				case 7:
					txt_GB2312 = "宽度";
					break;
				case 8:
					txt_GB2312 = "高度";
					break;
				case 9:
					txt_GB2312 = "启用状态";
					break;
				case 10:
					txt_GB2312 = "启用";
					break;
				case 11:
					txt_GB2312 = "停用";
					break;
				case 12:
					txt_GB2312 = "显示顺序";
					break;
				case 13:
					txt_GB2312 = " 确 定 ";
					break;
				case 14:
					txt_GB2312 = "型象列表";
					break;
				case 15:
					txt_GB2312 = "选择";
					break;
				case 16:
					txt_GB2312 = "添加大类";
					break;
				case 17:
					txt_GB2312 = "所属类别";
					break;
				case 18:
					txt_GB2312 = "大类名称";
					break;
				case 19:
					txt_GB2312 = "排拆";
					break;
				case 20:
					txt_GB2312 = "添加小类";
					break;
				case 21:
					txt_GB2312 = "小类名称";
					break;
				case 22:
					txt_GB2312 = "层叠顺序";
					break;
				case 23:
					txt_GB2312 = "换装方式";
					break;
				case 24:
					txt_GB2312 = "管理员操作";
					break;
				case 25:
					txt_GB2312 = "全选";
					break;
				case 26:
					txt_GB2312 = "删除";
					break;
				case 27:
					txt_GB2312 = "修改";
					break;
				case 28:
					txt_GB2312 = " 执 行 ";
					break;
				case 29:
					txt_GB2312 = "修改虚拟型象";
					break;
				case 30:
					txt_GB2312 = "替换";
					break;
				case 31:
					txt_GB2312 = "层叠";
					break;
				case 32:
					txt_GB2312 = "（本类别下面的图以什么方式显示）";
					break;
				case 33:
					txt_GB2312 = "排拆的部位";
					break;
				case 34:
					txt_GB2312 = "缺省图";
					break;
				case 35:
					txt_GB2312 = "男图";
					break;
				case 36:
					txt_GB2312 = "（本类别下面的图与默认裸图是什么关系）";
					break;
				case 37:
					txt_GB2312 = "选择图片（男）";
					break;
				case 38:
					txt_GB2312 = "路径";
					break;
				case 39:
					txt_GB2312 = "选择图片（女）";
					break;
				case 40:
					txt_GB2312 = "底图";
					break;
				case 41:
					txt_GB2312 = "底图层叠顺序";
					break;
				case 42:
					txt_GB2312 = "添加服装";
					break;
				case 43:
					txt_GB2312 = "物品名称";
					break;
				case 44:
					txt_GB2312 = "品牌";
					break;
				case 45:
					txt_GB2312 = "对外开放";
					break;
				case 46:
					txt_GB2312 = "原价";
					break;
				case 47:
					txt_GB2312 = "现价";
					break;
				case 48:
					txt_GB2312 = "使用条件";
					break;
				case 49:
					txt_GB2312 = "无";
					break;
				case 50:
					txt_GB2312 = "等级";
					break;
				case 51:
					txt_GB2312 = "在线";
					break;
				case 52:
					txt_GB2312 = "功能用途";
					break;
				case 53:
					txt_GB2312 = "积分";
					break;
				case 54:
					txt_GB2312 = "魅力";
					break;
				case 55:
					txt_GB2312 = "适用性别";
					break;
				case 56:
					txt_GB2312 = "耐用度";
					break;
				case 57:
					txt_GB2312 = "魅力值";
					break;
				case 58:
					txt_GB2312 = "销量";
					break;
				case 59:
					txt_GB2312 = "A图层叠顺序";
					break;
				case 60:
					txt_GB2312 = "B图层叠顺序";
					break;
				case 61:
					txt_GB2312 = "物品资料编辑";
					break;
				case 62:
					txt_GB2312 = "男";
					break;
				case 63:
					txt_GB2312 = "女";
					break;
				case 64:
					txt_GB2312 = "通用";
					break;
				case 65:
					txt_GB2312 = "是";
					break;
				case 66:
					txt_GB2312 = "否";
					break;
				case 67:
					txt_GB2312 = "币种";
					break;
				// The numbering jumps from 67 to 69. Key 68 matches no case and leaves txt_GB2312
				// as it was.
				case 69:
					txt_GB2312 = "金币";
					break;
				case 70:
					txt_GB2312 = "使用条件值";
					break;
				case 71:
					txt_GB2312 = "使用条件备注";
					break;
				case 72:
					txt_GB2312 = "功能用途值";
					break;
				case 73:
					txt_GB2312 = "库存";
					break;
				case 74:
					txt_GB2312 = "实际物品图上传";
					break;
				case 75:
					txt_GB2312 = "A图实际图片";
					break;
				case 76:
					txt_GB2312 = "B图实际图片";
					break;
				case 77:
					txt_GB2312 = "物品展示图上传";
					break;
				case 78:
					txt_GB2312 = "A图样图";
					break;
				case 79:
					txt_GB2312 = "B图样图";
					break;
				case 80:
					txt_GB2312 = "实际物品图";
					break;
				case 81:
					txt_GB2312 = "样品展示图";
					break;
				case 82:
					txt_GB2312 = "缺省图(男)";
					break;
				case 83:
					txt_GB2312 = "缺省图(女)";
					break;
				case 84:
					txt_GB2312 = "型象管理";
					break;
				case 85:
					txt_GB2312 = "分类管理";
					break;
				case 86:
					txt_GB2312 = "搜索全部物品";
					break;
				case 87:
					txt_GB2312 = "扔掉物品";
					break;
				case 88:
					txt_GB2312 = "√";
					break;
				case 89:
					txt_GB2312 = "□";
					break;
				case 90:
					txt_GB2312 = "无";
					break;
				case 91:
					txt_GB2312 = "全部物品";
					break;
				case 92:
					txt_GB2312 = " 搜 索 ";
					break;
				case 93:
					txt_GB2312 = " 收 集 ";
					break;
				case 94:
					txt_GB2312 = "";
					break;
				case 95:
					txt_GB2312 = "";
					break;
				case 96:
					txt_GB2312 = "";
					break;
				case 97:
					txt_GB2312 = "";
					break;
				case 98:
					txt_GB2312 = "";
					break;
				case 99:
					txt_GB2312 = "";
					break;
				case 100:
					txt_GB2312 = "";
					break;

				default:
					break;

			}
		}

		#region 分类中心语言
		/// <summary>
		/// Int keys 1 to 37. Several action labels repeat other tables' wording, such as "全选", "删除"
		/// and "修改", but they are chosen by this table's own key numbers.
		/// </summary>
		void Admin_NB(int TextNo) {
			switch (TextNo) {
				case 1:
					txt_GB2312 = "当前操作";
					break;
				case 2:
					txt_GB2312 = "分类名称";
					break;
				case 3:
					txt_GB2312 = "排队";
					break;
				case 4:
					txt_GB2312 = "显示";
					break;
				case 5:
					txt_GB2312 = "启用";
					break;
				case 6:
					txt_GB2312 = "型像";
					break;
				case 7:
					txt_GB2312 = "状态";
					break;
				case 8:
					txt_GB2312 = "类型";
					break;
				case 9:
					txt_GB2312 = "分类所属类型";
					break;
				case 10:
					txt_GB2312 = "( 250个字符以内 )";
					break;
				case 11:
					txt_GB2312 = "分类排序";
					break;
				case 12:
					txt_GB2312 = "( 值越小排列越前。 )";
					break;
				case 13:
					txt_GB2312 = " 创 建 ";
					break;
				case 14:
					txt_GB2312 = "当前类型";
					break;
				case 15:
					txt_GB2312 = "应用";
					break;
				case 16:
					txt_GB2312 = " 解 锁 ";
					break;
				case 17:
					txt_GB2312 = "全选";
					break;
				case 18:
					txt_GB2312 = "删除";
					break;
				case 19:
					txt_GB2312 = "修改";
					break;
				case 20:
					txt_GB2312 = "移动";
					break;
				case 21:
					txt_GB2312 = "建子类";
					break;
				case 22:
					txt_GB2312 = "Copy子类";
					break;
				case 23:
					txt_GB2312 = "锁定";
					break;
				case 24:
					txt_GB2312 = " 执 行 ";
					break;
				case 25:
					txt_GB2312 = "帮助：更新过分类之后，需要点击“应用”之后，前台的树状分类目录才会更新";
					break;
				case 26:
					txt_GB2312 = "首页、树型";
					break;
				case 27:
					txt_GB2312 = "首页";
					break;
				case 28:
					txt_GB2312 = "树型";
					break;
				case 29:
					txt_GB2312 = "隐藏";
					break;
				case 30:
					txt_GB2312 = "开/关";
					break;
				case 31:
					txt_GB2312 = "关闭";
					break;
				case 32:
					txt_GB2312 = "开放";
					break;
				case 33:
					txt_GB2312 = " 确 定 ";
					break;
				case 34:
					txt_GB2312 = "根目录";
					break;
				case 35:
					txt_GB2312 = " 移 动 ";
					break;
				case 36:
					txt_GB2312 = "上级分类名称";
					break;
				case 37:
					txt_GB2312 = " 粘 贴 ";
					break;

				default:
					break;

			}
		}
		#endregion

		/// <summary>
		/// Int keys 1 to 38. Keys 34 to 37 hold English words while the rest are Chinese, yet they
		/// still travel through the GB2312 field like every other label.
		/// </summary>
		void Admin_Code(int TextNo) {
			switch (TextNo) {
				case 1:
					txt_GB2312 = "当前操作";
					break;
				case 2:
					txt_GB2312 = "类型";
					break;
				case 3:
					txt_GB2312 = "添加新网页";
					break;
				case 4:
					txt_GB2312 = "页面名称";
					break;
				case 5:
					txt_GB2312 = "页面编码";
					break;
				case 6:
					txt_GB2312 = "帮助：只能填数字，100以内的页码作为系统专用，自定义的页面请使用大于100小于999的页码";
					break;
				case 7:
					txt_GB2312 = "页面所属";
					break;
				case 8:
					txt_GB2312 = " 确 定 ";
					break;
				case 9:
					txt_GB2312 = "类别设置";
					break;
				case 10:
					txt_GB2312 = "所属类别";
					break;
				case 11:
					txt_GB2312 = "前台页面链接路径";
					break;
				case 12:
					txt_GB2312 = "编程调用语法";
					break;
				case 13:
					txt_GB2312 = "全选";
					break;
				case 14:
					txt_GB2312 = "删除";
					break;
				case 15:
					txt_GB2312 = "修改";
					break;
				case 16:
					txt_GB2312 = "移动";
					break;
				case 17:
					txt_GB2312 = " 执 行 ";
					break;
				case 18:
					txt_GB2312 = "风格名称";
					break;
				case 19:
					txt_GB2312 = "缺省";
					break;
				case 20:
					txt_GB2312 = "最后更新时间";
					break;
				case 21:
					txt_GB2312 = "管理 / 操作";
					break;
				case 22:
					txt_GB2312 = "启用中";
					break;
				case 23:
					txt_GB2312 = "已停用";
					break;
				case 24:
					txt_GB2312 = "标签变量";
					break;
				case 25:
					txt_GB2312 = "Ctrl + S 存盘";
					break;
				case 26:
					txt_GB2312 = "语言种类";
					break;
				case 27:
					txt_GB2312 = "风格编码";
					break;
				case 28:
					txt_GB2312 = "只能填数字";
					break;
				case 29:
					txt_GB2312 = "用户可选";
					break;
				case 30:
					txt_GB2312 = "禁用";
					break;
				case 31:
					txt_GB2312 = "开放";
					break;
				case 32:
					txt_GB2312 = "CSS路径";
					break;
				case 33:
					txt_GB2312 = "真的要删除吗？";
					break;
				case 34:
					txt_GB2312 = "Runing";
					break;
				case 35:
					txt_GB2312 = "Stoped";
					break;
				case 36:
					txt_GB2312 = "Yes";
					break;
				case 37:
					txt_GB2312 = "No";
					break;
				case 38:
					txt_GB2312 = "编码";
					break;

				default:
					break;

			}
		}
		/// <summary>
		/// Int keys 1 to 100. This switch has no default case, so a key outside that range runs no
		/// assignment and the previous label is what gets copied and returned.
		/// </summary>
		public string Admin_Config(lanType lan_Type, int TextNo) {
			switch (TextNo) {
				case 1:
					txt_GB2312 = "当前操作";
					break;
				case 2:
					txt_GB2312 = "初始设置";
					break;
				case 3:
					txt_GB2312 = "认证网址";
					break;
				case 4:
					// Some labels embed literal <br> markup. It becomes a line break only where
					// the caller writes the string into HTML without encoding it.
					txt_GB2312 = "填写所有访问本站的合法网址，如：http://www.sample-site.example <br>用未填写的网址访问时，当安全级别为“高”时，权限将被限制";
					break;
				case 5:
					txt_GB2312 = "安全级别";
					break;
				case 6:
					txt_GB2312 = "无";
					break;
				case 7:
					txt_GB2312 = "( 任何游客或会员都可以提升自已的权限，成为超管员。 )";
					break;
				case 8:
					txt_GB2312 = "低";
					break;
				case 9:
					txt_GB2312 = "( 系统将启用权限功能，以便对用户在进行操作时作必要的验证和安全检测 )";
					break;
				case 10:
					txt_GB2312 = "高";
					break;
				case 11:
					txt_GB2312 = " 确 定 ";
					break;
				case 12:
					txt_GB2312 = "正在存盘...";
					break;
				case 13:
					txt_GB2312 = "返回";
					break;
				case 14:
					txt_GB2312 = "文件操作";
					break;
				case 15:
					txt_GB2312 = "删除";
					break;
				case 16:
					txt_GB2312 = "创建";
					break;
				case 17:
					txt_GB2312 = "删除：当你使用了工具文件：QuaroLin_Reset.aspx之后，请立即删除它，否则，网站随时会被人控制。<br>创建：当你测试中需要对系统进行频繁的设置或复原时，可以创建一个随时可以获取系统最高权限的工具文件：QuaroLin_Reset.aspx，以便万一失去了系统控制权限之后可以重新设置系统";
					break;
				case 18:
					txt_GB2312 = "Ctrl + S 存盘";
					break;
				case 19:
					txt_GB2312 = "正式会员";
					break;
				case 20:
					txt_GB2312 = "预备会员";
					break;
				case 21:
					txt_GB2312 = "唯一";
					break;
				case 22:
					txt_GB2312 = "多人";
					break;
				case 23:
					txt_GB2312 = "发信";
					break;
				case 24:
					txt_GB2312 = "不发";
					break;
				case 25:
					// The brace-delimited tokens are literal characters in the returned label.
					// Nothing in this class substitutes values into them.
					txt_GB2312 = "支持HTML语法，帐号调用标签：{--LoginName--} ，密码调用标签：{--LoginPwd--}，{;--Url--}代表网站的网址 ";
					break;
				case 26:
					txt_GB2312 = "例：1";
					break;
				case 27:
					txt_GB2312 = "字词之间用英文逗号“,”分隔";
					break;
				case 28:
					txt_GB2312 = "作用于：帐号，昵称，论坛，文章等，以英文逗号“,”分隔，在发贴时把关健字替换成“*”号<br>注意：要在最后一个禁词后面加上“,”，否则最后一个禁词不会生效";
					break;
				case 29:
					txt_GB2312 = "只能埴数字";
					break;
				case 30:
					txt_GB2312 = "邮箱服务器";
					break;
				case 31:
					txt_GB2312 = "( 如：smtp.mailhost.example或127.0.0.1，如果本地服务器开有邮件服务，可填127.0.0.1 )";
					break;
				case 32:
					txt_GB2312 = "邮箱帐号";
					break;
				case 33:
					txt_GB2312 = "( 邮箱服务器上的邮箱帐号，比如web@sample-site.example )";
					break;
				case 34:
					txt_GB2312 = "邮箱密码";
					break;
				case 35:
					txt_GB2312 = "( 如：1234 ，如果没有或邮箱不需要验证的就不填) ";
					break;
				case 36:
					txt_GB2312 = "Port";
					break;
				case 37:
					txt_GB2312 = "Windows自带";
					break;
				case 38:
					txt_GB2312 = "测试：( 发送邮件到 )";
					break;
				case 39:
					txt_GB2312 = " ( 例如：ABC@163.net ) ";
					break;
				case 40:
					txt_GB2312 = "测试参数是否正确";
					break;
				case 41:
					txt_GB2312 = "使用Jmail组件需要在windows中注册，并给jmail.dll文件设置权限为“ASP.NET”";
					break;
				case 42:
					txt_GB2312 = "不兼容";
					break;
				case 43:
					txt_GB2312 = "兼容 ( 提示：兼容状态下会降低部份性能 )";
					break;
				case 44:
					txt_GB2312 = "分钟 只能埴数字";
					break;
				case 45:
					txt_GB2312 = "次 只能埴数字";
					break;
				case 46:
					txt_GB2312 = "( 如：system/config/water.gif )";
					break;
				case 47:
					txt_GB2312 = "水印文字";
					break;
				case 48:
					txt_GB2312 = "( 比如：http://www.sample-site.example )";
					break;
				case 49:
					txt_GB2312 = " 分 ";
					break;
				case 50:
					txt_GB2312 = " 行 ";
					break;
				case 51:
					// Returned as one comma-separated string. This method does not split it into
					// separate titles.
					txt_GB2312 = "平民,新兵,列兵,上等兵,下士,中士,上士,准尉,少尉,中尉,上尉,大尉,少校,中校,上校,大校,少将,中将,上将,大将,元帅,大元帅";
					break;
				case 52:
					txt_GB2312 = "头衔之间以英文逗号“,”分隔，如：新兵,列兵";
					break;
				case 53:
					txt_GB2312 = "签名";
					break;
				case 54:
					txt_GB2312 = "头像";
					break;
				case 55:
					txt_GB2312 = "身份";
					break;
				case 56:
					txt_GB2312 = "论坛数据表资料";
					break;
				case 57:
					txt_GB2312 = "活跃的论坛表号";
					break;
				case 58:
					txt_GB2312 = " ( 使用SQL时取值范围在20万到30万之间，MDB时取值10万左右 )";
					break;
				case 59:
					txt_GB2312 = " （目前最新论坛发贴记录在这个表号里）";
					break;
				case 60:
					txt_GB2312 = "当前论坛表的数目";
					break;
				case 61:
					txt_GB2312 = " ( 当前记录论坛的数据表已经增加的个数 )";
					break;
				case 62:
					txt_GB2312 = "投票数据表资料";
					break;
				case 63:
					txt_GB2312 = "单表允许记录贴子的最大值";
					break;
				case 64:
					txt_GB2312 = "活动数据表资料";
					break;
				case 65:
					txt_GB2312 = "辩论数据表资料";
					break;
				case 66:
					txt_GB2312 = "例：gif,bmp,jpg,pic,asp,aspx,rar,htm,html,swf,wma,wmv,dat,mp3,mid,txt,rm,rmvb,xml,svg,js";
					break;
				case 67:
					txt_GB2312 = "帐号数据表资料";
					break;
				case 68:
					txt_GB2312 = "只能埴数字";
					break;
				case 69:
					txt_GB2312 = "一般取值100";
					break;
				case 70:
					txt_GB2312 = "不建";
					break;
				case 71:
					txt_GB2312 = "建";
					break;
				case 72:
					txt_GB2312 = "如果网站需要在指定时间里关闭注册功能，可以填写时间值，如：23,0,1,2";
					break;
				case 73:
					txt_GB2312 = "上传数据表资料";
					break;
				case 74:
					txt_GB2312 = "平铺式";
					break;
				case 75:
					txt_GB2312 = "总览式";
					break;
				case 76:
					txt_GB2312 = "不审核";
					break;
				case 77:
					txt_GB2312 = "先发后审";
					break;
				case 78:
					txt_GB2312 = "审核";
					break;
				case 79:
					txt_GB2312 = "带框架式";
					break;
				case 80:
					txt_GB2312 = "需要审批";
					break;
				case 81:
					txt_GB2312 = "无需审批";
					break;
				case 82:
					txt_GB2312 = "关闭";
					break;
				case 83:
					txt_GB2312 = "显示";
					break;
				case 84:
					txt_GB2312 = "";
					break;
				case 85:
					txt_GB2312 = "访问者所在IP如果在设定的限制IP段内时，将不能进入本版。格式：127.0.0.1,192.168.0.169,192.168.0.1-192.168.0.9";
					break;
				case 86:
					txt_GB2312 = " 帐号之间用英文逗号“,”分隔";
					break;
				case 87:
					txt_GB2312 = " 版块标志图上传时的自动缩小值";
					break;
				case 88:
					txt_GB2312 = "";
					break;
				case 89:
					txt_GB2312 = "";
					break;
				case 90:
					txt_GB2312 = "";
					break;
				case 91:
					txt_GB2312 = "";
					break;
				case 92:
					txt_GB2312 = "";
					break;
				case 93:
					txt_GB2312 = "";
					break;
				case 94:
					txt_GB2312 = "";
					break;
				case 95:
					txt_GB2312 = "";
					break;
				case 96:
					txt_GB2312 = "";
					break;
				case 97:
					txt_GB2312 = "";
					break;
				case 98:
					txt_GB2312 = "";
					break;
				case 99:
					txt_GB2312 = "";
					break;
				case 100:
					txt_GB2312 = "";
					break;
			}

			// Only txt_GB2312 was set above, so it is copied to the BIG5 and English fields
			// before the read.
			txt_BIG5 = txt_English = txt_GB2312;
			// Txt returns the copied label for any of the three languages and the empty string for
			// any other lanType.
			return Txt(lan_Type);
		}

		/// <summary>
		/// Int keys 1 to 10. Unmatched keys keep the previous text, as in the other private tables.
		/// </summary>
		void Admin_System(int TextNo) {
			switch (TextNo) {
				case 1:
					txt_GB2312 = "当前操作";
					break;
				case 2:
					txt_GB2312 = "工具宝库";
					break;
				case 3:
					txt_GB2312 = "工具名称";
					break;
				case 4:
					txt_GB2312 = "功能说明";
					break;
				case 5:
					txt_GB2312 = "操作";
					break;
				case 6:
					txt_GB2312 = "重起网站";
					break;
				case 7:
					txt_GB2312 = "重新起动网站，并清空网站服务器中的所有缓存记录";
					break;
				case 8:
					txt_GB2312 = "运行";
					break;
				case 9:
					txt_GB2312 = "";
					break;
				case 10:
					txt_GB2312 = "";
					break;

				default:
					break;

			}
		}
		/// <summary>
		/// Int keys 1 to 21. The connection messages at 18 and 20 end with a colon or exclamation
		/// mark, so any database detail has to be appended after the label.
		/// </summary>
		void Admin_Road(int TextNo) {
			switch (TextNo) {
				case 1:
					txt_GB2312 = "当前操作";
					break;
				case 2:
					txt_GB2312 = "返回";
					break;
				case 3:
					txt_GB2312 = "通道编号";
					break;
				case 4:
					txt_GB2312 = "选择启用数据库";
					break;
				case 5:
					txt_GB2312 = "数据库";
					break;
				case 6:
					txt_GB2312 = "Access数据库路径";
					break;
				case 7:
					txt_GB2312 = "MSSQL数据库服务器";
					break;
				case 8:
					txt_GB2312 = " ( MSSQL数据库服务器的IP,本机填：127.0.0.1 )";
					break;
				case 9:
					txt_GB2312 = "MSSQL数据库登陆帐号";
					break;
				case 10:
					txt_GB2312 = "( MSSQL数据库用户登陆名称 )";
					break;
				case 11:
					txt_GB2312 = "MSSQL数据库登陆密码";
					break;
				case 12:
					txt_GB2312 = "( MSSQL数据库用户登陆密码，密码不能为空 )";
					break;
				case 13:
					txt_GB2312 = "MSSQL数据库名称";
					break;
				case 14:
					txt_GB2312 = "( MSSQL数据库名称 )";
					break;
				case 15:
					txt_GB2312 = " 确 定 ";
					break;
				case 16:
					txt_GB2312 = " 测试数据库 ";
					break;
				case 17:
					txt_GB2312 = "Access连接成功！";
					break;
				case 18:
					txt_GB2312 = "Access数据库连接出错！数据库：";
					break;
				case 19:
					txt_GB2312 = "MSSQL数据库连接成功！";
					break;
				case 20:
					txt_GB2312 = "MSSQL数据库连接出错！";
					break;
				case 21:
					txt_GB2312 = "检查：1.密码是否为空或是否正确！<br>2.数据库地址、数据库名和登陆名称是否正确！";
					break;

				default:
					break;

			}
		}
		/// <summary>
		/// Int keys 1 to 11, one case per label. An unmatched key leaves txt_GB2312 unchanged.
		/// </summary>
		void Admin_BBS(int TextNo) {
			switch (TextNo) {
				case 1:
					txt_GB2312 = "当前操作";
					break;
				case 2:
					txt_GB2312 = "工具宝库";
					break;
				case 3:
					txt_GB2312 = "工具名称";
					break;
				case 4:
					txt_GB2312 = "功能说明";
					break;
				case 5:
					txt_GB2312 = "操作";
					break;
				case 6:
					txt_GB2312 = "统计论坛";
					break;
				case 7:
					txt_GB2312 = "重新统计论坛发贴总数，贴子总数";
					break;
				case 8:
					txt_GB2312 = "运行";
					break;
				case 9:
					txt_GB2312 = "统计清零";
					break;
				case 10:
					txt_GB2312 = "把统计记录全部设为零";
					break;
				case 11:
					txt_GB2312 = "真的要运行吗？";
					break;

				default:
					break;

			}
		}

		/// <summary>
		/// Int keys 1 to 46. Some labels repeat under different keys: "系统设置" at 3 and 9, "网站功能" at
		/// 4 and 29, "参数设置" at 22 and 35. The key, not the text, identifies the menu position.
		/// </summary>
		void Admin_Menu(int TextNo) {
			switch (TextNo) {

				case 1:
					txt_GB2312 = "当前操作员";
					break;
				case 2:
					txt_GB2312 = "后台首页";
					break;
				case 3:
					txt_GB2312 = "系统设置";
					break;
				case 4:
					txt_GB2312 = "网站功能";
					break;
				case 5:
					txt_GB2312 = "资源管理器";
					break;
				case 6:
					txt_GB2312 = "管理员登陆";
					break;
				case 7:
					txt_GB2312 = "退出管理";
					break;
				case 8:
					txt_GB2312 = "欢迎使用DotWe 2006系统，打造世界之未来！";
					break;
				case 9:
					txt_GB2312 = "系统设置";
					break;
				case 10:
					txt_GB2312 = "控制面板";
					break;
				case 11:
					txt_GB2312 = "基本设置";
					break;
				case 12:
					txt_GB2312 = "安全设置";
					break;
				case 13:
					txt_GB2312 = "工具宝库";
					break;
				case 14:
					txt_GB2312 = "全局设置";
					break;
				case 15:
					txt_GB2312 = "系统禁词";
					break;
				case 16:
					txt_GB2312 = "权限设置";
					break;
				case 17:
					txt_GB2312 = "新增管理组";
					break;
				case 18:
					txt_GB2312 = "管理组列表";
					break;
				case 19:
					txt_GB2312 = "新增管理员";
					break;
				case 20:
					txt_GB2312 = "管理员列表";
					break;
				case 21:
					txt_GB2312 = "数据库设置";
					break;
				case 22:
					txt_GB2312 = "参数设置";
					break;
				case 23:
					txt_GB2312 = "基本数据库";
					break;
				case 24:
					txt_GB2312 = "代码数据库";
					break;
				case 25:
					txt_GB2312 = "分类数据库";
					break;
				case 26:
					txt_GB2312 = "帐号数据库";
					break;
				case 27:
					txt_GB2312 = "论坛数据库";
					break;
				case 28:
					txt_GB2312 = "个人型像数据库";
					break;
				case 29:
					txt_GB2312 = "网站功能";
					break;
				case 30:
					txt_GB2312 = "前台界面管理";
					break;
				case 31:
					txt_GB2312 = "创建类别";
					break;
				case 32:
					txt_GB2312 = "代码管理";
					break;
				case 33:
					txt_GB2312 = "刷新前台";
					break;
				case 34:
					txt_GB2312 = "用户中心";
					break;
				case 35:
					txt_GB2312 = "参数设置";
					break;
				case 36:
					txt_GB2312 = "用户列表";
					break;
				case 37:
					txt_GB2312 = "社区论坛";
					break;
				case 38:
					txt_GB2312 = "创建版块";
					break;
				case 39:
					txt_GB2312 = "版块设置";
					break;
				case 40:
					txt_GB2312 = "审核设置";
					break;
				case 41:
					txt_GB2312 = "审核员设置";
					break;
				case 42:
					txt_GB2312 = "免审名单设置";
					break;
				case 43:
					txt_GB2312 = "论坛贵宾名单";
					break;
				case 44:
					txt_GB2312 = "型像中心";
					break;
				case 45:
					txt_GB2312 = "新增类别";
					break;
				case 46:
					txt_GB2312 = "分类管理";
					break;

				default:
					break;

			}
		}
		#endregion
	}


}
