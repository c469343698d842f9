/*
 * Maps permission groups to lists of permission codes and answers whether an administrator holds a
 * given code. Read(Sel,...) is a fixed table of groups "0" to "19", and All_Power joins the codes
 * of all of them. The group table QuaroLin_U5 and the administrator table QuaroLin_U6 are loaded
 * into application state by the parameterless Read and by Read_Admin, through an OleDb or
 * SqlClient reader chosen by Road. The lookup methods call these loaders first and then read the
 * cached keys; ClearPower and ClearAdmin delete those keys so the next lookup reloads them. IsBZ,
 * IsAD, IsTypeBZ and IsTypeAD check a user against per-column lists fetched through NB.
 */
using System; 
using System.Web; 
using System.Text; 
using System.Web.SessionState;
using System.Data.SqlClient; 
using System.Data.OleDb;

namespace EvviTor
{ 
  public class Potence
  {
    /// <summary>
    /// Returns the codes of group Sel as a comma list in Power and a separate list in NoEditPower.
    /// Both start empty, so an unknown Sel leaves both empty.
    /// </summary>
    public void Read(string Sel,ref string Power,ref string NoEditPower)
    {
      Power="";NoEditPower="";
      switch(Sel)
      { 
        case "0":
            Power="72,73";      //超级管理员
            break;
        case "1":
            Power="1,2,3,5,11,15,18,21,22,23,31,32,34,35,36,40,59,66,69,78,79,85,89,90,91,93,94"; //频道内容上传
            NoEditPower="3,4,11,15,89,90,91,93,94";
            break;
        case "2":
            Power="24,25,26,27,29,41";   //采集上传
            break;
        case "3":
            Power="6,7,8,9,10,12,14,18,19,20,28,13,39,67";   //上传模型
            NoEditPower="10,19";
            break;
        case "4":
            Power="44,45,46,47";   //媒体办公
            break;
        case "5":
            Power="30,33,37,38,42,48,49,16,17,65,68,70,71,3,72,73,74,75,76,77,80,84,88,92";   //编辑管理
            NoEditPower="3,72,73,76,77,80,88";
            break;
        case "6":
            Power="4";   //FTP设置
            break;
        case "7":
            Power="3";  //广告设置
            break;
        case "8":
            Power="80";   //前台编辑
            break;
        case "9":
            Power="81";   //内容删除
            break;
        case "10":
            Power="76";   //模型维护
            break;
        case "11":
            Power="77";  //管理模型
            break;
        case "12":
            Power="11"; //评论维护
            break;
        case "13":
            Power="89";  //一级栏目
            break;
        case "14":
            Power="90"; //二级栏目
            break;
        case "15":
            Power="91";  //三级栏目
            break;
        case "16":
            Power="19";  //会员编辑 
            break;
        case "17":
            Power="15";  //审查内容
            break;
        case "18":
            Power="93";    //栏目模式设置
            break;
        case "19":
            Power="94";     //三种栏目分发设置
            break;
      }
    }

    /// <summary>
    /// This is the highest group number handled in Read. All_Power loops from 0 up to and including
    /// this value, so a new case added to Read is only included if this number covers it.
    /// </summary>
    public int MaxNum()
    { 
      return 19;
    }

    public String All_Power()
    { 
      StringBuilder s=new StringBuilder();
      string f="",Power="";
      int max=MaxNum();
      // For example, groups 6 and 7 append "4," and "3,", and the trailing comma is trimmed at the
      // end. Codes shared by several groups, such as 3, appear more than once in the result.
      for(int i=0;i<=max;i++)
      { 
        Read(i.ToString(),ref Power,ref f);
        if(Power!=""){s.Append(Power).Append(",");}
      }
      return s.ToString().TrimEnd(',');
    }
    /// <summary>
    /// 读取用户资料,U1_1=U1表的ID,U1_2=U1表的用户名,U1_3=U1表的登陆密码,U1_4=U1表的创建时间\
    /// U5_1=U5表的ID，U5_2=U5表的标题，U5_3=U5表的权限，U5_4=U5表的分值\
    /// U6_1=U6表的ID，U6_2=U6表的标题
    /// </summary>
    void Read()
    { 
          string c="QuaroLin_U5";
    	  // QuaroLin_U5 is loaded only while "U5_ID_All" is absent from application state.
    	  // Application state is locked during the load, so other requests that lock it wait until
    	  // the load finishes.
    	  if(HttpContext.Current.Application["U5_ID_All"]==null)
              {
                 HttpContext.Current.Application.Lock();
                 string s="select * from QuaroLin_U5 order by U5_1";
                 string dbConn="";dbType db_Type=dbType.Stop;Road z=new Road();
                 // Road supplies the database type and connection string for this table. For any
                 // type other than Access or MSSQL nothing is loaded, and "U5_ID_All" stays
                 // absent.
                 z.Read(c,ref db_Type,ref dbConn);
                 switch(db_Type)
                 {
                   case dbType.Access:
 		             Read_MDB(s,c,dbConn);
                     break;
                   case dbType.MSSQL:
 		             Read_SQL(s,c,dbConn);
                     break;
                 }
                 HttpContext.Current.Application.UnLock();
              }  
    }

