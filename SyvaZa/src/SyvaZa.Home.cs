/*
 * Builds HTML pages and moves topic rows between boards. Each rendering method reads markup and a
 * token list through MB.Read, fills {--Name--} placeholders, expands sections between paired
 * marker tokens, and writes the result through Web.Write, wrapped by Begin and web.End(BeginTime).
 * Move renders the move form, and MoveTo performs the move while keeping the per-board NB2 counter
 * rows and their cache in step. Index_1 and Index_2 keep their expensive body, built by the
 * matching *_Code2_3 helper, in App under a key and rebuild it only when App.Reset returns true.
 * The page fields lan_Type, Style, CssUrl, LoginName and BeginTime are shared by all of them.
 */
namespace SyvaZa
{
	using EvviTor;
	using System;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Web;
	using System.Web.UI;

	public partial class SyvaZa: Page
	{
		/// <summary>
		/// Renders the move form for topic B1_ID in table suffix B1_TB, currently in board NB1_ID.
		/// SelNB picks which board IDs are offered: "ToSub", "ToParent", or any other value for the
		/// full set.
		/// </summary>
		private void Move(string NB1_ID, string B1_ID, string B1_TB, string SelNB)
		{
			MB templateLoader = new MB();
			NB categoryTree = new NB();
			Web web = new Web();
			string text = "";
			string style = "";
			// The shared markup (Share "0") goes through Begin and is written before anything
			// else, so the page opens before the BBS "13" body is built.
			templateLoader.Read(mbType.Share, "0", this.lan_Type, this.Style, ref text, ref style);
			web.Write(this.Begin(text));
			string text2 = "13";
			string text3 = "";
			string cssUrl = "";
			templateLoader.Read(mbType.BBS, text2, this.lan_Type, this.Style, ref text3, ref cssUrl);
			StringBuilder ID = new StringBuilder();
			StringBuilder stringBuilder = new StringBuilder();
			// Both the current board and its parent have their NB1_1 and NB1_2 read here, and all
			// of these are handed to Code2_5_List.
			string text4 = categoryTree.Read(NB1_ID, "NB1_1");
			string text5 = categoryTree.Read(NB1_ID, "NB1_2");
			string text6 = categoryTree.ParentID(NB1_ID);
			string str = categoryTree.Read(text6, "NB1_1");
			string str2 = categoryTree.Read(text6, "NB1_2");
			ID.Append(NB1_ID).Append(",").Append(categoryTree.SubID_All(NB1_ID));
			// This value is compared with NB1_ID below to decide whether the {--IsRoot--} section
			// is kept.
			string str3 = categoryTree.SID(NB1_ID);
			text3 = text3.Replace("{--MoveID--}", B1_ID);
			text3 = text3.Replace("{--MoveTB--}", B1_TB);
			text3 = text3.Replace("{--NB1_ID--}", NB1_ID);
			Regex regex = new Regex("{--IsRoot--}");
			// Two markers split "A{--IsRoot--}B{--IsRoot--}C" into [A, B, C], and B is kept only
			// when NB1_ID differs from the SID value. With fewer than two markers the text is left
			// as it is, markers included.
			string[] array = regex.Split(text3);
			if (array.Length > 2)
			{
				stringBuilder.Length = 0;
				stringBuilder.Append(array[0]);
				if (NB1_ID != str3)
				{
					stringBuilder.Append(array[1]);
				}
				stringBuilder.Append(array[2]);
				text3 = stringBuilder.ToString();
			}
			string actionUrl = "SyvaZa.aspx?A=D2_3";
			text3 = this.Code2_5_List(categoryTree, text3, cssUrl, actionUrl, this.CssUrl, str3, NB1_ID, text4, text5, text6, str, str2);
			Str str4 = new Str();
			// Each shared block is read and inserted only when its name appears in the second
			// value that Read returned for this body.
			if (str4.IsIn("Share_All", cssUrl))
			{
				string text7 = "";
				string text8 = "";
				templateLoader.Read(mbType.Share, "1", this.lan_Type, this.Style, ref text7, ref text8);
				text3 = text3.Replace("{--Share_All--}", text7);
			}
			if (str4.IsIn("Share", cssUrl))
			{
				string text9 = "";
				string text10 = "";
				templateLoader.Read(mbType.BBS, "0", this.lan_Type, this.Style, ref text9, ref text10);
				text3 = text3.Replace("{--Share--}", text9);
			}
			text3 = text3.Replace("{--CssUrl--}", this.CssUrl);
			string text11 = "";
			// Example: SelNB "ToParent" takes ParentID_All(NB1_ID). An unknown value such as ""
			// falls to AllID, which is keyed by the board's NB1_1 value rather than its ID.
			switch (SelNB)
			{
			case "ToSub":
				text11 = categoryTree.SubID_All(NB1_ID);
				break;
			case "ToParent":
				text11 = categoryTree.ParentID_All(NB1_ID);
				break;
			default:
				text11 = categoryTree.AllID(text4);
				break;
			}
			// ID is rebuilt from scratch. Empty entries and the current board are dropped, and the
			// trailing comma is trimmed. Example: "3,5,,7" with NB1_ID "5" gives "3,7".
			ID.Length = 0;
			string[] array2 = text11.Split(new char[]
			{
				','
			});
			int num = array2.Length;
			for (int i = 0; i < num; i++)
			{
				string text12 = array2[i].ToString();
				if (!(text12 == "") && !(text12 == NB1_ID))
				{
					ID.Append(text12).Append(",");
				}
			}
			string text13 = ID.ToString();
			char[] trimChars = new char[]
			{
				','
			};
			string str5 = text13.TrimEnd(trimChars);
			// SystemAllID receives the untrimmed list, current board included, while RootAll below
			// gets the filtered list.
			text3 = text3.Replace("{--SystemAllID--}", text11);
			string text14 = "";
			regex = new Regex("{--List--}");
			array = regex.Split(text3);
			// The text between two {--List--} markers is the row markup passed to RootAll. Without
			// both markers, that placeholder stays in the output.
			if (array.Length > 2)
			{
				stringBuilder.Length = 0;
				stringBuilder.Append(array[0]);
				text14 = array[1].ToString();
				stringBuilder.Append(categoryTree.RootAll(text4, text14, str5, text11, " disabled ", ""));
				stringBuilder.Append(array[2]);
				text3 = stringBuilder.ToString();
			}
			web.Write(text3);
			// The footer comes last because web.End is given BeginTime, the page's start time.
			web.Write(web.End(this.BeginTime));
		}

