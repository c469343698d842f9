/*
 * Posts, shows and moderates two kinds of items kept in numbered table sets: F1 entries with F2
 * applications, and A1 debates with A2 viewpoints. Send_Act and Send_Ag read posted form values
 * and pick the current numbered table from config, moving to the next one once it is full. They
 * insert through the Access or SQL Server path that Road.Read selects, then hand back the new ID
 * and table index. Act and Ag add a reply row, and ActAdmin lets an entry's poster set a reply's
 * state or delete it. ActPage and AgPage fill HTML templates by splitting on marker tokens, run a
 * shared permission check, and build reply lists through the provider-specific readers.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using EvviTor;

namespace SyvaZa
{
	public partial class SyvaZa : System.Web.UI.Page
	{
		/// <summary>
		/// Returns true for a non-null string of the digits 0 to 9, at least one digit long. IDs
		/// and table indexes pass this before they are concatenated into table names and SQL, and
		/// an empty string fails it.
		/// </summary>
		private static bool IsNumber(string value)
		{
			return value != null && Regex.IsMatch(value, "^[0-9]+$");
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
		/// O'Neil becomes O''Neil. Null comes back as null, which string concatenation then writes
		/// as nothing.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		#region public void Send_Act(string U1_1,ref string F1_ID,ref string F1_TB) 以会议模式发送到数据表指定ID
		/// <summary>
		/// Inserts one F1 entry for user U1_1 from posted form fields. It returns, through the ref
		/// parameters, the table index F1_TB it wrote to and the new row's F1_ID. F1_ID keeps its
		/// incoming value when Road.Read reports a dbType matched by neither switch case.
		/// </summary>
		public void Send_Act(string U1_1,ref string F1_ID,ref string F1_TB)
		{
			EvviTor.Web web = new EvviTor.Web();
			EvviTor.Str belriniaS = new EvviTor.Str();
			DB belriniaDB = new DB();

			String SQL;
			string TableName;
			string F1_1;
			string F1_2;
			string F1_3;
			string F1_4;
			string F1_5;
			string F1_6;
			string F1_7;
			string F1_8;
			string F1_9;
			string F1_10;
			string F1_11;
			string F1_12;
			DateTime dt = System.DateTime.Now;

			// Each text field is read from the form, passed through ConvertToHTM and then through
			// Sub with its own number: 50, 20, 250, 50, 250 and 50 for F1_1 to F1_6.
			F1_1 = web.cfm("F1_1");
			F1_1 = belriniaS.ConvertToHTM(F1_1);
			F1_1 = belriniaS.Sub(F1_1,50);
			F1_2 = web.cfm("F1_2");
			F1_2 = belriniaS.ConvertToHTM(F1_2);
			F1_2 = belriniaS.Sub(F1_2,20);
			F1_3 = web.cfm("F1_3");
			F1_3 = belriniaS.ConvertToHTM(F1_3);
			F1_3 = belriniaS.Sub(F1_3,250);
			F1_4 = web.cfm("F1_4");
			F1_4 = belriniaS.ConvertToHTM(F1_4);
			F1_4 = belriniaS.Sub(F1_4,50);
			F1_5 = web.cfm("F1_5");
			F1_5 = belriniaS.ConvertToHTM(F1_5);
			F1_5 = belriniaS.Sub(F1_5,250);
			F1_6 = web.cfm("F1_6");
			F1_6 = belriniaS.ConvertToHTM(F1_6);
			F1_6 = belriniaS.Sub(F1_6,50);
			// F1_7 starts at 0. Act later sets it to the entry's F2 row count, and ActAdmin lowers
			// it by one when it deletes a reply.
			F1_7 = "0";
			F1_8 = web.cfm("F1_8");
			Ubb ubb = new Ubb();
			F1_8 = ubb.Web(belriniaS.ConvertToHTM(F1_8));
			F1_9 = web.cfm("F1_9");
			F1_10 = web.cfm("F1_10");
			F1_11 = "";
			BBS bbS = new BBS();
			// PowerSet takes F1_9 by ref, so it may change it, and fills F1_11, which starts
			// empty. Both values are stored, and ActPage later hands them to CK.
			bbS.PowerSet("F1_9",ref F1_9,ref F1_11);
			F1_12 = web.cfm("F1_12");
			// F1_12 arrives as a day count and is stored as the date that many days from now. For
			// example, 7 posted at noon on day D stores noon on day D+7. Convert.ToInt16 throws on
			// non-numeric text or on values outside -32768 to 32767, and it turns a null field
			// into 0.
			Int16 F1_12_int = Convert.ToInt16(F1_12);
			F1_12 = dt.AddDays(F1_12_int).ToString();

			EvviTor.Config cfgZD =new Config();
			int Rows;
			String strNodeName = "26";
			int N_Range = 200000;
			int N_EndID = 0;
			int N_StartID = 0;
			// The three ints are passed by ref, so TableRead can replace these defaults with the
			// values stored under node "26". N_StartID is the table index in use and N_EndID is
			// the highest index made so far.
			cfgZD.TableRead(strNodeName,ref N_Range,ref N_StartID,ref N_EndID);
			F1_TB = N_StartID.ToString();
			SQL = "select count(*) as c from QuaroLin_F1_"+F1_TB;
			Rows = belriniaDB.Max(SQL,"QuaroLin_F1");

			// Rollover: once the current numbered table holds N_Range rows, the post goes to the
			// next index. For example, with N_Range 200000 and a table QuaroLin_F1_3 holding
			// 200000 rows, the post goes to QuaroLin_F1_4. A new table is created only when that
			// index is past the highest one already made (N_EndID). The updated range is then
			// written back to config.
			if(Rows >= N_Range)
			{
				N_StartID = N_StartID + 1;
				F1_TB = N_StartID.ToString();
				if(N_StartID>N_EndID)
				{
					N_EndID = N_StartID;
					DBN dbN=new DBN();
					dbN.F1(F1_TB);
				}
				cfgZD.TableWrite(strNodeName,N_Range,N_StartID,N_EndID);
			}
			TableName = "QuaroLin_F1_"+F1_TB;
			string dbConn = "";
			EvviTor.dbType dbType = default(EvviTor.dbType);
			EvviTor.Road Road = new Road();
			// Road.Read fills dbType and dbConn for this table name. dbType picks the insert path
			// below, and dbConn becomes that path's connection.
			Road.Read(TableName,ref dbType,ref dbConn);

			switch(dbType)
			{
				case dbType.Access:
					MDB bd_mdb = new MDB();
					bd_mdb.ConnSet = dbConn;
					//向数据库中写入数据
					SQL ="insert into "+ TableName +
						"(F1_TB,U1_1,F1_1,F1_2,F1_3,F1_4,F1_5,F1_6,"+
						"F1_7,F1_8,F1_9,F1_10,F1_11,F1_12) values("+F1_TB+
						",'"+SqlText(U1_1)+
						"','"+SqlText(F1_1)+
						"','"+SqlText(F1_2)+
						"','"+SqlText(F1_3)+
						"','"+SqlText(F1_4)+
						"','"+SqlText(F1_5)+
						"','"+SqlText(F1_6)+
						"',"+F1_7+
						",'"+SqlText(F1_8)+
						"','"+SqlText(F1_9)+
						"','"+SqlText(F1_10)+
						"','"+SqlText(F1_11)+
						"','"+SqlText(F1_12)+
						"')"; //F1_9权限接受对象  F2_10浏览 F1_11ID字符串权限
					// The Access path gets no ID from the insert. It therefore reads back the
					// first F1_ID of this user's rows in descending order, which is the row just
					// written.
					bd_mdb.Write(SQL);
					SQL = "select F1_ID from "+ TableName +" where U1_1='"+SqlText(U1_1)+"' order by F1_ID DESC ";
					F1_ID = bd_mdb.Read(SQL,"F1_ID");
					break;
				case dbType.MSSQL:
					EvviTor.MS_SQL bd_sql = new MS_SQL();
					bd_sql.ConnSet = dbConn;
					//向数据库中写入数据(带返回插入ID)QuaroLin_F1
					SQL ="insert into "+ TableName +
						"(F1_TB,U1_1,F1_1,F1_2,F1_3,F1_4,F1_5,F1_6,"+
						"F1_7,F1_8,F1_9,F1_10,F1_11,F1_12) values("+F1_TB+
						",'"+SqlText(U1_1)+
						"','"+SqlText(F1_1)+
						"','"+SqlText(F1_2)+
						"','"+SqlText(F1_3)+
						"','"+SqlText(F1_4)+
						"','"+SqlText(F1_5)+
						"','"+SqlText(F1_6)+
						"',"+F1_7+
						",'"+SqlText(F1_8)+
						"','"+SqlText(F1_9)+
						"','"+SqlText(F1_10)+
						"','"+SqlText(F1_11)+
						"','"+SqlText(F1_12)+
						"')"; //F1_9权限接受对象  F2_10浏览 F1_11ID字符串权限
					// On the SQL Server path, Write_Ref_NewID runs the insert and returns the new
					// row's ID directly.
					F1_ID = bd_sql.Write_Ref_NewID(SQL);
					break;
			}
		}
		#endregion

		#region public string ActPage() 会议模式页面
		/// <summary>
		/// Renders an F1 entry page from the ActHTML template: it fills the entry fields, decides
		/// whether the apply block appears, and inserts the F2 reply list with owner-only controls.
		/// It returns an empty string for non-numeric IDs. It also returns an empty string when the
		/// permission check fails, after writing bb through Web.Write.
		/// </summary>
		public string ActPage(string F1_ID,string F1_TB,string ActHTML,string LoginName,string NB1_ID)
		{
			if(!IsNumber(F1_ID) || !IsNumber(F1_TB))		//防止注入
			{
				return "";
			}
			DB belriniaDB = new DB();

			String SQL;
			string SubmitHTM;
			string TableName;
			string U1_1;
			string ActSender;
			string ActLinkman;
			string ActContact;
			string ActSubject;
			string ActAddress;
			string ActPay;
			string ActMax;
			string ActSynopsis;
			string MyVote="";
			string Power;
			DateTime dt_s;
			DateTime dt = System.DateTime.Now;
			SubmitHTM = "";
			#region 建立数组
			// Holds the 13 columns requested by the Read call below. Every slot starts as an empty
			// string, so the ToString calls after it always have a string to work on.
			string[] Fo=new string[13];
			int Fo_i;
			for(Fo_i=0;Fo_i<13;Fo_i++)
			{
				Fo[Fo_i]="";
			}
			#endregion

			//替换投递剪辑
			SubmitHTM = ActHTML;
			Regex r = new Regex("{--ActSubmit--}");   //定义一个Regex对象实例 
			// When the marker appears twice, the split yields three parts: the text before, the
			// apply block, and the text after. For example, "A{--ActSubmit--}B{--ActSubmit--}C"
			// gives A, B and C, so B becomes SubmitHTM and the template becomes A{--SubmitHTM--}C.
			// Any parts after the third are dropped.
			String[] SubmitArray = r.Split(SubmitHTM); //拆分，替换SubmitHTML

			if (SubmitArray.Length>2)
			{
				SubmitHTM = SubmitArray[1].ToString();
				SubmitHTM = SubmitHTM.Replace("{--F1_ID--}",F1_ID);
				SubmitHTM = SubmitHTM.Replace("{--F1_TB--}",F1_TB);
				ActHTML = SubmitArray[0]+"{--SubmitHTM--}"+SubmitArray[2];
			}
			TableName = "QuaroLin_F1_"+F1_TB;
			SQL = "select * from "+TableName+" where F1_ID="+F1_ID;
			// Read fills Fo in the order of the column list, so Fo[0] is U1_1 and Fo[12] is F1_12.
			// The index mapping below depends on that order.
			belriniaDB.Read(SQL,TableName,"U1_1,F1_1,F1_2,F1_3,F1_4,F1_5,F1_6,F1_7,F1_8,F1_9,F1_10,F1_11,F1_12",ref Fo);

			U1_1 = Fo[0].ToString();
			ActSender = Fo[1].ToString();
			ActLinkman = Fo[2].ToString();
			ActContact = Fo[3].ToString();
			ActSubject = Fo[4].ToString();
			ActAddress = Fo[5].ToString();
			ActPay = Fo[6].ToString();
			ActMax = Fo[7].ToString();
			ActSynopsis = Fo[8].ToString();
			Power = Fo[9].ToString();
			String Power_g = Fo[10].ToString();
			String Power_sg = Fo[11].ToString();
			String LimitedDate = Fo[12].ToString();

			#region 公共权限验证
			EvviTor.Potence belriniaPotence = new Potence();
			// The check runs only when IsNull(LoginName, "68") is true and both IsBZ and IsAD are
			// false for this NB1_ID. In every other case the page renders without it.
			if (belriniaPotence.IsNull(LoginName,"68") && !belriniaPotence.IsBZ(LoginName,NB1_ID) && !belriniaPotence.IsAD(LoginName,NB1_ID))
			{
				string bb = "";
				MyVote = "";
				BBS bbS = new BBS();
				// CK gets the entry owner and the stored F1_9, F1_10 and F1_11 values, and it sets
				// MyVote and bb. A MyVote of "Y" lets the page render.
				bbS.CK(LoginName,U1_1,Power,Power_g,Power_sg,ref MyVote ,ref bb);

				if(MyVote!="Y")
				{			
					//验证作为NodeID的NB1_ID
					NB nb = new NB();
					EvviTor.Str belriniaS = new Str();
					string strNodeID;
					string State;
					string Name;
					strNodeID = "11";//支持类的NodeID号
					State = nb.Read2(NB1_ID,strNodeID,"NB2_4");
					Name = nb.Read2(NB1_ID,strNodeID,"NB2_5");
					// The page is refused only when NB2_4 of node "11" under NB1_ID is "Y" and
					// IsIn is false for LoginName against that node's NB2_5 value. Any other State
					// lets the page render.
					if(State == "Y")
					{
						if(!belriniaS.IsIn(LoginName,Name))
						{
							EvviTor.Web Web = new Web();
							Web.Write(bb);
							return "";
						}
					}
				}
			}
			#endregion

			ActHTML = ActHTML.Replace("{--ActSender--}",ActSender);
			ActHTML = ActHTML.Replace("{--ActLinkman--}",ActLinkman);
			ActHTML = ActHTML.Replace("{--ActContact--}",ActContact);
			ActHTML = ActHTML.Replace("{--ActSubject--}",ActSubject);
			ActHTML = ActHTML.Replace("{--ActAddress--}",ActAddress);
			ActHTML = ActHTML.Replace("{--ActPay--}",ActPay);
			ActHTML = ActHTML.Replace("{--ActMax--}",ActMax);
			ActHTML = ActHTML.Replace("{--ActSynopsis--}",ActSynopsis);
			// An empty or unparsable LimitedDate makes Convert.ToDateTime throw a FormatException.
			dt_s = Convert.ToDateTime(LimitedDate);
			// The apply form is dropped once the deadline has passed, or when this login already
			// has a row in QuaroLin_F2.
			if (dt > dt_s)
			{
				SubmitHTM = "";
			}
			else
			{
				//是否已投票
				TableName = "QuaroLin_F2_"+F1_TB;
				SQL = "select * from "+TableName+" where F1_ID="+F1_ID+" and U1_1='"+SqlText(LoginName)+"'";
				if(!belriniaDB.IsNull(SQL,TableName))
				{
					SubmitHTM = "";
				}
			}
			// When the template had no ActSubmit pair, there is no {--SubmitHTM--} marker, so this
			// replace changes nothing.
			ActHTML = ActHTML.Replace("{--SubmitHTM--}",SubmitHTM);
			//会议列表显示与主持人模块
			String TableList;
			TableList = "";
			r = new Regex("{--ActList--}");   //定义一个Regex对象实例 

			// {--ActList--} splits the page the same way. The middle part is the row template for
			// the F2 list, and inside it a {--ActAdmin--} pair marks the owner controls.
			String[] ActArray = r.Split(ActHTML); //拆分，替换SubmitHTML
			if (ActArray.Length>2)
			{
				TableList = ActArray[1].ToString();
				r = new Regex("{--ActAdmin--}");   //定义一个Regex对象实例 
				String[] ActAdmin = r.Split(TableList); //拆分，替换SubmitHTML

				if (ActAdmin.Length>2)
				{
					String strActAdmin=ActAdmin[1].ToString();
					strActAdmin = strActAdmin.Replace("{--NB1_ID--}",NB1_ID);
					strActAdmin = strActAdmin.Replace("{--F1_ID--}",F1_ID);
					strActAdmin = strActAdmin.Replace("{--F1_TB--}",F1_TB);
					// The owner controls stay only when the logged-in name equals the entry's
					// U1_1. ActAdmin makes its own ownership check before it changes any row.
					if(U1_1 != LoginName)
					{
						strActAdmin="";
					}
					TableList = ActAdmin[0]+strActAdmin+ActAdmin[2];
				}
				//外部数据库支持
				TableName = "QuaroLin_F2";
				string dbConn = "";
				EvviTor.dbType dbType = default(EvviTor.dbType);
				EvviTor.Road Road = new Road();
				// The provider lookup uses the base name QuaroLin_F2, so the numbered F2 table is
				// read with the dbType and connection found for that base name.
				Road.Read(TableName,ref dbType,ref dbConn);

				TableName = "QuaroLin_F2_"+F1_TB;
				SQL = "select * from "+TableName+" where F1_ID="+F1_ID;

				// When dbType matches neither case, ActHTML keeps both {--ActList--} markers and
				// the row template as they are.
				switch(dbType)
				{
					case dbType.Access:
						// The reader returns a StringBuilder typed as object. Using + with strings
						// calls its ToString, so all filled rows land between the text outside the
						// markers.
						ActHTML = ActArray[0] + ActRead_MDB(TableList,F1_TB,SQL,dbConn) + ActArray[2];
						break;
					case dbType.MSSQL:
						ActHTML = ActArray[0] + ActRead_SQL(TableList,F1_TB,SQL,dbConn) + ActArray[2];
						break;
				}
			}
				return ActHTML;
		}

		/// <summary>
		/// Fills one copy of the row template with a reply's values. F2_2 "1" and "2" get their own
		/// state labels. Any other value, including the "0" that Act stores, keeps the default
		/// label.
		/// </summary>
		private string ActRead(string Code2_3 , string U1_1 , string F2_ID , string F2_1 , string F2_2 , string F2_3 , string F2_4 )
		{
			string F2_2_Str ="待批";
			Code2_3 = Code2_3.Replace("{--Proposer--}",U1_1);
			Code2_3 = Code2_3.Replace("{--Supply--}",F2_1);
			Code2_3 = Code2_3.Replace("{--ApplicationTime--}",F2_3);
			Code2_3 = Code2_3.Replace("{--LeaveWord--}",F2_4);
			
			switch(F2_2)
			{
				case "1":
					F2_2_Str = "通过";
					break;
				case "2":
					F2_2_Str = "未通过";
					break;
			}
			Code2_3 = Code2_3.Replace("{--State--}",F2_2_Str);
			Code2_3 = Code2_3.Replace("{--F2_ID--}",F2_ID);
			return Code2_3;
		}
		private object ActRead_SQL(string ListHTML , string F1_TB , string strSQL , string dbConn)
		{				
			StringBuilder outResult = new StringBuilder();

			#region 读取方法一
			// Each row the reader returns becomes one template filled by ActRead, appended in
			// reader order. The query has no ORDER BY, so the database decides the order.
			using (SqlConnection SQLconnection = new SqlConnection(dbConn))
			{
				SqlCommand SQLcommand = new SqlCommand(strSQL);
				SQLcommand.Connection = SQLconnection;
				SQLcommand.Connection.Open();
				SqlDataReader SQLdataReader = SQLcommand.ExecuteReader();

				while (SQLdataReader.Read())
				{
					outResult.Append(ActRead(
						ListHTML , 
						SQLdataReader["U1_1"].ToString() , 
						SQLdataReader["F2_ID"].ToString() , 
						SQLdataReader["F2_1"].ToString() , 
						SQLdataReader["F2_2"].ToString() , 
						SQLdataReader["F2_3"].ToString() , 
						SQLdataReader["F2_4"].ToString()));
				}
				SQLcommand.Connection.Close();
				SQLconnection.Close();
			}
			#endregion

			return outResult;
		}
		private object ActRead_MDB(string ListHTML , string F1_TB , string strSQL , string dbConn)
		{
			StringBuilder outResult = new StringBuilder();

			#region 读取方法一
			// Same as ActRead_SQL but over OLE DB, for the connection string given for Access.
			using (OleDbConnection OLBDconnection = new OleDbConnection(dbConn))
			{
				OleDbCommand OLBDcommand = new OleDbCommand(strSQL);
				OLBDcommand.Connection = OLBDconnection;
				OLBDcommand.Connection.Open();
				OleDbDataReader OLBDdataReader = OLBDcommand.ExecuteReader();

				while (OLBDdataReader.Read())
				{
					outResult.Append(ActRead(
						ListHTML , 
						OLBDdataReader["U1_1"].ToString() , 
						OLBDdataReader["F2_ID"].ToString() , 
						OLBDdataReader["F2_1"].ToString() , 
						OLBDdataReader["F2_2"].ToString() , 
						OLBDdataReader["F2_3"].ToString() , 
						OLBDdataReader["F2_4"].ToString()));
				}
				OLBDcommand.Connection.Close();
				OLBDconnection.Close();
			}
			#endregion

			return outResult;
		}
		#endregion 

		/// <summary>
		/// Adds one F2 application by LoginName to entry F1_ID in table set F1_TB, only when the
		/// select finds no row yet for that pair. A repeat call by the same login therefore writes
		/// nothing. After the insert it recounts the entry's F2 rows and stores that count in F1_7
		/// of the F1 row.
		/// </summary>
		public void Act(string F1_ID,string F1_TB,string LoginName)
		{
			DB belriniaDb = new DB();
			// A null or empty ID or table index returns here before anything is read or written.
			if(F1_ID == ""|| F1_TB == "" || !IsNumber(F1_ID) || !IsNumber(F1_TB))		//防止注入
			{
				return;
			}
			EvviTor.Web web = new EvviTor.Web();
			EvviTor.Str belriniaS = new EvviTor.Str();
			String SQL;
			String TableName;
			String F2_1;
			String F2_2;
			String F2_3;
			String F2_4;
			String RecordsCount;

			TableName = "QuaroLin_F2_" + F1_TB;
			SQL = "select * from "+TableName+" where F1_ID="+F1_ID+" and U1_1='"+SqlText(LoginName)+"'";
			if (belriniaDb.IsNull(SQL,TableName))
			{
				F2_1 = web.cfm("F2_1");
				F2_1 = belriniaS.ConvertToHTM(F2_1);
				F2_1 = belriniaS.Sub(F2_1,20);
				// New applications start with state "0". ActRead shows them with the default label
				// until ActAdmin stores "1" or "2".
				F2_2 = "0";
				DateTime now = DateTime.Now;
				// F2_3 holds the time as DateTime.ToString gives it in the server's current
				// culture, and ActRead shows it as stored.
				F2_3 = now.ToString();
				F2_4 = web.cfm("F2_4");
				F2_4 = belriniaS.ConvertToHTM(F2_4);
				F2_4 = belriniaS.Sub(F2_4,250);
				SQL = "insert into "+TableName+
					"( F1_ID,F1_TB,U1_1,F2_1,F2_2,F2_3,F2_4"+
					") values( "+
					F1_ID+","+F1_TB+",'"+SqlText(LoginName)+
					"','"+SqlText(F2_1)+
					"','"+F2_2+
					"','"+SqlText(F2_3)+
					"','"+SqlText(F2_4)+
					"' )";
				belriniaDb.Write(SQL,TableName);

				// The count is taken from the table instead of being incremented. After this call
				// F1_7 therefore matches the stored rows; for example, a third application sets it
				// to 3.
				SQL = "select count(*) as c from " + TableName + " where F1_ID="+F1_ID;
				int SumRecordsCount = belriniaDb.Max(SQL,TableName);
				RecordsCount =SumRecordsCount.ToString();
				TableName = "QuaroLin_F1_"+F1_TB;
				SQL = " update "+TableName+" set F1_7=" + RecordsCount +" where F1_ID="+F1_ID;
				belriniaDb.Write(SQL,TableName);
			}
		}

		/// <summary>
		/// Lets the owner of entry F1_ID change one reply F2_ID. F2_2 "1" or "2" stores that state,
		/// "3" deletes the reply and lowers F1_7 by one, and any other value does nothing. It
		/// returns without writing for non-numeric IDs, or when no F1 row has this F1_ID with U1_1
		/// equal to LoginName.
		/// </summary>
		public void ActAdmin(string F1_ID, string F1_TB , string F2_ID , string F2_2 , string LoginName)
		{
			DB belriniaDb = new DB();
			if(F1_ID == "" || F1_TB == "" || F2_ID == "" || !IsNumber(F1_ID) || !IsNumber(F1_TB) || !IsNumber(F2_ID))		//防止注入
			{
				return;
			}
			String SQL;
			String TableName;
			TableName = "QuaroLin_F1_"+F1_TB;
			SQL = "select U1_1 from "+TableName+" where F1_ID="+F1_ID+" and U1_1='"+SqlText(LoginName)+"'";
			if(belriniaDb.IsNull(SQL,TableName))
			{
				return;
			}
			TableName = "QuaroLin_F2_"+F1_TB;
			switch(F2_2)
			{
				case "1":
					// Every statement here also matches F1_ID, so a reply that belongs to another
					// entry in the same table is left as it is.
					SQL = "update "+TableName+" set F2_2='"+F2_2+"' where F2_ID="+F2_ID+" and F1_ID="+F1_ID;
					belriniaDb.Write(SQL,TableName);
					break;
				case "2":
					SQL = "update "+TableName+" set F2_2='"+F2_2+"' where F2_ID="+F2_ID+" and F1_ID="+F1_ID;
					belriniaDb.Write(SQL,TableName);
					break;
				case "3":
					SQL = "delete from "+TableName+"  where F2_ID="+F2_ID+" and F1_ID="+F1_ID;
					belriniaDb.Write(SQL,TableName);
					TableName = "QuaroLin_F1_"+F1_TB;
					// Unlike Act, which recounts, this step lowers F1_7 by one. The decrement runs
					// whether or not the delete matched a row.
					SQL = "update "+TableName+" set F1_7=F1_7-1 where F1_ID="+F1_ID;
					belriniaDb.Write(SQL,TableName);
					break;
				default:
					return;
			}
		}

		#region public void Send_Ag(string U1_1,ref string A1_ID,ref string A1_TB) 以议事模式发送到指定数据ID上
		/// <summary>
		/// Inserts one A1 debate for U1_1 from posted form fields and returns A1_ID and the table
		/// index A1_TB through the ref parameters. It uses the same table choice, rollover and
		/// provider switch as Send_Act.
		/// </summary>
		public void Send_Ag(string U1_1,ref string A1_ID,ref string A1_TB)
		{
			EvviTor.Web web = new EvviTor.Web();
			EvviTor.Str belriniaS = new EvviTor.Str();
			DB belriniaDB = new DB();

			String SQL;
			string TableName;
			string A1_1;
			string A1_2;
			string A1_3;
			string A1_4;
			string A1_5;
			string A1_6;
			DateTime dt = System.DateTime.Now;

			A1_1 = web.cfm("A1_1");
			A1_1 = belriniaS.ConvertToHTM(A1_1);
			A1_1 = belriniaS.Sub(A1_1,250);
			A1_2 = web.cfm("A1_2");
			// A1_2 arrives as a day count and becomes the closing date, as F1_12 does in Send_Act.
			// AgPage hides the submit block once that date has passed.
			Int16 A1_2_int = Convert.ToInt16(A1_2);
			A1_2 = dt.AddDays(A1_2_int).ToString();
			Ubb ubb = new Ubb();
			A1_3 = ubb.Web(belriniaS.ConvertToHTM(web.cfm("A1_3")));
			A1_4 = web.cfm("A1_4");
			A1_5 = web.cfm("A1_5");
			A1_6 = "";
			BBS bbS = new BBS();
			// PowerSet may change A1_4 and fills A1_6. AgPage later passes A1_4, A1_5 and A1_6 to
			// CK.
			bbS.PowerSet("A1_4",ref A1_4,ref A1_6);

			EvviTor.Config cfgZD =new Config();
			int Rows;
			// Debates use config node "27" and the QuaroLin_A1_ tables, with the same rollover
			// rules as the notices.
			String strNodeName = "27";
			int N_Range = 200000;
			int N_EndID = 0;
			int N_StartID = 0;
			cfgZD.TableRead(strNodeName,ref N_Range,ref N_StartID,ref N_EndID);
			A1_TB = N_StartID.ToString();
			SQL = "select count(*) as c from QuaroLin_A1_"+A1_TB;
			Rows = belriniaDB.Max(SQL,"QuaroLin_A1");

			if(Rows >= N_Range)
			{
				N_StartID = N_StartID + 1;
				A1_TB = N_StartID.ToString();
				if(N_StartID>N_EndID)
				{
					N_EndID = N_StartID;
					DBN dbN=new DBN();
					dbN.A1(A1_TB);
				}
				cfgZD.TableWrite(strNodeName,N_Range,N_StartID,N_EndID);
			}
			TableName = "QuaroLin_A1_"+A1_TB;
			string dbConn = "";
			EvviTor.dbType dbType = default(EvviTor.dbType);
			EvviTor.Road Road = new Road();
			Road.Read(TableName,ref dbType,ref dbConn);

			switch(dbType)
			{
				case dbType.Access:
					MDB bd_mdb = new MDB();
					bd_mdb.ConnSet = dbConn;
					//向数据库中写入数据
					SQL ="insert into "+ TableName +
						"(A1_TB,U1_1,A1_1,A1_2,A1_3,A1_4,A1_5,A1_6"+
						") values("+A1_TB+
						",'"+SqlText(U1_1)+
						"','"+SqlText(A1_1)+
						"','"+SqlText(A1_2)+
						"','"+SqlText(A1_3)+
						"','"+SqlText(A1_4)+
						"','"+SqlText(A1_5)+
						"','"+SqlText(A1_6)+
						"')"; 
					bd_mdb.Write(SQL);
					// As in Send_Act, the Access path gets no ID from the insert, so it reads back
					// this user's highest A1_ID.
					SQL = "select A1_ID from "+ TableName +" where U1_1='"+SqlText(U1_1)+"' order by A1_ID DESC ";
					A1_ID = bd_mdb.Read(SQL,"A1_ID");
					break;
				case dbType.MSSQL:
					EvviTor.MS_SQL bd_sql = new MS_SQL();
					bd_sql.ConnSet = dbConn;
					//向数据库中写入数据(带返回插入ID)QuaroLin_A1
					SQL ="insert into "+ TableName +
						"(A1_TB,U1_1,A1_1,A1_2,A1_3,A1_4,A1_5,A1_6"+
						") values("+A1_TB+
						",'"+SqlText(U1_1)+
						"','"+SqlText(A1_1)+
						"','"+SqlText(A1_2)+
						"','"+SqlText(A1_3)+
						"','"+SqlText(A1_4)+
						"','"+SqlText(A1_5)+
						"','"+SqlText(A1_6)+
						"')"; 
					A1_ID = bd_sql.Write_Ref_NewID(SQL);
					break;
			}
		}
		#endregion
			
		#region public void Ag() 发表观点
		/// <summary>
		/// Adds one A2 viewpoint by LoginName to debate A1_ID. There is no check for an earlier row
		/// here, so every call inserts another one. A2_1 is stored as posted, and the list readers
		/// show a row only when A2_1 is "0" or "1".
		/// </summary>
		public void Ag(string A1_ID,string A1_TB,string LoginName)
		{
			DB belriniaDb = new DB();
			if(A1_ID == ""|| A1_TB == "" || !IsNumber(A1_ID) || !IsNumber(A1_TB))		//防止注入
			{
				return;
			}
			EvviTor.Web web = new EvviTor.Web();
			EvviTor.Str belriniaS = new EvviTor.Str();
			String SQL;
			String TableName;
			String A2_1;
			String A2_2;
			String A2_3;

			A2_1 = web.cfm("A2_1");
			DateTime now = DateTime.Now;
			A2_2 = now.ToString();
			Ubb ubb = new Ubb();
			A2_3 = ubb.Web(belriniaS.ConvertToHTM(web.cfm("A2_3")));

			TableName = "QuaroLin_A2_" + A1_TB;
			SQL = "insert into "+TableName+
				"( A1_ID,A1_TB,U1_1,A2_1,A2_2,A2_3"+
				") values( "+
				A1_ID+","+A1_TB+",'"+SqlText(LoginName)+
				"','"+SqlText(A2_1)+
				"','"+SqlText(A2_2)+
				"','"+SqlText(A2_3)+
				"' )";
			belriniaDb.Write(SQL,TableName);
		}
		#endregion

		#region public string AgPage() 议事模式页面
		/// <summary>
		/// Renders a debate page from AgHTML: it fills the debate fields and hides the submit block
		/// after the closing date. It then fills {--AgList01--} and {--AgList02--} with viewpoint
		/// rows, grouped by their A2_1 value. It returns "" for non-numeric IDs or a failed
		/// permission check.
		/// </summary>
		public string AgPage(string A1_ID,string A1_TB,string AgHTML,string LoginName,string NB1_ID)
		{
			if(!IsNumber(A1_ID) || !IsNumber(A1_TB))		//防止注入
			{
				return "";
			}
			DB belriniaDB = new DB();

			String SQL;
			string SubmitHTM;
			string TableName;
			string U1_1;
			string A1_1;
			string A1_2;
			string A1_3;
			string A1_4;
			string A1_5;
			string A1_6;
			DateTime dt_s;
			DateTime dt = System.DateTime.Now;
			SubmitHTM = "";
			#region 建立数组
			string[] Fo=new string[13];
			int Fo_i;
			for(Fo_i=0;Fo_i<13;Fo_i++)
			{
				Fo[Fo_i]="";
			}
			#endregion
			//替换投递剪辑
			SubmitHTM = AgHTML;
			Regex r = new Regex("{--AgSubmit--}");   //定义一个Regex对象实例 
			String[] SubmitArray = r.Split(SubmitHTM); //拆分，替换SubmitHTML

			if (SubmitArray.Length>2)
			{
				SubmitHTM = SubmitArray[1].ToString();
				SubmitHTM = SubmitHTM.Replace("{--A1_ID--}",A1_ID);
				SubmitHTM = SubmitHTM.Replace("{--A1_TB--}",A1_TB);
				// Unlike ActPage, this puts back the {--AgSubmit--} marker itself, and the Replace
				// further down swaps the chosen block into it.
				AgHTML = SubmitArray[0]+"{--AgSubmit--}"+SubmitArray[2];
			}
			TableName = "QuaroLin_A1_"+A1_TB;
			SQL = "select * from "+TableName+" where A1_ID="+A1_ID;
			// Only Fo[0] to Fo[6] are filled here, in the order of the column list.
			belriniaDB.Read(SQL,TableName,"U1_1,A1_1,A1_2,A1_3,A1_4,A1_5,A1_6",ref Fo);
			U1_1 = Fo[0].ToString();
			A1_1 = Fo[1].ToString();
			A1_2 = Fo[2].ToString();
			A1_3 = Fo[3].ToString();
			A1_4 = Fo[4].ToString();
			A1_5 = Fo[5].ToString();
			A1_6 = Fo[6].ToString();

			#region 公共权限验证
			EvviTor.Potence belriniaPotence = new Potence();
			if (belriniaPotence.IsNull(LoginName,"68") && !belriniaPotence.IsBZ(LoginName,NB1_ID) && !belriniaPotence.IsAD(LoginName,NB1_ID))
			{
				string MyVote="";
				string bb = "";
				BBS bbS = new BBS();
				// Here CK receives the stored A1_4, A1_5 and A1_6 in the places where ActPage
				// passes F1_9, F1_10 and F1_11.
				bbS.CK(LoginName,U1_1,A1_4,A1_5,A1_6,ref MyVote ,ref bb);

				if(MyVote!="Y")
				{			
					//验证作为NodeID的NB1_ID
					NB nb = new NB();
					EvviTor.Str belriniaS = new Str();
					string strNodeID;
					string State;
					string Name;
					strNodeID = "11";//支持类的NodeID号
					State = nb.Read2(NB1_ID,strNodeID,"NB2_4");
					Name = nb.Read2(NB1_ID,strNodeID,"NB2_5");
					if(State == "Y")
					{
						if(!belriniaS.IsIn(LoginName,Name))
						{
							EvviTor.Web Web = new Web();
							Web.Write(bb);
							return "";
						}
					}
				}
			}
			#endregion

			AgHTML = AgHTML.Replace("{--AgEndDate--}",A1_2);
			AgHTML = AgHTML.Replace("{--AgSubject--}",A1_1);
			AgHTML = AgHTML.Replace("{--AgText--}",A1_3);
			// An empty or unparsable closing date makes Convert.ToDateTime throw. Unlike ActPage,
			// there is no check for an earlier viewpoint, so the submit block stays until the date
			// passes.
			dt_s = Convert.ToDateTime(A1_2);
			if (dt > dt_s)
			{
				SubmitHTM = "";
			}
			AgHTML = AgHTML.Replace("{--AgSubmit--}",SubmitHTM);
			//议事观点模块
			String ListHTML;
			String Ag01="";
			String Ag02="";
			ListHTML = "";
			r = new Regex("{--AgListDemo--}");   //定义一个Regex对象实例 
            // For a known provider, the middle part becomes the row template and is removed from
            // the page. The filled rows then go to {--AgList01--} and {--AgList02--}, not to where
            // the template stood.
            String[] AgArray = r.Split(AgHTML); //拆分，替换SubmitHTML
			if (AgArray.Length>2)
			{
				ListHTML = AgArray[1].ToString();

				//外部数据库支持
				TableName = "QuaroLin_A2";
				string dbConn = "";
				EvviTor.dbType dbType = default(EvviTor.dbType);
				EvviTor.Road Road = new Road();
				Road.Read(TableName,ref dbType,ref dbConn);

				TableName = "QuaroLin_A2_"+A1_TB;
				SQL = "select * from "+TableName+" where A1_ID="+A1_ID;

				switch(dbType)
				{
					case dbType.Access:
						AgRead_MDB(ListHTML,A1_TB,ref Ag01,ref Ag02,SQL,dbConn);
						AgHTML = AgArray[0] + AgArray[2];
						break;
					case dbType.MSSQL:
						AgRead_SQL(ListHTML,A1_TB,ref Ag01,ref Ag02,SQL,dbConn);
						AgHTML = AgArray[0] + AgArray[2];
						break;
				}
			}
			// With no list template, or with a provider that matches neither case, Ag01 and Ag02
			// stay empty and both markers are removed.
			AgHTML = AgHTML.Replace("{--AgList01--}",Ag01);
			AgHTML = AgHTML.Replace("{--AgList02--}",Ag02);

			return AgHTML;
		}
		/// <summary>
		/// Fills one copy of ListHTML per viewpoint row. Rows with A2_1 "0" go to Ag01, rows with
		/// "1" go to Ag02, and any other value is skipped. For example, rows with A2_1 values 0, 1
		/// and 0 give Ag01 two rows and Ag02 one.
		/// </summary>
		private void AgRead_SQL(string ListHTML , string F1_TB,ref string Ag01,ref string Ag02 , string strSQL , string dbConn)
		{			
			#region 建立变量			
			StringBuilder Outresult01 = new StringBuilder();
			StringBuilder Outresult02 = new StringBuilder();
			String ListHTML_do;
			String AgListName;
			#endregion

			#region 读取方法一
			using (SqlConnection SQLconnection = new SqlConnection(dbConn))
			{
				SqlCommand SQLcommand = new SqlCommand(strSQL);
				SQLcommand.Connection = SQLconnection;
				SQLcommand.Connection.Open();
				SqlDataReader SQLdataReader = SQLcommand.ExecuteReader();

				while (SQLdataReader.Read())
				{
					ListHTML_do = ListHTML;
					AgListName = SQLdataReader["A2_1"].ToString();

					ListHTML_do = ListHTML_do.Replace("{--Debater--}" , SQLdataReader["U1_1"].ToString());
					ListHTML_do = ListHTML_do.Replace("{--DiscussDate--}",SQLdataReader["A2_2"].ToString());
					ListHTML_do = ListHTML_do.Replace("{--Matter--}",SQLdataReader["A2_3"].ToString());
					switch(AgListName)
					{
						case "0":
							Outresult01.Append(ListHTML_do);
							break;
						case "1":
							Outresult02.Append(ListHTML_do);
							break;
					}
				}
				SQLcommand.Connection.Close();
				SQLconnection.Close();
			}
			#endregion
			Ag01 = Outresult01.ToString();
			Ag02 = Outresult02.ToString();
			// The builders are cleared only after ToString has copied their text into Ag01 and
			// Ag02, so the returned strings keep the rows.
			Outresult01.Length = 0;
			Outresult02.Length = 0;
		}
		/// <summary>
		/// OLE DB counterpart of AgRead_SQL, used for Access connections, with the same grouping of
		/// rows by A2_1.
		/// </summary>
		private void AgRead_MDB(string ListHTML , string F1_TB,ref string Ag01,ref string Ag02 , string strSQL , string dbConn)
		{
			#region 建立变量			
			StringBuilder Outresult01 = new StringBuilder();
			StringBuilder Outresult02 = new StringBuilder();
			String ListHTML_do;
			String AgListName;
			#endregion
			#region 读取方法一
			using (OleDbConnection OLBDconnection = new OleDbConnection(dbConn))
			{
				OleDbCommand OLBDcommand = new OleDbCommand(strSQL);
				OLBDcommand.Connection = OLBDconnection;
				OLBDcommand.Connection.Open();
				OleDbDataReader OLBDdataReader = OLBDcommand.ExecuteReader();

				while (OLBDdataReader.Read())
				{
					ListHTML_do = ListHTML;
					AgListName = OLBDdataReader["A2_1"].ToString();

					ListHTML_do = ListHTML_do.Replace("{--Debater--}" , OLBDdataReader["U1_1"].ToString());
					ListHTML_do = ListHTML_do.Replace("{--DiscussDate--}",OLBDdataReader["A2_2"].ToString());
					ListHTML_do = ListHTML_do.Replace("{--Matter--}",OLBDdataReader["A2_3"].ToString());
					switch(AgListName)
					{
						case "0":
							Outresult01.Append(ListHTML_do);
							break;
						case "1":
							Outresult02.Append(ListHTML_do);
							break;
					}
				}
				OLBDcommand.Connection.Close();
				OLBDconnection.Close();
			}
			#endregion
			Ag01 = Outresult01.ToString();
			Ag02 = Outresult02.ToString();
			Outresult01.Length = 0;
			Outresult02.Length = 0;
		}
		#endregion 
	}
}