    /// <summary>
    /// Caches the U5_2, U5_3 and U5_4 fields of one group under "U5_ID_" plus the group id plus
    /// "_U5_2", "_U5_3" or "_U5_4". Read(U5_1,U) rebuilds the same names.
    /// </summary>
    void U5_Write(string U5_1,string U5_2,string U5_3,string U5_4)
    {
          string TableNum="U5_ID_"+U5_1;
          App a=new App();
          a.Write(TableNum+"_U5_2",U5_2);
          a.Write(TableNum+"_U5_3",U5_3);
          a.Write(TableNum+"_U5_4",U5_4);
    }

    /// <summary>
    /// Caches each row's fields and collects the group ids into a comma list, e.g. ids 1, 2 and 5
    /// give "1,2,5". An empty table stores an empty string, which is not null, so Read does not
    /// load the table again.
    /// </summary>
    void Read_SQL(string strSQL,string TableName,string dbConn)
    { 
        StringBuilder t=new StringBuilder();
        using(SqlConnection MyConnection = new SqlConnection(dbConn))
        {
			  SqlCommand wzw_cc=new SqlCommand(strSQL);
              wzw_cc.Connection=MyConnection;
		      wzw_cc.Connection.Open();
              SqlDataReader MyDataReader=wzw_cc.ExecuteReader();
              while(MyDataReader.Read()){ 
              string U5_1=MyDataReader["U5_1"].ToString();
              U5_Write(MyDataReader["U5_1"].ToString(),MyDataReader["U5_2"].ToString(),MyDataReader["U5_3"].ToString(),MyDataReader["U5_4"].ToString());
              t.Append(U5_1).Append(",");
              }
              wzw_cc.Connection.Close();
              MyConnection.Close();
        }
        HttpContext.Current.Application["U5_ID_All"]=t.ToString().TrimEnd(',');
    }

	
    /// <summary>
    /// Works like Read_SQL, but through OleDb for an Access connection.
    /// </summary>
    void Read_MDB(string strSQL,string TableName,string dbConn)
    { 
        StringBuilder t=new StringBuilder();
        using(OleDbConnection MyConnection = new OleDbConnection(dbConn))
        {
 			 OleDbCommand wzw_cc=new OleDbCommand(strSQL);
             wzw_cc.Connection=MyConnection;
		     wzw_cc.Connection.Open();
             OleDbDataReader MyDataReader=wzw_cc.ExecuteReader();
              while(MyDataReader.Read())
              { 
              string U5_1=MyDataReader["U5_1"].ToString();
              U5_Write(MyDataReader["U5_1"].ToString(),MyDataReader["U5_2"].ToString(),MyDataReader["U5_3"].ToString(),MyDataReader["U5_4"].ToString());
              t.Append(U5_1).Append(",");
              }
              wzw_cc.Connection.Close();
              MyConnection.Close();
        }
        HttpContext.Current.Application["U5_ID_All"]=t.ToString().TrimEnd(',');
    }