		/// <summary>
		/// Moves topics listed in MoveID, a comma list, to board MoveToID. MoveTB is a comma list
		/// of table suffixes matched to MoveID by position. Nothing happens unless the login is
		/// online and all three values are non-empty and pass IsIdList.
		/// </summary>
		public void MoveTo(string MoveTB, string MoveID, string MoveToID)
		{
			User user = new User();
			if (!user.Online(this.LoginName, ""))
			{
				return;
			}
			DB dB = new DB();
			if (MoveToID != "" && MoveID != "" && MoveTB != "" && IsIdList(MoveToID) && IsIdList(MoveID) && IsIdList(MoveTB))
			{
				// A five-slot buffer that each dB.Read below fills by ref, in the order of the
				// field names it is given.
				string[] array = new string[5];
				for (int i = 0; i < 5; i++)
				{
					array[i] = "";
				}
				Potence potence = new Potence();
				StringBuilder stringBuilder = new StringBuilder();
				NB nB = new NB();
				string sql = "";
				string dbTable = "";
				// text keeps the last table suffix seen in the loop (starting at "0"). The queries
				// after the loop use it.
				string text = "0";
				string text2 = MoveID;
				// MoveID is reused from here on to collect the distinct source board IDs, which
				// get their latest-topic rows refreshed at the end.
				MoveID = "";
				char[] separator = new char[]
				{
					','
				};
				string[] array2 = text2.Split(separator);
				char[] separator2 = new char[]
				{
					','
				};
				// array3 is indexed with the position in MoveID. Every non-empty MoveID entry
				// therefore needs an entry at the same position in MoveTB, or array3[i] throws.
				string[] array3 = MoveTB.Split(separator2);
				int num = array2.Length;
				Web web = new Web();
				for (int i = 0; i < num; i++)
				{
					string text3 = array2[i].ToString();
					if (text3 != "")
					{
						text = array3[i].ToString();
						if (text != "")
						{
							dbTable = "QuaroLin_B1_" + text;
							sql = "select NB1_ID from " + dbTable + " where B1_ID=" + text3;
							string text4 = dB.Read(sql, dbTable, "NB1_ID");
							// The topic is refused, and its board ID recorded with a trailing
							// comma, only when IsNull(LoginName, "68") is true and neither IsBZ
							// nor IsAD holds for that board.
							if (!(!potence.IsNull(this.LoginName, "68") || potence.IsBZ(this.LoginName, text4) || potence.IsAD(this.LoginName, text4)))
							{
								stringBuilder.Append(text4).Append(",");
							}
							else
							{
								// The source board is added once, unless IsIn already finds it in
								// the collected list.
								if (!new Str().IsIn(text4, MoveID))
								{
									MoveID = MoveID + text4 + ",";
								}
								dbTable = "QuaroLin_B2_" + text;
								sql = string.Concat(new string[]
								{
									"select count(*) as c from ",
									dbTable,
									" where SubID<>0 and B1_ID=",
									text3
								});
								// num2 is the number of B2 rows with SubID<>0 for this topic, plus
								// one. Example: four such rows give 5.
								int num2 = dB.Max(sql, dbTable) + 1;
								int num3 = 0;
								int num4 = 0;
								sql = "select NB2_3,NB2_4,NB2_5 from QuaroLin_NB2 where NB1_ID=" + text4 + " and NB2_1='1' and NB2_2='101'";
								dB.Read(sql, "QuaroLin_NB2", "NB2_3,NB2_4,NB2_5", ref array);
								string text5 = array[0].ToString();
								string text6 = array[1].ToString();
								string text7 = array[2].ToString();
								// If either counter fails to parse, it stays 0. The decrement and
								// floor below then leave it at 0.
								try
								{
									num3 = Convert.ToInt32(text6);
									num4 = Convert.ToInt32(text7);
								}
								catch (Exception)
								{
								}
								// The source board loses one topic in NB2_4 and num2 in NB2_5,
								// each floored at zero. Example: "10","40" with num2 5 become
								// "9","35".
								num3--;
								num4 -= num2;
								if (num3 < 0)
								{
									num3 = 0;
								}
								if (num4 < 0)
								{
									num4 = 0;
								}
								text6 = num3.ToString();
								text7 = num4.ToString();
								sql = string.Concat(new string[]
								{
									"update QuaroLin_NB2 set NB2_4='",
									text6,
									"',NB2_5='",
									text7,
									"' where NB2_1='1' and NB2_2='101' and NB1_ID=",
									text4
								});
								dB.Write(sql, "QuaroLin_NB2");
								// The cache entry gets the same values just written to the
								// database, and NB2_3 is passed through unchanged.
								nB.Cache2_Write(text4, "101", text5, text6, text7);
								// Reset so that a failed parse of the target row starts from 0
								// instead of the source board's numbers.
								num3 = 0;
								num4 = 0;
								sql = "select NB2_3,NB2_4,NB2_5 from QuaroLin_NB2 where NB1_ID=" + MoveToID + " and NB2_1='1' and NB2_2='101'";
								dB.Read(sql, "QuaroLin_NB2", "NB2_3,NB2_4,NB2_5", ref array);
								text5 = array[0].ToString();
								text6 = array[1].ToString();
								text7 = array[2].ToString();
								try
								{
									num3 = Convert.ToInt32(text6);
									num4 = Convert.ToInt32(text7);
								}
								catch (Exception)
								{
								}
								// The target gains the same amounts with no floor. Example:
								// "2","8" with num2 5 become "3","13".
								num3++;
								num4 += num2;
								text6 = num3.ToString();
								text7 = num4.ToString();
								// An empty first slot means no type-101 row was read for the
								// target, so one is inserted with NB2_3 '0'.
								if (array[0].ToString() == "")
								{
									sql = string.Concat(new string[]
									{
										"insert into QuaroLin_NB2(NB1_ID,NB2_1,NB2_2,NB2_3,NB2_4,NB2_5) values(",
										MoveToID,
										",'1','101','0','",
										text6,
										"','",
										text7,
										"')"
									});
									dB.Write(sql, "QuaroLin_NB2");
								}
								else
								{
									sql = string.Concat(new string[]
									{
										"update QuaroLin_NB2 set NB2_4='",
										text6,
										"',NB2_5='",
										text7,
										"' where NB2_1='1' and NB2_2='101' and NB1_ID=",
										MoveToID
									});
									dB.Write(sql, "QuaroLin_NB2");
								}
								nB.Cache2_Write(MoveToID, "101", text5, text6, text7);
								// The topic's B1 and B2 rows are re-pointed only after both
								// boards' counters are adjusted.
								dbTable = "QuaroLin_B1_" + text;
								sql = string.Concat(new string[]
								{
									"update ",
									dbTable,
									" set NB1_ID=",
									MoveToID,
									" where B1_ID=",
									text3
								});
								dB.Write(sql, dbTable);
								dbTable = "QuaroLin_B2_" + text;
								sql = string.Concat(new string[]
								{
									"update ",
									dbTable,
									" set NB1_ID=",
									MoveToID,
									" where B1_ID=",
									text3
								});
								dB.Write(sql, dbTable);
							}
						}
					}
				}
				// The newest row of the target board (highest B1_1) in table suffix text supplies
				// U1_1, "B1_1,B1_ID,B1_TB" and B1_14. Index_1_Code2_3 later shows these as Author,
				// SendTime/B1_ID/B1_TB and Subject.
				sql = "select top 1 * from QuaroLin_B1_" + text + " where NB1_ID=" + MoveToID + " order by B1_1 Desc";
				dB.Read(sql, "QuaroLin_B1_" + text, "U1_1,B1_1,B1_ID,B1_TB,B1_14", ref array);
				string text8 = array[0].ToString();
				string str = array[1].ToString() + "," + array[2].ToString() + "," + array[3].ToString();
				string text9 = array[4].ToString();
				sql = string.Concat(new string[]
				{
					"select * from QuaroLin_NB2 where NB1_ID=",
					MoveToID,
					" and NB2_1='1' and NB2_2='102'"
				});
				// The type-102 row is inserted when absent and otherwise updated, and the cache is
				// written either way.
				if (dB.IsNull(sql, "TableName"))
				{
					sql = string.Concat(new string[]
					{
						"insert into QuaroLin_NB2(NB1_ID,NB2_1,NB2_2,NB2_3,NB2_4,NB2_5) values(",
						MoveToID,
						",'1','102','",
						text8,
						"','",
						str,
						"','",
						text9,
						"')"
					});
					dB.Write(sql, "QuaroLin_NB2");
				}
				else
				{
					sql = string.Concat(new string[]
					{
						"update QuaroLin_NB2 set NB2_3='",
						text8,
						"',NB2_4='",
						str,
						"',NB2_5='",
						text9,
						"' where NB2_1='1' and NB2_2='102' and NB1_ID=",
						MoveToID
					});
					dB.Write(sql, "QuaroLin_NB2");
				}
				nB.Cache2_Write(MoveToID, "102", text8, str, text9);
				// Each source board collected above gets its type-102 row refreshed from its own
				// newest remaining topic.
				foreach (string text10 in MoveID.Split(separator))
				{
					if (text10 == "")
					{
						continue;
					}
					// The slots are cleared so each board starts from empty values rather than the
					// previous board's.
					for (int i = 0; i < 5; i++)
					{
						array[i] = "";
					}
					sql = "select top 1 * from QuaroLin_B1_" + text + " where NB1_ID=" + text10 + " order by B1_1 Desc";
					dB.Read(sql, "QuaroLin_B1_" + text, "U1_1,B1_1,B1_ID,B1_TB,B1_14", ref array);
					text8 = array[0].ToString();
					str = string.Concat(new string[]
					{
						array[1].ToString(),
						",",
						array[2].ToString(),
						",",
						array[3].ToString()
					});
					text9 = array[4].ToString();
					sql = string.Concat(new string[]
					{
						"update QuaroLin_NB2 set NB2_3='",
						text8,
						"',NB2_4='",
						str,
						"',NB2_5='",
						text9,
						"' where NB2_1='1' and NB2_2='102' and NB1_ID=",
						text10
					});
					dB.Write(sql, "QuaroLin_NB2");
					nB.Cache2_Write(text10, "102", text8, str, text9);
				}
				// Any refused board adds at least "id,", which is two characters, so a length over
				// 1 means at least one refusal. The alert then lists those board IDs.
				if (stringBuilder.Length > 1)
				{
					web.Write("<script>alert('对版块ID为" + stringBuilder.ToString() + "下的主题操作失败！因为你没有这些版块的操作权限！')</script>");
				}
			}
		}

