/*
 * Resolves which database a table lives in and builds its connection string from settings files in
 * the site's system folder. TableType maps each known table name to a file number, with "0" for
 * every other name. Read(TableName,...) loads that file and falls back to file "0" when the type
 * found is Stop. Each file holds pipe-separated fields passed through Str.ToNum twice when written
 * and Str.ToNumUn twice, in reverse key order, when read. BodyTxt must be set before Write, which
 * replaces the whole file.
 */
using System; 
using System.Web;
using System.Text; 
using System.Data.SqlClient; 
using System.Data.OleDb;

namespace EvviTor
{ 
  public class Road
  {
    /// <summary>
    /// Holds the text that Write encodes and saves; it can only be set, through BodyTxt.
    /// </summary>
    string r_BodyTxt;
    /// <summary>
    /// Max is the number of fields ReadFromRoad keeps from a file; key1 and key2 are passed to
    /// ToNum and ToNumUn.
    /// </summary>
    int Max=8,key1=5,key2=8;

    public Road ()
    {
      r_BodyTxt="";
    }

    public string BodyTxt
    {
      set{r_BodyTxt=value;}
    }
    /// <summary>
    /// 与Read(参数表名)不同,这里是只能对路径序号相同的以下返回相同结果,0=quarolin_system
    /// </summary>
    /// <param name="TableName"></param>
    /// <returns></returns>
    string TableType(string TableName)
    { 
      string j="";
      // Matching ignores case because the name is lowercased first, e.g. "QuaroLin_NB2" maps to
      // "2".
      string TableText=TableName.ToLower();
      switch(TableText)
      { 
       case "quarolin_code1":   //js和专题分类
       case "quarolin_code2":
            j="1";
            break;
       case "quarolin_nb1":    //栏目表
       case "quarolin_nb2":
            j="2";
            break;
       case "quarolin_m1":    //用户
       case "quarolin_s1":
       case "quarolin_u1":    //管理员
       case "quarolin_u2":
       case "quarolin_u3":
       case "quarolin_u4":
       case "quarolin_u5":
       case "quarolin_u6":
            j="3";
            break;
       case "quarolin_b1":    //模型相关
       case "quarolin_b2":
       case "quarolin_t1":
       case "quarolin_f1":
       case "quarolin_f2":
       case "quarolin_f3":
       case "quarolin_a1":
       case "quarolin_a2":
            j="4";
            break;
       case "quarolin_show":    //内容
       case "quarolin_show1":
       case "quarolin_show2":
       case "quarolin_show3":
       case "quarolin_show4":
       case "quarolin_show5":
            j="5";
            break;
       default:
            j="0";
            break;
      }
      return j;
    }

    /// <summary>
    /// 指定文件名时将返回该文件中的文本
    /// </summary>
    /// <param name="FileName"></param>
    /// <returns></returns>
    string Read(string FileName)
    { 
      Str s=new Str();
      FileBelrinia s_Up=new FileBelrinia();
      // Applies ToNumUn with key2 first and then key1, the reverse of the order Write uses with
      // ToNum.
      string Road_Txt=s.ToNumUn(s.ToNumUn(s_Up.Read(FileName,s_Up.BufferSize),key2),key1);
      return Road_Txt;
    }

    
    /// <summary>
    /// 文本读取到路径文件里面(路标,body文本)
    /// </summary>
    /// <param name="Road"></param>
    /// <returns></returns>
    public void Write(string Road)
    { 
      Str s=new Str();
      Web s_Http=new Web();
      // The file name is the site path, "\system\#%23QuaroLin_Road", the file number and ".aspx";
      // ReadFromRoad builds the same name.
      string FileName=s_Http.Path()+"\\system\\#%23QuaroLin_Road"+Road+".aspx";
      string Road_Txt=s.ToNum(s.ToNum(r_BodyTxt,key1),key2);
      // Passing false replaces any existing file instead of appending, and the text is written in
      // Encoding.Default.
      System.IO.StreamWriter myFile = new System.IO.StreamWriter(FileName,false,System.Text.Encoding.Default);
      myFile.Write(Road_Txt);
      myFile.Close();
    }

