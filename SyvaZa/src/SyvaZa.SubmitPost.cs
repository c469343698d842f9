/*
 * Handles a board submission for a new thread, a reply or an edit, depending on the Do value read
 * through Web.ck. SubmitPost first runs a chain of board-setting checks, each read with Tree.Read2
 * under a numeric mode code, against the page's LoginName. It then works out the points the action
 * requires, lets SendCheck fill the post fields by ref, and writes rows into numbered
 * QuaroLin_B1_n and QuaroLin_B2_n tables. Edits update the existing rows, while new threads and
 * replies insert rows through an Access or SQL Server helper. Afterwards it calls Bak, calls Work
 * for anything but an edit, and redirects with the resulting ids.
 */
using System;
using System.Web.UI;
using EvviTor;

namespace SyvaZa
{
	public partial class SyvaZa : System.Web.UI.Page
	{
		private void SubmitPost()
		{
			Web Web = new Web();
			// The board id comes from the submitted form. Every Tree.Read2 lookup below is keyed
			// on it.
			string NB1_ID = Web.cfm("NB1_ID");
			if ( NB1_ID == "" )
				Web.GoTo("SyvaZa.aspx");

			User User   = new User();
			NB Tree = new NB();
			Config Config = new Config();
			Str Str = new Str();
			Potence Potence = new Potence();

			//====黑名单身份检查
			string B_Mode = "10";
			string B_Set;
			// Each board rule is read the same way: NB2_4 is the on switch ("Y"), NB2_5 is a name
			// or IP list, and NB2_3 is a setting value.
			string B_State    = Tree.Read2(NB1_ID,B_Mode,"NB2_4");
			string B_Data     = Tree.Read2(NB1_ID,B_Mode,"NB2_5");
			if ( B_State == "Y" && Str.IsIn(LoginName,B_Data) )
			{
				Web.Write("<script>alert('你被列入黑名单中！不能发贴！')</script>");
				Web.GoTo("SyvaZa.aspx?A=D2_3&NB1_ID="+NB1_ID);//返回管理内容列表
			}
			//====版块封锁检查
			B_Mode   = "25";
			B_State  = Tree.Read2(NB1_ID,B_Mode,"NB2_4");
			B_Data   = Tree.Read2(NB1_ID,B_Mode,"NB2_5");
			if ( B_State == "Y" && Str.IsIn(LoginName,B_Data) )
			{
				Web.Write("<script>alert('你被本版块禁止发贴！')</script>");
				Web.GoTo("SyvaZa.aspx?A=D2_3&NB1_ID="+NB1_ID);//返回管理内容列表
			}
			//====IP封锁检查
			B_Mode   = "13";
			B_State  = Tree.Read2(NB1_ID,B_Mode,"NB2_4");
			B_Data   = Tree.Read2(NB1_ID,B_Mode,"NB2_5");
			if ( B_State == "Y" && Str.InIP(Web.IP(),B_Data) )
			{
				Web.Write("<script>alert('你所在的IP地址被这个版块封锁！你不能进入这个版块！')</script>");
				Web.GoTo("SyvaZa.aspx");
			}
			//====会员状态和需有会员状态检查
			bool bLogin = User.Online(LoginName,"");//登陆发贴状态
			B_Mode = "14";
			string HyMode = Tree.Read2(NB1_ID,B_Mode,"NB2_3");
			if ( bLogin == false && HyMode != "Y" )
			{
				Web.Write("<body><script>alert('请登陆后再发贴！')</script>");
				return;
			}
			//====时间段禁止发贴检查
			B_Mode   = "21";
			B_Set    = Tree.Read2(NB1_ID,B_Mode,"NB2_3");
			B_State  = Tree.Read2(NB1_ID,B_Mode,"NB2_4");
			B_Data   = Tree.Read2(NB1_ID,B_Mode,"NB2_5");
			if ( B_State == "Y" )
			{
				// The block applies only when the current hour, as a string such as "23", is in
				// the B_Set list. The user must also be missing from the B_Data exemption list and
				// be an ordinary member, meaning Potence.IsNull with "68" is true and the user is
				// neither BZ nor AD for the board.
				if ( Str.IsIn(DateTime.Now.Hour.ToString(),B_Set) && Str.IsIn(LoginName,B_Data) == false && Potence.IsNull(LoginName,"68") && Potence.IsBZ(LoginName,NB1_ID) == false && Potence.IsAD(LoginName,NB1_ID) == false )
				{
					Web.Write("<script>alert('在时间"+B_Set+"区间，此版块不能发贴！！')</script>");
					Web.GoTo("SyvaZa.aspx?A=D2_3&NB1_ID="+NB1_ID);//返回管理内容列表
				}
			}

			string B_Edit    = "";//编辑节点模式
			int UsedMoney    = 0;//会员可用积分
			int B_Bonus      = 0;//发贴所需积分
			int iMoney       = 0;
			string[] Array_ID = new string[3]{"","",""};
			string B1_1_1 = "", B1_1_2 = "", SubID = "";
			string B2_1_1 = "", B2_1_2 = "", B2_1_3 = "", B2_1_4 = "", B2_1_5 = "", B2_1_6 = "";
			string B1_ID = "";//版面ID
			string B1_1 = "", B1_2 = "", B1_3 = "", B1_4 = "", B1_5 = "", B1_6 = "", B1_7 = "", B1_8 = "";
			string B1_9 = "", B1_10 = "", B1_11 = "", B1_12 = "", B1_13 = "", B1_14 = "", B1_16 = "";
			int B1_15 = 0;
			string B2_ID = "";//文章ID
			string B2_1 = "", B2_2 = "", B2_3 = "", B2_4 = "", B2_5 = "", B2_6 = "", B2_7 = "", B2_8 = "";
			string B2_9 = "", B2_10 = "", B2_11 = "", B2_13 = "", B2_14 = "", B2_15 = "", B2_16 = "";
			string B2_17 = "", B2_18 = "", B2_19 = "", B2_20 = "";
			int B2_12 = 0;
			string B_BakData = "";

			Tree.Read(NB1_ID,"NB1_1");
			string B_UMoney  = User.ReadCache(LoginName,"U3_3");
			string B_Control = Web.ck("Do");//从命令运作检查的值
			// If the cached U3_3 value does not parse, UsedMoney stays 0. Any positive requirement
			// then fails the points check further down.
			try
			{
				UsedMoney = Convert.ToInt32(B_UMoney);
			}
			catch{}

			//========分表参量
			string TableName = "24";
			int iMax  = 200000;
			int iStep = 0;
			int iMin  = 0;
			// TableRead overwrites the three partition values by ref. iMin is the current table
			// number, so new threads go to QuaroLin_B1_<iMin>. Replies and edits replace B1_TB
			// with the value from the request.
			Config.TableRead(TableName,ref iMax,ref iMin,ref iStep);
			string B1_TB = Convert.ToString(iMin);
			//================版块只读
			string B_Read = "";
			// Board admins are never restricted here. For other members, B_Read holds mode 4's
			// setting only while that mode is switched on. "1" closes new threads, "2" closes
			// replies, and "3" closes both.
			if ( Potence.IsNull(LoginName,"68") && Potence.IsBZ(LoginName,NB1_ID) == false && Potence.IsAD(LoginName,NB1_ID) == false )
			{
				B_Mode   = "4";
				B_Set    = Tree.Read2(NB1_ID,B_Mode,"NB2_3");
				B_State  = Tree.Read2(NB1_ID,B_Mode,"NB2_4");
				if ( B_State != "Y" )
					B_Set = "";
				B_Read = B_Set;
			}
			//================发贴和回贴所需积分
			B_Mode   = "5";
			B_Set    = Tree.Read2(NB1_ID,B_Mode,"NB2_3");
			B_State  = Tree.Read2(NB1_ID,B_Mode,"NB2_4");
			B_Data   = Tree.Read2(NB1_ID,B_Mode,"NB2_5");
			// When mode 5 is off, both overrides are cleared, so the global defaults from Config
			// keys 16 and 17 apply.
			if ( B_State != "Y" )
			{
				B_Set  = "";
				B_Data = "";
			}
			string B_PostMoney  = B_Set;
			string B_ReplyMoney = B_Data;

			if ( B_Control == "" )
			{
				//发新贴
				B_Bonus = Config.Read("16",1);
				// A board-specific cost replaces the default only if it parses as an int. A value
				// such as "abc" keeps the Config default.
				if ( B_PostMoney != "" )
				{
					try
					{
						B_Bonus = Convert.ToInt32(B_PostMoney);
					}
					catch{}
				}
				B1_ID  = "";
				B2_ID  = "";

				// B_Edit is passed on to Work: "1" for a new thread, "2" for a reply, "3" for an
				// edit.
				B_Edit = "1";//编辑节点模式
				if ( B_Read == "1" || B_Read == "3" )
				{
					Web.Write("<body><script>alert('本版已关闭发贴！')</script>");
					Web.GoTo("SyvaZa.aspx?A=D2_3&NB1_ID="+NB1_ID);//返回管理内容列表
				}

				B_Mode   = "20";//只限博主发贴检查
				B_State  = Tree.Read2(NB1_ID,B_Mode,"NB2_4");
				B_Set    = Tree.Read2(NB1_ID,B_Mode,"NB2_3");
				// When mode 20 is on, only names listed in its NB2_3 may start threads. Replies
				// are not checked against this list.
				if ( B_State == "Y" && Str.IsIn(LoginName,B_Set) == false )
				{
					Web.Write("<script>alert('你不是博主！不能发贴！')</script>");
					Web.GoTo("SyvaZa.aspx?A=D2_3&NB1_ID="+NB1_ID);//返回管理内容列表
				}
			}
			else if ( B_Control == "1" || B_Control=="2" || B_Control=="4")
			{
				if ( B_Read == "2" || B_Read == "3" )
				{
					Web.Write("<body><script>alert('本版已关闭回贴！')</script>");
					Web.GoTo("SyvaZa.aspx?A=D2_3&NB1_ID="+NB1_ID);//返回管理内容列表
				}

				B_Bonus = Config.Read("17",1);
				if ( B_ReplyMoney != "" )
				{
					try
					{
						B_Bonus = Convert.ToInt32(B_ReplyMoney);
					}
					catch{}
				}
				B1_TB = Web.ck("B1_TB");
				B2_ID = Web.ck("B2_ID");
				B_Edit    = "2";
				// A reply must name both the parent post and its table. If either is missing, the
				// method redirects and returns.
				if ( B2_ID == "" || B1_TB == "" )
				{
					Web.GoTo("SyvaZa.aspx");
					return;
				}
			}
			else if ( B_Control == "3" )
			{
				B1_TB = Web.ck("B1_TB");
				B1_ID = Web.ck("B1_ID");
				B2_ID = Web.ck("B2_ID");
				B_Edit = "3";
			}

			// The check runs for edits too, but B_Bonus stays 0 there, so any UsedMoney of 0 or
			// more passes.
			if ( UsedMoney < B_Bonus )
			{
				Web.Write("<body><script>alert('可用积分不够！')</script>");
				return;
			}
			// SendCheck fills all these fields from the submission by ref. The later inserts and
			// updates take their column values from these variables.
			SendCheck(ref Array_ID[0],
								ref Array_ID[1],
								ref Array_ID[2],
								ref B1_1_1,
								ref B1_1_2,
								ref SubID,
								ref B2_1_1,
								ref B2_1_2,
								ref B2_1_3,
								ref B2_1_4,
								ref B2_1_5,
								ref B2_1_6,
								ref B1_ID,
								ref B1_1,
								ref B1_2,
								ref B1_3,
								ref B1_4,
								ref B1_5,
								ref B1_6,
								ref B1_7,
								ref B1_8,
								ref B1_9,
								ref B1_10,
								ref B1_11,
								ref B1_12,
								ref B1_13,
								ref B1_14,
								ref B1_15,
								ref B1_16,
								ref B2_ID,
								ref B2_1,
								ref B2_2,
								ref B2_3,
								ref B2_4,
								ref B2_5,
								ref B2_6,
								ref B2_7,
								ref B2_8,
								ref B2_9,
								ref B2_10,
								ref B2_11,
								ref B2_12,
								ref B2_13,
								ref B2_14,
								ref B2_15,
								ref B2_16,
								ref B2_17,
								ref B2_18,
								ref B_BakData,
								ref B2_19,
								ref B2_20
								);

			// The four ids are built into SQL without quotes, so each must be digits only. Null or
			// empty also passes, as IsSafeID shows.
			if ( IsSafeID(NB1_ID) == false || IsSafeID(B1_TB) == false || IsSafeID(B1_ID) == false || IsSafeID(B2_ID) == false )
			{
				Web.GoTo("SyvaZa.aspx");
				return;
			}

			//====写文章
			//====匿名处理
			B_Mode   = "9";
			B_State  = Tree.Read2(NB1_ID,B_Mode,"NB2_4");
			B_Set    = Tree.Read2(NB1_ID,B_Mode,"NB2_3");
			// When mode 9 is on, the board's NB2_3 value replaces whatever B2_7 SendCheck
			// produced.
			if ( B_State == "Y" )
				B2_7 = B_Set;
			// For ordinary members who have not already got "9", B2_7 is forced to "9" when their
			// name is on Config key 80 or on the board's mode 12 list.
			if ( B2_7 != "9" && Potence.IsNull(LoginName,"68") && Potence.IsBZ(LoginName,NB1_ID) == false && Potence.IsAD(LoginName,NB1_ID) == false )
			{
				if ( Str.IsIn(LoginName,Config.Read("80")) )
					B2_7 = "9";
				else
				{
					B_Mode   = "12";//禁止匿名的名单检查
					B_State  = Tree.Read2(NB1_ID,B_Mode,"NB2_4");
					B_Data   = Tree.Read2(NB1_ID,B_Mode,"NB2_5");
					if ( B_State == "Y" && Str.IsIn(LoginName,B_Data) )
						B2_7 = "9";
				}
			}
			// The thread row's B1_6 mirrors the post's B2_7 value.
			B1_6 = B2_7;
			//===文章脚注
			B_Mode        = "22";
			B_State       = Tree.Read2(NB1_ID,B_Mode,"NB2_4");
			B_Data        = Tree.Read2(NB1_ID,B_Mode,"NB2_5");
			string s_adShow  = Config.Read("3");
			if ( B_State == "Y" )
				s_adShow = s_adShow + "|" + B_Data;
			// The global footer text from Config key 3 is joined with "|" to the board's own
			// footer when mode 22 is on. The result is passed to Str.LinkWord along with the body.
			B2_19 = Str.LinkWord(B2_19,s_adShow);
			//====设定存放空间
			DB Db  = new DB();
			string B_Tbn = "";
			string B_Sql = "";
			if ( B_Control == "3" )
			{
				//----------------贴文检测发送时间
				int i_EditMinute = Config.Read("92",5);
				string[] B_Val = new string[4];
				for (int j=0;j<4;j++)
					B_Val[j] = "";
				B_Tbn = "QuaroLin_B2_" + B1_TB;
				B_Sql = "select U1_1,NB1_ID,SubID,B2_1 from " + B_Tbn + " where B2_ID=" + B2_ID;
				// For an edit, the stored author, board, parent id and send time are loaded.
				// NB1_ID is overwritten with the stored board, so the permission checks and the
				// final redirect use the post's own board.
				Db.Read(B_Sql,B_Tbn,"U1_1,NB1_ID,SubID,B2_1",ref B_Val);
				B1_1_1       = B_Val[0].ToString();
				NB1_ID       = B_Val[1].ToString();
				string B_CgSubID   = B_Val[2].ToString();
				string B_SendDate  = B_Val[3].ToString();
				// A non-author is sent away only when Potence.IsNull with "0" is true for them.
				if ( B1_1_1 != LoginName && Potence.IsNull(LoginName,"0") )
				{
					Web.GoTo("SyvaZa.aspx");
					return;
				}
				// Example: with i_EditMinute 5 and B2_1 seven minutes ago, B_SendMinute is about
				// 7. Since 7 > 5, an ordinary member gets the time-limit alert.
				TimeSpan B_Second = DateTime.Now - Convert.ToDateTime(B_SendDate);
				double B_SendMinute=B_Second.TotalMinutes;
				if ( B_SendMinute > i_EditMinute && Potence.IsNull(LoginName,"68") && Potence.IsBZ(LoginName,NB1_ID) == false && Potence.IsAD(LoginName,NB1_ID) == false )
				{
					Web.Write("<script>alert('时间已超过"+i_EditMinute+"分钟，不能进行编辑了！');window.history.go(-1)</script>");
					Web.WriteEnd();
				}
				//----------------
				B_Tbn = "QuaroLin_B1_" + B1_TB;
				// A SubID of "0" marks the thread's first post. Only then is the thread row in B1
				// also updated, with B1_13 written only if a value was given.
				if ( B_CgSubID == "0" ) //主题贴
				{
					B_Sql     = "update "+B_Tbn+" set B1_14='"+B2_18+"',B1_16='"+B1_16+"'"; //IP和发贴时间
					if ( B1_13 != "" ) //脚签名
						B_Sql = B_Sql+",B1_13='"+B1_13+"'";
					B_Sql     = B_Sql+" where B1_ID="+B1_ID;
					Db.Write(B_Sql,B_Tbn);
				}
				// An edit note carrying the editor's name and the current server time is appended
				// to the body before it is saved.
				B2_19 = B2_19+"<br><br><div align=right class=edit>"+LoginName+" 编辑于 "+DateTime.Now+"</div>";
				B_Tbn = "QuaroLin_B2_" + B1_TB;
				B_Sql = "update "+B_Tbn+" set B2_7="+B2_7+",B2_18='"+B2_18+"',B2_19='"+B2_19+"',B2_20='"+B2_20+"'";
					  // Title-related columns change only when B2_4 is non-empty, and B2_17 only
					  // when it is non-empty. Blank values leave the stored ones as they are.
					  if ( B2_4 != "" )
						B_Sql = B_Sql+",B2_2='"+B2_2+"',B2_3='"+B2_3+"',B2_4='"+B2_4+"'";
					  if ( B2_17 != "" ) //关联文档
						B_Sql = B_Sql+",B2_17='"+B2_17+"'";
				B_Sql = B_Sql+" where B2_ID="+B2_ID;
				Db.Write(B_Sql,B_Tbn);
			}
			else //发新贴和回帖
			{
				if ( B_Control == "" )
				{
					//----------------索引
					B_Sql     = "select count(*) as c from QuaroLin_B1_"+B1_TB;
					int i_T   = Db.Max(B_Sql,"QuaroLin_B1");
					// Example: with iMax 200000, iMin 3 and iStep 3, a count of 200000 moves new
					// threads to table "4". Because 4 > 3, iStep becomes 4 and DBN.BBS creates
					// that table set before the values are saved.
					if ( i_T >= iMax )
					{
						iMin = iMin + 1;
						B1_TB        = Convert.ToString(iMin);
						if ( iMin > iStep ) 
						{
							iStep = iMin;
							DBN TableCreator = new DBN();
							TableCreator.BBS(B1_TB);//初始化创建服务器上的版本数据库表
						}
						Config.TableWrite(TableName,iMax,iMin,iStep); //写IDB表参量
					}
				}
				else if ( B_Control == "1" || B_Control == "2" || B_Control == "4" )
				{
					// A reply stores the replied-to post id as its SubID. It takes its thread id
					// from that post's row, and an empty result returns without output.
					SubID = B2_ID;
					B_Tbn         = "QuaroLin_B2_" + B1_TB;
					B_Sql         = "select B1_ID from "+B_Tbn+" where B2_ID="+B2_ID;
					B1_ID         = Db.Read(B_Sql,B_Tbn,"B1_ID");
					if ( B1_ID == "" )
					{
						return;
					}
					//--------
					string B_Str = "";
					if ( B_Control == "4" )
					{
						// For Do "4" with a logged-in user, a reward form is appended to the reply
						// body. Its cost comes from the target post's B2_5 field.
						if ( bLogin )
						{
							string B2_ID_Do4 = Web.ck("B2_ID_Do4");
							if ( IsSafeID(B2_ID_Do4) == false )
								B2_ID_Do4 = "";
							string[] B_Val = new string[5];
							for (int j=0;j<5;j++)
								B_Val[j] = "0";

							B_Val[0] = "";
							B_Tbn    = "QuaroLin_B2_"+B1_TB;
							B_Sql    = "select * from "+B_Tbn+" where B2_ID="+B2_ID_Do4;
							string B_B2_5   = Db.Read(B_Sql,B_Tbn,"B2_5");

							// Example: a B2_5 value of "x,1,10" yields B_Dows "1" and B_Dots "10".
							// Parts not present keep their "0" defaults.
							string[] B_Str2 = B_B2_5.Split(',');
							for (int j=0;j<B_Str2.Length;j++)
							{
								B_Val[j]   = B_Str2[j];
							}
							string B_Dows = B_Val[1].ToString();
							string B_Dots = B_Val[2].ToString();
							//奖赏刷新
							B_Str = "<form name=LL method=post action=SyvaZa.aspx><center><div class=NeedMsg4>";
							B_Str = B_Str + "如果您觉得此贴不错就请奖赏！每次奖赏将花费您"+MoneyType(B_Dows)+" : "+B_Dots+"<br><br>";
							B_Str = B_Str+"<input type=hidden name=A value=\"D3_3\">";
							B_Str = B_Str+"<input type=hidden name=B1_ID value=\""+B1_ID+"\">";
							B_Str = B_Str+"<input type=hidden name=B2_ID value=\""+B2_ID+"\">";
							B_Str = B_Str+"<input type=hidden name=B2_ID_Do4 value=\""+B2_ID_Do4+"\">";
							B_Str = B_Str+"<input type=hidden name=B1_TB value=\""+B1_TB+"\">";
							B_Str = B_Str+"<input type=hidden name=U1_1_Do4 value=\""+LoginName+"\">";
							B_Str = B_Str+"<input type=submit value=\" 马 上 奖 赏 \" class=NeedInput4 >";
							B_Str = B_Str+"</div></center></form>";
							B2_19 = B2_19+B_Str;
						}
					}
					B_Tbn = "QuaroLin_B1_"+B1_TB;
					// Each reply increments the thread's B1_4 counter and the parent post's B2_14
					// counter. It also records the replier in U1_1_2.
					B_Sql = "update "+B_Tbn+" set B1_4=B1_4+1,B1_2='"+B1_2+"',B1_16='"+B1_16+"',U1_1_2='"+LoginName+"' where B1_ID="+B1_ID;
					Db.Write(B_Sql,B_Tbn);
					B_Tbn = "QuaroLin_B2_"+B1_TB;
					B_Sql = "update "+B_Tbn+" set B2_14=B2_14+1 where B2_ID="+B2_ID;
					Db.Write(B_Sql,B_Tbn);
					B_Sql = "select U1_1 from "+B_Tbn+" where B2_ID="+B2_ID;
					// The parent post's author is kept in B1_1_2. Work later receives it as the
					// recipient for a reply.
					B1_1_2  = Db.Read(B_Sql,B_Tbn,"U1_1");
				}
				//----------------写数据库
				B_Tbn = "QuaroLin_B1_"+B1_TB;
				string B_Conn = "";
				dbType B_dbType = 0;
				Road Road      = new Road();
				// Road.Read picks the database type and connection string for this table. For any
				// type other than Access or MSSQL, nothing is inserted.
				Road.Read(B_Tbn,ref B_dbType,ref B_Conn);
				switch(B_dbType)
				{
				case dbType.Access://ACCESS数据库
					MDB Access = new MDB();
					Access.ConnSet = B_Conn;
					if ( B_Control == "" )
					{
						//----------------存父贴
						B_Sql   = "insert into "+B_Tbn+"(B1_TB,NB1_ID,SubID,U1_1,U1_1_2,B1_1,B1_2,B1_3,B1_4,B1_5,B1_6,B1_7,B1_8,B1_9,B1_10,B1_11,B1_12,B1_13,B1_14,B1_15,B1_16) "
									 +"values("+B1_TB+","+NB1_ID+",0,'"+B1_1_1+"','"+B1_1_2+"','"+B1_1+"','"+B1_2+"',"+B1_3+","+B1_4+",'"+B1_5+"',"+B1_6+",'"+B1_7+"','"+B1_8+"','"+B1_9+"','"+B1_10+"','"+B1_11+"','"+B1_12+"','"+B1_13+"','"+B1_14+"',"+B1_15+",'"+B1_16+"')";
						Access.Write(B_Sql);
						B_Sql = "select B1_ID from "+B_Tbn+" where U1_1='"+B1_1_1+"' order by B1_ID DESC ";  
						// Access gives no new id, so the thread id is read back as the highest
						// B1_ID by this author. This relies on the first row of the descending
						// order being the insert just made.
						B1_ID = Access.Read(B_Sql,"B1_ID");
					}
					//
					B_Tbn   = "QuaroLin_B2_"+B1_TB;
					B_Sql   = "insert into "+B_Tbn+"( B1_ID,B1_TB,SubID,NB1_ID,F1_ID,F1_TB,A1_ID,A1_TB,T1_ID,T1_TB,U1_1,B2_1,B2_2,B2_3,B2_4,B2_5,B2_6,B2_7,B2_8,B2_9,B2_10,B2_11,B2_12,B2_13,B2_14,B2_15,B2_16,B2_17,B2_18,B2_19,B2_20) "
								 +"values("+B1_ID+","+B1_TB+","+SubID+","+NB1_ID+",'"+B2_1_1+"','"+B2_1_2+"','"+B2_1_3+"','"+B2_1_4+"','"+B2_1_5+"','"+B2_1_6+"','"+B1_1_1+"','"+B2_1+"','"+B2_2+"','"+B2_3+"','"+B2_4+"','"+B2_5+"','"+B2_6+"',"+B2_7+",'"+B2_8+"','"+B2_9+"',"+B2_10+","+B2_11+","+B2_12+",'"+B2_13+"',"+B2_14+",'"+B2_15+"','"+B2_16+"','"+B2_17+"','"+B2_18+"','"+B2_19+"','"+B2_20+"')";
					Access.Write(B_Sql);
					// For a reply, B1_ID is the id looked up earlier. For a new thread, it is the
					// id just read back.
					B_Sql   = "select B2_ID from "+B_Tbn+" where U1_1='"+B1_1_1+"' and B1_ID="+B1_ID+" order by B2_ID DESC ";  
					B2_ID   = Access.Read(B_Sql,"B2_ID");
					break;
				case dbType.MSSQL://SQL数据库
					MS_SQL MS_SQL = new MS_SQL();
					MS_SQL.ConnSet = B_Conn;
					if ( B_Control == "" )
					{
						//----------------存父贴
						B_Sql = "insert into "+B_Tbn+"(B1_TB,NB1_ID,SubID,U1_1,U1_1_2,B1_1,B1_2,B1_3,B1_4,B1_5,B1_6,B1_7,B1_8,B1_9,B1_10,B1_11,B1_12,B1_13,B1_14,B1_15,B1_16) "
							+"values("+B1_TB+","+NB1_ID+",0,'"+B1_1_1+"','"+B1_1_2+"','"+B1_1+"','"+B1_2+"',"+B1_3+","+B1_4+",'"+B1_5+"',"+B1_6+",'"+B1_7+"','"+B1_8+"','"+B1_9+"','"+B1_10+"','"+B1_11+"','"+B1_12+"','"+B1_13+"','"+B1_14+"',"+B1_15+",'"+B1_16+"')";
						// For SQL Server, Write_Ref_NewID returns the new row's id directly, so no
						// read-back query is needed.
						B1_ID = MS_SQL.Write_Ref_NewID(B_Sql);
					}
					//
					B_Tbn = "QuaroLin_B2_"+B1_TB;
					B_Sql = "insert into "+B_Tbn+"( B1_ID,B1_TB,SubID,NB1_ID,F1_ID,F1_TB,A1_ID,A1_TB,T1_ID,T1_TB,U1_1,B2_1,B2_2,B2_3,B2_4,B2_5,B2_6,B2_7,B2_8,B2_9,B2_10,B2_11,B2_12,B2_13,B2_14,B2_15,B2_16,B2_17,B2_18,B2_19,B2_20) "
						   +"values("+B1_ID+","+B1_TB+","+SubID+","+NB1_ID+",'"+B2_1_1+"','"+B2_1_2+"','"+B2_1_3+"','"+B2_1_4+"','"+B2_1_5+"','"+B2_1_6+"','"+B1_1_1+"','"+B2_1+"','"+B2_2+"','"+B2_3+"','"+B2_4+"','"+B2_5+"','"+B2_6+"',"+B2_7+",'"+B2_8+"','"+B2_9+"',"+B2_10+","+B2_11+","+B2_12+",'"+B2_13+"',"+B2_14+",'"+B2_15+"','"+B2_16+"','"+B2_17+"','"+B2_18+"','"+B2_19+"','"+B2_20+"')";
					B2_ID = MS_SQL.Write_Ref_NewID(B_Sql);
					break;
				}
			}
			//----------------
			Bak(B1_TB,B2_ID,B_BakData,B_Control);
			if ( B_Control != "3" )
			{
				// Edits skip Work. iMoney is filled by ref and passed on in the redirect's Money
				// parameter.
				Work(NB1_ID,B1_ID,B1_TB,B_Edit,B2_18,B_Edit=="2"?B1_1_2:LoginName,ref iMoney);
			}
			Web.GoTo("SyvaZa.aspx?A=D2_4&NB1_ID="+NB1_ID+"&Money="+iMoney+"&B1_ID="+B1_ID+"&B1_TB="+B1_TB+"&B2_7="+B2_7);
		}

		/// <summary>
		/// Returns true for null, empty, or a string made only of the ASCII digits 0 to 9.
		/// Examples: "123" gives true, "12a" gives false, and "" gives true.
		/// </summary>
		private static bool IsSafeID(string Value)
		{
			if ( Value == null )
				return true;
			foreach ( char c in Value )
			{
				if ( c < '0' || c > '9' )
					return false;
			}
			return true;
		}
	}
}