    void Read_Admin()
    { 
          string c="QuaroLin_U6";
          // QuaroLin_U6 is loaded only while "U6_ID_All" is absent, and the rows are cached per
          // administrator id U1_1 under the same lock pattern as the group loader.
          if(HttpContext.Current.Application["U6_ID_All"]==null)
          {
 		     string s="select * from QuaroLin_U6 order by U5_1";
		     HttpContext.Current.Application.Lock();
             string dbConn="";dbType db_Type=dbType.Stop;Road z=new Road();z.Read(c,ref db_Type,ref dbConn);
             switch(db_Type)
             {
               case dbType.Access:
		         Read_Admin_MDB(s,c,dbConn);
                 break;
               case dbType.MSSQL:
		         Read_Admin_SQL(s,c,dbConn);
                 break;
             }
             HttpContext.Current.Application.UnLock();
          }  
    }

    /// <summary>
    /// Stores the group id, U6_1 and U6_2 of one administrator under "Admin_" plus U1_1 plus the
    /// column name. User_Read reads them back with the same names.
    /// </summary>
    void U6_Write(string U5_1,string U6_1,string U6_2,string U1_1)
    {
          string TableNum="Admin_"+U1_1;
          App a=new App();
          a.Write(TableNum+"_U5_1",U5_1);
          a.Write(TableNum+"_U6_1",U6_1);
          a.Write(TableNum+"_U6_2",U6_2);
    }

    void Read_Admin_SQL(string strSQL,string TableName,string dbConn)
    { 
        StringBuilder t=new StringBuilder();
        using(SqlConnection MyConnection = new SqlConnection(dbConn))
        {
			  SqlCommand wzw_cc=new SqlCommand(strSQL);
              wzw_cc.Connection=MyConnection;
		      wzw_cc.Connection.Open();
              SqlDataReader MyDataReader=wzw_cc.ExecuteReader();
              while(MyDataReader.Read())
              { 
              string U1_1=MyDataReader["U1_1"].ToString();
              U6_Write(MyDataReader["U5_1"].ToString(),MyDataReader["U6_1"].ToString(),MyDataReader["U6_2"].ToString(),U1_1);
              t.Append(U1_1).Append(",").Append(HttpContext.Current.Application["U6_ID_All"]);
              }
              wzw_cc.Connection.Close();
              MyConnection.Close();
        }
        HttpContext.Current.Application["U6_ID_All"]=t.ToString().TrimEnd(',');
    }

    void Read_Admin_MDB(string strSQL,string TableName,string dbConn)
    { 
        StringBuilder t=new StringBuilder();
        using(OleDbConnection MyConnection = new OleDbConnection(dbConn))
        {
			 OleDbCommand wzw_cc=new OleDbCommand(strSQL);
             wzw_cc.Connection=MyConnection;
		     wzw_cc.Connection.Open();
              OleDbDataReader MyDataReader=wzw_cc.ExecuteReader();
              while(MyDataReader.Read())
              { 
              string U1_1=MyDataReader["U1_1"].ToString();
              U6_Write(MyDataReader["U5_1"].ToString(),MyDataReader["U6_1"].ToString(),MyDataReader["U6_2"].ToString(),U1_1);
              t.Append(U1_1).Append(",").Append(HttpContext.Current.Application["U6_ID_All"]);
              }
              wzw_cc.Connection.Close();
              MyConnection.Close();
        }
        HttpContext.Current.Application["U6_ID_All"]=t.ToString().TrimEnd(',');
    }

    /// <summary>
    /// 权限列表（页面）
    /// </summary>
    /// <returns></returns>
    public string All_PowerID()
    { 
      // Appending through a StringBuilder turns a missing cache entry into an empty string, for
      // example when Road returned neither Access nor MSSQL.
      Read();
      StringBuilder a=new StringBuilder();
      a.Append(HttpContext.Current.Application["U5_ID_All"]);
      return a.ToString();
    }

    /// <summary>
    /// 符合条件的权限列表(提取网页中需要用到的数据,U5表的U5_2、U5_3、U5_4类)
    /// </summary>
    /// <param name="U5_1"></param>
    /// <returns></returns>
    public string Read(string U5_1,string U)
    { 
      Read();
      StringBuilder a=new StringBuilder();
      // The key is built as "U5_ID_", the id, "_" and the column, e.g. id 2 with "U5_2" reads
      // "U5_ID_2_U5_2". An unknown id or column gives an empty string.
      a.Append(HttpContext.Current.Application["U5_ID_"+U5_1+"_"+U]);
      return a.ToString();
    }