    /// <summary>
    /// 通过路标得到主库
    /// </summary>
    /// <param name="Road"></param>
    /// <param name="Server"></param>
    /// <param name="FileName"></param>
    /// <param name="DataName"></param>
    /// <param name="UID"></param>
    /// <param name="PWD"></param>
    /// <param name="db_Type"></param>
    public void ReadFromRoad(string Road,ref string Server,ref string FileName,ref string DataName,ref string UID,ref string PWD,ref dbType db_Type)
    { 
      Web c=new Web();
      string s=Read(c.Path()+"\\system\\#%23QuaroLin_Road"+Road+".aspx");
      string[] j=s.Split('|'); 
      int i=j.Length;
      // Fields missing from the file stay empty. For example, a file with three fields fills only
      // FileName, Server and UID. A file with more than Max fields makes the copy loop throw
      // IndexOutOfRangeException.
      string[] r=new string[Max];
      int a;
      for(a=0;a<(Max);a++)
      { 
       r[a]="";
      }
      for(a=0;a<i;a++)
      { 
        r[a]=j[a];
      }
      //FileName		j[0]
      //Server		j[1]
      //UID		    j[2]
      //PWD		    j[3]
      //DataName	    j[4]
      //database_type [5]
      //other         [6]
      //other         [7]
      string type=r[5].ToString();
      // An empty type field leaves aa at 0, so db_Type becomes (dbType)0; a non-numeric field
      // makes Convert.ToInt16 throw.
      int aa=0;if(type!=""){aa=Convert.ToInt16(type);}
      FileName=r[0].ToString();
      Server=r[1].ToString();
      UID=r[2].ToString();
      PWD=r[3].ToString();
      DataName=r[4].ToString();
      db_Type=(dbType)aa;
    }

    
    /// <summary>
    /// 通过表名和路标得到主库(表名,ref 服务器,ref 文件名,ref 数据库名,ref 用户名,ref 密码,ref 数据库类型)
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="Server"></param>
    /// <param name="FileName"></param>
    /// <param name="DataName"></param>
    /// <param name="UID"></param>
    /// <param name="PWD"></param>
    /// <param name="db_Type"></param>
    public void Read(string TableName,ref string Server,ref string FileName,ref string DataName,ref string UID,ref string PWD,ref dbType db_Type)
    { 
      ReadFromRoad(TableType(TableName),ref Server,ref FileName,ref DataName,ref UID,ref PWD,ref db_Type);
      // When the table's own file yields Stop, all fields are read again from file "0",
      // overwriting what the first read returned.
      if(db_Type==dbType.Stop) //同Road0
      {
        ReadFromRoad("0",ref Server,ref FileName,ref DataName,ref UID,ref PWD,ref db_Type);
      }
      Web c=new Web();
      // FileName from either file is joined to the site path here, after the fallback has run.
      FileName=c.Path()+"\\"+FileName;
    }

    /// <summary>
    /// 通过表名和路标得到连接串(表名,ref 数据库类型,连接字串)
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="db_Type"></param>
    /// <returns></returns>
    public void Read(string TableName,ref dbType db_Type,ref string dbConn)
    { 
      string Server="",UID="",PWD="",DataName="",FileName="";
      Read(TableName,ref Server,ref FileName,ref DataName,ref UID,ref PWD,ref db_Type);
      // Only Access and MSSQL set dbConn; any other type leaves the caller's value unchanged.
      switch(db_Type)
      { 
        case dbType.Access:
        MDB wpn_Sql=new MDB();
        wpn_Sql.FileName=FileName;
        wpn_Sql.Conn();
		dbConn=wpn_Sql.ConnGet;
        break;
        case dbType.MSSQL:
        MS_SQL wpn_SqlB=new MS_SQL();
        wpn_SqlB.Server=Server;
        wpn_SqlB.DataName=DataName;
        wpn_SqlB.UID=UID;
        wpn_SqlB.PWD=PWD;
        wpn_SqlB.Conn();
		dbConn=wpn_SqlB.ConnGet;
        break;
        }
      }
    }
}
