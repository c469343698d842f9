/*
 * Maps template type codes to labels, loads page-fragment templates from the QuaroLin_Code1 and
 * QuaroLin_Code2 tables into an application-wide cache, clears that cache, and gives the
 * comma-separated names each custom template kind exposes. Read builds a key from type, Code1_2,
 * language and Code2_7 through CacheName. On a hit it serves Code2_3 and Code2_5 from
 * HttpContext.Current.Application; on a miss it queries through DB and stores them under the key
 * and under key plus "_Code2_5". Every Clear overload ends in the four-argument Clear, which nulls
 * those two entries so the next Read reloads them. Diy sends a type code to one Diy_ method per
 * type, and each of those switches on Code1_2.
 */
using System;
using System.Data.SqlClient;//ADO.NET: System.Data.SqlClient 命名空间
using System.Data.OleDb;//ADO.NET: System.Data.OleDb 命名空间
using System.Web;

namespace EvviTor
{
	public class MB
	{
		public int TypeNum=11;
		/*
		设置类的属性和方法
		*/
		/*
		取得模版编号所对应的语言值
		*/
		public string Name(mbType mb_Type)
		{
			// Any mbType value not listed below falls through the switch, so the result is the
			// empty string.
			string outMessage = "";
			switch(mb_Type)
			{
				case mbType.DIY:
					outMessage = "自定义模版";
					break;
				case mbType.PageHtml:
					outMessage = "杂页代码";
					break;
				case mbType.Share:
					outMessage = "系统共享";
					break;
				case mbType.User:
					outMessage = "用户中心";
					break;
				case mbType.BBS:
					outMessage = "社区论坛";
					break;
				case mbType.News:
					outMessage = "新闻系统";
					break;
				case mbType.HomePage:
					outMessage = "个人主页";
					break;
				case mbType.Avatar:
					outMessage = "虚拟形像";
					break;
				case mbType.Message:
					outMessage = "短讯";
					break;
				case mbType.Index:					
					outMessage = "首页";
					break;
				case mbType.Corporation:
					outMessage = "企业";
					break;
				case mbType.Search:
					outMessage = "搜索";
					break;
			}
			return outMessage;
		}
		/*
		将文本类型的Type转化为ShowType类型的
		*/
		public int ConvertToType(string Code1_1)
		{
			// Convert.ToInt16 accepts only values that fit a 16-bit short: "12" gives 12, while
			// "abc" (FormatException) or "40000" (OverflowException) land in the catch and give
			// -1; a null string converts to 0 without throwing.
			try
			{
				return(System.Convert.ToInt16(Code1_1));
			}
			catch(System.Exception)
			{
				return(-1);
			}
		}
		/*
		生成缓冲存储变量的名称
		*/
		private string CacheName(string Code1_1,string Code1_2,string Code2_6,string Code2_7)
		{
			// Parts are joined with underscores and no escaping, e.g. type code 4, Code1_2 "2",
			// language 0 and empty Code2_7 give "Code_4_2_0_"; Read and Clear must build the key
			// the same way or invalidation misses the entry.
			return "Code_"+Code1_1+"_"+Code1_2+"_"+Code2_6+"_"+Code2_7;
		}
		/*
		转义SQL字符串中的单引号
		*/
		private string SqlText(string value)
		{
			// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g.
			// O'Neil becomes O''Neil; null becomes the empty string.
			return value==null?"":value.Replace("'","''");
		}
		/*
		读取碎片静态页面的生成模版
		*/
		public void Read(mbType mb_Type,string Code1_2,lanType lan_Type,string Code2_7,ref string Code2_3,ref string Code2_5)		
		{
			DB db=new DB();
			string SQL,CacheTemp,strSQLTemp,Code1_1,Code2_6;
			System.Text.StringBuilder mbTemp=new System.Text.StringBuilder();

			// Both enums become their numeric text through Int16, so the cache key and the query
			// use digits rather than enum names.
			Code1_1=System.Convert.ToInt16(mb_Type).ToString();
			Code2_6=System.Convert.ToInt16(lan_Type).ToString();
			mbTemp=new System.Text.StringBuilder();
			CacheTemp=CacheName(Code1_1,Code1_2,Code2_6,Code2_7);
			// Appending a missing entry adds nothing, so on a miss mbTemp stays empty until it is
			// refilled below.
			mbTemp.Append(HttpContext.Current.Application[CacheTemp]);
			// Only the Code2_3 entry decides hit or miss; on a hit Code2_5 is taken from its
			// companion key and the database is not touched.
			if(HttpContext.Current.Application[CacheTemp]==null)
			{
				// Both slots start as empty strings before db.Read fills the two requested columns
				// in the listed order.
				string[] Temp={"",""};
				strSQLTemp="select Code2_3,Code2_5 from QuaroLin_Code1,QuaroLin_Code2 where Code1_1='"+Code1_1+"' and Code1_2='"+SqlText(Code1_2)+"' and QuaroLin_Code2.Code1_ID=QuaroLin_Code1.Code1_ID and Code2_6='"+Code2_6+"' and Code2_2='9'";
				SQL=strSQLTemp;
				// When Code2_7 is given, the stricter query that also matches Code2_7 is tried
				// first, and if db.IsNull reports it empty the query without Code2_7 is used
				// instead.
				if(Code2_7!="")
				{
					SQL="select Code2_3,Code2_5 from QuaroLin_Code1,QuaroLin_Code2 where Code1_1='"+Code1_1+"' and Code1_2='"+SqlText(Code1_2)+"' and QuaroLin_Code2.Code1_ID=QuaroLin_Code1.Code1_ID and Code2_6='"+Code2_6+"' and Code2_2='9' and Code2_7='"+SqlText(Code2_7)+"'";	
					if(db.IsNull(SQL,"QuaroLin_Code2")){SQL=strSQLTemp;}
				}
				db.Read(SQL,"QuaroLin_Code2","Code2_3,Code2_5",ref Temp);
				Code2_3=Temp[0].ToString();			
				Code2_5=Temp[1].ToString();
				mbTemp.Length=0;
				mbTemp.Append(Code2_3);
				// Both entries are written inside one Application lock so the two writes are not
				// interleaved with other requests' changes.
				HttpContext.Current.Application.Lock();
				HttpContext.Current.Application[CacheTemp]=Code2_3;
				HttpContext.Current.Application[CacheTemp+"_Code2_5"]=Code2_5;
				HttpContext.Current.Application.UnLock();
			}
			// Both ref outputs are overwritten on every path: Code2_3 from mbTemp and Code2_5 from
			// the companion cache key, which was just written on a miss.
			Code2_3=mbTemp.ToString();
			mbTemp.Length=0;
			mbTemp.Append(HttpContext.Current.Application[CacheTemp+"_Code2_5"]);
			Code2_5=mbTemp.ToString();
			mbTemp.Length=0;
		}
		/*
		清除模板缓存
		*/
		public void Clear(string Code1_1,string Code1_2,string Code2_6,string Code2_7)
		{
			// Nulling both entries makes the next Read with the same four key parts see a miss and
			// reload from the database.
			string CacheTemp=CacheName(Code1_1,Code1_2,Code2_6,Code2_7);
			HttpContext.Current.Application.Lock();
			HttpContext.Current.Application[CacheTemp]=null;
			HttpContext.Current.Application[CacheTemp+"_Code2_5"]=null;
			HttpContext.Current.Application.UnLock();
		}
		/// <summary>
		/// Resolves Code1_1 and Code1_2 from a QuaroLin_Code1 row by its ID, then clears the entry
		/// for that template with the given language and Code2_7.
		/// </summary>
		public void Clear(string Code1_ID,string Code2_6,string Code2_7)
		{
			string SQL,Code1_1,Code1_2;
			string Table="QuaroLin_Code1";
			string[] Temp=new string[3];
			int i;
			long idTemp;
			// A value that does not parse as a long returns before any query runs; the string
			// itself, not idTemp, is what goes into the SQL.
			if(!long.TryParse(Code1_ID,out idTemp)){return;}
			for(i=0;i<3;i++){Temp[i]="";}
			DB db=new DB();
			SQL="select * from QuaroLin_Code1 where Code1_ID="+Code1_ID;
			// Temp receives the three named columns in order, so index 1 is Code1_1 and index 2 is
			// Code1_2.
			db.Read(SQL,Table,"Code1_ID,Code1_1,Code1_2",ref Temp);
			Code1_1=Temp[1].ToString();
			Code1_2=Temp[2].ToString();
			Clear(Code1_1,Code1_2,Code2_6,Code2_7);
		}
		/// <summary>
		/// Starts from a QuaroLin_Code2 row ID and reads all four key parts through the join, so
		/// the caller supplies no language or Code2_7.
		/// </summary>
		public void Clear2(string Code2_ID)
		{
			long idTemp;
			if(!long.TryParse(Code2_ID,out idTemp)){return;}
			string SQL="select QuaroLin_Code1.Code1_ID,Code1_1,Code1_2,Code2_6,Code2_7 from QuaroLin_Code1,QuaroLin_Code2 where QuaroLin_Code2.Code1_ID=QuaroLin_Code1.Code1_ID and Code2_ID="+Code2_ID,Code1_1,Code1_2,Code2_6,Code2_7;
			string Table="QuaroLin_Code2";
			string[] Temp=new string[5];
			int i;
			for(i=0;i<5;i++){Temp[i]="";}
			DB db=new DB();
			// Indexes 1 to 4 hold Code1_1, Code1_2, Code2_6 and Code2_7, matching the column list;
			// index 0 holds Code1_ID.
			db.Read(SQL,Table,"Code1_ID,Code1_1,Code1_2,Code2_6,Code2_7",ref Temp);
			Code1_1=Temp[1].ToString();
			Code1_2=Temp[2].ToString();
			Code2_6=Temp[3].ToString();
			Code2_7=Temp[4].ToString();
			Clear(Code1_1,Code1_2,Code2_6,Code2_7);
		}		
		/// <summary>
		/// Looks up a Code1_ID for the type and Code1_2 pair and passes it, as a single string, to
		/// the one-argument Clear overload.
		/// </summary>
		public void Clear(string Code1_1,string Code1_2)
		{
			DB db=new DB();
			string strSQL,strDB;
			string Table="QuaroLin_Code1";
			strSQL="select * from QuaroLin_Code1 where Code1_1='"+SqlText(Code1_1)+"' and Code1_2='"+SqlText(Code1_2)+"'";
			strDB=db.Read(strSQL,Table,"Code1_ID");
			Clear(strDB);
		}
		/// <summary>
		/// Gets the database type and connection string for QuaroLin_Code1 from Road, then runs the
		/// join through the matching provider and clears the cache entry for each row it returns.
		/// </summary>
		public void Clear(string Code1_ID)
		{
			string strSQL;
			string strTable="QuaroLin_Code1";
			string strDB="";
			dbType DBType=dbType.Stop;
			Road road=new Road();


			road.Read(strTable,ref DBType,ref strDB);


			strSQL="select Code1_1,Code1_2,Code2_6,Code2_7 from QuaroLin_Code1,QuaroLin_Code2 where QuaroLin_Code2.Code1_ID=QuaroLin_Code1.Code1_ID ";


			// Only Access and MSSQL are handled; if DBType keeps its dbType.Stop default or holds
			// any other value, nothing is queried or cleared.
			switch (DBType)
			{
				case dbType.Access:
					Read_MDB(strSQL,strDB);
					break;
				case dbType.MSSQL:
					Read_SQL(strSQL,strDB);
					break;
			}
		}
		/*
		从SQL数据库取出数据
		*/
		private void Read_SQL(string strSQL, string dbConn)
		{
			string Code1_1,Code1_2,Code2_6,Code2_7;
			SqlConnection conn=new SqlConnection(dbConn);
			// Each reader row yields one cache key, and the four-argument Clear runs while the
			// reader is still open; the finally block disposes the connection even when opening or
			// reading throws.
			try
			{
				SqlCommand Comm=new SqlCommand(strSQL);
				Comm.Connection=conn;
				Comm.Connection.Open();
				SqlDataReader dr_Temp=Comm.ExecuteReader();//通过ExecuteReader()只读

				while(dr_Temp.Read())
				{
					Code1_1=dr_Temp["Code1_1"].ToString();
					Code1_2=dr_Temp["Code1_2"].ToString();
					Code2_6=dr_Temp["Code2_6"].ToString();
					Code2_7=dr_Temp["Code2_7"].ToString();
					Clear(Code1_1,Code1_2,Code2_6,Code2_7);
				}
				Comm.Connection.Close();
				conn.Close();
			}
			finally
			{
				if(conn!=null){conn.Dispose();}
			}
		}
		/*
		从ACCESS数据库取出数据
		*/
		private void Read_MDB(string strSQL, string dbConn)
		{
			string Code1_1,Code1_2,Code2_6,Code2_7;
			OleDbConnection conn=new OleDbConnection(dbConn);
			// Same loop as Read_SQL, through OleDb for Access connection strings; the column names
			// read must match the select list built in Clear(string).
			try
			{
				OleDbCommand Comm=new OleDbCommand(strSQL);
				Comm.Connection=conn;
				Comm.Connection.Open();
				OleDbDataReader dr_Temp=Comm.ExecuteReader();//通过ExecuteReader()只读
				while(dr_Temp.Read())
				{
					Code1_1=dr_Temp["Code1_1"].ToString();
					Code1_2=dr_Temp["Code1_2"].ToString();
					Code2_6=dr_Temp["Code2_6"].ToString();
					Code2_7=dr_Temp["Code2_7"].ToString();
					Clear(Code1_1,Code1_2,Code2_6,Code2_7);
				}
				Comm.Connection.Close();
				conn.Close();
			}
			finally
			{
				if(conn!=null){conn.Dispose();}
			}
		}
		/*
		处理自定义模版语法
		*/
		public string Diy(string Code1_1,string Code1_2)
		{
			string outTemp="";
			// Code1_1 is the numeric type code as text; codes with no case here, such as "2", "5"
			// or "6", return the empty string. The result is a comma-separated list of names for
			// that template kind.
			switch(Code1_1)
			{
				case "0":
					outTemp=Diy_0(Code1_2);
					break;
				case "1":
					outTemp=Diy_1(Code1_2);
					break;
				case "3":
					outTemp=Diy_3(Code1_2);
					break;
				case "4":
					outTemp=Diy_4(Code1_2);
					break;
				case "7":
					outTemp=Diy_7(Code1_2);
					break;
				case "8":
					outTemp=Diy_8(Code1_2);
					break;
				case "9":
					outTemp=Diy_9(Code1_2);
					break;
				case "10":
					outTemp=Diy_10(Code1_2);
					break;
				case "11":
					outTemp=Diy_11(Code1_2);
					break;
			}
			return outTemp;
		}
		/*
		公共杂页模版
		*/
		private string Diy_0(string Code1_2)
		{
			// Every Code1_2, "0" or otherwise, yields the empty string.
			string outTemp="";
			switch(Code1_2)
			{
				case "0":/*系统公共单页*/
					outTemp="";
					break;
			}
			return outTemp;
		}
		/*
		系共享模版
		*/
		private string Diy_1(string Code1_2)
		{
			// Unlike the other Diy_ methods, the default here is "Share,Share_All"; only Code1_2
			// "0" gives the empty string, so "5" returns the default.
			string outTemp="Share,Share_All";
			switch(Code1_2)
			{
				case "0":/*系统共享 大模版*/
					outTemp="";
					break;
			}//end switch(Code1_2)
			return outTemp;
		}
		/*
		用户中心系统
		*/
		private string Diy_3(string Code1_2)
		{
			// Code1_2 values outside "0" to "15" fall through and return the empty string, the
			// same as "0".
			string outTemp="";
			switch(Code1_2)
			{
				case "0":/*用户中心公共单页*/
					outTemp="";
					break;
				case "1":/*用户中心 首页*/
					outTemp="Share,Share_All";
					break;
				case "2":/*用户中心 大类列表*/
					outTemp="Share,Share_All";
					break;
				case "3":/*当前用户 详细资料*/
					outTemp="Share,Share_All,LoginName,CName,Hidden,Idiograph,Identity,Status,Sex,Point,DummyCash,Contribute,Send,Prime,Del,Loveliness,Level,OnLine,Credit,Cash,Message,IP,Pay,Reg,LastTime,Email,IdentityCard,MobileTelephone,Name,Introducer,Address,Exp,Donation,Consumption,HP,Prestige,Influence,Face";
					break;
				case "4":/*公民号与用户名关系页*/
					outTemp="Share,Share_All";
					break;
				case "5":/*删除当前用户COOKIES页*/
					outTemp="Share,Share_All";
					break;
				case "6":/*今日在线用户统计*/
					outTemp="Share,Share_All,MaxUser,NewUser,NewUserRegTime,LoginName,CName,LastTime,BeginTime,From,ToUrl,WhereNB,WhereUrl,SID";
					break;
				case "7":/*当前用户虚拟形像模版*/
					outTemp="Share,Share_All,LoginName,CName,Face,HeadPortrait,Identity,HeadPortraitDiy,UpLoadUrl";
					break;
				case "8":/*忘记名广告片标题*/
					outTemp="Share,Share_All";
					break;
				case "9":/*忘记名广告片*/
					outTemp="Share,Share_All";
					break;
				case "10":/*当前用户模版*/
					outTemp="Share,Share_All";
					break;
				case "11":/*当前用户路径*/
					outTemp="Share,Share_All";
					break;
				case "12":/*个人主页 架构首页 杂页*/
					outTemp="Share,Share_All";
					break;
				case "13":/*个人主页 架构首页*/
					outTemp="Share,Share_All";
					break;
				case "14":/*个人主页 架构 标题*/
					outTemp="Share,Share_All";
					break;
				case "15":/*个人主页 架构 尾部*/
					outTemp="Share,Share_All";
					break;
			}//end switch(Code1_2)
			return outTemp;
		}	
		/*
		社区论坛
		*/
		public string Diy_4(string Code1_2)
		{
			// This method is public, unlike the other Diy_ methods, so callers can reach it
			// without going through Diy; an unmatched Code1_2 gives the empty string.
			string outTemp="";
			switch(Code1_2)
			{
				case "0":/*社区论坛 公共单页*/
					outTemp="";
					break;
				case "1":/*社区论坛 首页*/
					outTemp="Share,Share_All";
					break;
				case "2":/*栏目大列表*/
					outTemp="Share,Share_All,Sort,SortName,SortID,SID,Parent,NameParent,ParentID,NameList,NameListParent,RootNameList,ListMyID";
					break;
				case "3":/*论坛树状图*/
					// This list holds only the Tree names and, unlike the cases around it, has no
					// Share or Share_All.
					outTemp="TreeBBS,TreeNews,TreeShow,TreeDown,TreeQY";
					break;
				case "4":/*论坛统计页*/
					outTemp="Share,Share_All,RootNameList,SortName,TotalSubject,TotalRevert,TotalToDay,TotalYesterday,TipTop,TotalUser,NewUser,OnlineUser,OnlineAll,OnlineGuest,TipTopTime,ParentSortName,RootSortName,BuildDate,TopOnline,TopOnlineDate,IP,ListMyID";
					break;
				case "5":/*帖子节点页 尾部*/
					outTemp="Share,Share_All";
					break;
				case "6":/*栏目列表*/
					outTemp="Share,Share_All,Sort,SortName,SortID,SID,Parent,NameParent,ParentID,NameList,NameListParent,RootNameList,ListMyID";
					break;
				case "7":/*栏目大模版-实时版*/
					outTemp="Share,Share_All,Subject,Author,Hit,Revert,SendTime,LastTime,Author2,Sort,SortName,SortID,SID,Parent,NameParent,ParentID,NameList,NameListParent,RootNameList,GoodType,ListMyID";
					break;
				case "8":/*帖子节点路径*/
					outTemp="Share,Share_All,Sort,SortName,SortID,SID,Parent,NameParent,ParentID,NameList,NameListParent,RootNameList,ListMyID";
					break;
				case "9":/*帖子节点模版*/
					outTemp="Share,Share_All,Subject,Author,Hit,SendTime,CName,Sex,Degree,Level,SendBBS,Point,Prime,IP,RegTime,Matter,Sort,SortName,SortID,SID,Parent,NameParent,ParentID,NameList,NameListParent,RootNameList,Idiograph,UserShow,ListMyID";
					break;
				case "10":/*主楼内容*/
					outTemp="Share,Share_All,Subject,Author,Hit,SendTime,CName,Sex,Degree,Level,SendBBS,Point,Prime,IP,RegTime,Matter,Sort,SortName,SortID,SID,Parent,NameParent,ParentID,NameList,NameListParent,RootNameList,Idiograph,UserShow,ListMyID";
					break;
				case "11":/*只读帖子回复路径*/
					outTemp="Share,Share_All,Sort,SortName,SortID,SID,Parent,NameParent,ParentID,NameList,NameListParent,RootNameList,ListMyID";
					break;
				case "12":/*栏目大模版-静态版*/
					outTemp="Share,Share_All,Subject,Author,Hit,Revert,SendTime,LastTime,Author2,Sort,SortName,SortID,SID,Parent,NameParent,ParentID,NameList,NameListParent,RootNameList,GoodType,ListMyID";
					break;
				case "13":/*回复节点模版*/
					outTemp="Share,Share_All,Subject,Author,Hit,Revert,SendTime,LastTime,Author2,Sort,SortName,SortID,SID,Parent,NameParent,ParentID,NameList,NameListParent,RootNameList,ListMyID";
					break;
				case "14":/*今日论坛帖子统计*/
					outTemp="Share,Share_All,Subject,Author,Hit,Revert,SendTime,LastTime,Author2,GoodType,RootNameList,SortName,TotalSubject,TotalRevert,TotalToDay,TotalYesterday,TipTop,TotalUser,NewUser,OnlineUser,OnlineAll,OnlineGuest,TipTopTime,ListMyID";
					break;
				case "15":/*帖子回复简单模版*/
					outTemp="Share,Share_All,Subject,Author,Hit,Revert,SendTime,LastTime,Author2,RootNameList,GoodType,ListMyID";
					break;
				case "16":/*帖子节点公共页*/
					outTemp="Share,Share_All";
					break;
				case "17":/*帖子回复路径*/
					outTemp="Share,Share_All,Sort,SortName,SortID,SID,Parent,NameParent,ParentID,NameList,NameListParent,RootNameList,ListMyID";
					break;
				case "18":/*栏目大模版*/
					outTemp="Share,Share_All,Subject,Author,Hit,Revert,SendTime,LastTime,Author2,RootNameList,GoodType,ListMyID";
					break;
				case "19":/*帖子回复节点模版*/
					outTemp="Share,Share_All,Subject,Author,Hit,SendTime,CName,Sex,Degree,Level,SendBBS,Point,Prime,IP,RegTime,Matter,Sort,SortName,SortID,SID,Parent,NameParent,ParentID,NameList,NameListParent,RootNameList,Idiograph,UserShow,ListMyID";
					break;
				case "20":/*回复主楼内容*/
					outTemp="Share,Share_All,Subject,Author,Hit,SendTime,CName,Sex,Degree,Level,SendBBS,Point,Prime,IP,RegTime,Matter,Sort,SortName,SortID,SID,Parent,NameParent,ParentID,NameList,NameListParent,RootNameList,Idiograph,UserShow,ListMyID";
					break;
				case "21":/*帖子回复节点模版用户状态*/
					outTemp="Share,Share_All,Subject,Author,Hit,SendTime,CName,Sex,Degree,Level,SendBBS,Point,Prime,IP,RegTime,Matter,Sort,SortName,SortID,SID,Parent,NameParent,ParentID,NameList,NameListParent,RootNameList,Idiograph,UserShow,ListMyID";
					break;
				case "22":/*帖子回复节点模版版主管理*/
					outTemp="Share,Share_All,Subject,Author,Hit,SendTime,CName,Sex,Degree,Level,SendBBS,Point,Prime,IP,RegTime,Matter,Sort,SortName,SortID,SID,Parent,NameParent,ParentID,NameList,NameListParent,RootNameList,Idiograph,UserShow,ListMyID";
					break;
				case "23":/*最新会帖子 大模版*/
					outTemp="Share,Share_All,Subject,Author,Hit,Revert,SendTime,LastTime,Author2,RootNameList,ListMyID";
					break;
			}//end switch(Code1_2)
			return outTemp;
		}	
		/*
		栏目架构
		*/
		private string Diy_7(string Code1_2)
		{
			string outTemp="";
			switch(Code1_2)
			{
				case "0":/*栏目架构公共单页*/
					outTemp="";
					break;
				case "1":/*栏目大模版*/
					outTemp="Share,Share_All,HeightOfShow,WidthOfShow,SortName,Sort,SortID,SortOfBody";
					break;
				case "2":/*栏目大模版-实时版*/
					outTemp="Share,Share_All,Sort,SortName,SortID,SID,SortParent,SortNameParent,SortParentID,RootNameList,HeightOfShow,WidthOfShow,Show1_2,SortNameList,SortNameListParent,UrlA,UrlB,ItemName,Brand,Durable,Price,Kind,NewPrice,Sex";
					break;
				case "3":/*栏目架构-商品展示菜单模版*/
					outTemp="";
					break;
				case "4":/*栏目架构-提要*/
					outTemp="";
					break;
				case "5":/*栏目架构-类别列表*/
					outTemp="";
					break;
				case "6":/*栏目架构-权限查询结果页*/
					outTemp="Share,Share_All";
					break;
				case "7":/*栏目公共模版*/
					// Only Share_All is listed here, without Share.
					outTemp="Share_All";
					break;
			}//end switch(Code1_2)
			return outTemp;
		}
		/*
		新闻系统
		*/
		private string Diy_8(string Code1_2)
		{
			string outTemp="";
			switch(Code1_2)
			{
				case "0":/*新闻系统公共单页*/
					outTemp="";
					break;
				case "1":/*新闻系统首页*/
					outTemp="Share,Share_All";
					break;
				case "2":/*新闻大列表模版*/
					outTemp="Share,Share_All,Heading,Sender,State,SendDate";
					break;
				case "3":/*新单个新闻模版*/
					outTemp="Share,Share_All,Heading,Sender,State,SendDate";
					break;
				case "4":/*新闻文章公共单页*/
					// Lists Matter where the other news cases list State.
					outTemp="Share,Share_All,Heading,Sender,Matter,SendDate";
					break;
				case "5":/*新闻系统-写新闻页模版*/
					outTemp="Share,Share_All,Heading,Sender,State,SendDate";
					break;
			}//end switch(Code1_2)
			return outTemp;
		}	
		/*
		留言板系统
		*/
		private string Diy_9(string Code1_2)
		{
			// Only Code1_2 "1" yields names; every other value returns the empty string.
			string outTemp="";
			switch(Code1_2)
			{
				case "0":/*留言板系统公共单页*/
					outTemp="";
					break;
				case "1":/*留言板系统-页眉*/
					outTemp="Share,Share_All";
					break;
			}//end switch(Code1_2)
			return outTemp;
		}	
		/*
		企业架构
		*/
		private string Diy_10(string Code1_2)
		{
			string outTemp="";
			switch(Code1_2)
			{
				case "0":/*企业架构公共单页*/
					outTemp="";
					break;
				case "1":/*企业架构首页*/
					// Every non-empty list in this method adds Share_All_Bottom after Share and
					// Share_All.
					outTemp="Share,Share_All,Share_All_Bottom";
					break;
				case "2":/*企业首页*/
					outTemp="Share,Share_All,Share_All_Bottom,Name_QY,Artificial_QY,RegTime_QY,Admin_QY,U1_1_2";
					break;
				case "3":/*栏目首页*/
					outTemp="Share,Share_All,Share_All_Bottom,Name_QY,Artificial_QY,RegTime_QY,Admin_QY,U1_1_2";
					break;
				case "4":/*企业架构架构*/
					outTemp="Share,Share_All,Share_All_Bottom";
					break;
				case "5":/*企业架构架构根路径*/
					outTemp="Share,Share_All,Share_All_Bottom";
					break;
			}//end switch(Code1_2)
			return outTemp;
		}	
		/*
		搜索架构
		*/
		private string Diy_11(string Code1_2)
		{
			// Only Code1_2 "1" yields a non-empty list.
			string outTemp="";
			switch(Code1_2)
			{
				case "0":/*搜索架构公共单页*/
					outTemp="";
					break;
				case "1":/*搜索架构首页*/
					outTemp="Share,Share_All";
					break;
			}//end switch(Code1_2)
			return outTemp;
		}	
	}
}