    /// <summary>
    /// 网页中使用的权限列表
    /// </summary>
    /// <param name="U5_1"></param>
    /// <returns></returns>
    public string Option(string U5_1)
    { 
      Read();
      string a,U5_ID;
      StringBuilder S=new StringBuilder();
      a=All_PowerID();
      string[] b=a.Split(',');
      int i,max=b.Length;
      for(i=0;i<max;i++)
      { 
          U5_ID=b[i].ToString();
          if(U5_ID!="")
          {
            // Writes one option element per non-empty group id, with that group's U5_2 value as
            // its text, and adds "selected" to the id equal to U5_1.
            S.Append("<option value='"+U5_ID+"'");if(U5_1==U5_ID){S.Append(" selected ");}S.Append(">").Append(Read(U5_ID,"U5_2"));
          }
      }
      return S.ToString();
    }

    /// <summary>
    /// 得到加密后的登陆密码 (前后台同时采用)
    /// </summary>
    /// <param name="U1_1"></param>
    /// <param name="LoginPwd"></param>
    /// <returns></returns>
    public string Password(string U1_1,string LoginPwd)
    {
      Str a=new Str();
      // Hashes the user id, an underscore and the password together with Str.MD5, so the same
      // password gives different input text for different ids.
      return (a.MD5(U1_1+"_"+LoginPwd));
    }

    /// <summary>
    /// 清空UN_ID_.....
    /// </summary>
    public void ClearPower()
    { 
         App a=new App();   //清空栏目权限4个缓存
         // The id list is read first, which reloads the group cache if it is missing. The three
         // keys of each group and the list key are then deleted, and the administrator cache is
         // cleared as well.
         string All_U5=All_PowerID();
         string U5_1,U5_Read;
         string[] U5_List=All_U5.Split(',');
         int i,max=U5_List.Length;
         for(i=0;i<max;i++)
         { 
          	U5_1=U5_List[i].ToString();
          	if(U5_1!="")
          	{
          	 U5_Read="U5_ID_"+U5_1;
              a.Del(U5_Read+"_U5_2");
              a.Del(U5_Read+"_U5_3");
              a.Del(U5_Read+"_U5_4");
            }
         }
         //清空超级管理员缓存
         a.Del("U5_ID_All");
          
         //清空普通管理员缓存 
         ClearAdmin();
    }

    /// <summary>
    /// 清空Admin_...
    /// </summary>
    public void ClearAdmin()
    { 
         App a=new App();    //清空普通管理权限缓存
         // The administrator id list is read through All_AdminID, which reloads the cache if it is
         // missing, before the per-administrator keys and "U6_ID_All" are deleted.
         string All_U5=All_AdminID();
         string U5_1,U5_Read;
         string[] U5_List=All_U5.Split(',');
         int i,max=U5_List.Length;
         for(i=0;i<max;i++)
         { 
          	U5_1=U5_List[i].ToString();
          	if(U5_1!="")
          	{
          	 U5_Read="Admin_"+U5_1;
              a.Del(U5_Read+"_U5_1");
              a.Del(U5_Read+"_U6_1");
              a.Del(U5_Read+"_U6_2");
            }
         } 
         a.Del("U6_ID_All");
    }

    /// <summary>
    /// 普通管理员ID
    /// </summary>
    /// <returns></returns>
    public string All_AdminID()
    { 
      Read_Admin();
      StringBuilder S=new StringBuilder();
      S.Append(HttpContext.Current.Application["U6_ID_All"]);
      return S.ToString();
    }

    /// <summary>
    /// 普通管理员信息
    /// </summary>
    /// <param name="U1_1"></param>
    /// <param name="U"></param>
    /// <returns></returns>
    public string User_Read(string U1_1,string U)
    { 
      Read_Admin();
      StringBuilder a=new StringBuilder();
      a.Append(HttpContext.Current.Application["Admin_"+U1_1+"_"+U]);
      return a.ToString();
    }

    /// <summary>
    /// 普通管理员所属权限组名
    /// </summary>
    /// <param name="U1_1"></param>
    /// <returns></returns>
    public string User_PowerName(string U1_1)
    { 
      // Looks up the administrator's group id and returns that group's U5_2 value; an unknown
      // administrator gives an empty string.
      string U5_1=User_Read(U1_1,"U5_1");
      return Read(U5_1,"U5_2");
    }