		/// <summary>
		/// Renders home view 1 from BBS template "4". The first value from Read is the body markup
		/// and the second is the comma list of tokens to fill.
		/// </summary>
		public void Index_1()
		{
			MB templateLoader = new MB();
			Web web = new Web();
			App app = new App();
			StringBuilder stringBuilder = new StringBuilder();
			string text = "";
			string style = "";
			templateLoader.Read(mbType.Share, "0", this.lan_Type, this.Style, ref text, ref style);
			web.Write(this.Begin(text));
			string text2 = "4";
			string cssUrl = "";
			string text3 = "";
			templateLoader.Read(mbType.BBS, text2, this.lan_Type, this.Style, ref cssUrl, ref text3);
			// The body is rebuilt and stored under "Index_1" only when Reset returns true.
			// Otherwise the stored text is reused.
			if (app.Reset("Index_1", 3))
			{
				app.Write("Index_1", this.Index_1_Code2_3(web, templateLoader, stringBuilder, cssUrl, text3));
			}
			//IP 与“我的版块”因人而异，不进缓存；游客不在会员在线名单，没有“我的版块”
			string text4 = app.Read("Index_1").Replace("{--IP--}", web.IP());
			if (new Str().IsIn("ListMyID", text3))
			{
				User user = new User();
				// A visitor who is not online gets an empty ID list.
				string myID = user.IsOnline(this.LoginName) ? user.ReadCache(this.LoginName, "U2_13") : "";
				text4 = text4.Replace("{--ListMyID--}", new NB().ListMyNB("1", myID, "SyvaZa.aspx?A=D2_3", "MyID", this.CssUrl).ToString());
			}
			web.Write(text4);
			web.Write(web.End(this.BeginTime));
		}

