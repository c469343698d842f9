/*
 * Builds one record's display page and runs the poll tied to it: listing the poll, casting votes,
 * listing voters and storing a new poll record. Check_ReadOne checks the numeric IDs, login and
 * permission, reads one row from a numbered QuaroLin_B2 table, fills a template by replacing
 * {--Name--} tokens, and cuts out sub-templates that sit between paired markers. It then hands the
 * list section to Read. Poll rows live in numbered QuaroLin_T1 tables: T1_3 holds the
 * comma-separated options and T1_4 holds the ballots as "option,user" pairs joined by "|". Send_TP
 * writes a new poll row, VotePage renders a poll from those strings, Vote prepends the current
 * user's ballots to T1_4, and VoteUser lists who chose one option.
 */
using System;
using EvviTor;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace SyvaZa
{
	public partial class SyvaZa : System.Web.UI.Page
	{
		/// <summary>
		/// Both IDs must be all digits before they are concatenated into the table name and the SQL
		/// text. An empty or non-numeric value returns without writing anything.
		/// </summary>
		public void Check_ReadOne(string B2_ID,string B1_TB)
		{
			User U=new User();
			if(!U.Online(LoginName,""))return;
			if(B2_ID==""||B1_TB=="")return;
			if(!Regex.IsMatch(B2_ID??"","^[0-9]+$")||!Regex.IsMatch(B1_TB??"","^[0-9]+$"))return;
			Web Web=new Web();
			Str Str=new Str();
			Config Config=new Config();
			Potence P=new Potence();
			// The results of both lookups are kept because b1 is also passed to Read further down.
			bool b1=P.IsNull(LoginName,"68");
			bool b2=P.IsNull(LoginName,"72");
			// The alert and redirect happen only when both lookups are true and LoginName is not
			// found in the list that Config.Read returns.
			if(b2)
			{
				if(b1&&!Str.IsIn(LoginName,Config.Read("73")))
				{
					Web.Write("<script>alert('没有权限！')</script>");
					Web.GoTo("SyvaZa.aspx");
				}
			}
			//文章浏览
			bool B_BZ,B_AD;
			StringBuilder Tree=new StringBuilder();
			string HTM;//页面总模版内容
			string NBSID="";//类别允许的ID范围
			// DB.Read fills Word by position, in the order of the column list below. Only indexes
			// 0 to 29 are used, and every slot starts as "" so that a missing row leaves empty
			// strings instead of nulls.
			string[] Word=new string[32];//需抓取数据的字段数组
			for (int i=0;i<32;i++){Word[i]="";}
			DB DB=new DB();
			string TabName="QuaroLin_B2_"+B1_TB;//数据库表名
			//##########从数据库获取###########
			string strSQL="select * from "+TabName+" where B2_ID="+B2_ID+" and B2_6<>'0' and B2_7<>9";
			DB.Read(strSQL,TabName,"B1_ID,B2_1,B2_2,B2_3,B2_4,B2_5,B2_6,B2_7,B2_8,B2_9,B2_10,B2_11,B2_12,B2_13,B2_14,B2_15,B2_16,B2_17,B2_18,B2_19,B2_20,A1_ID,A1_TB,F1_ID,F1_TB,T1_ID,T1_TB,SubID,NB1_ID,U1_1",ref Word);
			string B1_ID=Word[0].ToString();string B2_1=Word[1].ToString();string B2_2=Word[2].ToString();string B2_3=Word[3].ToString();
			string B2_4=Word[4].ToString();string B2_5=Word[5].ToString();string B2_6=Word[6].ToString();string B2_7=Word[7].ToString();
			string B2_8=Word[8].ToString();string B2_9=Word[9].ToString();string B2_10=Word[10].ToString();string B2_11=Word[11].ToString();
			string B2_12=Word[12].ToString();string B2_13=Word[13].ToString();string B2_14=Word[14].ToString();string B2_15=Word[15].ToString();
			string B2_16=Word[16].ToString();string B2_17=Word[17].ToString();string B2_18=Word[18].ToString();string B2_19=Word[19].ToString();
			string B2_20=Word[20].ToString();string A1_ID=Word[21].ToString();string A1_TB=Word[22].ToString();string F1_ID=Word[23].ToString();
			string F1_TB=Word[24].ToString();string T1_ID=Word[25].ToString();string T1_TB=Word[26].ToString();string SubID=Word[27].ToString();
			string NB1_ID=Word[28].ToString();
			string U1_1=Word[29].ToString();
			// An empty B1_ID means no row matched. Web.WriteEnd is called at that point, before
			// any template is read.
			if(B1_ID==""){Web.WriteEnd();}
			NB NB=new NB();
			string Sort=NB.Read(NB1_ID,"NB1_1");
			string SortName=NB.Read(NB1_ID,"NB1_2");
			B_BZ=P.IsBZ(LoginName,NB1_ID);
			B_AD=P.IsAD(LoginName,NB1_ID);
			// The current NB1_ID comes first, followed by whatever SubID_All returns, and the
			// trailing comma is trimmed. For example, "5" with "7,8," becomes "5,7,8", and "5"
			// with "" becomes "5".
			string ChildID=NB1_ID+","+NB.SubID_All(NB1_ID);
			ChildID=ChildID.TrimEnd(',');
			string SID=NB.SID(NB1_ID);
			string ParentID=NB.ParentID(NB1_ID);
			string ParentSort=NB.Read(ParentID,"NB1_1");
			string ParentName=NB.Read(ParentID,"NB1_2");
			MB MB=new MB();
			string MB1_ID="0";//文章模版ID
			string MB1_USE="";
			HTM="";
			// Template "0" of mbType.Share is passed through Begin and written before the
			// navigation template, so it opens the page.
			MB.Read(mbType.Share,MB1_ID,lan_Type,Style,ref HTM,ref MB1_USE);
			Web.Write(Begin(HTM));
			//读栏目
			string MB_NB1_ID="21";//群组导航模版ID
			string HTM_NB="";string MB_NB1_USE="";
			MB.Read(mbType.BBS,MB_NB1_ID,lan_Type,Style,ref HTM_NB,ref MB_NB1_USE);
			HTM_NB=HTM_NB.Replace("{--B2_ID--}",B2_ID);
			string URL="SyvaZa.aspx?A=D2_3";
			// MB_NB1_USE is a comma list of token names. Only the tokens it names are substituted,
			// so the NB list builders run only when the template asks for them.
			string[] Code=MB_NB1_USE.Split(',');
			int LengthMax=Code.Length;
			for (int i=0; i<LengthMax; i++)
			{
				switch(Code[i].ToString())
				{
					case "Sort":
						HTM_NB=HTM_NB.Replace("{--Sort--}",Sort);
						break;
					case "SortName":
						HTM_NB=HTM_NB.Replace("{--SortName--}",SortName);
						break;
					case "SortID":
						HTM_NB=HTM_NB.Replace("{--SortID--}",NB1_ID);
						break;
					case "SID":
						HTM_NB=HTM_NB.Replace("{--SID--}",SID);
						break;
					case "Parent":
						HTM_NB=HTM_NB.Replace("{--Parent--}",ParentSort);
						break;
					case "NameParent":
						HTM_NB=HTM_NB.Replace("{--NameParent--}",ParentName);
						break;
					case "ParentID":
						HTM_NB=HTM_NB.Replace("{--ParentID--}",ParentID);
						break;
					case "NameList":
						HTM_NB=HTM_NB.Replace("{--NameList--}",NB.List(NB1_ID,URL,"one",CssUrl).ToString());
						break;
					case "NameListParent":
						HTM_NB=HTM_NB.Replace("{--NameListParent--}",NB.List(ParentID,URL,"two",CssUrl).ToString());
						break;
					case "RootNameList":
						HTM_NB=HTM_NB.Replace("{--RootNameList--}",NB.ListRoot(Sort,URL,"Root",CssUrl).ToString());
						break;
					case "ListMyID":
						HTM_NB=HTM_NB.Replace("{--ListMyID--}",NB.ListMyNB(Sort,U.ReadCache(LoginName,"U2_13"),URL,"MyID",CssUrl).ToString());
						break;
					default:break;
				}
			}
			// These five tokens are replaced unconditionally, whatever MB_NB1_USE lists.
			HTM_NB=HTM_NB.Replace("{--B1_TB--}",B1_TB);
			HTM_NB=HTM_NB.Replace("{--B1_ID--}",B1_ID);
			HTM_NB=HTM_NB.Replace("{--CssUrl--}",CssUrl);
			HTM_NB=HTM_NB.Replace("{--NB1_ID--}",NB1_ID);
			HTM_NB=HTM_NB.Replace("{--SubID--}",SubID);
			//分享到所有人common目录下
			if(Str.IsIn("Share_All",MB_NB1_USE))
			{
				string HTM_Share_All="";
				string Code_Share_All="";
				MB.Read(mbType.Share,"1",lan_Type,Style,ref HTM_Share_All,ref Code_Share_All);
				HTM_NB=HTM_NB.Replace("{--Share_All--}",HTM_Share_All);
			}
			//分享到自己的目录
			if(Str.IsIn("Share",MB_NB1_USE))
			{
				string HTM_Share="";
				string Code_Share="";
				MB.Read(mbType.BBS,"0",lan_Type,Style,ref HTM_Share,ref Code_Share);
				HTM_NB=HTM_NB.Replace("{--Share--}",HTM_Share);
			}
			HTM_NB=HTM_NB.Replace("{--CssUrl--}",CssUrl);
			Regex RegSplit;
			//-------------分离出IsRoot-----------
			RegSplit=new Regex("{--IsRoot--}");
			// Regex.Split on a marker that appears twice gives three parts: before, between and
			// after. With "a{--IsRoot--}b{--IsRoot--}c" the middle part "b" is kept only when
			// NB1_ID differs from SID. With fewer than two markers the template is left untouched.
			string[] IsRootHTML=RegSplit.Split(HTM_NB);
			if(IsRootHTML.Length>2)
			{
				Tree.Length=0;
				Tree.Append(IsRootHTML[0]);
				if(NB1_ID!=SID)
				{Tree.Append(IsRootHTML[1]);}
				Tree.Append(IsRootHTML[2]);
				HTM_NB=Tree.ToString();
			}
			//投票模版
			string VotePage="";
			RegSplit=new Regex("{--VotePage--}");
			// The text between the two VotePage markers is lifted out as its own template and
			// replaced by a single {--VoteHTML--} placeholder. The Act, Ag and Code sections below
			// follow the same pattern with their own placeholders, and all four templates are
			// passed to Read.
			string[] VoteHTML=RegSplit.Split(HTM_NB);
			if(VoteHTML.Length>2)
			{

				VotePage=VoteHTML[1].ToString();
				HTM_NB=VoteHTML[0]+"{--VoteHTML--}"+VoteHTML[2];
			}
			//活动模版
			string ActPage="";
			RegSplit=new Regex("{--ActPage--}");
			string[] ActHTML=RegSplit.Split(HTM_NB);
			if(ActHTML.Length>2)
			{

				ActPage=ActHTML[1].ToString();
				HTM_NB=ActHTML[0]+"{--ActHTML--}"+ActHTML[2];
			}
			//报名模版
			string AgPage="";
			RegSplit=new Regex("{--AgPage--}");
			string[] AgHTML=RegSplit.Split(HTM_NB);
			if(AgHTML.Length>2)
			{

				AgPage=AgHTML[1].ToString();
				HTM_NB=AgHTML[0]+"{--AgHTML--}"+AgHTML[2];
			}
			//邀请码模版
			string CodePage="";
			RegSplit=new Regex("{--CodePage--}");
			string[] CodeHTML=RegSplit.Split(HTM_NB);
			if(CodeHTML.Length>2)
			{

				CodePage=CodeHTML[1].ToString();
				HTM_NB=CodeHTML[0]+"{--CodeHTML--}"+CodeHTML[2];
			}
			//-------------分离出{--SendFast--}条件区-----------
			RegSplit=new Regex("{--SendFast--}");
			// The text between the SendFast markers is always dropped from this page. Only the
			// parts outside the markers are kept.
			string[] SendFastHTML=RegSplit.Split(HTM_NB);
			if(SendFastHTML.Length>2)
			{
				Tree.Length=0;
				Tree.Append(SendFastHTML[0]);
				Tree.Append(SendFastHTML[2]);
				HTM_NB=Tree.ToString();
			}
			//-------------分离出{--List--}文章循环-----------
			RegSplit=new Regex("{--List--}");
			// The middle part of the List markers is the per-item template, which Read fills from
			// the fields of the row read above. Its output replaces the whole marked region.
			string[] ListHTML=RegSplit.Split(HTM_NB);
			if(ListHTML.Length>2)
			{
				string NB1_IDS;
				if(Sort!="")
				{
					string Child;
					Child=NB1_ID+","+NB.SubID_All(NB1_ID);
					Child=Child.TrimEnd(',');
					NB1_IDS=Child;
				}
				else
				{
					NB1_IDS=NB1_ID+","+NB.SubID_All(NB1_ID);
					NB1_IDS=NB1_IDS.TrimEnd(',');
				}
				Tree.Length=0;
				Tree.Append(ListHTML[0]);
				string HTM_List=ListHTML[1].ToString();
				string Section=HTM_List;//模版切片
				Section=Section.Replace("{--Type--}",B2_5);
				Section=Section.Replace("{--B1_ID--}",B1_ID);
				Section=Section.Replace("{--B2_ID--}",B2_ID);
				Section=Section.Replace("{--B1_TB--}",B1_TB);
				Section=Section.Replace("{--CssNo--}","1");
				string Vote="";
				//模拟数据库文章列表
				Tree.Append(Read(b1,B_BZ,B_AD,NBSID,VotePage,ActPage,AgPage,CodePage,HTM_List,MB_NB1_USE,ref Vote,U1_1
					,B1_ID,B1_TB,T1_ID,T1_TB,F1_ID,F1_TB,A1_ID,A1_TB
					,NB1_ID,B2_ID,SubID,B2_1,B2_2,B2_3,B2_4,B2_5,B2_6,B2_9,B2_13,B2_14,B2_16,B2_17,B2_18,B2_19,B2_20));
				Tree.Append(ListHTML[2]);
				HTM_NB=Tree.ToString();
				// {--Subject--} is filled from B2_18 after the list is inserted, so the token is
				// replaced in the list output as well. {--Hit--} is blanked.
				HTM_NB=HTM_NB.Replace("{--Subject--}",B2_18);
				HTM_NB=HTM_NB.Replace("{--Hit--}","");
			}
			Web.Write(HTM_NB);
			// The closing output is built from BeginTime and is written after the page body.
			Web.Write(Web.End(BeginTime));
		}

		/// <summary>
		/// The method skips BeginDr rows and then fills the template for each following row until
		/// EndDr is reached or the reader runs out. For example, BeginDr=20 and EndDr=40 render
		/// rows 21 to 40 when they exist. The StringBuilder is returned as object.
		/// </summary>
		private object Check_List_SQL(string HTM,string Code2_5,string strSQL,int BeginDr,int EndDr,string dbConn)
		{
			StringBuilder NewSSS=new StringBuilder();
			using(SqlConnection MyConnection=new SqlConnection(dbConn)) 
			{
				SqlCommand myCommand = new SqlCommand(strSQL);
				myCommand.Connection = MyConnection;
				myCommand.Connection.Open();
				SqlDataReader myReader;
				myReader = myCommand.ExecuteReader();
				// These skipped reads discard rows on the client side. The query itself is not
				// limited, so every earlier row is still fetched.
				for (int i=0; i<BeginDr; i++)
				{myReader.Read();}
				for (int ii=BeginDr; ii<EndDr; ii++)
				{
					if(myReader.Read())
					{
						// Only {--B2_ID--} is replaced here. The remaining fields go to List
						// together with fixed "" and "0" values for the arguments that this
						// listing does not use.
						string Row=HTM.Replace("{--B2_ID--}",myReader["B2_ID"].ToString());
						NewSSS.Append(List(Row,Code2_5,myReader["NB1_ID"].ToString(),myReader["U1_1"].ToString(),
							"",myReader["B1_TB"].ToString(),myReader["B1_ID"].ToString(),
							myReader["B2_1"].ToString(),"","0","0",
							myReader["B2_6"].ToString(),"0","",
							myReader["B2_16"].ToString(),myReader["B2_17"].ToString(),myReader["B2_18"].ToString(),
							myReader["B2_12"].ToString(),""));
					
					}
				}
				myCommand.Connection.Close();
				MyConnection.Close();
			}
			return NewSSS;
		}
		/// <summary>
		/// This is the OleDb counterpart of Check_List_SQL, with the same skip-then-take paging and
		/// the same List arguments, for a connection string handled by OleDbConnection.
		/// </summary>
		private object Check_List_MDB(string HTM,string Code2_5,string strSQL,int BeginDr,int EndDr,string dbConn)
		{
			StringBuilder NewSSS=new StringBuilder();
			using(OleDbConnection MyConnection=new OleDbConnection(dbConn)) 
			{
				OleDbCommand myCommand = new OleDbCommand(strSQL);
				myCommand.Connection = MyConnection;
				myCommand.Connection.Open();
				OleDbDataReader myReader;
				myReader = myCommand.ExecuteReader();
				for (int i=0; i<BeginDr; i++)
				{myReader.Read();}
				for (int ii=BeginDr; ii<EndDr; ii++)
				{
					if(myReader.Read())
					{
						string Row=HTM.Replace("{--B2_ID--}",myReader["B2_ID"].ToString());
						NewSSS.Append(List(Row,Code2_5,myReader["NB1_ID"].ToString(),myReader["U1_1"].ToString(),
							"",myReader["B1_TB"].ToString(),myReader["B1_ID"].ToString(),
							myReader["B2_1"].ToString(),"","0","0",
							myReader["B2_6"].ToString(),"0","",
							myReader["B2_16"].ToString(),myReader["B2_17"].ToString(),myReader["B2_18"].ToString(),
							myReader["B2_12"].ToString(),""));
					
					}
				}
				myCommand.Connection.Close();
				MyConnection.Close();
			}
			return NewSSS;
		}

		//发送文章到内容表
		public void Send_TP(string U1_1,ref string T1_ID,ref string T1_TB)
		{
			Web P=new Web();
			Str Str=new Str();
			DB DB=new DB();
			StringBuilder Text=new StringBuilder();
			DateTime dtNow=DateTime.Now;
			string SQLString;
			string T1_1=P.cfm("T1_1");
			string T1_2=P.cfm("T1_2");
			// T1_2 and T1_11 are converted with Str.ConvertToHTM before Str.Sub cuts them to 250.
			// The limit therefore applies to the converted text.
			T1_2=Str.ConvertToHTM(T1_2);
			T1_2=Str.Sub(T1_2,250);
			string T1_3=Str.ConvertToHTM(P.cfm("T1_3"));
			//处理多余空间
			string[] NewStr=T1_3.Split(',');
			int LengthMax=NewStr.Length;
			for (int i=0; i<LengthMax; i++)
			{
				string NewTemp=NewStr[i].ToString();
				if(NewTemp!="")
				{Text.Append(NewTemp).Append(",");}
			}
			T1_3=Text.ToString().TrimEnd(',');
			Text.Length=0;
			string T1_4="";
			string T1_5=P.cfm("T1_5");
			string T1_6=P.cfm("T1_6");
			string T1_7="";
			BBS Act=new BBS();
			// PowerSet receives T1_5 and T1_7 by reference, so both may be rewritten before they
			// are stored.
			Act.PowerSet("T1_5",ref T1_5,ref T1_7);
			string T1_8=P.cfm("T1_8");
			string T1_9=P.cfm("T1_9");
			string T1_10=P.cfm("T1_10");
			// T1_10 arrives as a number of days and is stored as the deadline, now plus those
			// days. A non-numeric or out-of-range value makes Convert.ToInt16 throw.
			int T1_10_s=Convert.ToInt16(T1_10);
			T1_10=DateTime.Now.AddDays(T1_10_s).ToString();
			string T1_11=P.cfm("T1_11");
			T1_11=Str.ConvertToHTM(T1_11);
			T1_11=Str.Sub(T1_11,250);
			Config Config=new Config();
			string ConfigKEY="25";//配置KEY
			int TopNum=200000;int OldNum=0;int UseNumber=0;
			// Config key "25" stores the row limit per table (TopNum), the table currently in use
			// (OldNum) and the highest table number reached (UseNumber). The defaults of 200000, 0
			// and 0 stay in place only if TableRead does not overwrite them.
			Config.TableRead(ConfigKEY,ref TopNum,ref OldNum,ref UseNumber);
			T1_TB=OldNum.ToString();
			SQLString="select count(*) as c from QuaroLin_T1_"+T1_TB;
			int nCounts=DB.Max(SQLString,"QuaroLin_T1");
			// When the current table holds TopNum rows or more, writing moves to the next number.
			// For example, OldNum 3 with UseNumber 3 becomes table 4, UseNumber becomes 4, and
			// DBN.T1("4") runs once. The new counters are saved so that later calls write to table
			// 4.
			if((nCounts)>=TopNum)
			{
				OldNum++;
				T1_TB=OldNum.ToString();
				if(OldNum>UseNumber)
				{
					UseNumber=OldNum;
					DBN DBN=new DBN();
					DBN.T1(T1_TB);
				}
				Config.TableWrite(ConfigKEY,TopNum,OldNum,UseNumber);
			}
			string TB="QuaroLin_T1_"+T1_TB;
			//取得需要接受信息的表连接
			string ConnSet="";
			dbType baseKey=0;
			Road R=new Road();
			// Road.Read looks up, by table name, which database type and connection string serve
			// that table. The insert then goes to that connection, not to the default one.
			R.Read(TB,ref baseKey,ref ConnSet);
			switch(baseKey)
			{
				case dbType.Access:
					MDB MDB=new MDB();
					MDB.ConnSet=ConnSet;
					//文章池表数据写入
					SQLString="insert into "+TB+"(T1_TB,U1_1,T1_1,T1_2,T1_3,T1_4,T1_5,T1_6,T1_7,"+
						"T1_8,T1_9,T1_10,T1_11) values("+T1_TB+",'"+U1_1.Replace("'","''")+
						"','"+T1_1.Replace("'","''")+"','"+T1_2.Replace("'","''")+"','"+T1_3.Replace("'","''")+"','"+
						T1_4.Replace("'","''")+"','"+T1_5.Replace("'","''")+"','"+T1_6.Replace("'","''")+"','"+T1_7.Replace("'","''")+"','"+
						T1_8.Replace("'","''")+"','"+T1_9.Replace("'","''")+"','"+T1_10.Replace("'","''")+"','"+T1_11.Replace("'","''")+"')";
					MDB.Write(SQLString);
					//---返回文章ID---
					SQLString="select T1_ID from "+TB+" where U1_1='"+U1_1.Replace("'","''")+"' order by T1_ID DESC ";
					T1_ID=MDB.Read(SQLString,"T1_ID");
					break;
				case dbType.MSSQL:
					MS_SQL MS_SQL=new MS_SQL();
					MS_SQL.ConnSet=ConnSet;
					//文章池表数据写入
					SQLString="insert into "+TB+"(T1_TB,U1_1,T1_1,T1_2,T1_3,T1_4,T1_5,T1_6,T1_7,"+
						"T1_8,T1_9,T1_10,T1_11) values("+T1_TB+",'"+U1_1.Replace("'","''")+
						"','"+T1_1.Replace("'","''")+"','"+T1_2.Replace("'","''")+"','"+T1_3.Replace("'","''")+"','"+
						T1_4.Replace("'","''")+"','"+T1_5.Replace("'","''")+"','"+T1_6.Replace("'","''")+"','"+T1_7.Replace("'","''")+"','"+
						T1_8.Replace("'","''")+"','"+T1_9.Replace("'","''")+"','"+T1_10.Replace("'","''")+"','"+T1_11.Replace("'","''")+"')";
					//---写新ID回存---
					T1_ID=MS_SQL.Write_Ref_NewID(SQLString);
					break;
				default:break;
			}
		}

		//投票循环
		public string VotePage(string T1_ID,string T1_TB,string VoteHTML,string LoginName,string NB1_ID)
		{
			DB DB=new DB();
			StringBuilder Text=new StringBuilder();
			string VoteSubmit;
			string VoteLook;
			string VoteItem;
			string VoteItemHTML;
			string VoteP;
			string VoteTB;
			string SQLString;
			string VoteType;
			string Vote;
			string VoteText;
			string Voter;
			string VoterNo;
			string VoteNo;
			string VoteFrozen;
			string Err_Power;
			string VoteAfterRead="N";
			DateTime dtNow=DateTime.Now;
			DateTime VoteTime;
			int AddVote=0;
			int LengthMax=0;
			string U1_1,T1_1,T1_3,T1_5,T1_6,T1_7;
			string T1_2="",T1_4="",T1_8="",T1_9="",T1_10="",T1_11="";
			//初始化数组
			string[] Info=new string[13];
			for (int j=0;j<13;j++){Info[j]="";}
			VoteSubmit=VoteHTML;
			VoteItem="";
			VoteItemHTML="";
			VoteP="";
			VoteLook="";
			//-------------分离取出投票表单-----------
			Regex RegSplit=new Regex("{--VoteSubmit--}");
			string[] VoteSubmitHTML=RegSplit.Split(VoteSubmit);
			// The form is held in VoteP and a {--VoteSubmit--} placeholder takes its place. The
			// form comes back at the end only if VoteP has not been cleared by then.
			if(VoteSubmitHTML.Length>2)
			{
				VoteP=VoteSubmitHTML[1].ToString();
				VoteP=VoteP.Replace("{--T1_ID--}",T1_ID);
				VoteP=VoteP.Replace("{--T1_TB--}",T1_TB);
				VoteSubmit=VoteSubmitHTML[0]+"{--VoteSubmit--}"+VoteSubmitHTML[2];
			}
			//-------------分离出投票结果样式-----------
			RegSplit=new Regex("{--VoteLook--}");
			string[] VoteLookHTML=RegSplit.Split(VoteSubmit);
			if(VoteLookHTML.Length>2)
			{
				VoteLook=VoteLookHTML[1].ToString();
				VoteSubmit=VoteLookHTML[0]+"{--VoteLook--}"+VoteLookHTML[2];
			}
			//-------------分离出循环票-----------
			RegSplit=new Regex("{--VoteList--}");
			string[] VoteListHTML=RegSplit.Split(VoteSubmit);

			// When there is no VoteList section, no row is read. In that case the T1 fields stay
			// "" and only the header tokens below are filled.
			if(VoteListHTML.Length>2)
			{
				Text.Append(VoteListHTML[0]);
				VoteTB="QuaroLin_T1_"+T1_TB;
				SQLString="select * from "+VoteTB+" where T1_ID="+T1_ID;
				DB.Read(SQLString,VoteTB,"U1_1,T1_1,T1_2,T1_3,T1_4,T1_5,T1_6,T1_7,T1_8,T1_9,T1_10,T1_11",ref Info);
				U1_1=Info[0].ToString();T1_1=Info[1].ToString();T1_2=Info[2].ToString();T1_3=Info[3].ToString();T1_4=Info[4].ToString();
				T1_5=Info[5].ToString();T1_6=Info[6].ToString();T1_7=Info[7].ToString();T1_8=Info[8].ToString();T1_9=Info[9].ToString();
				T1_10=Info[10].ToString();T1_11=Info[11].ToString();
				//过滤权限
				Potence P=new Potence();
				//比较发布者
				if(P.IsNull(LoginName,"68")&&!P.IsBZ(LoginName,NB1_ID)&&!P.IsAD(LoginName,NB1_ID))
				{
					string c1="";
					Err_Power="";
					BBS BBS=new BBS();
					BBS.CK(LoginName,U1_1,T1_5,T1_6,T1_7,ref Err_Power,ref c1);
					if(Err_Power!="Y")
					{
						NB NB=new NB();
						Str Str=new Str();
						//取得审核模版字段
						string NB_Key="11";
						//审核模版是否被采用
						string NB_MB11_USE=NB.Read2(NB1_ID,NB_Key,"NB2_4");
						//哪些审核类型被注销
						string NB_CODE11=NB.Read2(NB1_ID,NB_Key,"NB2_5");
						//如果匹配的话
						if(NB_MB11_USE=="Y"&&!Str.IsIn(LoginName,NB_CODE11))
						{
							//输出审核区
							Web Web=new Web();
							Web.Write(c1);
							return "";
						}
					}
				}
				// T1_1 "1" renders the options as checkboxes (multiple choice). Any other value
				// renders radio buttons.
				VoteType=" radio ";
				if(T1_1=="1")
				{VoteType=" checkbox ";}
				string[] NewStr=new string[2];
				//撰写投票内容
				string[] Word_Vote=T1_3.Split(',');
				string[] Word_User=T1_4.Split('|');
				int RowNo=0;
				int BarNo=0;
				// LengthMax is the number of ballots, not of options. An empty T1_4 still splits
				// into one empty entry, so LengthMax is 1 here and is reset to 0 for {--VoteMax--}
				// below.
				LengthMax=Word_User.Length;
				int LengthW=Word_Vote.Length;
				// When T1_8 is "1", results stay hidden until the current user appears as a voter
				// in any ballot. VoteAfterRead records whether that has happened.
				if(T1_8=="1")
				{
					for (int i2=0; i2<LengthMax; i2++)
					{
						Vote=Word_User[i2].ToString();
						if(Vote!="")
						{
							NewStr=Vote.Split(',');
							if(NewStr.Length>1)
							{
								Voter=NewStr[1].ToString();
								if(Voter==LoginName)
								{
									VoteAfterRead="Y";
									break;
								}
							}
						}
					}
				}
				// When T1_9 is "0", the results block is removed. It is also removed while results
				// are hidden for a user who has not voted yet.
				if(T1_9=="0")
				{VoteLook="";}
				if(T1_8=="1"&&VoteAfterRead=="N")
				{VoteLook="";}
				VoteItemHTML=VoteListHTML[1].ToString().Replace("{--VoteLook--}",VoteLook);
				for (int i3=0; i3<LengthW; i3++)
				{
					VoteItem=VoteItemHTML;
					int SICK=0;
					VoteText=Word_Vote[i3].ToString();
					VoteNo=i3.ToString();
					VoteFrozen="";
					// RowNo counts options from 1. BarNo runs 1 to 20 and then wraps to 0, giving
					// 1 to 20, 0, 1, and so on.
					BarNo++;
					RowNo++;
					if(BarNo>20)
					{BarNo=0;}
					VoteItem=VoteItem.Replace("{--No--}",RowNo.ToString());
					VoteItem=VoteItem.Replace("{--BarNo--}",BarNo.ToString());
					VoteItem=VoteItem.Replace("{--VoteNo--}",VoteNo);
					VoteItem=VoteItem.Replace("{--VoteText--}",VoteText);
					VoteItem=VoteItem.Replace("{--VoteType--}",VoteType);
					// Hidden results show "????" in place of counts and a width of 1. No ballot is
					// counted, so AddVote stays 0 for this user.
					if(T1_8=="1"&&VoteAfterRead=="N")
					{
						VoteItem=VoteItem.Replace("{--Disabled--}",VoteFrozen);
						VoteItem=VoteItem.Replace("{--VoteNum--}","????");
						VoteItem=VoteItem.Replace("{--VoteP--}","????");
						VoteItem=VoteItem.Replace("{--VoteWidth--}","1");
						Text.Append(VoteItem);
					}
					else
					{
						// Each ballot whose option number equals this row's index is counted in
						// SICK. A ballot by the current user also disables this option and
						// increases AddVote.
						for (int i4=0; i4<LengthMax; i4++)
						{
							Vote=Word_User[i4].ToString();
							if(Vote!="")
							{
								NewStr=Vote.Split(',');
								if(NewStr.Length>1)
								{
									VoterNo=NewStr[0].ToString();
									Voter=NewStr[1].ToString();
									if(VoterNo==VoteNo)
									{
									SICK++;
									if(Voter==LoginName)
									{VoteFrozen=" Disabled ";AddVote++;}
									}
								}
							}
						}
						// The percentage is taken of all ballots and uses integer division. For
						// example, 3 of 8 ballots give 37, and the bar width is doubled to 74.
						int v_P=SICK*100/LengthMax;
						int v_PP=v_P*2;
						VoteItem=VoteItem.Replace("{--Disabled--}",VoteFrozen);
						VoteItem=VoteItem.Replace("{--VoteNum--}",SICK.ToString());
						VoteItem=VoteItem.Replace("{--VoteP--}",v_P.ToString());
						VoteItem=VoteItem.Replace("{--VoteWidth--}",v_PP.ToString());
						Text.Append(VoteItem);
					}
				}
				Text.Append(VoteListHTML[2]);
				VoteSubmit=Text.ToString();
				// The form is hidden after a single-choice vote, after votes on every option, or
				// once the deadline in T1_10 has passed. Convert.ToDateTime throws if T1_10 cannot
				// be parsed.
				if(T1_1=="0"&&AddVote>0)
				{VoteP="";}
				else if(AddVote==LengthW)//投票完成全部
				{VoteP="";}
				else
				{
					//截至投票
					VoteTime=Convert.ToDateTime(T1_10);
					if(dtNow>VoteTime)
					{VoteP="";}
				}
			}
			if(T1_4=="")
			{LengthMax=0;}
			if(T1_8=="1"&&VoteAfterRead=="N")
			{VoteSubmit=VoteSubmit.Replace("{--VoteMax--}","????");}
			else
			{VoteSubmit=VoteSubmit.Replace("{--VoteMax--}",LengthMax.ToString());}
			VoteType="投票前可以看投票结果";
			if(T1_8=="1")
			{VoteType="投票后可以看投票结果";}
			VoteSubmit=VoteSubmit.Replace("{--VoteAfterRead--}",VoteType);
			VoteType="匿名投票";
			if(T1_9=="1")
			{VoteType="明名投票";}
			VoteSubmit=VoteSubmit.Replace("{--VoteHidden--}",VoteType);
			VoteSubmit=VoteSubmit.Replace("{--VoteEndDate--}",T1_10);
			VoteSubmit=VoteSubmit.Replace("{--VoteSubject--}",T1_2);
			VoteSubmit=VoteSubmit.Replace("{--VoteRead--}",T1_11);
			VoteSubmit=VoteSubmit.Replace("{--VoteSubmit--}",VoteP);
			return VoteSubmit;
		}
		//执行投票
		public void Vote(string T1_ID,string T1_TB,string VoteNo)
		{
			Web Web=new Web();
			if(T1_ID==""||T1_TB==""){return;}
			if(!Regex.IsMatch(T1_ID??"","^[0-9]+$")||!Regex.IsMatch(T1_TB??"","^[0-9]+$")){return;}
			DB DB=new DB();
			Str Str=new Str();
			User U=new User();

			if(U.IsNull(LoginName))return;
			string SQLString="";
			string VoteTB;
			string U1_1,T1_1,T1_3,T1_4,T1_5,T1_6,T1_7;
			DateTime dtNow=DateTime.Now;
			string[] Info=new string[13];
			for (int j=0;j<13;j++){Info[j]="";}
			string Vote="";
			string Vote_Num="0";
			string VoteLeft="";
			string VoteDate="";
			string[] NewStr=new string[2];
			int Lengths;//投票选项数
			int LengthMax;
			int LengthVote;
			string Power="Y";
			string Err_Power="";
			VoteTB="QuaroLin_T1_"+T1_TB;
			SQLString="select * from "+VoteTB+" where T1_ID="+T1_ID;
			DB.Read(SQLString,VoteTB,"U1_1,T1_1,T1_2,T1_3,T1_4,T1_5,T1_6,T1_7,T1_8,T1_9,T1_10,T1_11",ref Info);
			U1_1=Info[0].ToString();T1_1=Info[1].ToString();Info[2].ToString();T1_3=Info[3].ToString();T1_4=Info[4].ToString();
			T1_5=Info[5].ToString();T1_6=Info[6].ToString();T1_7=Info[7].ToString();Info[8].ToString();Info[9].ToString();
			VoteDate=Info[10].ToString();Info[11].ToString();
			//截至投票
			DateTime VoteTime;
			// The deadline is read from T1_10, and any vote after it returns without writing.
			VoteTime=Convert.ToDateTime(VoteDate);
			if(dtNow>VoteTime)
			{return;}
			//过滤权限
			BBS BBS=new BBS();
			// Power starts as "Y" and is rewritten by BBS.CK. Only the value "N" stops the vote.
			BBS.CK(LoginName,U1_1,T1_5,T1_6,T1_7,ref Power,ref Err_Power);
			if(Power=="N")
			{return;}
			//取得数组
			string[] Word_Option=T1_3.Split(',');
			string[] Word_User=T1_4.Split('|');
			//撰写内容
			string[] Word_Vote=VoteNo.Split(',');
			LengthMax=Word_User.Length;
			Lengths=Word_Option.Length;
			StringBuilder TreeVote=new StringBuilder();
			for (int i=0; i<Lengths; i++)
			{
				for (int i2=0; i2<LengthMax; i2++)
				{
					Vote=Word_User[i2].ToString();
					if(Vote!="")
					{
						NewStr=Vote.Split(',');
						if(NewStr.Length>=2)
						{
							VoteLeft=NewStr[0].ToString();
							Vote_Num=NewStr[1].ToString();
							//单选或者多选功能
							if(T1_1=="0")
							{
								if(Vote_Num==LoginName)
								{return;}
							}
							else
							{
								if(Str.IsIn(VoteLeft,Word_Vote)&&Vote_Num==LoginName)
								{TreeVote.Append(VoteLeft).Append(",");}
							}
						}
					}
				}
			}
			//删除另外一个多余值
			VoteLeft=TreeVote.ToString().TrimEnd(',');
			TreeVote.Length=0;
			LengthVote=Word_Vote.Length;
			for (int i3=0; i3<LengthVote; i3++)
			{
				Vote=Word_Vote[i3].ToString();
				// Each requested option is added only when it is non-empty and Str.IsIn finds no
				// match in VoteLeft. For example, option "1" from u2 over an existing "0,u1" gives
				// "1,u2|0,u1".
				if(Vote!=""&&!Str.IsIn(Vote,VoteLeft))
				{TreeVote.Append(Vote).Append(",").Append(LoginName).Append("|");}
			}
			TreeVote.Append(T1_4);//加上原有的投票
			// When T1_4 was empty, the trim removes the "|" left after the last new ballot.
			T1_4=TreeVote.ToString().TrimEnd('|');
			TreeVote.Length=0;
			SQLString="update "+VoteTB+" set T1_4='"+T1_4.Replace("'","''")+"' where T1_ID="+T1_ID;
			DB.Write(SQLString,VoteTB);
		}

		//看谁进行过了投票
		public void VoteUser(string T1_ID,string T1_TB,string VoteNo)
		{
			if(T1_ID==""||T1_TB==""||VoteNo=="")return;
			if(!Regex.IsMatch(T1_ID??"","^[0-9]+$")||!Regex.IsMatch(T1_TB??"","^[0-9]+$"))return;
			DB DB=new DB();
			string SQLString="";
			string VoteTB;
			string U1_1,T1_4,T1_9;
			string[] Info=new string[4];
			for (int j=0;j<4;j++){Info[j]="";}
			VoteTB="QuaroLin_T1_"+T1_TB;
			SQLString="select * from "+VoteTB+" where T1_ID="+T1_ID;
			DB.Read(SQLString,VoteTB,"U1_1,T1_4,T1_7,T1_9",ref Info);
			U1_1=Info[0].ToString();
			T1_4=Info[1].ToString();
			Info[2].ToString();
			T1_9=Info[3].ToString();
			if(T1_9=="0"){return;}
			Web Web=new Web();
			string[] NewStr=new string[2];
			string[] Vote_User;
			int LengthMax;//投票选项字数
			string VoteLeft;
			string VoteNoNew;
			//撰写内容
			Vote_User=T1_4.Split('|');
			int Places=0;//几个人的数量排位
			LengthMax=Vote_User.Length;
			StringBuilder TreeVote=new StringBuilder();
			TreeVote.Append("<table width=100% cellspacing=1 cellpadding=2 class=bg_lineVote>");
			for (int i=0; i<LengthMax; i++)
			{
				VoteLeft=Vote_User[i].ToString();
				if(VoteLeft!="")
				{
					NewStr=VoteLeft.Split(',');
					if(NewStr.Length>1)
					{
						VoteNoNew=NewStr[0].ToString();//票号
						VoteLeft=NewStr[1].ToString();//投票人
						if(VoteNoNew==VoteNo)
						{
							// A row opens before the first name and closes after the seventh.
							// Places is then reset, so names are laid out seven per row.
							if(Places<1)
							{
								TreeVote.Append("<tr class=bg_textVote>");//把分开写的字符合并
							}
							Places++;
							TreeVote.Append("<td>").Append(VoteLeft).Append("</td>");
							if(Places>6)
							{
								Places=0;TreeVote.Append("</tr>");
							}
						}
					}
				}
			}
			TreeVote.Append("</table>");
			Web.Write(TreeVote);
		}
	}
}