    /// <summary>
    /// 登陆名
    /// </summary>
    /// <returns></returns>
    public string User_Login()
    { 
      StringBuilder a=new StringBuilder();
      // Returns an empty string when no "Admin_Login" session value is set.
      a.Append(HttpContext.Current.Session["Admin_Login"]);
      return  a.ToString();
    }

    /// <summary>
    /// 以字符串方式返回权限资料
    /// </summary>
    /// <param name="U1_1"></param>
    /// <returns></returns>
    public string MyPower(string U1_1)
    { 
      // An empty id gives no codes. When no administrators are cached at all, every code from
      // All_Power is returned, and an id that IsIn does not find in the list gives no codes.
      if(U1_1=="")
      { 
          return "";
      }
      string All_ID=All_AdminID();
      if(All_ID=="")
      { 
          return All_Power();
      }
      Str s=new Str();
      if(!s.IsIn(U1_1,All_ID))
      { 
          return "";
      }
      
      string U6_1,U5_3,MyPower;
      U6_1=User_Read(U1_1,"U6_1");
      U5_3=Read(User_Read(U1_1,"U5_1"),"U5_3");
      // Joins the group's U5_3 codes with the administrator's own U6_1 codes, e.g. "1,2" and ""
      // give "1,2," and then "1,2" after trimming. A result of exactly "0" is expanded to every
      // code.
      MyPower=U5_3+","+U6_1;
      MyPower=MyPower.TrimEnd(',');
      if(MyPower=="0")
      { 
          MyPower=All_Power();
      }
      return MyPower;
    }




    /// <summary>
    /// 判断权限是否为空了(true=为空,false=不为空) U1_1=当前用户ID,Power=权限ID
    /// </summary>
    public bool IsNull(string U1_1,string Power)
    { 
       Str a=new Str();
       // The id is lowercased before it is matched against the cached id list.
       U1_1=U1_1.ToLower();
       string All_ID=All_AdminID();
       // Any empty input, or an empty administrator list, is treated as lacking the permission.
       if(U1_1==""||All_ID==""||Power==""){return true;}
       if(!a.IsIn(U1_1,All_ID)){return true;}	
 
       //如果管理员登陆不为空
       string U6_1,U5_3,MyPower;
       U6_1=User_Read(U1_1,"U6_1");
       U5_3=Read(User_Read(U1_1,"U5_1"),"U5_3");
       MyPower=U5_3+","+U6_1;
       MyPower=MyPower.TrimEnd(',');
       // When IsIn finds "0" in the combined list the method returns false for every Power,
       // whereas MyPower expands only a list that is exactly "0".
       if(a.IsIn("0",MyPower)){return false;}	
       return (!a.IsIn(Power,MyPower));
    }

    /// <summary>
    /// 权限验证返回
    /// </summary>
    /// <param name="LoginName"></param>
    /// <param name="Power"></param>
    /// <param name="Url"></param>
    public void Check_Power(lanType lan_Type,string LoginName,string Power,string Url)
    { 
        Web w=new Web();
        Safe Safe_Old=new Safe();
        string F_Where="";SafeType F_Edit=SafeType.None;
        // The check only runs when the Safe setting is not SafeType.None; otherwise the method
        // returns without checking the permission.
        Safe_Old.Read(ref F_Where,ref F_Edit);
        if(F_Edit!=SafeType.None)
        { 
            if(IsNull(LoginName,Power))
            {
                Language lan=new Language();
                // Shows an alert naming the missing permission in the given language, then
                // redirects to Url.
                w.Write("<script>alert('需要 [ "+lan.Power(lan_Type,Power)+" ] 权限')</script>");w.GoTo(Url);
            }
        }
    }

