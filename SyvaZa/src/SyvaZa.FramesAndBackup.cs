/*
 * Renders forum pages and keeps per-post text backups for one partial page class. RenderForumPage
 * checks the query values and loads one post row. It then applies a chain of board settings read
 * through _NB.Read2, sending the user away with W.GoTo, W.Redirect or W.WriteEnd when a check
 * fails. Only after that does it fill the {--...--} markers of the template returned by _MB.Read.
 * The other page methods follow the same read-template, replace-markers, write pattern, and
 * SendCheck fills the ref fields of a new post from form values and defaults. Bak, Bak_Read and
 * Bak_Del share one file-based store whose name comes from config setting 88.
 */
namespace SyvaZa
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using EvviTor;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.IO;

	public partial class SyvaZa : System.Web.UI.Page
	{
		/// <summary>
		/// Shows one post in the board layout. Access checks run first, in a fixed order, and each
		/// failure writes a message and calls W.GoTo. Template rendering only starts after all of
		/// them.
		/// </summary>
		private void RenderForumPage()
		{
			string[] TempStringArray;
			Web W=new Web();
			// Both keys must be present and numeric. B1_TB picks the table suffix and B2_ID picks
			// the row.
			string B2_ID=W.ckm("B2_ID");
			string B1_TB=W.ckm("B1_TB");
			if(B2_ID=="" || B1_TB=="")
			{
				W.GoTo("SyvaZa.aspx");
			}
			// Every slot is preset to "" so that columns db.Read does not fill read as empty
			// rather than null in the ToString calls below.
			string[] test=new string[33];
			for(int i=0;i<33;i++)
			{
				test[i]="";
			}
			Str S=new Str();
			if(!S.IsNum(B2_ID) || !S.IsNum(B1_TB))
			{
				W.GoTo("SyvaZa.aspx");
			}
			StringBuilder BulderX=new StringBuilder();
				
			DB db=new DB();
			// For example, B1_TB "3" and B2_ID "12" give "select * from QuaroLin_B2_3 where
			// B2_ID=12".
			string Cmd="select * from QuaroLin_B2_"+B1_TB+" where B2_ID="+B2_ID;
			string RS="QuaroLin_B2_"+B1_TB;
			// The column list order fixes the indexes used below: B1_ID is test[0], B2_1..B2_20
			// are test[1]..test[20], A1_ID is test[21], and so on up to U1_1 at test[29].
			db.Read(Cmd,RS,"B1_ID,B2_1,B2_2,B2_3,B2_4,B2_5,B2_6,B2_7,B2_8,B2_9,B2_10,B2_11,B2_12,B2_13,B2_14,B2_15,B2_16,B2_17,B2_18,B2_19,B2_20,A1_ID,A1_TB,F1_ID,F1_TB,T1_ID,T1_TB,SubID,NB1_ID,U1_1",ref test);
			string B1_ID=test[0].ToString();
			string B2_1=test[1].ToString();
			string B2_2=test[2].ToString();
			string B2_3=test[3].ToString();
			string B2_4=test[4].ToString();
			string B2_5=test[5].ToString();
			string B2_6=test[6].ToString();
			string B2_9=test[9].ToString();
			string B2_13=test[13].ToString();
			string B2_14=test[14].ToString();
			string B2_16=test[16].ToString();
			string B2_17=test[17].ToString();
			string B2_18=test[18].ToString();
			string B2_19=test[19].ToString();
			string B2_20=test[20].ToString();
			string A1_ID=test[21].ToString();
			string A1_TB=test[22].ToString();
			string F1_ID=test[23].ToString();
			string F1_TB=test[24].ToString();
			string T1_ID=test[25].ToString();
			string T1_TB=test[26].ToString();
			string SubID=test[27].ToString();
			string NB1_ID=test[28].ToString();
			string U1_1=test[29].ToString();
			// An empty B1_ID or NB1_ID means no usable row was read, so there is no board to check
			// settings against.
			if(B1_ID=="" || NB1_ID=="")
			{
				W.GoTo("SyvaZa.aspx");
			}
			Config Cnfg=new Config();
			Potence P=new Potence();
			// Several checks below deny entry only when IsAdmin is true and both IsBZ and IsAD are
			// false for this board.
			bool IsAdmin=P.IsNull(LoginName,"68");
			bool IsBZ=P.IsBZ(LoginName,NB1_ID);
			bool IsAD=P.IsAD(LoginName,NB1_ID);

			NB _NB=new NB();
			string NB_Name=_NB.Read(NB1_ID,"NB1_1");
			string NB_Code=_NB.Read(NB1_ID,"NB1_2");
				
			string BlackList=Cnfg.Read("76");
			if(S.IsIn(LoginName,BlackList))
			{
				W.Write("<script>alert('你被列入论坛黑名单中！不能进入任何版块！')</script>");
				W.GoTo("SyvaZa.aspx");
			}
			string UbbNo;
			string IsBlack;
			string BlackAll;
			// Each numbered board setting is read the same way: NB2_4 equal to "Y" turns it on,
			// NB2_5 holds its list, and NB2_3 holds an extra value where one is used.
			UbbNo="10";//黑名单
			IsBlack=_NB.Read2(NB1_ID,UbbNo,"NB2_4");
			BlackAll=_NB.Read2(NB1_ID,UbbNo,"NB2_5");
			if(IsBlack=="Y")
			{
				if(S.IsIn(LoginName,BlackAll))
				{
					W.Write("<script>alert('你被这个版块列入黑名单中！不能进入这个版块！')</script>");
					W.GoTo("SyvaZa.aspx");
				}
			}
			UbbNo="13";//ip 黑名单
			IsBlack=_NB.Read2(NB1_ID,UbbNo,"NB2_4");
			BlackAll=_NB.Read2(NB1_ID,UbbNo,"NB2_5");
			if(IsBlack=="Y")
			{
				if(S.InIP(W.IP(),BlackAll))
				{
					W.Write("<script>alert('你所在的IP地址被这个版块封锁！你不能进入这个版块！')</script>");
					W.GoTo("SyvaZa.aspx");
				}
			}
			// When the setting is on and the current hour, such as "14", is found in LockSet,
			// users not listed in NB2_5 who also match the IsAdmin/IsBZ/IsAD condition are sent
			// away.
			UbbNo="19";//版块定时关闭设置
			string LockSet;
			IsBlack=_NB.Read2(NB1_ID,UbbNo,"NB2_4");
			LockSet=_NB.Read2(NB1_ID,UbbNo,"NB2_3");
			BlackAll=_NB.Read2(NB1_ID,UbbNo,"NB2_5");
			if(IsBlack=="Y")
			{
				if(S.IsIn(DateTime.Now.Hour.ToString(),LockSet)==true && S.IsIn(LoginName,BlackAll)==false)
				{
					if(IsAdmin==true && IsBZ==false && IsAD==false)
					{
						W.Write("<script>alert('在时间"+LockSet+"区间，版块自动关闭！！')</script>");
						W.GoTo("SyvaZa.aspx");
					}
				}
			}
			string MemberI_Report;
			string MemberI_View;
			MemberI_Report="";
			MemberI_View="";
			// MemberI_Report and MemberI_View keep the two lists after the check, but they are
			// empty strings when the setting is off.
			UbbNo="15";//group set
			IsBlack=_NB.Read2(NB1_ID,UbbNo,"NB2_4");
			BlackAll=_NB.Read2(NB1_ID,UbbNo,"NB2_5");
			if(IsBlack=="Y")
			{
				MemberI_Report=_NB.Read2(NB1_ID,UbbNo,"NB2_3");
				MemberI_View=BlackAll;
				// Entry is refused only when the name is in neither the chief list (NB2_3)
				// nor the member list (NB2_5).
				if(IsAdmin==true && IsBZ==false && IsAD==false && S.IsIn(LoginName,MemberI_Report)==false && S.IsIn(LoginName,MemberI_View)==false)
				{
					W.Write("<script>alert('你没有加入这个部落群组！不能进入这个版块！')</script>");
					W.GoTo("SyvaZa.aspx");
				}
			}
			// LockSet selects the level. "1" admits IsTypeBZ or IsTypeAD users, "2" admits only
			// IsTypeAD users, "3" refuses everyone for whom IsAdmin is true, and any other value
			// adds no restriction.
			UbbNo="27";//权限设置
			IsBlack=_NB.Read2(NB1_ID,UbbNo,"NB2_4");
			LockSet=_NB.Read2(NB1_ID,UbbNo,"NB2_3");
			if(IsBlack=="Y")
			{
				if(LockSet=="1")
				{
					if(IsAdmin==true && P.IsTypeBZ(LoginName,"1")==false && P.IsTypeAD(LoginName,"1")==false)
					{
						W.Write("<script>alert('你没有权限进入这个版块！')</script>");
						W.GoTo("SyvaZa.aspx");
					}
				}
				else if(LockSet=="2")
				{
					if(IsAdmin==true && P.IsTypeAD(LoginName,"1")==false)
					{
						W.Write("<script>alert('你没有权限进入这个版块！')</script>");
						W.GoTo("SyvaZa.aspx");
					}
				}
				else if(LockSet=="3")
				{
					if(IsAdmin==true)
					{
						W.Write("<script>alert('你没有权限进入这个版块！')</script>");
						W.GoTo("SyvaZa.aspx");
					}
				}
			}
			string NB_SID=_NB.SID(NB1_ID);
			string NB_PID=_NB.ParentID(NB1_ID);
			string NB_PCode=_NB.Read(NB_PID,"NB1_1");
			string NB_PCode2=_NB.Read(NB_PID,"NB1_2");
			// If setting 6 is on and its list is non-empty, that value is used as a redirect
			// target and output ends. Clearing BlackAll when the setting is off keeps the earlier
			// setting's list from triggering the redirect.
			UbbNo="6";//连接ubb
			IsBlack=_NB.Read2(NB1_ID,UbbNo,"NB2_4");
			BlackAll=_NB.Read2(NB1_ID,UbbNo,"NB2_5");
			if(IsBlack!="Y")
			{
				BlackAll="";
			}
			if(BlackAll!="")
			{
				W.Redirect(BlackAll);
				W.WriteEnd();
			}
			// Posting rules are checked only for users matching the IsAdmin/IsBZ/IsAD condition
			// who are not listed under config setting 81. Setting 8 is consulted only when setting
			// 11 is on and the user is not in its list.
			if(IsAdmin==true && IsBZ==false && IsAD==false && S.IsIn(LoginName,Cnfg.Read("81"))==false)
			{
				UbbNo="11";//禁止发言版块
				IsBlack=_NB.Read2(NB1_ID,UbbNo,"NB2_4");
				BlackAll=_NB.Read2(NB1_ID,UbbNo,"NB2_5");
				if(IsBlack=="Y")
				{
					if(S.IsIn(LoginName,BlackAll)==false)
					{
						UbbNo="8";//发贴权限
						BlackAll=_NB.Read2(NB1_ID,UbbNo,"NB2_5");
						IsBlack=_NB.Read2(NB1_ID,UbbNo,"NB2_4");
						LockSet=_NB.Read2(NB1_ID,UbbNo,"NB2_3");
						string OK="";
						string N="";
						BBS _Forum=new BBS();
						// BBS.CK decides from setting 8. OK must come back as "Y" to continue;
						// otherwise N holds the message written to the page.
						_Forum.CK(LoginName,"",LockSet,IsBlack,BlackAll,ref OK,ref N);
						if(OK!="Y")
						{
							W.Write(N);
							W.Write("<center><a href=SyvaZa.aspx style=font-size:16;color:#f00>[ 返回 ]</a></center>");
							W.WriteEnd();
						}
					}
				}
			}
			// HtmlSet stays "" unless setting 28 is on, and is handed to Read unchanged.
			string HtmlSet="";
			UbbNo="28";//htmlset
			IsBlack=_NB.Read2(NB1_ID,UbbNo,"NB2_4");
			BlackAll=_NB.Read2(NB1_ID,UbbNo,"NB2_5");
			if(IsBlack=="Y")
			{
				HtmlSet=BlackAll;
			}
			MB _MB=new MB();
			string BeginCode="";
			string BeginCode2="";
			// The shared page header is written before the board template, so it is already sent
			// even if rendering of the content goes no further.
			_MB.Read(mbType.Share,"0",lan_Type,Style,ref BeginCode,ref BeginCode2);
			W.Write(Begin(BeginCode));
			string MsgType="9";//Left list
			string Code_Content="";
			string Code_Content2="";
			_MB.Read(mbType.BBS,MsgType,lan_Type,Style,ref Code_Content,ref Code_Content2);
			string ToPage="SyvaZa.aspx?A=D2_3";
			// Code2_5_List fills the board and parent-board markers first; the post keys are
			// substituted after it returns.
			Code_Content=Code2_5_List(_NB,Code_Content,Code_Content2,ToPage,CssUrl,NB_SID,NB1_ID,NB_Name,NB_Code,NB_PID,NB_PCode,NB_PCode2);
			Code_Content=Code_Content.Replace("{--B2_ID--}",B2_ID);
			Code_Content=Code_Content.Replace("{--B1_TB--}",B1_TB);
			Code_Content=Code_Content.Replace("{--B1_ID--}",B1_ID);
			Code_Content=Code_Content.Replace("{--NB1_ID--}",NB1_ID);
			if(S.IsIn("Share_All",Code_Content2))
			{
				string MB_Share_All="";
				string MBC_Share_All="";
				_MB.Read(mbType.Share,"1",lan_Type,Style,ref MB_Share_All,ref MBC_Share_All);
				Code_Content=Code_Content.Replace("{--Share_All--}",MB_Share_All);
			}
			if(S.IsIn("Share",Code_Content2))
			{
				string MB_Share="";
				string MBC_Share="";
				_MB.Read(mbType.BBS,"0",lan_Type,Style,ref MB_Share,ref MBC_Share);
				Code_Content=Code_Content.Replace("{--Share--}",MB_Share);
			}
			Code_Content=Code_Content.Replace("{--CssUrl--}",CssUrl);
			// Splitting on a marker pair gives three pieces. For "a{--IsRoot--}b{--IsRoot--}c" the
			// result is "abc" for a sub-board and "ac" when NB1_ID equals NB_SID. Any text past a
			// third marker is not appended, and with fewer than two markers the content stays as
			// is.
			Regex regex;
			regex=new Regex("{--IsRoot--}");
			TempStringArray=regex.Split(Code_Content);
			if(TempStringArray.Length>2)
			{
				BulderX.Length=0;
				BulderX.Append(TempStringArray[0]);
				if(NB1_ID!=NB_SID)
				{
					BulderX.Append(TempStringArray[1]);
				}
				BulderX.Append(TempStringArray[2]);
				Code_Content=BulderX.ToString();
			}

			// The text between each pair of Vote, Act, Ag or Code markers is cut out, kept as a
			// sub-template for Read, and replaced by a single ...HTML marker.
			string VotePage="";
			regex=new Regex("{--VotePage--}");
			TempStringArray=regex.Split(Code_Content);
			if(TempStringArray.Length>2)
			{
				VotePage=TempStringArray[1].ToString();
				Code_Content =TempStringArray[0]+"{--VoteHTML--}"+TempStringArray[2];
			}
			
			string ActPage="";
			regex=new Regex("{--ActPage--}");
			TempStringArray=regex.Split(Code_Content);
			if(TempStringArray.Length>2)
			{
				ActPage=TempStringArray[1].ToString();
				Code_Content=TempStringArray[0]+"{--ActHTML--}"+TempStringArray[2];
			}
			
			string AgPage="";
			regex=new Regex("{--AgPage--}");
			TempStringArray=regex.Split(Code_Content);
			if(TempStringArray.Length>2)
			{
				AgPage=TempStringArray[1].ToString();
				Code_Content=TempStringArray[0]+"{--AgHTML--}"+TempStringArray[2];
			}
			
			string CodePage="";
			regex=new Regex("{--CodePage--}");
			TempStringArray=regex.Split(Code_Content);
			if(TempStringArray.Length>2)
			{
				CodePage=TempStringArray[1].ToString();
				Code_Content=TempStringArray[0]+"{--CodeHTML--}"+TempStringArray[2];
			}

			// The PostBT, ReplayBT and SendFast sections are removed completely, keeping only the
			// text before and after each pair.
			string[] PostBT;
			regex=new Regex("{--PostBT--}");
			PostBT=regex.Split(Code_Content);
			if(PostBT.Length>2)
			{
				Code_Content=PostBT[0]+PostBT[2];
			}
			string[] ReplayBT;
			regex=new Regex("{--ReplayBT--}");
			ReplayBT=regex.Split(Code_Content);
			if(ReplayBT.Length>2)
			{
				Code_Content=ReplayBT[0]+ReplayBT[2];
			}
			string[] SendFast;
			regex=new Regex("{--SendFast--}");
			SendFast=regex.Split(Code_Content);
			if(SendFast.Length>2)
			{
				BulderX.Length=0;
				BulderX.Append(SendFast[0]);
				BulderX.Append(SendFast[2]);
				Code_Content=BulderX.ToString();
			}
			
			// The section between the {--List--} markers is the row template given to Read. Its
			// output replaces that section, and Read also sets B2_ID_Root through the ref
			// argument. The markers that remain afterwards are then cleared or filled.
			string[] CodeList;
			regex=new Regex("{--List--}");
			CodeList=regex.Split(Code_Content);
			if(CodeList.Length>2)
			{
				BulderX.Length=0;
				BulderX.Append(CodeList[0]);
				string TempS=CodeList[1].ToString();
				string B2_ID_Root="";
				BulderX.Append(Read(IsAdmin,IsBZ,IsAD,HtmlSet,VotePage,ActPage,AgPage,CodePage,TempS,Code_Content2,ref B2_ID_Root,U1_1,B1_ID,B1_TB,T1_ID,T1_TB,F1_ID,F1_TB,A1_ID,A1_TB,NB1_ID,B2_ID,SubID,B2_1,B2_2,B2_3,B2_4,B2_5,B2_6,B2_9,B2_13,B2_14,B2_16,B2_17,B2_18,B2_19,B2_20));
				BulderX.Append(CodeList[2]);
				Code_Content=BulderX.ToString();
				Code_Content=Code_Content.Replace("{--Subject--}","");
				Code_Content=Code_Content.Replace("{--Hit--}","");
				Code_Content=Code_Content.Replace("{--B2_ID_Root--}",B2_ID_Root);
				Code_Content=Code_Content.Replace("{--PageCode--}","");
			}
			W.Write(Code_Content);
			W.Write(W.End(BeginTime));
		}
		/// <summary>
		/// Shows a permission alert, steps the browser back one history entry, and ends the
		/// response.
		/// </summary>
		private void Msg_NoPower()
		{
			Web W=new Web();
			W.Write("<script>alert('权限不够！');window.history.go(-1)</script>");
			W.WriteEnd();
		}
		/// <summary>
		/// Writes the shared header and then template 14, with Code inserted at {--Code--} and the
		/// shared fragments added when Code_Content2 names them.
		/// </summary>
		private void Back(string Code)
		{
			Str S=new Str();
			MB _MB=new MB();
			Web W=new Web();
			string BeginCode="";
			string BeginCode2="";
			_MB.Read(mbType.Share,"0",lan_Type,Style,ref BeginCode,ref BeginCode2);
			W.Write(Begin(BeginCode));

			string MsgType="14";
			string Code_Content="";
			string Code_Content2="";
			_MB.Read(mbType.BBS,MsgType,lan_Type,Style,ref Code_Content,ref Code_Content2);
			Code_Content=Code_Content.Replace("{--Code--}",Code);
			if(S.IsIn("Share_All",Code_Content2))
			{
				string MB_Share_All="";
				string MBC_Share_All="";
				_MB.Read(mbType.Share,"1",lan_Type,Style,ref MB_Share_All,ref MBC_Share_All);
				Code_Content=Code_Content.Replace("{--Share_All--}",MB_Share_All);
			}
			if(S.IsIn("Share",Code_Content2))
			{
				string MB_Share="";
				string MBC_Share="";
				_MB.Read(mbType.BBS,"0",lan_Type,Style,ref MB_Share,ref MBC_Share);
				Code_Content=Code_Content.Replace("{--Share--}",MB_Share);
			}
			Code_Content=Code_Content.Replace("{--CssUrl--}",CssUrl);
			W.Write(Code_Content);
			W.Write(W.End(BeginTime));
		}
		/// <summary>
		/// A Frame value of "N" clears the IsIFrame cookie, and "Y" stores it for 365 days. "Index"
		/// goes straight to Index. Otherwise the stored cookie decides, so a missing or other value
		/// falls through to Index.
		/// </summary>
		private void IFrame()
		{
			Web W=new Web();
			MB _MB =new MB();
			string IsIframe;
			string _F=W.ck("Frame");
			IsIframe=W.CookiesRead("IsIFrame");
			if(_F=="N")
			{
				IsIframe="";
				W.CookiesWrite("IsIFrame",IsIframe,0);
			}
			else if(_F=="Y")
			{
				IsIframe="Y";
				W.CookiesWrite("IsIFrame",IsIframe,365);
			}
			else if(_F=="Index")
			{
				Index();
				return;
			}
			if(IsIframe=="Y")
			{
				string MsgType="1";
				string Code_Content="";
				string Code_Content2="";
				_MB.Read(mbType.BBS,MsgType,lan_Type,Style,ref Code_Content,ref Code_Content2);
				W.Write(Code_Content);
			}
			else
			{
				Index();
			}
			
		}
		/// <summary>
		/// Selects the index layout. A=Index_1 or A=Index_2 overrides the choice and stores it for
		/// 365 days; otherwise the Index cookie is used, and config setting 48 when the cookie is
		/// empty.
		/// </summary>
		private void Index()
		{
			Config C=new Config();
			Web W=new Web();
			string Clo;
			string _Index=W.ck("A");
			Clo=W.CookiesRead("Index");
			if(_Index=="Index_1")
			{
				Clo="1";
				W.CookiesWrite("Index",Clo,365);
			}
			else if(_Index=="Index_2")
			{
				Clo="2";
				W.CookiesWrite("Index",Clo,365);
			}
			else if(Clo=="")
			{
				Clo=C.Read("48");
			}
			// Only "2" selects Index_2; every other value, including an unexpected one, renders
			// Index_1.
			switch(Clo)
			{
				case "2":
					Index_2();
					break;
				default:
					Index_1();
					break;
			}
		}
		/// <summary>
		/// Code_Content2 lists, comma-separated, which tree markers the template uses. Each known
		/// name maps to a fixed root id from "1" to "5", and unknown names are skipped.
		/// </summary>
		private void Left()
		{
			Web W=new Web();
			MB _MB=new MB();
			NB _NB=new NB();
			W.Write(Begin_TreeLeft());
			string NB1ID="";
			string MsgType="3";
			string Code_Content="";
			string Code_Content2="";
			_MB.Read(mbType.BBS,MsgType,lan_Type,Style,ref Code_Content,ref Code_Content2);
			string[] _ID=Code_Content2.Split(',');
			int x=_ID.Length;
			for(int i=0;i<x;i++)
			{
				switch(_ID[i].ToString())
				{
					case"TreeBBS":
						NB1ID="1";
						Code_Content=Code_Content.Replace("{--TreeBBS--}",_NB.Tree(NB1ID,CssUrl));
						break;
					case"TreeNews":
						NB1ID="2";
						Code_Content=Code_Content.Replace("{--TreeNews--}",_NB.Tree(NB1ID,CssUrl));
						break;
					case "TreeDown":
						NB1ID="3";
						Code_Content=Code_Content.Replace("{--TreeDown--}",_NB.Tree(NB1ID,CssUrl));
						break;
					case "TreeShow":
						NB1ID="4";
						Code_Content=Code_Content.Replace("{--TreeShow--}",_NB.Tree(NB1ID,CssUrl));
						break;
					case "TreeQY":
						NB1ID="5";
						Code_Content=Code_Content.Replace("{--TreeQY--}",_NB.Tree(NB1ID,CssUrl));
						break;
				}
			}
			Code_Content=Code_Content.Replace("{--CssUrl--}",CssUrl);
			W.Write(Code_Content);
			
		}
		/// <summary>
		/// Writes the tree header followed by template 17, with only the CssUrl marker replaced.
		/// </summary>
		private void Middle()
		{
			Web W=new Web();
			MB _MB=new MB();
			NB _NB=new NB();
			W.Write(Begin_TreeLeft());
			string MsgType="17";
			string Code_Content="";
			string Code_Content2="";
			_MB.Read(mbType.BBS,MsgType,lan_Type,Style,ref Code_Content,ref Code_Content2);
			Code_Content=Code_Content.Replace("{--CssUrl--}",CssUrl);
			W.Write(Code_Content);
			
		}
		/// <summary>
		/// Fills the ref fields of a new post from the form and from defaults. The B1_* fields
		/// mostly copy the matching B2_* values, so a B2 value must be final before it is copied.
		/// B1_ID and B2_ID are not assigned here.
		/// </summary>
		private void SendCheck(ref string VoteI,ref string  ActI,ref string  AgI,ref string U1_1,ref string U1_1_2,ref string  SubID,ref string  F1_ID,ref string  F1_TB,ref string  A1_ID,ref string  A1_TB,ref string  T1_ID,ref string  T1_TB,ref string  B1_ID,ref string  B1_1,ref string  B1_2,ref string  B1_3,ref string  B1_4,ref string  B1_5,ref string  B1_6,ref string  B1_7,ref string  B1_8,ref string  B1_9,ref string  B1_10,ref string  B1_11,ref string  B1_12,ref string  B1_13,ref string  B1_14,ref int B1_15,ref string  B1_16,ref string  B2_ID,ref string B2_1,ref string B2_2,ref string B2_3,ref string B2_4,ref string B2_5,ref string B2_6,ref string B2_7,ref string B2_8,ref string B2_9,ref string B2_10,ref string B2_11,ref int B2_12,ref string B2_13,ref string B2_14,ref string B2_15,ref string B2_16,ref string B2_17,ref string B2_18,ref string B2_19,ref string B2_19_UBB,ref string B2_20)
		{
			Config C=new Config();
			Web W=new Web();
			Str S=new Str();

			U1_1=LoginName;
			U1_1_2="";
			//B2_1Set
			B2_1=DateTime.Now.ToString();
			B1_1=B2_1;
			B1_2=B1_1;
			B1_3="0";B1_4="0";
			F1_ID="";F1_TB="";A1_ID="";A1_TB="";T1_ID="";T1_TB="";SubID="0";
			// Chained assignment sets both B2_6 and B1_5 to "2"; B1_7 and B2_8 get "0" the same
			// way.
			B1_5=B2_6="2";
			B2_7=C.Read("72","9");B1_6=B2_7;
			B1_7=B2_8="0";
			B2_9="";
			B1_8=B1_1;
			B1_9="";
			B1_10="";
			B1_11=B2_9;
			B1_16="";
			B2_10="0";
			B2_11="0";
			B2_13="0";
			B2_14="0";
			B2_15=W.IP();
			B2_2=W.cfm("B2_2");
			B2_3=W.cfm("B2_3");
			B2_4="";

			//goodset
			BBS _Forum=new BBS();
			// PowerSet receives the submitted B2_2 by ref and may change it and B2_4, which was
			// cleared just before.
			_Forum.PowerSet("B2_2",ref B2_2,ref B2_4);
			B2_5=W.cfm("B2_5");
			// Cases "1" and "2" read a type and then a value whose form key includes that type.
			// For example, B2_5 "1", B2_5Value_1 "x" and B2_5Value_1Value_x "5" give "1,x,5". Any
			// other value keeps the submitted text.
			switch(B2_5)
			{
				case "1":
				{
					string GoodType=W.cfm("B2_5Value_" + B2_5);
					string GoodValue=W.cfm("B2_5Value_" + B2_5+"Value_"+GoodType);
					B2_5=B2_5+","+GoodType+","+GoodValue;
					break;
				}
				case "2":
				{
					string GoodType=W.cfm("B2_5Value_" + B2_5);
					string GoodValue=W.cfm("B2_5Value_" + B2_5+"Value_"+GoodType);
					B2_5=B2_5+","+GoodType+","+GoodValue;
					break;
				}
				case "3":
				{
					string ValueMins=W.cfm("B2_5Value_" + B2_5+"Value");
					DateTime Datetime=DateTime.Now;
					// A minutes value of "30" becomes "3,,30," followed by now plus 30 minutes.
					// Empty, null or non-numeric text counts as 0 minutes.
					int Mins;
					int.TryParse(ValueMins,out Mins);
					DateTime NewDT=Datetime.AddMinutes(Mins);
					B2_5=B2_5+",,"+ValueMins+","+NewDT;
					break;
				}
			}
			
			//MemberI
			B2_16 =W.cfm("B2_16");
			B1_12=B2_16;

			//ContentGood
			B2_18=W.cfm("B2_18");
			// The summary text is converted, cut with S.Sub at 250, and filtered, in that order.
			B2_18=S.ConvertToHTM(B2_18);
			B2_18=S.Sub(B2_18,250);
			B2_18=S.DelBadWord(B2_18);

			B2_20=W.cfa("B2_20");
			B2_19=W.cfm("B2_19");
			#region ====portable ubb
			
			// The body passes through U.Web, then UpLoad, which may change both the body and B1_16
			// (set to "" above), then U.BR, U.HTML and word filtering.
			Ubb U=new Ubb();
			B2_19_UBB=U.Web(S.ConvertToHTM(B2_19));
			//{Upload Files}
			UpLoad(ref B2_19_UBB,ref B1_16);
			B2_19_UBB=S.DelBadWord(U.HTML(U.BR(B2_19_UBB)));
			#endregion
			// The size is taken from the raw submitted body, not from the converted B2_19_UBB.
			B2_12=S.strByte(B2_19);
			B1_15=B2_12;
			// Both colours are attribute-encoded before being placed in the style. B2_17 is a font
			// tag for whichever of the two are given, and "" when neither is.
			string ColorSet=HttpUtility.HtmlAttributeEncode(W.cfm("ColorSet") ?? "");
			string ColorBG=HttpUtility.HtmlAttributeEncode(W.cfm("ColorBG") ?? "");
			B2_17="";
			if(ColorSet!="")
			{
				if(ColorBG!="")
				{
					B2_17="<font style=\"color:"+ColorSet+";background-color:"+ColorBG+"\" >";
				}
				else
				{
					B2_17="<font style=\"color:"+ColorSet+"\">";
				}
			}
			else if(ColorBG!="")
			{
				B2_17="<font style=\"background-color:"+ColorBG+"\" >";
			}
			B1_13=B2_17;
			B1_14=B2_18;
#region ==votewhereset
			VoteI=W.cfm("VoteI");
			ActI=W.cfm("ActI");
			AgI=W.cfm("AgI");
			// Each attachment id pair was cleared to "" above and is filled only when its form
			// flag is exactly "Y".
			if(VoteI=="Y")
			{
				Send_TP(LoginName,ref T1_ID,ref T1_TB);
			}
			if(ActI=="Y")
			{
				Send_Act(LoginName,ref F1_ID,ref F1_TB);
			}
			if(AgI=="Y")
			{
				Send_Ag(LoginName,ref A1_ID,ref A1_TB);
			}
#endregion

		
		}
		
		/// <summary>
		/// Stores the body text of one post in the backup store. A row is inserted when the lookup
		/// query makes m.IsNull true, and updated otherwise.
		/// </summary>
		private void Bak(string B1_TB,string B2_ID,string B2_19,string Do)
		{
			if(B2_ID=="" || B1_TB=="")
			{
				return;
			}
			Str S=new Str();
			// A null argument passes the "" test above and is stopped here instead.
			if(B2_ID==null || B1_TB==null || !S.IsNum(B2_ID) || !S.IsNum(B1_TB))
			{
				return;
			}
			// Single quotes are doubled because the text is placed inside a quoted SQL literal.
			B2_19=(B2_19??"").Replace("'","''");
			MDB m=new MDB();
			Web W=new Web();
			FileBelrinia F=new FileBelrinia();
			Config C=new Config();
			int B=C.Read("88",0);
			string Cmd;
			string DBPath;
			string DBPath2;
			// The file name includes config setting 88; a value of 3 gives
			// ".../system/#%23Bak_BBS_3.asax". The name without a number is the template that is
			// copied when the file is missing.
			DBPath=W.Path()+"/system/#%23Bak_BBS_"+B+".asax";
			DBPath2=W.Path()+"/system/#%23Bak_BBS_.asax";
			FileInfo f=new FileInfo(DBPath);
			FileInfo f1=new FileInfo(DBPath2);
			long File_Size=0;
			if(f.Exists==true)
			{
				File_Size=f.Length;
			}
			else
			{
				f1.CopyTo(DBPath);
			}
			// Integer division means the file is replaced by a fresh copy of the template only
			// once it reaches 301,000,000 bytes. At 300,999,999 bytes the quotient is 300 and the
			// file is kept.
			int File_MaxSize=1000000;
			if(File_Size/File_MaxSize>300)
			{
				f1.CopyTo(DBPath,true);
			}
			m.FileName=DBPath;
			m.Conn();
			Cmd="select * from Bak_BBS where  B2_ID="+B2_ID+" and B1_TB="+B1_TB;
			if(m.IsNull(Cmd))
			{
				Cmd="insert into Bak_BBS(B1_TB,B2_ID,B2_19) values("+B1_TB+","+B2_ID+",'"+B2_19+"')";
				m.Write(Cmd);
			}
			else
			{
				Cmd="update Bak_BBS set B2_19='"+B2_19+"' where B2_ID="+B2_ID+" and B1_TB="+B1_TB;	
				m.Write(Cmd);
			}
		}
		/// <summary>
		/// Returns the stored body for one post, or "" when either key is empty, null or not
		/// numeric. It also creates or resets the store file under the same size rule as Bak.
		/// </summary>
		private string Bak_Read(string B1_TB,string B2_ID)
		{
			if(B1_TB=="" || B2_ID=="")
			{
				return "";
			}
			Str S=new Str();
			if(B1_TB==null || B2_ID==null || !S.IsNum(B1_TB) || !S.IsNum(B2_ID))
			{
				return "";
			}
			MDB m=new MDB();
			Web W=new Web();
			FileBelrinia F=new FileBelrinia();
			Config C=new Config();
			int B=C.Read("88",0);
			string Cmd;
			string DBPath;
			string DBPath2;
			DBPath=W.Path()+"/system/#%23Bak_BBS_"+B+".asax";
			DBPath2=W.Path()+"/system/#%23Bak_BBS_.asax";
			FileInfo f=new FileInfo(DBPath);
			FileInfo f1=new FileInfo(DBPath2);
			long File_Size=0;
			if(f.Exists==true)
			{
				File_Size=f.Length;
			}
			else
			{
				f1.CopyTo(DBPath);
			}
			int File_MaxSize=1000000;
			if(File_Size/File_MaxSize>300)
			{
				f1.CopyTo(DBPath,true);
			}
			m.FileName=DBPath;
			m.Conn();
			Cmd="select * from Bak_BBS where B1_TB="+B1_TB+" and B2_ID="+B2_ID;
			return m.Read(Cmd,"B2_19");
		}
		/// <summary>
		/// Deletes the backup row for one post. Unlike Bak and Bak_Read, it does not create or
		/// reset the store file first.
		/// </summary>
		private void Bak_Del(string B1_TB,string B2_ID)
		{
			if(B1_TB=="" || B2_ID=="")
			{
				return;
			}
			Str S=new Str();
			if(B1_TB==null || B2_ID==null || !S.IsNum(B1_TB) || !S.IsNum(B2_ID))
			{
				return;
			}
			MDB m=new MDB();
			Web W=new Web();
			FileBelrinia F=new FileBelrinia();
			Config C=new Config();
			int B=C.Read("88",0);
			string Cmd;
			string DBPath;
			DBPath=W.Path()+"/system/#%23Bak_BBS_"+B+".asax";
			m.FileName=DBPath;
			m.Conn();
			Cmd="delete from Bak_BBS where B1_TB="+B1_TB+" and B2_ID="+B2_ID;
			m.Write(Cmd);
		}
	}
}