		/// <summary>
		/// Fills home view 1 markup Code2_3 using the token list Code2_5. The StringBuilder
		/// parameter named MB serves as the output buffer.
		/// </summary>
		private string Index_1_Code2_3(Web web, MB mb, StringBuilder MB, string Code2_3, string Code2_5)
		{
			NB nB = new NB();
			Config config = new Config();
			User user = new User();
			Str str = new Str();
			StringBuilder stringBuilder = new StringBuilder();
			// Non-blank entries of Online_User("Y") are counted as guests and those of
			// Online_User("") as users, with OnlineAll being their sum. Spaces are removed before
			// the blank test, so "a, ,b" counts 2.
			string[] sourceArray = user.Online_User("Y").Split(new char[]
			{
				','
			});
			string[] array = user.Online_User("").Split(new char[]
			{
				','
			});
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			for (int i = 0; i < sourceArray.Length; i++)
			{
				string text = sourceArray[i];
				text = text.Replace(" ", "");
				if (!(text == ""))
				{
					num++;
				}
			}
			for (int j = 0; j < array.Length; j++)
			{
				string text2 = array[j];
				text2 = text2.Replace(" ", "");
				if (!(text2 == ""))
				{
					num2++;
				}
			}
			num3 = num + num2;
			string text3 = "1";
			string actionUrl = "SyvaZa.aspx?A=D2_3";
			string[] array2 = Code2_5.Split(new char[]
			{
				','
			});
			int num4 = array2.Length;
			// Only the tokens named in Code2_5 are replaced. A placeholder whose token is not
			// listed stays in the markup.
			for (int k = 0; k < num4; k++)
			{
				switch (array2[k].ToString())
				{
				case "TotalSubject":
					// The two total counts pass "0" as a second argument to Config.Read. The other
					// keys do not.
					Code2_3 = Code2_3.Replace("{--TotalSubject--}", config.Read("50", "0"));
					break;
				case "TotalRevert":
					Code2_3 = Code2_3.Replace("{--TotalRevert--}", config.Read("51", "0"));
					break;
				case "TotalToDay":
					Code2_3 = Code2_3.Replace("{--TotalToDay--}", config.Read("52"));
					break;
				case "TotalYesterday":
					Code2_3 = Code2_3.Replace("{--TotalYesterday--}", config.Read("53"));
					break;
				case "TipTop":
					Code2_3 = Code2_3.Replace("{--TipTop--}", config.Read("54"));
					break;
				case "TipTopTime":
					Code2_3 = Code2_3.Replace("{--TipTopTime--}", config.Read("58"));
					break;
				case "TotalUser":
					Code2_3 = Code2_3.Replace("{--TotalUser--}", config.Read("55"));
					break;
				case "NewUser":
					Code2_3 = Code2_3.Replace("{--NewUser--}", config.Read("56"));
					break;
				case "OnlineUser":
					Code2_3 = Code2_3.Replace("{--OnlineUser--}", num2.ToString());
					break;
				case "OnlineAll":
					Code2_3 = Code2_3.Replace("{--OnlineAll--}", num3.ToString());
					break;
				case "OnlineGuest":
					Code2_3 = Code2_3.Replace("{--OnlineGuest--}", num.ToString());
					break;
				case "RootNameList":
					Code2_3 = Code2_3.Replace("{--RootNameList--}", nB.ListRoot(text3, actionUrl, "Root", this.CssUrl).ToString());
					break;
				case "BuildDate":
					Code2_3 = Code2_3.Replace("{--BuildDate--}", config.Read("59"));
					break;
				case "TopOnline":
					Code2_3 = Code2_3.Replace("{--TopOnline--}", config.Read("60"));
					break;
				case "TopOnlineDate":
					Code2_3 = Code2_3.Replace("{--TopOnlineDate--}", config.Read("61"));
					break;
				}
			}
			if (str.IsIn("Share_All", Code2_5))
			{
				string text4 = "";
				string text5 = "";
				mb.Read(mbType.Share, "1", this.lan_Type, this.Style, ref text4, ref text5);
				Code2_3 = Code2_3.Replace("{--Share_All--}", text4);
			}
			if (str.IsIn("Share", Code2_5))
			{
				string text6 = "";
				string text7 = "";
				mb.Read(mbType.BBS, "0", this.lan_Type, this.Style, ref text6, ref text7);
				Code2_3 = Code2_3.Replace("{--Share--}", text6);
			}
			Code2_3 = Code2_3.Replace("{--CssUrl--}", this.CssUrl);
			string text9 = "";
			// The three slots receive the comma pieces of a board's type-102 NB2_4, written by
			// MoveTo as "B1_1,B1_ID,B1_TB". They are overwritten only for as many pieces as each
			// split yields.
			string[] array3 = new string[3];
			string[] array4 = new string[3];
			for (int l = 0; l < 3; l++)
			{
				array3[l] = "";
			}
			Regex regex = new Regex("{--List--}");
			string[] array5 = regex.Split(Code2_3);
			// The text between {--List--} markers is the per-root block. Inside it, the text
			// between {--ListSub--} markers becomes the per-child template, and its place is
			// marked with {--ListSubHTM--}.
			if (array5.Length > 2)
			{
				MB.Length = 0;
				MB.Append(array5[0]);
				string text10 = array5[1].ToString();
				string text11 = "";
				regex = new Regex("{--ListSub--}");
				string[] array6 = regex.Split(text10);
				if (array6.Length > 2)
				{
					text11 = array6[1].ToString();
					text10 = array6[0] + "{--ListSubHTM--}" + array6[2];
				}
				actionUrl = "SyvaZa.aspx?A=D2_3";
				// Root boards come from AllID_Root("1").
				string[] array8 = nB.AllID_Root(text3).Split(new char[]
				{
					','
				});
				for (int l = 0; l < array8.Length; l++)
				{
					string text12 = array8[l].ToString();
					string text13 = nB.Read(text12, "NB1_4");
					string text14 = nB.Read(text12, "NB1_5");
					// A root is skipped when NB1_4 is "2" or "3" or NB1_5 is "1". A child is
					// skipped below only for NB1_4 "2" or NB1_5 "1".
					if (!(text13 == "2") && !(text13 == "3") && !(text14 == "1"))
					{
						string text15 = text10;
						text15 = text15.Replace("{--NB1_ID--}", text12);
						text15 = text15.Replace("{--RootSortName--}", nB.Read(text12, "NB1_2"));
						// Cleared for each root so that it collects only that root's child rows.
						stringBuilder.Length = 0;
						text9 = nB.SubNext(text12);
						if (!(text9 == ""))
						{
							array4 = text9.Split(new char[]
							{
								','
							});
							foreach (string text16 in array4)
							{
								if (!(text16 == ""))
								{
									string text17 = nB.Read(text16, "NB1_4");
									string text18 = nB.Read(text16, "NB1_5");
									if (!(text17 == "2") && !(text18 == "1"))
									{
										string text19 = "102";
										// The type-102 row gives the latest topic shown for the
										// child: NB2_3 as Author, NB2_5 as Subject, and NB2_4's
										// pieces as SendTime, B1_ID and B1_TB.
										string text20 = nB.Read2(text16, text19, "NB2_3");
										string text21 = nB.Read2(text16, text19, "NB2_4");
										string text22 = nB.Read2(text16, text19, "NB2_5");
										string text23 = text11;
										text23 = text23.Replace("{--ParentSortName--}", nB.Read(text16, "NB1_2"));
										text23 = text23.Replace("{--Subject--}", text22);
										text23 = text23.Replace("{--Author--}", text20);
										string[] array7 = text21.Split(new char[]
										{
											','
										});
										for (int num5 = 0; num5 < array7.Length; num5++)
										{
											array3[num5] = array7[num5];
										}
										text21 = array3[0].ToString();
										text23 = text23.Replace("{--SendTime--}", text21);
										text23 = text23.Replace("{--B1_ID--}", array3[1].ToString());
										text23 = text23.Replace("{--B1_TB--}", array3[2].ToString());
										text23 = text23.Replace("{--NB1_ID--}", text16);
										text19 = "1";
										text21 = nB.Read2(text16, text19, "NB2_4");
										text22 = nB.Read2(text16, text19, "NB2_5");
										// For types "1" and "3", NB2_5 is shown only when NB2_4 is
										// "Y". Otherwise an empty string is used.
										if (text21 != "Y")
										{
											text22 = "";
										}
										text23 = text23.Replace("{--ReadMe--}", text22);
										// text9 is reused for the picture URL. The default is
										// under CssUrl, and a type-2 row with NB2_4 "Y" and a file
										// name switches it to "img/bbs/nb/" plus that name.
										text9 = this.CssUrl + "/img/def_nb.gif";
										text19 = "2";
										text21 = nB.Read2(text16, text19, "NB2_4");
										text20 = nB.Read2(text16, text19, "NB2_3");
										if (text21 == "Y" && text20 != "")
										{
											text9 = "img/bbs/nb/" + text20;
										}
										text23 = text23.Replace("{--PicUrl--}", text9);
										text19 = "101";
										text20 = nB.Read2(text16, text19, "NB2_3");
										text21 = nB.Read2(text16, text19, "NB2_4");
										string text24 = nB.Read2(text16, text19, "NB2_5");
										// Type-101 counters default to "0" when empty. NB2_4 and
										// NB2_5 are the values MoveTo adjusts.
										if (text20 == "")
										{
											text20 = "0";
										}
										if (text21 == "")
										{
											text21 = "0";
										}
										if (text24 == "")
										{
											text24 = "0";
										}
										text23 = text23.Replace("{--TotalNew--}", text20);
										text23 = text23.Replace("{--TotalSend--}", text21);
										text23 = text23.Replace("{--TotalRev--}", text24);
										text19 = "3";
										text21 = nB.Read2(text16, text19, "NB2_4");
										text22 = nB.Read2(text16, text19, "NB2_5");
										if (text21 != "Y")
										{
											text22 = "";
										}
										text23 = text23.Replace("{--BanZhu--}", text22);
										stringBuilder.Append(text23);
									}
								}
							}
						}
						text15 = text15.Replace("{--ListSubHTM--}", stringBuilder.ToString());
						MB.Append(text15);
					}
				}
				// With fewer than two {--List--} markers this block is skipped, and the markup is
				// returned with the markers still in it.
				MB.Append(array5[2]);
				Code2_3 = MB.ToString();
			}
			return Code2_3;
		}