    /// <summary>
    /// 返回栏目是否在责任范围内（用户名,栏目表ID）
    /// </summary>
    /// <param name="U1_1"></param>
    /// <param name="NB1_ID"></param>
    /// <returns></returns>
    public bool IsBZ(string U1_1,string NB1_ID)
    { 
      // Walks the column NB1_ID together with all ids from ParentID_All and returns true at the
      // first id whose NB2_4 value under "3" is "Y" and whose NB2_5 list contains the user.
      if(U1_1==""||NB1_ID==""){return false;}
      NB a=new NB();
      Str s=new Str();
      string BZ="3";
      // For example, parents "1,4" and column 9 give the list 1, 4, 9; empty items, such as one
      // left by a blank parent list, are skipped.
      NB1_ID=a.ParentID_All(NB1_ID)+","+NB1_ID;
      string[] U2Read=NB1_ID.Split(',');
      int i,max=U2Read.Length;
      string BZ_YN,BZ_Read;
      for(i=0;i<max;i++)
      { 
      NB1_ID=U2Read[i].ToString();
      if(NB1_ID!="")
      { 
      BZ_YN=a.Read2(NB1_ID,BZ,"NB2_4");
      BZ_Read=a.Read2(NB1_ID,BZ,"NB2_5");
      if(BZ_YN=="Y"&&s.IsIn(U1_1,BZ_Read)){return true;}
      }
	  }
      return false;
    }

    /// <summary>
    /// 返回栏目是否在审核范围内（用户名,栏目表ID）
    /// </summary>
    /// <param name="U1_1"></param>
    /// <param name="NB1_ID"></param>
    /// <returns></returns>
    public bool IsAD(string U1_1,string NB1_ID)
    { 
      if(U1_1==""||NB1_ID==""){return false;}
      NB a=new NB();
      Str s=new Str();
      // Performs the same walk as IsBZ, but reads the entries stored under "23".
      string BZ="23";
      NB1_ID=a.ParentID_All(NB1_ID)+","+NB1_ID;
      string[] U2Read=NB1_ID.Split(',');
      int i,max=U2Read.Length;
      string BZ_YN,BZ_Read;
      for(i=0;i<max;i++)
      { 
      NB1_ID=U2Read[i].ToString();
      if(NB1_ID!="")
      { 
      BZ_YN=a.Read2(NB1_ID,BZ,"NB2_4");
      BZ_Read=a.Read2(NB1_ID,BZ,"NB2_5");
      if(BZ_YN=="Y"&&s.IsIn(U1_1,BZ_Read)){return true;}
      }
	  }
      return false;
    }

    /// <summary>
    /// 返回父栏目是否在责任范围内（用户名,栏目）
    /// </summary>
    /// <param name="U1_1"></param>
    /// <param name="NB1_1"></param>
    /// <returns></returns>
    public bool IsTypeBZ(string U1_1,string NB1_1)
    { 
      if(U1_1==""||NB1_1==""){return false;}
      NB a=new NB();
      Str s=new Str();
      string BZ="3";
      // The ids to check come from NB.AllID for the column, not from the parent chain used by
      // IsBZ.
      string Read=a.AllID(NB1_1);
      string[] U2Read=Read.Split(',');
      int i,max=U2Read.Length;
      string BZ_YN,BZ_Read;
      for(i=0;i<max;i++)
      { 
      Read=U2Read[i].ToString();
      if(Read!="")
      { 
      BZ_YN=a.Read2(Read,BZ,"NB2_4");
      BZ_Read=a.Read2(Read,BZ,"NB2_5");
      if(BZ_YN=="Y"&&s.IsIn(U1_1,BZ_Read)){return true;}
      }
	  }
      return false;
    }

    /// <summary>
    /// 返回父栏目是否在审核范围内（用户名,栏目）
    /// </summary>
    /// <param name="U1_1"></param>
    /// <param name="NB1_1"></param>
    /// <returns></returns>
    public bool IsTypeAD(string U1_1,string NB1_1)
    { 
      if(U1_1==""||NB1_1==""){return false;}
      NB a=new NB();
      Str s=new Str();
      // Works the same as IsTypeBZ, but reads the entries stored under "23".
      string BZ="23";
      string Read=a.AllID(NB1_1);
      string[] U2Read=Read.Split(',');
      int i,max=U2Read.Length;
      string BZ_YN,BZ_Read;
      for(i=0;i<max;i++)
      { 
      Read=U2Read[i].ToString();
      if(Read!="")
      { 
      BZ_YN=a.Read2(Read,BZ,"NB2_4");
      BZ_Read=a.Read2(Read,BZ,"NB2_5");
      if(BZ_YN=="Y"&&s.IsIn(U1_1,BZ_Read)){return true;}
      }
	  }
      return false;
    }
  }
}
