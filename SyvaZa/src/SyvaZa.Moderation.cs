/*
 * Handles the forum's reward and moderation requests, most methods serving one action. Each reads
 * request values through the Web helper, checks login or rights, updates user counters or post
 * rows with SQL built as strings, and then writes markup or redirects. RewardPost moves one of six
 * counters from the logged-in user to a post's author and appends the giver to the reward string
 * in column B2_5. SubmitMoneyRequest records a reward or penalty in QuaroLin_B3 and applies it at
 * once only when review is off or the caller is privileged. The list pages split their markup on
 * {--List--} and rebuild it around a generated list, while the small handlers pass request values
 * on to page members such as Admin, MoveTo or Check_Pass.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvviTor;

//在线论坛

namespace SyvaZa
{
	public partial class SyvaZa: System.Web.UI.Page
	{
		//打赏
		private void RewardPost()
		{
			// The post IDs, table suffix and author name all come from the request; NB1_ID and
			// B1_TB are reused to build every redirect back to action D3_1.
			User oUser = new User();
			Web oWeb = new Web();
			string NB1_ID = oWeb.cfm("B1_ID");
			string B2_ID = oWeb.cfm("B2_ID");
			string B1_TB = oWeb.cfm("B1_TB");
			string ReadB2_ID = oWeb.cfm("B2_ID_Do4");
			string ReadB1_ID = oWeb.cfm("U1_1_Do4");
			// The login check comes first, so an anonymous request never reaches the counter
			// updates.
			if(oUser.Online(LoginName,"")==false)
			{
				oWeb.Write("<body><script>alert('请登陆！')</script>");
				oWeb.GoTo("SyvaZa.aspx?A=D3_1"+"&B1_ID="+NB1_ID+"&B1_TB="+B1_TB);
				return;
			}
			// YN says whether the named author exists. A false YN redirects just below, so the
			// later if(YN) branches are taken whenever they are reached.
			bool YN = oUser.IsUser(ReadB1_ID);
			// B1_TB and ReadB2_ID are concatenated into a table name and a where clause, so both
			// must pass IsNumericId; B2_ID is only checked for being non-empty.
			if(B2_ID == "" || B1_TB == "" || ReadB2_ID == "" || YN == false
				|| IsNumericId(B1_TB) == false || IsNumericId(ReadB2_ID) == false)
			{
				oWeb.GoTo("SyvaZa.aspx?A=D3_1"+"&B1_ID="+NB1_ID+"&B1_TB="+B1_TB);
				return;
			}
			// Users cannot reward themselves; the test is an exact string comparison.
			if(LoginName == ReadB1_ID)
			{
				oWeb.Write("<body><script>alert('自已不能对自已进行奖励！')</script>");
				oWeb.GoTo("SyvaZa.aspx?A=D3_1"+"&B1_ID="+NB1_ID+"&B1_TB="+B1_TB);
				return;
			}

			DB oDB = new DB();
			string SQL;
			string Arr;
			// NewArr holds the five comma fields of B2_5: prefix, counter selector, amount per
			// reward, running total, and a |-separated list of givers.
			string[] NewArr = new string[5];
			for(int i=0;i<5;i++)
			{
				NewArr[i]="";
			}
			// Posts sit in tables split by the numeric suffix, e.g. B1_TB "3" gives QuaroLin_B2_3.
			string TB = "QuaroLin_B2_"+B1_TB;
			SQL = "select * from "+TB+" where B2_ID="+ReadB2_ID;
			Arr = oDB.Read(SQL,TB,"B2_5");

			// ReadName is the giver. The ReadName_* values are the giver's balances, and the
			// ReadU3_* values, which default to "0", are the author's.
			string ReadName = LoginName;
			string ReadU3_3 = "0";
			string ReadU3_4 = "0";
			string ReadU3_9 = "0";
			string ReadU3_10 = "0";
			string ReadU3_12 = "0";
			string ReadU3_22 = "0";
			string ReadName_U3_3 = oUser.ReadCache(ReadName,"U3_3");
			string ReadName_U3_4 = oUser.ReadCache(ReadName,"U3_4");
			string ReadName_U3_9 = oUser.ReadCache(ReadName,"U3_9");
			string ReadName_U3_10 = oUser.ReadCache(ReadName,"U3_10");
			string ReadName_U3_12 = oUser.ReadCache(ReadName,"U3_12");
			string ReadName_U3_22 = oUser.ReadCache(ReadName,"U3_22");
			if(YN)
			{
				ReadU3_3 = oUser.ReadCache(ReadB1_ID,"U3_3");
				ReadU3_4 = oUser.ReadCache(ReadB1_ID,"U3_4");
				ReadU3_9 = oUser.ReadCache(ReadB1_ID,"U3_9");
				ReadU3_10 = oUser.ReadCache(ReadB1_ID,"U3_10");
				ReadU3_12 = oUser.ReadCache(ReadB1_ID,"U3_12");
				ReadU3_22 = oUser.ReadCache(ReadB1_ID,"U3_22");
			}

			string ArrSel,ArrNum,ArrPoint,ArrList;
			// The numeric slots 1 to 3 default to "0" and the text slots 0 and 4 to empty, so a
			// short or empty B2_5 still gives parsable numbers.
			for(int i=0;i<5;i++)
			{
				NewArr[i]="0";
			}
			NewArr[0]="";
			NewArr[4]="";
			// Fields are copied by position into a five-slot array; a B2_5 with six or more comma
			// fields raises IndexOutOfRangeException.
			string[] ArrNewArr = Arr.Split(',');
			for(int i=0;i<ArrNewArr.Length;i++)
			{
				NewArr[i] = ArrNewArr[i];
			}
			Arr=NewArr[0].ToString();
			ArrSel=NewArr[1].ToString();
			ArrNum=NewArr[2].ToString();
			ArrPoint=NewArr[3].ToString();
			ArrList=NewArr[4].ToString();
			// Leading pipes are trimmed when reading, because the list is written back as
			// ArrList+"|"+giver. For example, empty is stored as "|A", then read as "A" and stored
			// as "A|B".
			ArrList=ArrList.TrimStart('|');
			int ArrHave,Num,Have,Point,newHave;
			// ArrSel picks the counter moved: 0 U3_3, 1 U3_22, 2 U3_9, 3 U3_4, 4 U3_10, 5 U3_12.
			// Any other value writes nothing and falls through to the final redirect. Every case
			// runs the same steps on its own column.
			switch(ArrSel)
			{
				case "0"://积分
					// Convert.ToInt32 throws on a non-numeric cached balance or B2_5 field, so a
					// malformed value aborts the request before any write.
					ArrHave=Convert.ToInt32(ReadU3_3);
					Num=Convert.ToInt32(ArrNum);
					Have=Convert.ToInt32(ReadName_U3_3);
					Point=Convert.ToInt32(ArrPoint);
					// The giver must hold at least Num; e.g. Have 10 against Num 15 stops here
					// with nothing changed.
					if(Have<Num)
					{
						oWeb.Write("<body><script>alert('您的积分不够！')</script>");
						oWeb.GoTo("SyvaZa.aspx?A=D3_1"+"&B1_ID="+NB1_ID+"&B1_TB="+B1_TB);
						return;
					}
					else
					{
						if(YN)
						{
							// The author gains Num, the giver loses Num, and the post total grows
							// by Num. For example, author 50, giver 20, Num 5 and Point 10 become
							// 55, 15 and 15.
							Int32 newArrHave = ArrHave+Num;
							// The three writes are separate calls, so a failure after the first
							// leaves the earlier changes in place.
							oUser.Update(ReadB1_ID,"U3_3",newArrHave,"QuaroLin_U3");
						}
						Have=Have-Num;
						oUser.Update(ReadName,"U3_3",Have,"QuaroLin_U3");
						newHave=Point+Num;

						// The rebuilt B2_5 keeps the prefix, selector and amount, stores the new
						// total and appends the giver. Single quotes are doubled before the value
						// goes into the SQL literal.
						Arr=NewArr[0].ToString()+","+ArrSel+","+ArrNum+","+newHave+","+ArrList+"|"+ReadName;
						SQL="update "+TB+" set B2_5='"+Arr.Replace("'","''")+"' where B2_ID="+ReadB2_ID;
						oDB.Write(SQL,TB);
					}
				break;
				case "1"://体力
					// Same steps as case "0", on column U3_22.
					ArrHave=Convert.ToInt32(ReadU3_22);
					Num=Convert.ToInt32(ArrNum);
					Have=Convert.ToInt32(ReadName_U3_22);
					Point=Convert.ToInt32(ArrPoint);
					if(Have<Num)
					{
						oWeb.Write("<body><script>alert('您的体力不够！')</script>");
						oWeb.GoTo("SyvaZa.aspx?A=D3_1"+"&B1_ID="+NB1_ID+"&B1_TB="+B1_TB);
						return;
					}
					else
					{
						if(YN)
						{
							Int32 newArrHave = ArrHave+Num;
							oUser.Update(ReadB1_ID,"U3_22",newArrHave,"QuaroLin_U3");
						}
						Have=Have-Num;
						oUser.Update(ReadName,"U3_22",Have,"QuaroLin_U3");
						newHave=Point+Num;

						Arr=NewArr[0].ToString()+","+ArrSel+","+ArrNum+","+newHave+","+ArrList+"|"+ReadName;
						SQL="update "+TB+" set B2_5='"+Arr.Replace("'","''")+"' where B2_ID="+ReadB2_ID;
						oDB.Write(SQL,TB);
					}
				break;
				case "2"://魅力值
					// Same steps as case "0", on column U3_9.
					ArrHave=Convert.ToInt32(ReadU3_9);
					Num=Convert.ToInt32(ArrNum);
					Have=Convert.ToInt32(ReadName_U3_9);
					Point=Convert.ToInt32(ArrPoint);
					if(Have<Num)
					{
						oWeb.Write("<body><script>alert('您的魅力值不够！')</script>");
						oWeb.GoTo("SyvaZa.aspx?A=D3_1"+"&B1_ID="+NB1_ID+"&B1_TB="+B1_TB);
						return;
					}
					else
					{
						if(YN)
						{
							Int32 newArrHave = ArrHave+Num;
							oUser.Update(ReadB1_ID,"U3_9",newArrHave,"QuaroLin_U3");
						}
						Have=Have-Num;
						oUser.Update(ReadName,"U3_9",Have,"QuaroLin_U3");
						newHave=Point+Num;

						Arr=NewArr[0].ToString()+","+ArrSel+","+ArrNum+","+newHave+","+ArrList+"|"+ReadName;
						SQL="update "+TB+" set B2_5='"+Arr.Replace("'","''")+"' where B2_ID="+ReadB2_ID;
						oDB.Write(SQL,TB);
					}
				break;
				case "3"://金币
					// Same steps as case "0", on column U3_4.
					ArrHave=Convert.ToInt32(ReadU3_4);
					Num=Convert.ToInt32(ArrNum);
					Have=Convert.ToInt32(ReadName_U3_4);
					Point=Convert.ToInt32(ArrPoint);
					if(Have<Num)
					{
						oWeb.Write("<body><script>alert('您的金币不够！')</script>");
						oWeb.GoTo("SyvaZa.aspx?A=D3_1"+"&B1_ID="+NB1_ID+"&B1_TB="+B1_TB);
						return;
					}
					else
					{
						if(YN)
						{
							Int32 newArrHave = ArrHave+Num;
							oUser.Update(ReadB1_ID,"U3_4",newArrHave,"QuaroLin_U3");
						}
						Have=Have-Num;
						oUser.Update(ReadName,"U3_4",Have,"QuaroLin_U3");
						newHave=Point+Num;

						Arr=NewArr[0].ToString()+","+ArrSel+","+ArrNum+","+newHave+","+ArrList+"|"+ReadName;
						SQL="update "+TB+" set B2_5='"+Arr.Replace("'","''")+"' where B2_ID="+ReadB2_ID;
						oDB.Write(SQL,TB);
					}
				break;
				case "4"://捐赠值
					// Same steps as case "0", on column U3_10.
					ArrHave=Convert.ToInt32(ReadU3_10);
					Num=Convert.ToInt32(ArrNum);
					Have=Convert.ToInt32(ReadName_U3_10);
					Point=Convert.ToInt32(ArrPoint);
					if(Have<Num)
					{
						oWeb.Write("<body><script>alert('您的捐赠值不够！')</script>");
						oWeb.GoTo("SyvaZa.aspx?A=D3_1"+"&B1_ID="+NB1_ID+"&B1_TB="+B1_TB);
						return;
					}
					else
					{
						if(YN)
						{
							Int32 newArrHave = ArrHave+Num;
							oUser.Update(ReadB1_ID,"U3_10",newArrHave,"QuaroLin_U3");
						}
						Have=Have-Num;
						oUser.Update(ReadName,"U3_10",Have,"QuaroLin_U3");
						newHave=Point+Num;

						Arr=NewArr[0].ToString()+","+ArrSel+","+ArrNum+","+newHave+","+ArrList+"|"+ReadName;
						SQL="update "+TB+" set B2_5='"+Arr.Replace("'","''")+"' where B2_ID="+ReadB2_ID;
						oDB.Write(SQL,TB);
					}
				break;
				case "5"://在线时间
					// Same steps as case "0", on column U3_12; the amount is compared in minutes,
					// as the alert text says.
					ArrHave=Convert.ToInt32(ReadU3_12);
					Num=Convert.ToInt32(ArrNum);
					Have=Convert.ToInt32(ReadName_U3_12);
					Point=Convert.ToInt32(ArrPoint);
					if(Have<Num)
					{
						oWeb.Write("<body><script>alert('您的在线时间(分钟)不够！')</script>");
						oWeb.GoTo("SyvaZa.aspx?A=D3_1"+"&B1_ID="+NB1_ID+"&B1_TB="+B1_TB);
						return;
					}
					else
					{
						if(YN)
						{
							Int32 newArrHave = ArrHave+Num;
							oUser.Update(ReadB1_ID,"U3_12",newArrHave,"QuaroLin_U3");
						}
						Have=Have-Num;
						oUser.Update(ReadName,"U3_12",Have,"QuaroLin_U3");
						newHave=Point+Num;

						Arr=NewArr[0].ToString()+","+ArrSel+","+ArrNum+","+newHave+","+ArrList+"|"+ReadName;
						SQL="update "+TB+" set B2_5='"+Arr.Replace("'","''")+"' where B2_ID="+ReadB2_ID;
						oDB.Write(SQL,TB);
					}
				break;
			}
			// Every path through the switch, including an unknown selector, ends here.
			oWeb.GoTo("SyvaZa.aspx?A=D3_1"+"&B1_ID="+NB1_ID+"&B1_TB="+B1_TB);
		}

		void ShowSharePage()
		{
			MB oMB = new MB();
			NB oNB = new NB();
			Web oWeb = new Web();
			string IDS="";
			string Temp="";
			oMB.Read(mbType.Share,"0",lan_Type,Style,ref IDS,ref Temp);
			oWeb.Write(Begin(IDS));
			string MB1_ID="16";
			string strHTML="";
			string strCode="";
			oMB.Read(mbType.BBS,MB1_ID,lan_Type,Style,ref strHTML,ref strCode);
			StringBuilder strN = new StringBuilder();
			StringBuilder strHTM = new StringBuilder();
			string strMB ="1";
			Str oStr = new Str();
			// A placeholder is replaced only when strCode names it, so markup for unused fragments
			// is not read.
			if(oStr.IsIn("Share_All",strCode))
			{
				string strHTML1="";
				string strCode1="";
				oMB.Read(mbType.Share,"1",lan_Type,Style,ref strHTML1,ref strCode1);
				strHTML=strHTML.Replace("{--Share_All--}",strHTML1);
			}
			if(oStr.IsIn("Share",strCode))
			{
				string strHTML1="";
				string strCode1="";
				oMB.Read(mbType.BBS,"0",lan_Type,Style,ref strHTML1,ref strCode1);
				strHTML=strHTML.Replace("{--Share--}",strHTML1);
			}
			strHTML=strHTML.Replace("{--CssUrl--}",CssUrl);
			string strArtContent,Path;
			string SystemID=oNB.AllID(strMB);
			strN.Length=0;
			string[] ArrayID = SystemID.Split(',');
			foreach(string strReadID in ArrayID)
			{
				strArtContent = strReadID;
				if(strArtContent =="")
				{continue;}
				strN.Append(strArtContent).Append(",");
			}
			User oUser = new User();
			// Path is the user's U2_13 value, the same field SelectSystem stores, and it is passed
			// with SystemID when the list is built.
			Path =oUser.ReadCache(LoginName,"U2_13");
			strHTML=strHTML.Replace("{--SystemAllID--}",SystemID);
			string tmpHTML="";
			// Splitting on two {--List--} markers gives three pieces: head, list block and tail.
			// With fewer markers the Length>2 test fails and the markup is written without a list.
			Regex r1 = new Regex("{--List--}");
			string[] strTemp= r1.Split(strHTML);
			if(strTemp.Length>2)
			{
				strHTM.Length=0;
				strHTM.Append(strTemp[0]);
				tmpHTML=strTemp[1].ToString();
				strHTM.Append(oNB.RootAll(strMB,tmpHTML,Path,SystemID,""," checked "));
				strHTM.Append(strTemp[2]);
				strHTML=strHTM.ToString();
			}
			oWeb.Write(strHTML);
			oWeb.Write(oWeb.End(BeginTime));
		}

		void SelectSystem()
		{
			Web oWeb= new Web();
			User oUser = new User();
			// Anonymous users go to action D1_5 at TalvoRio.aspx. Otherwise the submitted SystemID
			// is stored in U2_13 and the browser is sent to action D3_4.
			if(oUser.IsNull(LoginName))
			{
				oWeb.Write("<script>alert('请登陆！')</script>");
				oWeb.GoTo("TalvoRio.aspx?A=D1_5");
				return;
			}
			else
			{
				oUser.Update(LoginName,"U2_13",oWeb.cfm("SystemID"),"QuaroLin_U2");
				oWeb.GoTo("SyvaZa.aspx?A=D3_4");
			}
		}
		#region 版块管理员
		void ShowAdminList()
		{
			Web oWeb = new Web();
			string DB1=oWeb.ck("NB1_ID");
			// ck reads the board id; List_Admin receives it unchanged.
			if(DB1=="") {oWeb.GoTo("SyvaZa.aspx");}
			List_Admin(DB1);
		}
		void ApplyAdminAction()
		{
			Web oWeb= new Web();
			string DB1 = oWeb.cfm("NB1_ID");
			string DB2 = oWeb.cfm("B1_ID");
			string Sel = oWeb.cfm("Sel");
			// Sel goes to Admin as submitted, and the browser then returns to action D5_1 for the
			// same board.
			Admin(DB1,DB2,Sel);
			oWeb.GoTo("SyvaZa.aspx?A=D5_1&NB1_ID="+DB1);
		}
		void MovePost()
		{
			Web oWeb = new Web();
			string DB1 = oWeb.cfm("NB1_ID");
			string MoveID = oWeb.cfm("MoveID");
			string MoveTB = oWeb.cfm("MoveTB");
			string SystemID = oWeb.cfm("SystemID");
			// MoveTo receives the source table suffix, the post id and the target SystemID; the
			// board id is used only for the redirect.
			MoveTo(MoveTB,MoveID,SystemID);
			oWeb.GoTo("SyvaZa.aspx?A=D5_1&NB1_ID="+DB1);
		}
		void DeleteSelected()
		{
			Web oWeb = new Web();
			string Checked = oWeb.ckm("NB1_ID");
			// The NB1_ID value from ckm is passed to List_Del as one string.
			List_Del(Checked);
		}
		void DeleteText()
		{
			Web oWeb = new Web();
			string DB1 = oWeb.ck("NB1_ID");
			string B2_ID = oWeb.ck("B2_ID");
			string B1_TB = oWeb.ck("B1_TB");
			// Both the post id and the table suffix are required; otherwise the method returns
			// without output.
			if(B2_ID == "" || B1_TB == "") return;
			DelText(B1_TB,B2_ID);
		}
		//审核-----------------
		void DeleteReviewSelected()
		{
			Web oWeb = new Web();
			string Checked = oWeb.ckm("NB1_ID");
			// The NB1_ID value from ckm is passed to List_DelRev as one string.
			List_DelRev(Checked);
		}
		void ApplyReviewAction()
		{
			Web oWeb= new Web();
			string DB1 = oWeb.cfm("NB1_ID");
			string DB2 = oWeb.cfm("B2_ID");
			string Sel = oWeb.cfm("Sel");
			// This mirrors ApplyReviewAction's admin sibling but targets post B2_ID and returns to
			// action D5_6.
			AdminRev(DB1,DB2,Sel);
			oWeb.GoTo("SyvaZa.aspx?A=D5_6&NB1_ID="+DB1);
		}
		void MarkRead()
		{
			Web oWeb = new Web();
			string Checked = oWeb.ckm("B2_ID");
			string Checked1 = oWeb.ckm("B1_TB");
			string Checked2 = oWeb.ckm("NB1_ID");
			// Check_ReadOne receives the B2_ID and B1_TB values as read.
			Check_ReadOne(Checked,Checked1);
		}
		#endregion
		//版块信息
		void ShowPostList()
		{
			Web oWeb = new Web();
			string DB1=oWeb.ck("NB1_ID");
			if(DB1=="") {oWeb.GoTo("SyvaZa.aspx");}
			User oUser = new User();
			if(oUser.Online(LoginName,"")==false){return;}
			Str oM = new Str();
			Potence oPot = new Potence();
			Config oC = new Config();
			// Access is refused when LoginName is absent from config entry 73 and oPot.IsNull
			// reports true for right 68.
			if(oM.IsIn(LoginName,oC.Read("73")) == false
			&& oPot.IsNull(LoginName,"68"))
			{
				oWeb.Write("<script>alert('没有权限！')</script>");
				oWeb.GoTo("SyvaZa.aspx?A=D2_3&NB1_ID="+DB1);
				return;
			}

			StringBuilder strN = new StringBuilder();
			StringBuilder strHTM = new StringBuilder();
			StringBuilder strTopHTML = new StringBuilder();
			string SELECT,TB,Url1,RoadPath;

			MB oMB = new MB();
			NB oNB = new NB();
			DB oDB = new DB();
			string IDS="";
			string Temp="";
			oMB.Read(mbType.Share,"0",lan_Type,Style,ref IDS,ref Temp);
			oWeb.Write(Begin(IDS));
			string MB1_ID = "23";
			string strHTML="";
			string strCode="";
			oMB.Read(mbType.BBS,MB1_ID,lan_Type,Style,ref strHTML,ref strCode);

			Url1 = "SyvaZa.aspx?A=D2_3";
			// strCode is a comma list of placeholder names; this loop fills only RootNameList and
			// ListMyID.
			string[] Arr=strCode.Split(',');
			foreach(string RN in Arr)
			{
				switch(RN)
				{
					case "RootNameList":
						strHTML=strHTML.Replace("{--RootNameList--}",oNB.ListRoot("1",Url1,"Root",CssUrl).ToString());
						break;
					case "ListMyID":
						strHTML=strHTML.Replace("{--ListMyID--}",oNB.ListMyNB("1",oUser.ReadCache(LoginName,"U2_13"),Url1,"MyID",CssUrl).ToString());
						break;
				}
			}
			strHTML=strHTML.Replace("{--NB1_ID--}",DB1);
			if(oM.IsIn("Share_All",strCode))
			{
				string strHTML1="";
				string strCode1="";
				oMB.Read(mbType.Share,"1",lan_Type,Style,ref strHTML1,ref strCode1);
				strHTML=strHTML.Replace("{--Share_All--}",strHTML1);
			}
			if(oM.IsIn("Share",strCode))
			{
				string strHTML1="";
				string strCode1="";
				oMB.Read(mbType.BBS,"0",lan_Type,Style,ref strHTML1,ref strCode1);
				strHTML=strHTML.Replace("{--Share--}",strHTML1);
			}
			strHTML=strHTML.Replace("{--CssUrl--}",CssUrl);
			Regex r1 = new Regex("{--List--}");
			string[] strTemp= r1.Split(strHTML);
			if(strTemp.Length>2)//带列表
			{
				//子版块ID
				string SystemID =DB1+","+oNB.SubID_All(DB1);
				SystemID=SystemID.TrimEnd(',');
				if(!IsIdList(SystemID)){SystemID="0";}

				strHTM.Length=0;
				strHTM.Append(strTemp[0]);
				string strList = strTemp[1].ToString();
				TB = "QuaroLin_B2";
				MB1_ID = "24";
				int intListNum=200000;
				int HTML=0;
				int intTB=0;
				// TableRead can overwrite intListNum, intTB and HTML. intTB picks the split table,
				// e.g. 0 gives QuaroLin_B2_0, for both the count and the list.
				oC.TableRead(MB1_ID,ref intListNum,ref intTB,ref HTML);
				RoadPath="";
				dbType DBType=default(dbType);
				Road oRoad=new Road();
				oRoad.Read(TB,ref DBType,ref RoadPath);
				PageBelrinia oPageList = new PageBelrinia();
				// The count and the list use the same filter, B2_6 not '0' and B2_7 not 9, so the
				// page count matches the rows shown.
				SELECT="select count(*) as c from "+TB+"_"+intTB+" where B2_6<>'0' and B2_7<>9 and NB1_ID in("+SystemID+") ";
				oPageList.MaxDr = oDB.Max(SELECT,TB);
				oPageList.Url = "D6_3&NB1_ID="+DB1;
				oPageList.PageNum = oC.Read("33",30);//每页显示条数
				int NextPage = 1;
				string NextPageTmp=oWeb.ck("NextPage");
				// A page value that Convert.ToInt16 rejects, such as empty, text or anything above
				// 32767, leaves the default of 1.
				try{NextPage=Convert.ToInt16(NextPageTmp);}catch(Exception){}
				int NextPageInput = 1;
				NextPageTmp=oWeb.ck("NextPageInput");
				try{NextPageInput=Convert.ToInt16(NextPageTmp);}catch(Exception){}
				string NextPageInputYN=oWeb.ck("NextPageInputYN");
				oPageList.NextPage = NextPage;
				oPageList.NextPageInput=NextPageInput;
				oPageList.NextPageInputYN = NextPageInputYN;
				// Init runs after MaxDr, PageNum and the page inputs are set, since the BeginDr
				// and EndDr used below depend on them.
				oPageList.Init();//初始化
				// The query takes the top EndDr rows newest first. The readers also receive
				// BeginDr and EndDr for the current page.
				SELECT="select top "+oPageList.EndDr+" * from "+TB+"_"+intTB+" where B2_6<>'0' and B2_7<>9 and NB1_ID in("+SystemID+") "+
					" order by B2_ID DESC";
				// DBType from oRoad.Read picks the Access or SQL Server reader; any other type
				// appends no rows.
				switch(DBType)
				{
					case dbType.Access:
						strHTM.Append(Check_List_MDB(strList,strCode,SELECT,oPageList.BeginDr,oPageList.EndDr,RoadPath));
						break;
					case dbType.MSSQL:
						strHTM.Append(Check_List_SQL(strList,strCode,SELECT,oPageList.BeginDr,oPageList.EndDr,RoadPath));
						break;
				}
				strHTM.Append(strTemp[2]);
				strHTML=strHTM.ToString();
				// strTopHTML is not appended to in this method, so {--ListTopHTML--} is replaced
				// with an empty string.
				strHTML=strHTML.Replace("{--ListTopHTML--}",strTopHTML.ToString());
				strHTML=strHTML.Replace("{--PageCode--}",oPageList.Code("Down"));
			}
			oWeb.Write(strHTML);
			oWeb.Write(oWeb.End(BeginTime));
		}
		//删除进入回收
		void CheckDeleteRecord()
		{
			Web oWeb= new Web();
			oWeb.ck("NB1_ID");
			string B2_ID = oWeb.ck("B2_ID");
			string B1_TB = oWeb.ck("B1_TB");
			// CheckDelToRec receives the post id and table suffix as read, with no emptiness check
			// here.
			CheckDelToRec(B2_ID,B1_TB);
		}
		//审批
		void ApproveCheck()
		{
			Web oWeb= new Web();
			oWeb.ck("NB1_ID");
			string B2_ID = oWeb.ck("B2_ID");
			string B1_TB = oWeb.ck("B1_TB");
			string B1_ID = oWeb.ck("B1_ID");
			string SubID = oWeb.ck("SubID");
			// The action runs in a popup. When any of the four keys is empty, the popup is told to
			// close before WriteEnd.
			if(B2_ID == "" || B1_TB == "" || B1_ID == "" || SubID == "")
			{
				oWeb.Write("<script>window.close()</script>");
				oWeb.WriteEnd();
			}
			Check_Pass(B2_ID,B1_TB,B1_ID,SubID);
			// After Check_Pass the popup closes itself.
			oWeb.Write("<script>window.close()</script>");
		}
		//奖惩操作
		void SubmitMoneyRequest()
		{
			// Runs inside a frame. Every exit hides the parent's ADB element and redirects to
			// action Temp, and a success also prepends the rendered entry to the parent's
			// SJ_<B2_ID> element.
			Web oWeb = new Web();
			string Money = oWeb.cfm("Money");
			string MoneyType = oWeb.cfm("MoneyType");
			string MoneyTxt = oWeb.cfm("MoneyTxt");
			string Sel=oWeb.cfm("Sel");
			string B2_ID = oWeb.cfm("B2_ID");
			string B1_TB = oWeb.cfm("B1_TB");
			if(B2_ID == "" || B1_TB == "" || IsNumericId(B2_ID) == false || IsNumericId(B1_TB) == false)
			{
				oWeb.Write("<script>alert('数据不正确，操作失败！');parent.document.getElementById('ADB').style.display='none';</script>");
				oWeb.GoTo("SyvaZa.aspx?A=Temp");
				return;
			}

			DB oDB = new DB();
			string SQL;
			Str oStr = new Str();
			Ubb oUbb = new Ubb();
			decimal MoneyValue = 0;
			// Only Sel 5 and 6 carry an amount, which must pass oStr.IsNum and invariant decimal
			// parsing, where a dot is the decimal point. Every other Sel sets Money to "0" and
			// leaves MoneyValue at 0.
			if(Sel=="5" || Sel=="6")
			{
				if(oStr.IsNum(Money) == false
					|| decimal.TryParse(Money, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MoneyValue) == false)
				{
					oWeb.Write("<script>alert('数值格式不正确，操作失败！');parent.document.getElementById('ADB').style.display='none';</script>");
					oWeb.GoTo("SyvaZa.aspx?A=Temp");
					return;
				}
			}
			else
			{
				Money="0";
			}
																		
			MoneyTxt = oUbb.Web(oStr.ConvertToHTM(MoneyTxt));//进行过滤，防UBB注入
			//奖惩数据
			string DB1 = MoneyType;
			string num1 = Money;
			string type1 = "0";
			string DB2="";
			string U1_1="";
			string B2_13="";
			string B2_18="";
			string TB = "QuaroLin_B2_"+B1_TB;
			// The post row supplies author U1_1, the flag B2_13, B2_18 and board NB1_ID. If the
			// board comes back non-numeric, including empty, the request stops.
			SQL = "select U1_1,B2_13,B2_18,NB1_ID from "+TB+" where B2_ID="+B2_ID;
			string[] Arr = new string[4];
			Arr[0]="";Arr[1]="";Arr[2]="";Arr[3]="";
			oDB.Read(SQL,TB,"U1_1,B2_13,B2_18,NB1_ID",ref Arr);
			U1_1=Arr[0].ToString();B2_13=Arr[1].ToString();
			B2_18=Arr[2].ToString();DB2=Arr[3].ToString();
			if(IsNumericId(DB2) == false)
			{
				oWeb.Write("<script>alert('数据不正确，操作失败！');parent.document.getElementById('ADB').style.display='none';</script>");
				oWeb.GoTo("SyvaZa.aspx?A=Temp");
				return;
			}
			B2_18 = B2_18.Replace("'","''");//过滤大量操作的单引号
			// DateTime.Now.ToString() formats the time with the server's current culture, and that
			// text is stored as is.
			string Time=DateTime.Now.ToString();
			string Txt=oStr.Sub(MoneyTxt,255);
			string U2_2="";

			//权限
			Potence oPot = new Potence();
			// Potenceed is true when oPot.IsNull reports right 68 absent; such a caller must also
			// pass IsBZ or IsAD for the post's board.
			bool Potenceed = oPot.IsNull(LoginName,"68");
			bool PEYN = oPot.IsAD(LoginName,DB2);
			if(Potenceed && !oPot.IsBZ(LoginName,DB2) && !PEYN)
			{
				oWeb.Write("<script>alert('你没有权限，操作失败！');parent.document.getElementById('ADB').style.display='none';</script>");
				oWeb.GoTo("SyvaZa.aspx?A=Temp");
				return;
			}

			//标记被审过
			if(B2_13 != "Y")
			{
				SQL = "update "+TB+" set B2_13='Y' where B2_ID="+B2_ID;
				oDB.Write(SQL,TB);
			}

			NB oNB = new NB();
			Config oC = new Config();
			// Config entry 75 is the default; the board's NB2_3 replaces it when its NB2_4 is "Y".
			string Read_E3_7 = oC.Read("75");
			string MB1_ID="26";
			string NB1_ID2_4 = oNB.Read2(DB2,MB1_ID,"NB2_4");
			string NB1_ID2_3 = oNB.Read2(DB2,MB1_ID,"NB2_3");
			if(NB1_ID2_4 == "Y")
			{
				Read_E3_7=NB1_ID2_3;
			}
			// The action applies now when the setting is "N", when the caller holds right 68, or
			// when IsAD is true. Then type1 becomes "1" and U2_2 becomes the applier; otherwise
			// type1 stays "0" and the message asks the user to wait.
			if(Read_E3_7=="N" || Potenceed==false || PEYN)
			{
				//进行操作，数据统计
				//处理金币、魅力值等
				Admin_SJ_Update(Sel,DB1,num1,U1_1,B1_TB,B2_ID);
				type1 = "1";
				U2_2=LoginName;
			}

			//进入记录
			TB="QuaroLin_B3";
			// Numeric fields are inserted unquoted, having passed IsNumericId (B2_ID, B1_TB, DB2)
			// or decimal parsing (MoneyValue). Text fields have their quotes doubled here, except
			// B2_18, which was doubled earlier.
			SQL="insert into "+TB+"(U1_1,U1_1_2,B2_ID,B1_TB,NB1_ID,B3_1,B3_2,B3_3,B3_4,B3_5,B3_6,B3_7,B3_8) values('"+
				LoginName.Replace("'","''")+"','"+
				U1_1.Replace("'","''")+"',"+
				B2_ID+","+
				B1_TB+","+
				DB2+",'"+
				Sel.Replace("'","''")+"','"+
				DB1.Replace("'","''")+"',"+
				MoneyValue.ToString(CultureInfo.InvariantCulture)+",'"+
				type1+"','"+
				B2_18+"','"+
				Time+"','"+
				Txt.Replace("'","''")+"','"+
				U2_2.Replace("'","''")+"')";
			oDB.Write(SQL,TB);

			//返回主题数据
			String strArtContent="";
			string MSG = "操作成功，请等待管理员审批！";//返回信息
			if(type1=="1")
			{
				MSG="操作成功！";
			}
			MB oMB = new MB();
			StringBuilder strN = new StringBuilder();
			string MBID2 = "11";
			string strHTML2="";
			string strCode2="";
			oMB.Read(mbType.BBS,MBID2,lan_Type,Style,ref strHTML2,ref strCode2);
			Regex r1 = new Regex("{--List--}");
			string[] strTemp2= r1.Split(strHTML2);
			// ReadSJ renders the middle {--List--} piece for this one action, so the parent page
			// can show it without reloading.
			if(strTemp2.Length>2)
			{
				strN.Length=0;
				strN.Append(strTemp2[0]);
				strArtContent = strTemp2[1].ToString();
				strN.Append(ReadSJ(strArtContent,LoginName,Sel,DB1,num1,type1,Time,Txt,U2_2));
				strN.Append(strTemp2[2]);
				strHTML2=strN.ToString();
			}

			//更新审批DIV
			oWeb.Write("<script>parent.document.getElementById('ADB').style.display='none';</script>");
			// The entry is injected as a single-quoted JavaScript string with CR and LF escaped to
			// keep the literal on one line. It goes before the element's existing HTML, so the
			// newest entry shows first.
			oWeb.Write("<script>parent.document.getElementById('SJ_"+B2_ID+"').innerHTML="+
				"'"+strHTML2.Replace("\r","\\r").Replace("\n","\\n")+"'"+
				"+parent.document.getElementById('SJ_"+B2_ID+"').innerHTML;</script>");
			oWeb.Write("<script>alert('"+MSG+"');</script>");
			oWeb.GoTo("SyvaZa.aspx?A=Temp");
		}

		/// <summary>
		/// Returns the label for action codes 0 to 6: delete, hide, restore, recommend, featured,
		/// reward, penalty. Any other code returns an empty string.
		/// </summary>
		string AdminType(string Sel)
		{
			string NewSel="";
			switch(Sel)
			{
				case "0": NewSel="删除";break;
				case "1": NewSel="屏蔽";break;
				case "2": NewSel="还原";break;
				case "3": NewSel="推荐";break;
				case "4": NewSel="精华";break;
				case "5": NewSel="奖励";break;
				case "6": NewSel="处罚";break;
			}
			return NewSel;
		}
	}
}