		/// <summary>
		/// Renders home view 2, a paged listing, from BBS template "14".
		/// </summary>
		public void Index_2()
		{
			MB templateLoader = new MB();
			Web web = new Web();
			App app = new App();
			StringBuilder stringBuilder = new StringBuilder();
			string text = "";
			string style = "";
			templateLoader.Read(mbType.Share, "0", this.lan_Type, this.Style, ref text, ref style);
			web.Write(this.Begin(text));
			string text2 = "14";
			string cssUrl = "";
			string text3 = "";
			templateLoader.Read(mbType.BBS, text2, this.lan_Type, this.Style, ref cssUrl, ref text3);
			// The cache key joins the three paging values from web.ck, so each combination is
			// stored separately. Example: NextPage "2" with the other two empty gives
			// "Index_2_2__".
			string key = "Index_2_" + web.ck("NextPage") + "_" + web.ck("NextPageInput") + "_" + web.ck("NextPageInputYN");
			if (app.Reset(key, 3))
			{
				app.Write(key, this.Index_2_Code2_3(web, templateLoader, stringBuilder, cssUrl, text3));
			}
			web.Write(app.Read(key));
			web.Write(web.End(this.BeginTime));
		}

		/// <summary>
		/// Fills home view 2 the same way as Index_1_Code2_3 and then builds the paged list. Unlike
		/// Index_1, ListMyID is filled here from the current login's U2_13 and becomes part of the
		/// cached text.
		/// </summary>
		private string Index_2_Code2_3(Web web, MB mb, StringBuilder MB, string Code2_3, string Code2_5)
		{
			NB nB = new NB();
			DB database = new DB();
			Str str = new Str();
			User user = new User();
			Config config = new Config();
			string[] sourceArray = user.Online_User("Y").Split(new char[]
			{
				','
			});
			string[] array = user.Online_User("").Split(new char[]
			{
				','
			});
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			for (int i = 0; i < sourceArray.Length; i++)
			{
				string text = sourceArray[i];
				text = text.Replace(" ", "");
				if (!(text == ""))
				{
					num++;
				}
			}
			for (int j = 0; j < array.Length; j++)
			{
				string text2 = array[j];
				text2 = text2.Replace(" ", "");
				if (!(text2 == ""))
				{
					num2++;
				}
			}
			num3 = num + num2;
			string text3 = "1";
			string actionUrl = "SyvaZa.aspx?A=D2_3";
			string[] array2 = Code2_5.Split(new char[]
			{
				','
			});
			int num4 = array2.Length;
			for (int k = 0; k < num4; k++)
			{
				switch (array2[k].ToString())
				{
				case "TotalSubject":
					Code2_3 = Code2_3.Replace("{--TotalSubject--}", config.Read("50"));
					break;
				case "TotalRevert":
					Code2_3 = Code2_3.Replace("{--TotalRevert--}", config.Read("51"));
					break;
				case "TotalToDay":
					Code2_3 = Code2_3.Replace("{--TotalToDay--}", config.Read("52"));
					break;
				case "TotalYesterday":
					Code2_3 = Code2_3.Replace("{--TotalYesterday--}", config.Read("53"));
					break;
				case "TipTop":
					Code2_3 = Code2_3.Replace("{--TipTop--}", config.Read("54"));
					break;
				case "TipTopTime":
					Code2_3 = Code2_3.Replace("{--TipTopTime--}", config.Read("58"));
					break;
				case "TotalUser":
					Code2_3 = Code2_3.Replace("{--TotalUser--}", config.Read("55"));
					break;
				case "NewUser":
					Code2_3 = Code2_3.Replace("{--NewUser--}", config.Read("56"));
					break;
				case "OnlineUser":
					Code2_3 = Code2_3.Replace("{--OnlineUser--}", num2.ToString());
					break;
				case "OnlineAll":
					Code2_3 = Code2_3.Replace("{--OnlineAll--}", num3.ToString());
					break;
				case "OnlineGuest":
					Code2_3 = Code2_3.Replace("{--OnlineGuest--}", num.ToString());
					break;
				case "RootNameList":
					Code2_3 = Code2_3.Replace("{--RootNameList--}", nB.ListRoot(text3, actionUrl, "Root", this.CssUrl).ToString());
					break;
				case "ListMyID":
					Code2_3 = Code2_3.Replace("{--ListMyID--}", nB.ListMyNB(text3, user.ReadCache(this.LoginName, "U2_13"), actionUrl, "MyID", this.CssUrl).ToString());
					break;
				}
			}
			if (str.IsIn("Share_All", Code2_5))
			{
				string text2 = "";
				string text12 = "";
				mb.Read(mbType.Share, "1", this.lan_Type, this.Style, ref text2, ref text12);
				Code2_3 = Code2_3.Replace("{--Share_All--}", text2);
			}
			if (str.IsIn("Share", Code2_5))
			{
				string text4 = "";
				string text5 = "";
				mb.Read(mbType.BBS, "0", this.lan_Type, this.Style, ref text4, ref text5);
				Code2_3 = Code2_3.Replace("{--Share--}", text4);
			}
			Code2_3 = Code2_3.Replace("{--CssUrl--}", this.CssUrl);
			Regex regex = new Regex("{--List--}");
			string[] array3 = regex.Split(Code2_3);
			if (array3.Length > 2)
			{
				MB.Length = 0;
				MB.Append(array3[0]);
				string text6 = array3[1].ToString();
				string sql = "QuaroLin_B1";
				string text7 = "24";
				int num5 = 200000;
				int num6 = 0;
				int pageMax = 0;
				config = new Config();
				// TableRead fills three counts for key "24". Only pageMax is used, as the highest
				// table number.
				config.TableRead(text7, ref num5, ref pageMax, ref num6);
				string dbTable = "";
				dbType a = default(dbType);
				// Road.Read sets which dbType applies and the table name passed to the list
				// builders.
				new Road().Read(sql, ref a, ref dbTable);
				PageBelrinia pageBelrinia = new PageBelrinia();
				StringBuilder stringBuilder = new StringBuilder();
				int num7 = 0;
				string text8 = " where B1_5<>'0' and B1_6<>1  ";
				string filter = " order by B1_2  ";
				// Rows matching the filter are counted across tables QuaroLin_B1_0 to
				// QuaroLin_B1_pageMax inclusive. Example: pageMax 2 sums three tables.
				for (int l = 0; l <= pageMax; l++)
				{
					string text9 = "select count(*) as c from " + sql + "_" + l + text8;
					num7 += database.Max(text9, sql);
				}
				pageBelrinia.MaxDr = num7;
				pageBelrinia.Url = "Index_2";
				// Config key "42" gives the page size, and 100 is passed as the default.
				pageBelrinia.PageNum = config.Read("42", 100);
				int num8 = 1;
				string text10 = web.ck("NextPage");
				// If Convert.ToInt16 throws, for example on a non-numeric value or one above
				// 32767, the page number stays 1. The same holds for NextPageInput.
				try
				{
					num8 = Convert.ToInt16(text10);
				}
				catch (Exception)
				{
				}
				int value = 1;
				text10 = web.ck("NextPageInput");
				try
				{
					value = Convert.ToInt16(text10);
				}
				catch (Exception)
				{
				}
				string value2 = web.ck("NextPageInputYN");
				pageBelrinia.NextPage = num8;
				pageBelrinia.NextPageInput = value;
				pageBelrinia.NextPageInputYN = value2;
				// Init runs after all paging properties are set, because Get_strSQL, BeginDr and
				// EndDr are used only after it.
				pageBelrinia.Init();
				string text11 = pageBelrinia.Get_strSQL(pageMax, sql, text8, filter);
				// Each case hands the row range to the builder for that database kind. Any other
				// kind adds no rows.
				switch (a)
				{
				case dbType.Access:
					stringBuilder.Append(this.Index_2_MDB(text6, Code2_5, text11, pageBelrinia.BeginDr, pageBelrinia.EndDr, dbTable));
					break;
				case dbType.MSSQL:
					stringBuilder.Append(this.Index_2_SQL(text6, Code2_5, text11, pageBelrinia.BeginDr, pageBelrinia.EndDr, dbTable));
					break;
				}
				MB.Append(stringBuilder.ToString());
				MB.Append(array3[2]);
				Code2_3 = MB.ToString();
				// The paging links are inserted after the list is assembled, using the "Down"
				// form.
				Code2_3 = Code2_3.Replace("{--PageCode--}", pageBelrinia.Code("Down"));
			}
			return Code2_3;
		}
	}
}
