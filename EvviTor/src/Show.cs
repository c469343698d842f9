/*
 * Caches five related database tables in HttpContext.Current.Application as flat string keys, and
 * builds stacked HTML image layers from them. Each table group has a loader that runs only while
 * its All_ID marker key is null. The loader passes a dbType and a connection string by ref to
 * Road.Read, takes Application.Lock, and fills Application through an OleDb or SqlClient reader
 * with per-row field keys, reverse lookup keys and comma-separated id lists. Public Read, ReadID
 * and AllID accessors trigger that load and return the stored values as strings, "" when a key is
 * absent. Clear methods delete the keys and remove the marker last. Me, Try, TryMy and Default
 * walk the Show3 rows of one Show1_2 group, match them against a login's Show5 rows and their
 * Show4 records, and emit absolutely positioned div layers.
 */
using System;
using System.Text;
using System.Web;
using System.Data; //Access
using System.Data.OleDb; //Access
using System.Data.SqlClient; //SQL
using EvviTor;

namespace EvviTor {
/// <summary>
/// Holds no fields, so every new Show instance reads and writes the same Application keys. Members
/// come in per-table groups: a loader, an SQL Server reader and an Access reader with identical key
/// layouts, accessors that load on demand, and Clear methods. The Show5 table has three such
/// loaders, one per filter.
/// </summary>
public class Show
{
	//Show1
	private void ReadDB()
	{
       // Loads the Show1 rows once. The null test on Show1_All_ID is the only guard, and that key
       // is written only after a reader finishes its loop, so every accessor call re-enters the
       // load until it is set.
       string QuaroLin_Show1;
	   // TableName is used only as the lookup name passed to Road.Read; the query text names the
	   // same table separately.
	   string TableName="QuaroLin_Show1";
	   if (HttpContext.Current.Application["Show1_All_ID"]==null)
       {
         // myType starts as dbType.Stop. If Road.Read leaves it at any value other than Access or
         // MSSQL, the switch below runs neither reader, Show1_All_ID stays null, and the next
         // accessor call repeats this whole lookup.
         string strRoad="";dbType myType=dbType.Stop;
          //讀數據連線檔
         Road ClsRoad=new Road();
         ClsRoad.Read(TableName,ref myType,ref strRoad);
         //------------------------------------------
         QuaroLin_Show1="select * from QuaroLin_Show1 where Show1_6='Y' order by Show1_7 DESC";
         //------------------------------------------
         HttpContext.Current.Application.Lock();
	     // The query caches only rows whose Show1_6 is 'Y', ordered by Show1_7 descending, and
	     // that order carries into Show1_All_ID. The reader runs between Application.Lock and
	     // UnLock, so other callers of Lock wait while the keys are written.
	     switch(myType)
         {
           case dbType.Access:
                 Read_MDB(QuaroLin_Show1,strRoad);
                 break;
           case dbType.MSSQL:
                 Read_SQL(QuaroLin_Show1,strRoad);
                 break;
         }
         HttpContext.Current.Application.UnLock();
       }//if
    }

    /// <summary>
    /// Reads Show1 rows through SqlClient. Per row it stores five field values under
    /// Show1_ID_{id}_{field}, plus a reverse key Show1_2_{value}_Show1_ID that maps the Show1_2
    /// text back to the id. It also appends the id to the full list. Example: ids 5 and 9 with
    /// Show1_2 values 'a' and 'b' give Show1_ID_5_Show1_2 = 'a', Show1_2_a_Show1_ID = '5' and
    /// Show1_All_ID = '5,9'.
    /// </summary>
    private void Read_SQL(string strSQL,string dbConn)
	{
        string	aObj_ID,
				aName_ID1,
				aKey;
        
        // Collects "id," per row. The trailing comma is trimmed once at the end, so three rows 5,
        // 3 and 9 become "5,3,9".
        StringBuilder TempAllID=new StringBuilder();
		// The finally block disposes myConn even when Open, ExecuteReader or Read throws. The
		// exception then skips the Show1_All_ID write after the block, so the table stays marked
		// as unloaded.
		SqlConnection myConn =new SqlConnection(dbConn);
		try {
             SqlCommand myCmd=new SqlCommand(strSQL);
             myCmd.Connection = myConn;
             myCmd.Connection.Open();
	         SqlDataReader myRecordset=myCmd.ExecuteReader();
             while (myRecordset.Read())
             {
               aObj_ID = myRecordset["Show1_ID"].ToString();
               aName_ID1=myRecordset["Show1_2"].ToString();
               aKey="Show1_ID_"+aObj_ID;
				 // Field values are stored as the raw reader objects. Accessors append them to a
				 // StringBuilder, so a DBNull column reads back as an empty string.
				 HttpContext.Current.Application[aKey+"_NB1_ID"]=myRecordset["NB1_ID"];
				 HttpContext.Current.Application[aKey+"_Show1_1"]=myRecordset["Show1_1"];
				 HttpContext.Current.Application[aKey+"_Show1_2"]=myRecordset["Show1_2"];
				 HttpContext.Current.Application[aKey+"_Show1_3"]=myRecordset["Show1_3"];
				 HttpContext.Current.Application[aKey+"_Show1_4"]=myRecordset["Show1_4"];
				 // If two rows share a Show1_2 value, the later row in Show1_7 DESC order
				 // overwrites this key. ReadID1 therefore returns the id of the row with the
				 // smaller Show1_7.
				 aKey="Show1_2_"+aName_ID1+"_Show1_ID";
				 HttpContext.Current.Application[aKey]=aObj_ID;
				 TempAllID.Append(aObj_ID).Append(",");
             }//while
             myCmd.Connection.Close();
           //--------------------
           myConn.Close();
		}
		finally {
		  if (!(myConn == null))
          {
              myConn.Dispose();
          }
		}//
		// Reached only when the read finished normally. With zero rows it stores "", which is not
		// null, so the table counts as loaded and is not queried again until Clear removes the
		// key.
		HttpContext.Current.Application["Show1_All_ID"]=TempAllID.ToString().TrimEnd(',');
     }//Read_SQL

    /// <summary>
    /// OleDb twin of Read_SQL for Access, with the same keys, the same duplicate rule and the same
    /// end marker. A change to the key layout in one reader needs the same change in the other, or
    /// the cache shape depends on which database Road.Read selects.
    /// </summary>
    private void Read_MDB(string strSQL,string dbConn)
	{
        string	aObj_ID,
				aName_ID1,
				aKey;
        
        StringBuilder TempAllID=new StringBuilder();
		OleDbConnection myConn =new OleDbConnection(dbConn);
		try {
             OleDbCommand myCmd=new OleDbCommand(strSQL);
             myCmd.Connection = myConn;
             myCmd.Connection.Open();
	         OleDbDataReader myRecordset=myCmd.ExecuteReader();
             while (myRecordset.Read())
             {
               aObj_ID = myRecordset["Show1_ID"].ToString();
               aName_ID1=myRecordset["Show1_2"].ToString();
               aKey="Show1_ID_"+aObj_ID;
				 HttpContext.Current.Application[aKey+"_NB1_ID"]=myRecordset["NB1_ID"];
				 HttpContext.Current.Application[aKey+"_Show1_1"]=myRecordset["Show1_1"];
				 HttpContext.Current.Application[aKey+"_Show1_2"]=myRecordset["Show1_2"];
				 HttpContext.Current.Application[aKey+"_Show1_3"]=myRecordset["Show1_3"];
				 HttpContext.Current.Application[aKey+"_Show1_4"]=myRecordset["Show1_4"];
				 aKey="Show1_2_"+aName_ID1+"_Show1_ID";
				 HttpContext.Current.Application[aKey]=aObj_ID;
				 TempAllID.Append(aObj_ID).Append(",");
             }//while
             myCmd.Connection.Close();
           //--------------------
           myConn.Close();
		}
		finally {
		  if (!(myConn == null))
          {
              myConn.Dispose();
          }
		}//
		HttpContext.Current.Application["Show1_All_ID"]=TempAllID.ToString().TrimEnd(',');
     }//Read_MDB

    /// <summary>
    /// Calls AllID first, which loads the table if it is not loaded yet, so clearing an unloaded
    /// cache costs one query. Then, for each listed id, it passes the reverse key and the field
    /// keys to cls_App.Del.
    /// </summary>
    public void Clear()
    {
        App cls_App=new App();
        string [] TempArray;
        string aObj_ID,aName_ID1,aKey;
        //-------
        string T=AllID();
        // An empty list splits into one empty string. The loop still runs once with aObj_ID as "",
        // building keys such as Show1_ID__Show1_2.
        TempArray=T.Split(',');
        int I=TempArray.Length;
        for (int i=0;i<I;i++)
        {
            aObj_ID = TempArray[i].ToString();
            // The Show1_2 value is read before its field key is deleted, because the reverse key
            // is built from it.
            aName_ID1=Read(aObj_ID,"Show1_2");
            aKey="Show1_2_"+aName_ID1+"_Show1_ID";
            cls_App.Del(aKey);
            //--------------------------------
            aKey="Show1_ID_"+aObj_ID;
            cls_App.Del(aKey+"_NB1_ID");
            cls_App.Del(aKey+"_Show1_2");
            cls_App.Del(aKey+"_Show1_3");
            cls_App.Del(aKey+"_Show1_4");
        }//next
        // The marker is deleted last. Read inside the loop calls ReadDB, and if Show1_All_ID were
        // already gone, that call would reload the whole table in the middle of the clear.
        cls_App.Del("Show1_All_ID");
    }//Clear()

    /// <summary>
    /// Returns the cached comma list of Show1 ids in query order, or "" when the key holds nothing.
    /// </summary>
    public string AllID()
	  {
        ReadDB ();
		StringBuilder strXML=new StringBuilder();
        strXML.Append(HttpContext.Current.Application["Show1_All_ID"]);
        return strXML.ToString();
	   }

    /// <summary>
    /// Builds Show1_ID_{id}_{FieldName}. The readers store NB1_ID and Show1_1 to Show1_4, so any
    /// other FieldName, or an unknown id, yields "".
    /// </summary>
    public string Read(string Show1_ID,string FieldName)
	   {
		ReadDB();
        StringBuilder strPut=new StringBuilder();
        strPut.Append(HttpContext.Current.Application["Show1_ID_"+Show1_ID+"_"+FieldName]);
        return strPut.ToString();
   	 }

    /// <summary>
    /// Reverse lookup from a Show1_2 value to its Show1 id. Me, Try, TryMy and Default use it to
    /// reach Show1_3 and Show1_4 of the group, which they use as P1 and P2.
    /// </summary>
    public string ReadID1(string Show1_2)
	   {
        ReadDB();
        StringBuilder strPut=new StringBuilder();
        strPut.Append(HttpContext.Current.Application["Show1_2_"+Show1_2+"_Show1_ID"]);
        return strPut.ToString();
   	 }
	 //Show1---------------------

	//Show2
	private void ReadDB2()
	{
       // Loads the Show2 rows once, guarded by Show2_All_ID. The query keeps only rows whose
       // Show2_5 is 'Y', ordered by Show2_4 descending.
       string QuaroLin_Show2;
	   string TableName="QuaroLin_Show2";
	   if (HttpContext.Current.Application["Show2_All_ID"]==null)
       {
         // The same dbType.Stop rule applies: without an Access or MSSQL result, nothing is loaded
         // and the marker stays null.
         string strRoad="";dbType myType=dbType.Stop;
          //讀數據連線檔
         Road ClsRoad=new Road();
         ClsRoad.Read(TableName,ref myType,ref strRoad);
         //------------------------------------------
         QuaroLin_Show2="select * from QuaroLin_Show2 where Show2_5='Y' order by Show2_4 DESC";
         //------------------------------------------
         HttpContext.Current.Application.Lock();
	     switch(myType)
         {
           case dbType.Access:
                 Read2_MDB(QuaroLin_Show2,strRoad);
                 break;
           case dbType.MSSQL:
                 Read2_SQL(QuaroLin_Show2,strRoad);
                 break;
         }
         HttpContext.Current.Application.UnLock();
       }//if
    }

    /// <summary>
    /// Reads Show2 rows through SqlClient. Per row it stores four values as strings under
    /// Show2_ID_{id}_, so DBNull becomes "" at load time. It also stores a reverse key on the pair
    /// (Show1_2, Show2_2), adds the id to a per-group list Show2_All_ID_{Show1_2}, and adds it to
    /// the full Show2_All_ID list.
    /// </summary>
    private void Read2_SQL(string strSQL,string dbConn)
	{
        Str cls_Str=new Str();
        string	aObj_ID,
				aName_ID1,
				aName_2,
				aName_ID2,
        		aKey,
                arrStr0;
        
        StringBuilder TempAllID=new StringBuilder();
        // TempAllID2 is a scratch buffer reused for every row while that row's group list is
        // updated.
        StringBuilder TempAllID2=new StringBuilder();
		SqlConnection myConn =new SqlConnection(dbConn);
		try {
             SqlCommand myCmd=new SqlCommand(strSQL);
             myCmd.Connection = myConn;
             myCmd.Connection.Open();
	         SqlDataReader myRecordset=myCmd.ExecuteReader();
             while (myRecordset.Read())
             {
               aObj_ID = myRecordset["Show2_ID"].ToString();
               aName_ID1=myRecordset["Show1_2"].ToString();
               aName_ID2=myRecordset["Show2_2"].ToString();
               aName_2=myRecordset["Show2_3"].ToString();
               //------------
               aKey="Show2_ID_"+aObj_ID;
				 HttpContext.Current.Application[aKey+"_Show1_2"]=aName_ID1;
				 HttpContext.Current.Application[aKey+"_Show2_1"]=myRecordset["Show2_1"].ToString();
				 HttpContext.Current.Application[aKey+"_Show2_2"]=aName_ID2;
				 HttpContext.Current.Application[aKey+"_Show2_3"]=aName_2;
               //------------
               aKey="Show1_2_"+aName_ID1+"_Show2_2_"+aName_ID2+"_Show2_ID";
				 HttpContext.Current.Application[aKey]=aObj_ID;
               //------------
               arrStr0="Show2_All_ID_"+aName_ID1;
               //---
                 TempAllID2.Length=0;
                 // The buffer is cleared and then filled with the group list already in
                 // Application (a null value appends nothing). The id is added only when
                 // cls_Str.IsIn does not report it in that text. Example: an empty group and id 7
                 // give ",7", stored as "7"; a later id 4 gives "7,4".
                 TempAllID2.Append(HttpContext.Current.Application[arrStr0]);
                 if (!cls_Str.IsIn(aObj_ID,TempAllID2.ToString()))
                 {
                     TempAllID2.Append(",").Append(aObj_ID);
                     // The group list is written inside the loop rather than at the end. Any value
                     // an earlier load left under this key is extended, not replaced, unless
                     // Clear2 removed it first.
                     HttpContext.Current.Application[arrStr0]=TempAllID2.ToString().TrimStart(',');
                 }
               //------------
               TempAllID.Append(aObj_ID).Append(",");
             }//while
             myCmd.Connection.Close();
           //--------------------
           myConn.Close();
		}
		finally {
		  if (!(myConn == null))
          {
              myConn.Dispose();
          }
		}//
		// The full list is written after the loop, as in Read_SQL, and serves as the loaded marker
		// for the Show2 table.
		HttpContext.Current.Application["Show2_All_ID"]=TempAllID.ToString().TrimEnd(',');
     }//Read2_SQL

    /// <summary>
    /// OleDb twin of Read2_SQL, with the same keys, the same group-list update and the same end
    /// marker.
    /// </summary>
    private void Read2_MDB(string strSQL,string dbConn)
	{
        Str cls_Str=new Str();
        string	aObj_ID,
				aName_ID1,
				aName_2,
				aName_ID2,
        		aKey,
                arrStr0;
        
        StringBuilder TempAllID=new StringBuilder();
        StringBuilder TempAllID2=new StringBuilder();
		OleDbConnection myConn =new OleDbConnection(dbConn);
		try {
             OleDbCommand myCmd=new OleDbCommand(strSQL);
             myCmd.Connection = myConn;
             myCmd.Connection.Open();
	         OleDbDataReader myRecordset=myCmd.ExecuteReader();
             while (myRecordset.Read())
             {
               aObj_ID = myRecordset["Show2_ID"].ToString();
               aName_ID1=myRecordset["Show1_2"].ToString();
               aName_ID2=myRecordset["Show2_2"].ToString();
               aName_2=myRecordset["Show2_3"].ToString();
               //------------
               aKey="Show2_ID_"+aObj_ID;
				 HttpContext.Current.Application[aKey+"_Show1_2"]=aName_ID1;
				 HttpContext.Current.Application[aKey+"_Show2_1"]=myRecordset["Show2_1"].ToString();
				 HttpContext.Current.Application[aKey+"_Show2_2"]=aName_ID2;
				 HttpContext.Current.Application[aKey+"_Show2_3"]=aName_2;
               //------------
               aKey="Show1_2_"+aName_ID1+"_Show2_2_"+aName_ID2+"_Show2_ID";
				 HttpContext.Current.Application[aKey]=aObj_ID;
               //------------
               arrStr0="Show2_All_ID_"+aName_ID1;
               //---
                 TempAllID2.Length=0;
                 TempAllID2.Append(HttpContext.Current.Application[arrStr0]);
                 if (!cls_Str.IsIn(aObj_ID,TempAllID2.ToString()))
                 {
                     TempAllID2.Append(",").Append(aObj_ID);
                     HttpContext.Current.Application[arrStr0]=TempAllID2.ToString().TrimStart(',');
                 }
               //------------
               TempAllID.Append(aObj_ID).Append(",");
             }//while
             myCmd.Connection.Close();
           //--------------------
           myConn.Close();
		}
		finally {
		  if (!(myConn == null))
          {
              myConn.Dispose();
          }
		}//
		HttpContext.Current.Application["Show2_All_ID"]=TempAllID.ToString().TrimEnd(',');
     }//Read2_MDB

    /// <summary>
    /// Loads the Show2 table if needed, then, per listed id, passes the reverse key, the group list
    /// for that id's Show1_2 and two field keys to cls_App.Del. A group list key is passed once for
    /// each id that belongs to the group.
    /// </summary>
    public void Clear2()
    {
        App cls_App=new App();
        string [] TempArray;
        string aObj_ID,aName_ID1,aName_ID2,aKey;
        //-------
        string T=AllID2();
        TempArray=T.Split(',');
        int I=TempArray.Length;
        for (int i=0;i<I;i++)
        {
            aObj_ID=TempArray[i].ToString();
            // Both Show1_2 and Show2_2 are read before deleting anything, because the reverse key
            // and the group key are built from them.
            aName_ID1=Read2(aObj_ID,"Show1_2");
            aName_ID2=Read2(aObj_ID,"Show2_2");
            aKey="Show1_2_"+aName_ID1+"_Show2_2_"+aName_ID2+"_Show2_ID";
            cls_App.Del(aKey);
            cls_App.Del("Show2_All_ID_"+aName_ID1);
            //--------------------------------
            aKey="Show2_ID_"+aObj_ID;
            cls_App.Del(aKey+"_Show2_2");
            cls_App.Del(aKey+"_Show2_3");
        }//next
        // The marker goes last, so the Read2 calls in the loop never find it missing and never
        // trigger a reload mid-clear.
        cls_App.Del("Show2_All_ID");
    }//Clear2()

    /// <summary>
    /// Full list of Show2 ids in Show2_4 DESC order.
    /// </summary>
    public string AllID2()
	  {
        ReadDB2 ();
		StringBuilder strXML=new StringBuilder();
        strXML.Append(HttpContext.Current.Application["Show2_All_ID"]);
        return strXML.ToString();
	   }

    /// <summary>
    /// Ids of the Show2 rows in one Show1_2 group, in load order; "" for a group with no rows.
    /// </summary>
    public string AllID2(string Show1_2)
	  {
        ReadDB2 ();
		StringBuilder strXML=new StringBuilder();
        strXML.Append(HttpContext.Current.Application["Show2_All_ID_"+Show1_2]);
        return strXML.ToString();
	   }
    
    /// <summary>
    /// Returns one of the stored Show2 fields (Show1_2, Show2_1, Show2_2 or Show2_3) for an id, or
    /// "".
    /// </summary>
    public string Read2(string Show2_ID,string FieldName)
	   {
		ReadDB2();
        StringBuilder strPut=new StringBuilder();
        strPut.Append(HttpContext.Current.Application["Show2_ID_"+Show2_ID+"_"+FieldName]);
        return strPut.ToString();
   	 }

    /// <summary>
    /// Reverse lookup on the (Show1_2, Show2_2) pair. Me, Try and TryMy pass the returned Show2 id
    /// to Read2 to fetch Show2_3.
    /// </summary>
    public string ReadID2(string Show1_2,string Show2_2)
	   {
        ReadDB2();
        StringBuilder strPut=new StringBuilder();
        string arrStr0;
        arrStr0="Show1_2_"+Show1_2+"_Show2_2_"+Show2_2+"_Show2_ID";
        strPut.Append(HttpContext.Current.Application[arrStr0]);
        return strPut.ToString();
   	 }
	 //Show2---------------------

	//Show3
	private void ReadDB3()
	{
       // Loads the Show3 rows once, guarded by Show3_All_ID. The query keeps rows whose Show3_5 is
       // 'Y', ordered by Show3_11 descending, and that order becomes the draw order of the markup
       // methods.
       string QuaroLin_Show3;
	   string TableName="QuaroLin_Show3";
	   if (HttpContext.Current.Application["Show3_All_ID"]==null)
       {
         string strRoad="";dbType myType=dbType.Stop;
          //讀數據連線檔
         Road ClsRoad=new Road();
         ClsRoad.Read(TableName,ref myType,ref strRoad);
         //------------------------------------------
         QuaroLin_Show3="select * from QuaroLin_Show3 where Show3_5='Y' order by Show3_11 DESC";
         //------------------------------------------
         HttpContext.Current.Application.Lock();
	     switch(myType)
         {
           case dbType.Access:
                 Read3_MDB(QuaroLin_Show3,strRoad);
                 break;
           case dbType.MSSQL:
                 Read3_SQL(QuaroLin_Show3,strRoad);
                 break;
         }
         HttpContext.Current.Application.UnLock();
       }//if
    }

    /// <summary>
    /// Reads Show3 rows through SqlClient. Per row it stores thirteen fields under Show3_ID_{id}_,
    /// the three link values as strings and the others as raw objects. It also stores a reverse key
    /// on the triple (Show1_2, Show2_2, Show3_2) and adds the id to two group lists as well as the
    /// full list.
    /// </summary>
    private void Read3_SQL(string strSQL,string dbConn)
	{
        Str cls_Str=new Str();
        string	aObj_ID,
				aName_2,
				aName_ID1,
				aName_ID2,
				aName_ID3,
        		aKey,
                arrStr0;
        
        StringBuilder TempAllID=new StringBuilder();
        StringBuilder TempAllID2=new StringBuilder();
		SqlConnection myConn =new SqlConnection(dbConn);
		try {
             SqlCommand myCmd=new SqlCommand(strSQL);
             myCmd.Connection = myConn;
             myCmd.Connection.Open();
	         SqlDataReader myRecordset=myCmd.ExecuteReader();
             while (myRecordset.Read())
             {
               aObj_ID = myRecordset["Show3_ID"].ToString();
               aName_ID1=myRecordset["Show1_2"].ToString();
               aName_ID2=myRecordset["Show2_2"].ToString();
               aName_ID3=myRecordset["Show3_2"].ToString();
               aName_2=myRecordset["Show3_3"].ToString();
               //------------
               aKey="Show3_ID_"+aObj_ID;
				 HttpContext.Current.Application[aKey+"_Show1_2"]=aName_ID1;
				 HttpContext.Current.Application[aKey+"_Show2_2"]=aName_ID2;
				 HttpContext.Current.Application[aKey+"_Show3_1"]=myRecordset["Show3_1"].ToString();
				 HttpContext.Current.Application[aKey+"_Show3_2"]=aName_ID3;
				 HttpContext.Current.Application[aKey+"_Show3_3"]=aName_2;
				 HttpContext.Current.Application[aKey+"_Show3_4"]=myRecordset["Show3_4"];
				 HttpContext.Current.Application[aKey+"_Show3_6"]=myRecordset["Show3_6"];
				 HttpContext.Current.Application[aKey+"_Show3_7"]=myRecordset["Show3_7"];
				 HttpContext.Current.Application[aKey+"_Show3_8"]=myRecordset["Show3_8"];
				 HttpContext.Current.Application[aKey+"_Show3_9"]=myRecordset["Show3_9"];
				 HttpContext.Current.Application[aKey+"_Show3_12"]=myRecordset["Show3_12"];
				 HttpContext.Current.Application[aKey+"_Show3_13"]=myRecordset["Show3_13"];
				 HttpContext.Current.Application[aKey+"_Show3_14"]=myRecordset["Show3_14"];
               //------------
               aKey="Show1_2_"+aName_ID1+"_Show2_2_"+aName_ID2+"_Show3_2_"+aName_ID3+"_Show3_ID";
				 HttpContext.Current.Application[aKey]=aObj_ID;
               //------------------------------
               arrStr0="Show3_All_ID_"+aName_ID1+"_"+aName_ID2;
               //---
                 TempAllID2.Length=0;
                 // Two-level group list keyed by Show1_2 and Show2_2; 'k' and 'm' give
                 // Show3_All_ID_k_m. It uses the same read, IsIn test and TrimStart steps as the
                 // Show2 group list.
                 TempAllID2.Append(HttpContext.Current.Application[arrStr0]);
                 if (!cls_Str.IsIn(aObj_ID,TempAllID2.ToString()))
                 {
                     TempAllID2.Append(",").Append(aObj_ID);
                     HttpContext.Current.Application[arrStr0]=TempAllID2.ToString().TrimStart(',');
                 }
               //------------------------------
               arrStr0="Show3_All_ID_"+aName_ID1;
               //---
                 TempAllID2.Length=0;
                 // One-level group list keyed by Show1_2 alone. AllID3(Show1_2) returns it, so it
                 // decides which Show3 rows Me, Try, TryMy and Default draw, and in what order.
                 TempAllID2.Append(HttpContext.Current.Application[arrStr0]);
                 if (!cls_Str.IsIn(aObj_ID,TempAllID2.ToString()))
                 {
                     TempAllID2.Append(",").Append(aObj_ID);
                     HttpContext.Current.Application[arrStr0]=TempAllID2.ToString().TrimStart(',');
                 }
               //------------------------------
               TempAllID.Append(aObj_ID).Append(",");
             }//while
             myCmd.Connection.Close();
           //--------------------
           myConn.Close();
		}
		finally {
		  if (!(myConn == null))
          {
              myConn.Dispose();
          }
		}//
		// Written after the loop; the Show3 table counts as loaded once this key is non-null.
		HttpContext.Current.Application["Show3_All_ID"]=TempAllID.ToString().TrimEnd(',');
     }//Read3_SQL

    /// <summary>
    /// OleDb twin of Read3_SQL, with identical keys and list updates.
    /// </summary>
    private void Read3_MDB(string strSQL,string dbConn)
	{
        Str cls_Str=new Str();
        string	aObj_ID,
				aName_2,
				aName_ID1,
				aName_ID2,
				aName_ID3,
        		aKey,
                arrStr0;
        
        StringBuilder TempAllID=new StringBuilder();
        StringBuilder TempAllID2=new StringBuilder();
		OleDbConnection myConn =new OleDbConnection(dbConn);
		try {
             OleDbCommand myCmd=new OleDbCommand(strSQL);
             myCmd.Connection = myConn;
             myCmd.Connection.Open();
	         OleDbDataReader myRecordset=myCmd.ExecuteReader();
             while (myRecordset.Read())
             {
               aObj_ID = myRecordset["Show3_ID"].ToString();
               aName_ID1=myRecordset["Show1_2"].ToString();
               aName_ID2=myRecordset["Show2_2"].ToString();
               aName_ID3=myRecordset["Show3_2"].ToString();
               aName_2=myRecordset["Show3_3"].ToString();
               //------------
               aKey="Show3_ID_"+aObj_ID;
				 HttpContext.Current.Application[aKey+"_Show1_2"]=aName_ID1;
				 HttpContext.Current.Application[aKey+"_Show2_2"]=aName_ID2;
				 HttpContext.Current.Application[aKey+"_Show3_1"]=myRecordset["Show3_1"].ToString();
				 HttpContext.Current.Application[aKey+"_Show3_2"]=aName_ID3;
				 HttpContext.Current.Application[aKey+"_Show3_3"]=aName_2;
				 HttpContext.Current.Application[aKey+"_Show3_4"]=myRecordset["Show3_4"];
				 HttpContext.Current.Application[aKey+"_Show3_6"]=myRecordset["Show3_6"];
				 HttpContext.Current.Application[aKey+"_Show3_7"]=myRecordset["Show3_7"];
				 HttpContext.Current.Application[aKey+"_Show3_8"]=myRecordset["Show3_8"];
				 HttpContext.Current.Application[aKey+"_Show3_9"]=myRecordset["Show3_9"];
				 HttpContext.Current.Application[aKey+"_Show3_12"]=myRecordset["Show3_12"];
				 HttpContext.Current.Application[aKey+"_Show3_13"]=myRecordset["Show3_13"];
				 HttpContext.Current.Application[aKey+"_Show3_14"]=myRecordset["Show3_14"];
               //------------
               aKey="Show1_2_"+aName_ID1+"_Show2_2_"+aName_ID2+"_Show3_2_"+aName_ID3+"_Show3_ID";
				 HttpContext.Current.Application[aKey]=aObj_ID;
               //------------------------------
               arrStr0="Show3_All_ID_"+aName_ID1+"_"+aName_ID2;
               //---
                 TempAllID2.Length=0;
                 TempAllID2.Append(HttpContext.Current.Application[arrStr0]);
                 if (!cls_Str.IsIn(aObj_ID,TempAllID2.ToString()))
                 {
                     TempAllID2.Append(",").Append(aObj_ID);
                     HttpContext.Current.Application[arrStr0]=TempAllID2.ToString().TrimStart(',');
                 }
               //------------------------------
               arrStr0="Show3_All_ID_"+aName_ID1;
               //---
                 TempAllID2.Length=0;
                 TempAllID2.Append(HttpContext.Current.Application[arrStr0]);
                 if (!cls_Str.IsIn(aObj_ID,TempAllID2.ToString()))
                 {
                     TempAllID2.Append(",").Append(aObj_ID);
                     HttpContext.Current.Application[arrStr0]=TempAllID2.ToString().TrimStart(',');
                 }
               //------------------------------
               TempAllID.Append(aObj_ID).Append(",");
             }//while
             myCmd.Connection.Close();
           //--------------------
           myConn.Close();
		}
		finally {
		  if (!(myConn == null))
          {
              myConn.Dispose();
          }
		}//
		HttpContext.Current.Application["Show3_All_ID"]=TempAllID.ToString().TrimEnd(',');
     }//Read3_MDB

    /// <summary>
    /// Loads Show3 if needed, then, per id, passes the reverse key, both group lists and ten field
    /// keys to cls_App.Del.
    /// </summary>
    public void Clear3()
    {
        App cls_App=new App();
        string [] TempArray;
        string aObj_ID,aName_ID1,aName_ID2,aName_ID3,aKey;
        //-------
        string T=AllID3();
        TempArray=T.Split(',');
        int I=TempArray.Length;
        for (int i=0;i<I;i++)
        {
            aObj_ID = TempArray[i].ToString();
            // The three link values are read first, because the reverse key and both group keys
            // are built from them.
            aName_ID1=Read3(aObj_ID,"Show1_2");
            aName_ID2=Read3(aObj_ID,"Show2_2");
            aName_ID3=Read3(aObj_ID,"Show3_2");
            aKey="Show1_2_"+aName_ID1+"_Show2_2_"+aName_ID2+"_Show3_2_"+aName_ID3+"_Show3_ID";
            cls_App.Del(aKey);
            cls_App.Del("Show3_All_ID_"+aName_ID1+"_"+aName_ID2);
            cls_App.Del("Show3_All_ID_"+aName_ID1);
            //--------------------------------
            aKey="Show3_ID_"+aObj_ID;
            cls_App.Del(aKey+"_Show3_2");
            cls_App.Del(aKey+"_Show3_3");
            cls_App.Del(aKey+"_Show3_4");
            cls_App.Del(aKey+"_Show3_6");
            cls_App.Del(aKey+"_Show3_7");
            cls_App.Del(aKey+"_Show3_8");
            cls_App.Del(aKey+"_Show3_9");
            cls_App.Del(aKey+"_Show3_12");
            cls_App.Del(aKey+"_Show3_13");
            cls_App.Del(aKey+"_Show3_14");
        }//next
        // Deleted last, so the Read3 calls inside the loop still see a loaded table.
        cls_App.Del("Show3_All_ID");
    }//Clear3()

    /// <summary>
    /// Full list of Show3 ids in Show3_11 DESC order.
    /// </summary>
    public string AllID3()
	  {
        ReadDB3 ();
		StringBuilder strXML=new StringBuilder();
        strXML.Append(HttpContext.Current.Application["Show3_All_ID"]);
        return strXML.ToString();
	   }

    /// <summary>
    /// Show3 ids under one Show1_2 and Show2_2 pair; "" when the pair has none.
    /// </summary>
    public string AllID3(string Show1_2,string Show2_2)
	  {
        ReadDB3 ();
		StringBuilder strXML=new StringBuilder();
        strXML.Append(HttpContext.Current.Application["Show3_All_ID_"+Show1_2+"_"+Show2_2]);
        return strXML.ToString();
	   }

    /// <summary>
    /// Show3 ids under one Show1_2 value. This is the list each markup method iterates.
    /// </summary>
    public string AllID3(string Show1_2)
	  {
        ReadDB3 ();
		StringBuilder strXML=new StringBuilder();
        strXML.Append(HttpContext.Current.Application["Show3_All_ID_"+Show1_2]);
        return strXML.ToString();
	   }

    /// <summary>
    /// Returns a stored Show3 field for an id, or "". Show3_3 to Show3_14 drive the layer output in
    /// the markup methods.
    /// </summary>
    public string Read3(string Show3_ID,string FieldName)
	   {
		ReadDB3();
        StringBuilder strPut=new StringBuilder();
        strPut.Append(HttpContext.Current.Application["Show3_ID_"+Show3_ID+"_"+FieldName]);
        return strPut.ToString();
   	 }

    /// <summary>
    /// Reverse lookup on the full triple, returning the Show3 id or "".
    /// </summary>
    public string ReadID3(string Show1_2,string Show2_2,string Show3_2)
	   {
        ReadDB3();
        StringBuilder strPut=new StringBuilder();
        string arrStr0;
        arrStr0="Show1_2_"+Show1_2+"_Show2_2_"+Show2_2+"_Show3_2_"+Show3_2+"_Show3_ID";
        strPut.Append(HttpContext.Current.Application[arrStr0]);
        return strPut.ToString();
   	 }
	 //Show3---------------------

	//Show4
	private void ReadDB4()
	{
       // Loads every Show4 row once, guarded by Show4_All_ID, with no filter and ordered by
       // Show4_14 ascending.
       string QuaroLin_Show4;
	   string TableName="QuaroLin_Show4";
	   if (HttpContext.Current.Application["Show4_All_ID"]==null)
       {
         string strRoad="";dbType myType=dbType.Stop;
          //讀數據連線檔
         Road ClsRoad=new Road();
         ClsRoad.Read(TableName,ref myType,ref strRoad);
         //------------------------------------------
         QuaroLin_Show4="select * from QuaroLin_Show4 order by Show4_14";
         //------------------------------------------
         HttpContext.Current.Application.Lock();
	     switch(myType)
         {
           case dbType.Access:
                 Read4_MDB(QuaroLin_Show4,strRoad);
                 break;
           case dbType.MSSQL:
                 Read4_SQL(QuaroLin_Show4,strRoad);
                 break;
         }
         HttpContext.Current.Application.UnLock();
       }//if
    }

    /// <summary>
    /// Reads Show4 rows through SqlClient. Per row it stores the three link values as strings and
    /// the Show4_1 to Show4_22 values, except Show4_4, as raw objects under Show4_ID_{id}_. It
    /// groups ids under Show4_All_ID_{Show1_2}_{Show2_2}_{Show3_2}. Unlike the other tables, Show4
    /// gets no reverse key.
    /// </summary>
    private void Read4_SQL(string strSQL,string dbConn)
	{
        Str cls_Str=new Str();
        string	aObj_ID,
				aName_ID1,
				aName_ID2,
				aName_ID3,
        		aKey,
                arrStr0;
        
        StringBuilder TempAllID=new StringBuilder();
        StringBuilder TempAllID2=new StringBuilder();
		SqlConnection myConn =new SqlConnection(dbConn);
		try {
             SqlCommand myCmd=new SqlCommand(strSQL);
             myCmd.Connection = myConn;
             myCmd.Connection.Open();
	         SqlDataReader myRecordset=myCmd.ExecuteReader();
             while (myRecordset.Read())
             {
               aObj_ID = myRecordset["Show4_ID"].ToString();
               aName_ID1=myRecordset["Show1_2"].ToString();
               aName_ID2=myRecordset["Show2_2"].ToString();
               aName_ID3=myRecordset["Show3_2"].ToString();
               //------------
               aKey="Show4_ID_"+aObj_ID;
				 HttpContext.Current.Application[aKey+"_Show1_2"]=aName_ID1;
				 HttpContext.Current.Application[aKey+"_Show2_2"]=aName_ID2;
				 HttpContext.Current.Application[aKey+"_Show3_2"]=aName_ID3;
				 HttpContext.Current.Application[aKey+"_Show4_1"]=myRecordset["Show4_1"];
				 HttpContext.Current.Application[aKey+"_Show4_2"]=myRecordset["Show4_2"];
				 HttpContext.Current.Application[aKey+"_Show4_3"]=myRecordset["Show4_3"];
				 HttpContext.Current.Application[aKey+"_Show4_5"]=myRecordset["Show4_5"];
				 HttpContext.Current.Application[aKey+"_Show4_6"]=myRecordset["Show4_6"];
				 HttpContext.Current.Application[aKey+"_Show4_7"]=myRecordset["Show4_7"];
				 HttpContext.Current.Application[aKey+"_Show4_8"]=myRecordset["Show4_8"];
				 HttpContext.Current.Application[aKey+"_Show4_9"]=myRecordset["Show4_9"];
				 HttpContext.Current.Application[aKey+"_Show4_10"]=myRecordset["Show4_10"];
				 HttpContext.Current.Application[aKey+"_Show4_11"]=myRecordset["Show4_11"];
				 HttpContext.Current.Application[aKey+"_Show4_12"]=myRecordset["Show4_12"];
				 HttpContext.Current.Application[aKey+"_Show4_13"]=myRecordset["Show4_13"];
				 HttpContext.Current.Application[aKey+"_Show4_14"]=myRecordset["Show4_14"];
				 HttpContext.Current.Application[aKey+"_Show4_15"]=myRecordset["Show4_15"];
				 HttpContext.Current.Application[aKey+"_Show4_16"]=myRecordset["Show4_16"];
				 HttpContext.Current.Application[aKey+"_Show4_17"]=myRecordset["Show4_17"];
				 HttpContext.Current.Application[aKey+"_Show4_18"]=myRecordset["Show4_18"];
				 HttpContext.Current.Application[aKey+"_Show4_19"]=myRecordset["Show4_19"];
				 HttpContext.Current.Application[aKey+"_Show4_20"]=myRecordset["Show4_20"];
				 HttpContext.Current.Application[aKey+"_Show4_21"]=myRecordset["Show4_21"];
				 HttpContext.Current.Application[aKey+"_Show4_22"]=myRecordset["Show4_22"];
               //------------------------------
               arrStr0="Show4_All_ID_"+aName_ID1+"_"+aName_ID2+"_"+aName_ID3;
               //---
                 TempAllID2.Length=0;
                 // Example: link values 'k', 'm' and 'p' give the group key Show4_All_ID_k_m_p.
                 // The id is added only if cls_Str.IsIn does not report it already present.
                 TempAllID2.Append(HttpContext.Current.Application[arrStr0]);
                 if (!cls_Str.IsIn(aObj_ID,TempAllID2.ToString()))
                 {
                     TempAllID2.Append(",").Append(aObj_ID);
                     HttpContext.Current.Application[arrStr0]=TempAllID2.ToString().TrimStart(',');
                 }
               //------------------------------
               TempAllID.Append(aObj_ID).Append(",");
             }//while
             myCmd.Connection.Close();
           //--------------------
           myConn.Close();
		}
		finally {
		  if (!(myConn == null))
          {
              myConn.Dispose();
          }
		}//
		// The full list acts as the Show4 loaded marker, as in the other readers.
		HttpContext.Current.Application["Show4_All_ID"]=TempAllID.ToString().TrimEnd(',');
     }//Read4_SQL

    /// <summary>
    /// OleDb twin of Read4_SQL, storing the same keys and group lists.
    /// </summary>
    private void Read4_MDB(string strSQL,string dbConn)
	{
        Str cls_Str=new Str();
        string	aObj_ID,
				aName_ID1,
				aName_ID2,
				aName_ID3,
        		aKey,
                arrStr0;
        
        StringBuilder TempAllID=new StringBuilder();
        StringBuilder TempAllID2=new StringBuilder();
		OleDbConnection myConn =new OleDbConnection(dbConn);
		try {
             OleDbCommand myCmd=new OleDbCommand(strSQL);
             myCmd.Connection = myConn;
             myCmd.Connection.Open();
	         OleDbDataReader myRecordset=myCmd.ExecuteReader();
             while (myRecordset.Read())
             {
               aObj_ID = myRecordset["Show4_ID"].ToString();
               aName_ID1=myRecordset["Show1_2"].ToString();
               aName_ID2=myRecordset["Show2_2"].ToString();
               aName_ID3=myRecordset["Show3_2"].ToString();
               //------------
               aKey="Show4_ID_"+aObj_ID;
				 HttpContext.Current.Application[aKey+"_Show1_2"]=aName_ID1;
				 HttpContext.Current.Application[aKey+"_Show2_2"]=aName_ID2;
				 HttpContext.Current.Application[aKey+"_Show3_2"]=aName_ID3;
				 HttpContext.Current.Application[aKey+"_Show4_1"]=myRecordset["Show4_1"];
				 HttpContext.Current.Application[aKey+"_Show4_2"]=myRecordset["Show4_2"];
				 HttpContext.Current.Application[aKey+"_Show4_3"]=myRecordset["Show4_3"];
				 HttpContext.Current.Application[aKey+"_Show4_5"]=myRecordset["Show4_5"];
				 HttpContext.Current.Application[aKey+"_Show4_6"]=myRecordset["Show4_6"];
				 HttpContext.Current.Application[aKey+"_Show4_7"]=myRecordset["Show4_7"];
				 HttpContext.Current.Application[aKey+"_Show4_8"]=myRecordset["Show4_8"];
				 HttpContext.Current.Application[aKey+"_Show4_9"]=myRecordset["Show4_9"];
				 HttpContext.Current.Application[aKey+"_Show4_10"]=myRecordset["Show4_10"];
				 HttpContext.Current.Application[aKey+"_Show4_11"]=myRecordset["Show4_11"];
				 HttpContext.Current.Application[aKey+"_Show4_12"]=myRecordset["Show4_12"];
				 HttpContext.Current.Application[aKey+"_Show4_13"]=myRecordset["Show4_13"];
				 HttpContext.Current.Application[aKey+"_Show4_14"]=myRecordset["Show4_14"];
				 HttpContext.Current.Application[aKey+"_Show4_15"]=myRecordset["Show4_15"];
				 HttpContext.Current.Application[aKey+"_Show4_16"]=myRecordset["Show4_16"];
				 HttpContext.Current.Application[aKey+"_Show4_17"]=myRecordset["Show4_17"];
				 HttpContext.Current.Application[aKey+"_Show4_18"]=myRecordset["Show4_18"];
				 HttpContext.Current.Application[aKey+"_Show4_19"]=myRecordset["Show4_19"];
				 HttpContext.Current.Application[aKey+"_Show4_20"]=myRecordset["Show4_20"];
				 HttpContext.Current.Application[aKey+"_Show4_21"]=myRecordset["Show4_21"];
				 HttpContext.Current.Application[aKey+"_Show4_22"]=myRecordset["Show4_22"];
               //------------------------------
               arrStr0="Show4_All_ID_"+aName_ID1+"_"+aName_ID2+"_"+aName_ID3;
               //---
                 TempAllID2.Length=0;
                 TempAllID2.Append(HttpContext.Current.Application[arrStr0]);
                 if (!cls_Str.IsIn(aObj_ID,TempAllID2.ToString()))
                 {
                     TempAllID2.Append(",").Append(aObj_ID);
                     HttpContext.Current.Application[arrStr0]=TempAllID2.ToString().TrimStart(',');
                 }
               //------------------------------
               TempAllID.Append(aObj_ID).Append(",");
             }//while
             myCmd.Connection.Close();
           //--------------------
           myConn.Close();
		}
		finally {
		  if (!(myConn == null))
          {
              myConn.Dispose();
          }
		}//
		HttpContext.Current.Application["Show4_All_ID"]=TempAllID.ToString().TrimEnd(',');
     }//Read4_MDB

	/// <summary>
	/// Loads one login's Show5 rows whose Show5_1 and Show5_2 are '1' from table
	/// QuaroLin_Show5_{U1_TB}, guarded by Show5_{LoginName}_All_ID. Before querying, it stamps
	/// {LoginName}_UpTimeShow with the current time. Only when that stamp was empty beforehand does
	/// it rebuild the {LoginName}_ShowAllID list, with LoginName in front and, possibly, trailing
	/// entries removed and cleared.
	/// </summary>
	private void ReadMyDB(string LoginName,string U1_TB)
	   {
       Config cls_Config=new Config();
       App cls_App=new App();
	   //-----
	   int iS=21;
       string[] S=new string[iS],
       			MyArray;
	   //------------
	   StringBuilder MyCount=new StringBuilder();
	   // The table name includes U1_TB, so each U1_TB value names its own table and its own
	   // Road.Read lookup.
	   string TableName="QuaroLin_Show5_"+U1_TB;
	   string QuaroLin_Show5;
	   string uLoginName,
	   	   MyID;
	   int R,iMyArray,iDelArray,iR;
	   // The marker is per login, so each login loads once until Clear5 removes its key.
	   if (HttpContext.Current.Application["Show5_"+LoginName+"_All_ID"]==null)
       {
	       uLoginName=LoginName;
		   // MyCount receives the previous stamp; a missing stamp appends nothing, leaving MyCount
		   // empty.
		   MyCount.Append(HttpContext.Current.Application[uLoginName+"_UpTimeShow"]);
		 /*********updateTime load**********/
	     HttpContext.Current.Application.Lock();
	     // The stamp is written before the emptiness test below, so from here on it is never empty
	     // for this login.
	     HttpContext.Current.Application[uLoginName+"_UpTimeShow"]=System.DateTime.Now;
	     HttpContext.Current.Application.UnLock();
		   // A DateTime appends as non-empty text, so this rebuild runs only on a login's first
		   // load while its stamp key was unset; later loads for the same login skip it.
		   if (MyCount.Length<1)
		   {
           /*初始化*/
             for (R=0;R<iS;R++)
             {
             S[R]="";
             }
		   /*初始化*/
		   MyCount.Length=0;
		   // MyArray becomes LoginName followed by the stored list. Example: LoginName 'amy' and
		   // stored list 'bob,carol' give [amy, bob, carol]; with no stored list it is [amy, ""].
		   MyCount.Append(LoginName).Append(",").Append(HttpContext.Current.Application[uLoginName+"_ShowAllID"]);
		   MyArray=MyCount.ToString().Split(',');
		   // R is the value cls_Config.Read returns for these arguments, and it caps how many
		   // entries are kept. iDelArray keeps the full length so that the entries past the cap
		   // can still be reached.
		   R=cls_Config.Read("28",10000);
		   iMyArray=MyArray.Length;
		   iDelArray=iMyArray;
		   if (iMyArray>R)
		   {
		     iMyArray=R;
		   }
		   // Pruning happens only when cls_App.Reset with these arguments returns true. The first
		   // iMyArray non-empty entries are rebuilt into MyCount, and every later non-empty entry
		   // is handed to Clear5, Clear5Try and Clear5TryMy as a login name with the caller's
		   // U1_TB. Example: R 2 and [amy, bob, carol] keep 'amy,bob' and clear carol's three
		   // Show5 caches.
		   if (cls_App.Reset("Auto_2",1800))
		   {
		    //清除
		    MyCount.Length=0;
            for (iR=0;iR<iMyArray;iR++)
            {
             MyID=MyArray[iR];
             if (MyID!="")
             {
              MyCount.Append(MyID).Append(",");
             }
            }//iR
            // Each Clear call first runs the matching AllID5 accessor for that login. A login
            // whose marker is unset is therefore loaded before its keys are deleted, and for
            // Clear5 that means this method runs for that login.
            for (iR=iMyArray;iR<iDelArray;iR++)
            {
             MyID=MyArray[iR];
             if (MyID!="")
             {
              Clear5(MyID,U1_TB);
              Clear5Try(MyID,U1_TB);
              Clear5TryMy(MyID,U1_TB);
             }
            }//iR
		    //清除
		   }//if 30 minute
	     // When Reset returned false, MyCount still holds the joined text. The stored list then
	     // gains LoginName at the front with nothing removed: 'amy' plus 'bob,carol' becomes
	     // 'amy,bob,carol', and 'amy,' alone becomes 'amy'.
	     HttpContext.Current.Application.Lock();
	     HttpContext.Current.Application[uLoginName+"_ShowAllID"]=MyCount.ToString().TrimEnd(',');
	     HttpContext.Current.Application.UnLock();
		   }
		/*********updateTime load**********/
		   QuaroLin_Show5="select * from QuaroLin_Show5_"+U1_TB+" where U1_1=@U1_1 and Show5_1='1' and Show5_2='1' order by Show5_ID";
		   //------------------------------------------
           //讀數據連線檔
		   string strRoad="";dbType myType=dbType.Stop;
         // The login is passed as the @U1_1 parameter, while U1_TB is part of the SQL text; rows
         // are ordered by Show5_ID.
         Road ClsRoad=new Road();
         ClsRoad.Read(TableName,ref myType,ref strRoad);
         //------------------------------------------
         HttpContext.Current.Application.Lock();
	     // As in the other loaders, the reader runs under Application.Lock, and neither reader
	     // runs when myType is not Access or MSSQL.
	     switch(myType)
         {
           case dbType.Access:
                 ReadMy_MDB(LoginName,QuaroLin_Show5,strRoad);
                 break;
           case dbType.MSSQL:
                 ReadMy_SQL(LoginName,QuaroLin_Show5,strRoad);
                 break;
         }
         HttpContext.Current.Application.UnLock();
       }//if
    }//ReadMyDB()

    /// <summary>
    /// Reads one login's Show5 rows through SqlClient. Per row it stores Show4_ID and Show5_1 to
    /// Show5_3 under Show5_ID_{id}_, a key without the login. It collects the ids into the login's
    /// list.
    /// </summary>
    private void ReadMy_SQL(string LoginName,string strSQL,string dbConn)
	{
        string	aObj_ID,
				aKey;
        //-------
		StringBuilder TempAllID=new StringBuilder();
		StringBuilder TempCount=new StringBuilder();
        SqlConnection myConn =new SqlConnection(dbConn);
		try {
             //-------------
             SqlCommand myCmd=new SqlCommand(strSQL);
             myCmd.Connection = myConn;
             // A null LoginName is sent as "", so the query then matches rows whose U1_1 equals
             // the empty string.
             myCmd.Parameters.AddWithValue("@U1_1",LoginName??"");
             myCmd.Connection.Open();
	         SqlDataReader myRecordset=myCmd.ExecuteReader();
             while (myRecordset.Read())
             {
               aObj_ID = myRecordset["Show5_ID"].ToString();
               aKey="Show5_ID_"+aObj_ID;
				 HttpContext.Current.Application[aKey+"_Show4_ID"]=myRecordset["Show4_ID"];
				 HttpContext.Current.Application[aKey+"_Show5_1"]=myRecordset["Show5_1"];
				 HttpContext.Current.Application[aKey+"_Show5_2"]=myRecordset["Show5_2"];
				 HttpContext.Current.Application[aKey+"_Show5_3"]=myRecordset["Show5_3"];
             TempAllID.Append(aObj_ID).Append(",");
             }//while
             myCmd.Connection.Close();
           //--------------------
           myConn.Close();
		}
		finally {
		  if (!(myConn == null))
          {
              myConn.Dispose();
          }
		}//
		// Stored even when empty. A login with no matching rows is marked loaded with "", and
		// AllID5 returns "" without querying again.
		HttpContext.Current.Application["Show5_"+LoginName+"_All_ID"]=TempAllID.ToString().TrimEnd(',');
     }//ReadMy_SQL

    /// <summary>
    /// OleDb twin of ReadMy_SQL, with the same parameter, keys and per-login list.
    /// </summary>
    private void ReadMy_MDB(string LoginName,string strSQL,string dbConn)
	{
        string	aObj_ID,
				aKey;
        //-------
		StringBuilder TempAllID=new StringBuilder();
		StringBuilder TempCount=new StringBuilder();
        OleDbConnection myConn =new OleDbConnection(dbConn);
		try {
             //-------------
             OleDbCommand myCmd=new OleDbCommand(strSQL);
             myCmd.Connection = myConn;
             myCmd.Parameters.AddWithValue("@U1_1",LoginName??"");
             myCmd.Connection.Open();
	         OleDbDataReader myRecordset=myCmd.ExecuteReader();
             while (myRecordset.Read())
             {
               aObj_ID = myRecordset["Show5_ID"].ToString();
               aKey="Show5_ID_"+aObj_ID;
				 HttpContext.Current.Application[aKey+"_Show4_ID"]=myRecordset["Show4_ID"];
				 HttpContext.Current.Application[aKey+"_Show5_1"]=myRecordset["Show5_1"];
				 HttpContext.Current.Application[aKey+"_Show5_2"]=myRecordset["Show5_2"];
				 HttpContext.Current.Application[aKey+"_Show5_3"]=myRecordset["Show5_3"];
             TempAllID.Append(aObj_ID).Append(",");
             }//while
             myCmd.Connection.Close();
           //--------------------
           myConn.Close();
		}
		finally {
		  if (!(myConn == null))
          {
              myConn.Dispose();
          }
		}//
		HttpContext.Current.Application["Show5_"+LoginName+"_All_ID"]=TempAllID.ToString().TrimEnd(',');
     }//ReadMy_MDB

    /// <summary>
    /// Loads the login's Show5 rows with Show5_1 '0' and Show5_2 '1', guarded by
    /// Show5_01_{LoginName}_All_ID. Unlike ReadMyDB, it keeps no stamp and does no pruning.
    /// </summary>
    private void ReadDB5Try(string LoginName,string U1_TB)
       {
       string QuaroLin_Show5;
	   string TableName="QuaroLin_Show5_"+U1_TB;
		   if (HttpContext.Current.Application["Show5_01_"+LoginName+"_All_ID"]==null)
           {
           //讀數據連線檔
           string strRoad="";dbType myType=dbType.Stop;
             Road ClsRoad=new Road();
             ClsRoad.Read(TableName,ref myType,ref strRoad);
             //------------------------------------------
             QuaroLin_Show5="select * from QuaroLin_Show5_"+U1_TB+" where U1_1=@U1_1 and Show5_1='0' and Show5_2='1' order by Show5_ID";
             //------------------------------------------
             HttpContext.Current.Application.Lock();
	         switch(myType)
             {
               case dbType.Access:
                     Read5Try_MDB(LoginName,QuaroLin_Show5,strRoad);
                     break;
               case dbType.MSSQL:
                     Read5Try_SQL(LoginName,QuaroLin_Show5,strRoad);
                     break;
             }
             HttpContext.Current.Application.UnLock();
           }//if
        }

    /// <summary>
    /// Stores only Show4_ID per row, under the same Show5_ID_ prefix that ReadMy_SQL uses. Because
    /// the two filters require different Show5_1 values, a given row of one table lands in only one
    /// of the two sets.
    /// </summary>
    private void Read5Try_SQL(string LoginName,string strSQL,string dbConn)
	{
        string	aObj_ID,
				aKey;
        //-------
		StringBuilder TempAllID=new StringBuilder();
		StringBuilder TempCount=new StringBuilder();
        SqlConnection myConn =new SqlConnection(dbConn);
		try {
             //-------------
             SqlCommand myCmd=new SqlCommand(strSQL);
             myCmd.Connection = myConn;
             myCmd.Parameters.AddWithValue("@U1_1",LoginName??"");
             myCmd.Connection.Open();
	         SqlDataReader myRecordset=myCmd.ExecuteReader();
             while (myRecordset.Read())
             {
               aObj_ID = myRecordset["Show5_ID"].ToString();
               aKey="Show5_ID_"+aObj_ID;
				 HttpContext.Current.Application[aKey+"_Show4_ID"]=myRecordset["Show4_ID"];
             TempAllID.Append(aObj_ID).Append(",");
             }//while
             myCmd.Connection.Close();
           //--------------------
           myConn.Close();
		}
		finally {
		  if (!(myConn == null))
          {
              myConn.Dispose();
          }
		}//
		// Per-login marker and list for this filter; "" still counts as loaded.
		HttpContext.Current.Application["Show5_01_"+LoginName+"_All_ID"]=TempAllID.ToString().TrimEnd(',');
     }//Read5Try_SQL

    /// <summary>
    /// OleDb twin of Read5Try_SQL.
    /// </summary>
    private void Read5Try_MDB(string LoginName,string strSQL,string dbConn)
	{
        string	aObj_ID,
				aKey;
        //-------
		StringBuilder TempAllID=new StringBuilder();
		StringBuilder TempCount=new StringBuilder();
        OleDbConnection myConn =new OleDbConnection(dbConn);
		try {
             //-------------
             OleDbCommand myCmd=new OleDbCommand(strSQL);
             myCmd.Connection = myConn;
             myCmd.Parameters.AddWithValue("@U1_1",LoginName??"");
             myCmd.Connection.Open();
	         OleDbDataReader myRecordset=myCmd.ExecuteReader();
             while (myRecordset.Read())
             {
               aObj_ID = myRecordset["Show5_ID"].ToString();
               aKey="Show5_ID_"+aObj_ID;
				 HttpContext.Current.Application[aKey+"_Show4_ID"]=myRecordset["Show4_ID"];
             TempAllID.Append(aObj_ID).Append(",");
             }//while
             myCmd.Connection.Close();
           //--------------------
           myConn.Close();
		}
		finally {
		  if (!(myConn == null))
          {
              myConn.Dispose();
          }
		}//
		HttpContext.Current.Application["Show5_01_"+LoginName+"_All_ID"]=TempAllID.ToString().TrimEnd(',');
     }//Read5Try_MDB

    /// <summary>
    /// Loads the login's Show5 rows with Show5_1 '1' and Show5_4 '1', guarded by
    /// Show5_11_{LoginName}_All_ID.
    /// </summary>
    private void ReadDB5TryMy(string LoginName,string U1_TB)
       {
       string QuaroLin_Show5;
	   string TableName="QuaroLin_Show5_"+U1_TB;
		   if (HttpContext.Current.Application["Show5_11_"+LoginName+"_All_ID"]==null)
           {
           //讀數據連線檔
           string strRoad="";dbType myType=dbType.Stop;
             Road ClsRoad=new Road();
             ClsRoad.Read(TableName,ref myType,ref strRoad);
             //------------------------------------------
             QuaroLin_Show5="select * from QuaroLin_Show5_"+U1_TB+" where U1_1=@U1_1 and Show5_1='1' and Show5_4='1' order by Show5_ID";
             //------------------------------------------
             HttpContext.Current.Application.Lock();
	         switch(myType)
             {
               case dbType.Access:
                     Read5TryMy_MDB(LoginName,QuaroLin_Show5,strRoad);
                     break;
               case dbType.MSSQL:
                     Read5TryMy_SQL(LoginName,QuaroLin_Show5,strRoad);
                     break;
             }
             HttpContext.Current.Application.UnLock();
           }//if
        }

    /// <summary>
    /// Uses the prefix MyShow5_ID_ because a row with Show5_1, Show5_2 and Show5_4 all '1' matches
    /// both this query and ReadMyDB's. The separate prefix keeps Clear5TryMy from deleting the
    /// Show5_ID_ entries that Read5 reads.
    /// </summary>
    private void Read5TryMy_SQL(string LoginName,string strSQL,string dbConn)
	{
        string	aObj_ID,
				aKey;
        //-------
		StringBuilder TempAllID=new StringBuilder();
		StringBuilder TempCount=new StringBuilder();
        SqlConnection myConn =new SqlConnection(dbConn);
		try {
             //-------------
             SqlCommand myCmd=new SqlCommand(strSQL);
             myCmd.Connection = myConn;
             myCmd.Parameters.AddWithValue("@U1_1",LoginName??"");
             myCmd.Connection.Open();
	         SqlDataReader myRecordset=myCmd.ExecuteReader();
             while (myRecordset.Read())
             {
               aObj_ID = myRecordset["Show5_ID"].ToString();
               aKey="MyShow5_ID_"+aObj_ID;
				 HttpContext.Current.Application[aKey+"_Show4_ID"]=myRecordset["Show4_ID"];
             TempAllID.Append(aObj_ID).Append(",");
             }//while
             myCmd.Connection.Close();
           //--------------------
           myConn.Close();
		}
		finally {
		  if (!(myConn == null))
          {
              myConn.Dispose();
          }
		}//
		// Per-login list for this filter, read back by AllID5TryMy.
		HttpContext.Current.Application["Show5_11_"+LoginName+"_All_ID"]=TempAllID.ToString().TrimEnd(',');
     }//Read5TryMy_SQL

    /// <summary>
    /// OleDb twin of Read5TryMy_SQL, writing MyShow5_ID_ keys.
    /// </summary>
    private void Read5TryMy_MDB(string LoginName,string strSQL,string dbConn)
	{
        string	aObj_ID,
				aKey;
        //-------
		StringBuilder TempAllID=new StringBuilder();
		StringBuilder TempCount=new StringBuilder();
        OleDbConnection myConn =new OleDbConnection(dbConn);
		try {
             //-------------
             OleDbCommand myCmd=new OleDbCommand(strSQL);
             myCmd.Connection = myConn;
             myCmd.Parameters.AddWithValue("@U1_1",LoginName??"");
             myCmd.Connection.Open();
	         OleDbDataReader myRecordset=myCmd.ExecuteReader();
             while (myRecordset.Read())
             {
               aObj_ID = myRecordset["Show5_ID"].ToString();
               aKey="MyShow5_ID_"+aObj_ID;
				 HttpContext.Current.Application[aKey+"_Show4_ID"]=myRecordset["Show4_ID"];
             TempAllID.Append(aObj_ID).Append(",");
             }//while
             myCmd.Connection.Close();
           //--------------------
           myConn.Close();
		}
		finally {
		  if (!(myConn == null))
          {
              myConn.Dispose();
          }
		}//
		HttpContext.Current.Application["Show5_11_"+LoginName+"_All_ID"]=TempAllID.ToString().TrimEnd(',');
     }//Read5TryMy_MDB

    /// <summary>
    /// Builds the layered markup for one Show1_2 group, one login and a Sex value, using only the
    /// login's Show5 list from AllID5. A first pass records, per Show3 entry, the Show2_3 and
    /// Show3_3 values of the first matching Show4 setting. A second pass writes each entry's own
    /// layers and the matched setting's layers, blanking own layers under the rules below. Returns
    /// the StringBuilder itself, typed as object.
    /// </summary>
    public object Me(string LoginName,string U1_TB,string Show1_2,string Sex)
    /*按照權限撈出資料--------------------------------------------------------------*/
    {
        Str cls_Str=new Str();Web cls_Web=new Web();
        StringBuilder TempStrID=new StringBuilder();
        StringBuilder TempStr=new StringBuilder();
        string [] TempArray,TempArray2,TempMyArray;
        int iTemp,iTemp2,iTempMy;
        string [] TempObjArray;
        //------------------
        string Show1_2_x_ID=ReadID1(Show1_2);
		string P1=Read(Show1_2_x_ID,"Show1_3");
		string P2=Read(Show1_2_x_ID,"Show1_4");
        // The group's Show3 ids, in Show3_11 DESC order, which is also the output order.
        string TempID=AllID3(Show1_2);
        //---
        TempArray=TempID.Split(',');
        //---
        string TempMyID1=AllID5(LoginName,U1_TB);
        // The login's Show5 ids. An empty list splits into one "" element, which the != "" tests
        // below skip.
        TempArray2=TempMyID1.Split(',');
        //---
        iTemp=TempArray.Length;
        iTemp2=TempArray2.Length;
        //---
        string TempShowObjID,
        //---Obj
				aName1,
				aName2,
				aName3,
				aName_2,
				aName_3,
        		aKey,
				bName3,
				bObj,
				aObjName,
				get_aObj_ID,
				get_uSex,
				get_aName1,
				get_aName2,
				get_bName1,
				get_bName2,
				get_cName1,
				get_aName_ID1,
				get_aName_ID2,
				get_aName_ID3,
               aName_ID3,
				aName_ID2;
        //---
        TempObjArray=new string[iTemp];
        //---
        for (int i=0;i<iTemp;i++)
        {
		     // First pass. TempObjArray is index-aligned with TempArray, and only entries with a
		     // non-empty id get a value.
		     TempShowObjID = TempArray[i].ToString();
             //---
             if (TempShowObjID!=""){
               bObj="";
               aObjName="";
               aName_ID2=Read3(TempShowObjID,"Show2_2");
               aName_ID3=Read3(TempShowObjID,"Show3_2");
                 aKey=ReadID2(Show1_2,aName_ID2);
                 bName3=Read2(aKey,"Show2_3");
				   aName2=Read3(TempShowObjID,"Show3_3");
                 switch(Sex)
                 {
					case "1":
                         aName1=Read3(TempShowObjID,"Show3_6");
						 aName3=Read3(TempShowObjID,"Show3_13");
						 break;
					case "2":
                         aName1=Read3(TempShowObjID,"Show3_8");
						 aName3=Read3(TempShowObjID,"Show3_14");
						 break;
                 }//switch
               //---資料合理化1
                 for (int j=0;j<iTemp2;j++)
                 {
                 // Matching rule shared by every pass: a Show5 id qualifies when its Show4_ID is
                 // non-empty, that Show4 record's Show4_14 equals Sex or is "3", and its Show1_2,
                 // Show2_2 and Show3_2 equal the group's and this entry's values. The first
                 // qualifying id ends the scan. Example: Sex "2" accepts Show4_14 "2" or "3" but
                 // not "1".
                 get_aObj_ID=TempArray2[j].ToString();
                 if (get_aObj_ID!="")
                 {
                 //--
                 get_aObj_ID=Read5(LoginName,U1_TB,get_aObj_ID,"Show4_ID");
             if (get_aObj_ID!="")
             {
                    get_uSex=Read4(get_aObj_ID,"Show4_14");
                    if ((get_uSex==Sex)||(get_uSex=="3"))//對象搜尋資格
                    {
                           get_aName_ID1=Read4(get_aObj_ID,"Show1_2");//教學對象
                           get_aName_ID2=Read4(get_aObj_ID,"Show2_2");//類別
                           get_aName_ID3=Read4(get_aObj_ID,"Show3_2");//項目
                           if ((Show1_2==get_aName_ID1)&&(aName_ID2==get_aName_ID2)&&(aName_ID3==get_aName_ID3))
                           {
				           // bObj is Show2_3 of the Show2 record with this (Show1_2, Show2_2)
				           // pair, and aObjName is this entry's own Show3_3.
				           aKey=ReadID2(Show1_2,aName_ID2);
                           bObj=Read2(aKey,"Show2_3");
						   aObjName=Read3(TempShowObjID,"Show3_3");
                           break;
                           }//if -show1.2,2.2,show3.2
                     }//get_uSex
             }//if
                 //--
                 }
                 }
               //---
                 TempObjArray[i]=aObjName;
                 // Unmatched entries still add a slot, so TempObjArray[i] is "" and TempStr gains
                 // just ",".
                 TempStr.Append(bObj).Append(",");
             }//if TempShowObjID
        }//TempArray
        //--------------
        TempStrID.Length=0;
        // Collapses the Show2_3 values into a duplicate-free list, testing each one with
        // cls_Str.IsIn against the list built so far. Example: 'A,,A,B,' becomes 'A,B'.
        TempMyArray=TempStr.ToString().Split(',');
        iTempMy=TempMyArray.Length;
        //-------------
        for (int k=0;k<iTempMy;k++)
        {
            bName3=TempMyArray[k].ToString();
            if (bName3!="")
            {
              if (!cls_Str.IsIn(bName3,TempStrID.ToString().TrimEnd(',')))
              {
              TempStrID.Append(bName3).Append(",");
			  }
            }
        }//for k
		string TempMyIDxx=TempStrID.ToString().TrimEnd(',');
        // The same buffer is reused for the output, which starts with a spacer img sized P1 by P2,
        // followed by the layers.
        TempStrID.Length=0;
        //---------
        TempStrID.Append("<img src=img/temp.gif width=").Append(P1).Append(" height=").Append(P2).Append(" >");
        // Second pass: per entry, it sets up the own layers, finds the matching setting, applies
        // the hiding rules, then writes up to four divs.
        for (int i=0;i<iTemp;i++)
        {
		     TempShowObjID = TempArray[i].ToString();
             //---
             if (TempShowObjID!="")
             {
               //---自已
				 aName1="";
                 // All layer values are reset per entry, so an entry without a match draws nothing
                 // left over from a previous entry's match.
                 aName3="";
                 get_aName1="";
                 get_aName2="";
                 get_bName1="";
                 get_bName2="";
                 get_cName1="";
                 //---
                   aName_ID2=Read3(TempShowObjID,"Show2_2");
                   aName_ID3=Read3(TempShowObjID,"Show3_2");
                   //---
                   aName2=Read3(TempShowObjID,"Show3_4");
				   bName3=Read3(TempShowObjID,"Show3_12");
				   aName_2=Read3(TempShowObjID,"Show3_7");
				   aName_3=Read3(TempShowObjID,"Show3_9");
                 // Sex "1" takes col1 from Show3_6 and col3 from Show3_13; Sex "2" takes Show3_8
                 // and Show3_14. Any other Sex leaves both "", so no own layer is drawn.
                 switch(Sex)
                 {
					case "1":
                         aName1=Read3(TempShowObjID,"Show3_6");
						 aName3=Read3(TempShowObjID,"Show3_13");
						 break;
					case "2":
                         aName1=Read3(TempShowObjID,"Show3_8");
						 aName3=Read3(TempShowObjID,"Show3_14");
						 break;
                 }//switch
               //---
                 for (int j=0;j<iTemp2;j++)
                 {
                 get_aObj_ID=TempArray2[j].ToString();
                 if (get_aObj_ID!="")
                 {
                 //--
                 get_aObj_ID=Read5(LoginName,U1_TB,get_aObj_ID,"Show4_ID");
             if (get_aObj_ID!="")
             {
                   get_uSex=Read4(get_aObj_ID,"Show4_14");
                   if ((get_uSex==Sex)||(get_uSex=="3"))
                   {
                           get_aName_ID1=Read4(get_aObj_ID,"Show1_2");//教學對象
                           get_aName_ID2=Read4(get_aObj_ID,"Show2_2");//類別
                           get_aName_ID3=Read4(get_aObj_ID,"Show3_2");//項目
                           if ((Show1_2==get_aName_ID1)&&(aName_ID2==get_aName_ID2)&&(aName_ID3==get_aName_ID3))
                           {//有無類別
						   // A matching setting whose Show2_2 value cls_Str.IsIn finds in
						   // TempMyIDxx stops the scan with every get_ value still "".
						   if (cls_Str.IsIn(get_aName_ID2,TempMyIDxx)){break;}
						   aObjName=Read3(TempShowObjID,"Show3_3");
						   // From the matched Show4 record: Show4_2 is the col1 source, Show4_5
						   // the col1 z-index, Show4_12 the swf flag, Show4_16 the col3 source and
						   // Show4_15 the col3 z-index.
						   get_aName1=Read4(get_aObj_ID,"Show4_2");
						   get_bName1=Read4(get_aObj_ID,"Show4_5");
						   get_cName1=Read4(get_aObj_ID,"Show4_12");
						   get_aName2=Read4(get_aObj_ID,"Show4_16");
						   get_bName2=Read4(get_aObj_ID,"Show4_15");
                           break;
                           }//if -show1.2,2.2,show3.2
                     }//get_uSex
             }//getID
                 //--
                 }
                 }//For_individual
					// When Show3_9 is "1", a matched layer with both source and z-index hides the
					// own layer in that column. Example: get_aName1 'x.gif', get_bName1 '5' and
					// aName_3 '1' empty aName1, while col3 stays unless get_aName2 and get_bName2
					// are also set.
					if (get_aName1!=""){if (get_bName1!=""){if (aName_3=="1"){aName1="";}} }
					if (get_aName2!=""){if (get_bName2!=""){if (aName_3=="1"){aName3="";}} }
               //---資料合理化2
                 if (cls_Str.IsIn(aName_ID2,TempMyIDxx)){
                 aName1="";aName3="";}
				 if (cls_Str.IsIn(aName_ID3,TempObjArray[i])){
                 aName1="";aName3="";}

				 //--swf
                   if ((bName3!="")&&(aName3!=""))
                   {
                   //---自已 col3
                   TempStrID.Append("<div style=position:absolute;left:0;top:0;z-index:").Append(bName3).Append(" >");
                   // Every layer is a div at left 0 and top 0, so all layers stack on one spot and
                   // their z-index values decide which shows on top. They are written in this
                   // order: own col3, own col1, matched col3, matched col1.
                   if (aName_2=="2")
                   {
				       TempStrID.Append(cls_Web.swf(aName3,P1,P2));
                   }
                   else
                   {
                       TempStrID.Append("<img src=").Append(aName3).Append(" >");
                   }
                   TempStrID.Append("</div>");
                   //---自已 col3
				   }
                   if ((aName2!="")&&(aName1!=""))
                   {
                   //---自已 col1
				   TempStrID.Append("<div style=position:absolute;left:0;top:0;z-index:").Append(aName2).Append(" >");
                   // Show3_7 "2" passes the source to cls_Web.swf with P1 and P2; any other value
                   // writes a plain img tag with the source as src.
                   if (aName_2=="2")
                   {
				       TempStrID.Append(cls_Web.swf(aName1,P1,P2));
                   }
                   else
                   {
                       TempStrID.Append("<img src=").Append(aName1).Append(" >");
                   }
                   TempStrID.Append("</div>");
                   //---自已 col1
                   }
                   // Matched layers use Show4_12 for the swf choice. They are drawn whenever
                   // source and z-index are both non-empty, whatever Show3_9 holds.
                   if ((get_bName2!="")&&(get_aName2!=""))
                   {
                   //---無類別 col3
				   TempStrID.Append("<div style=position:absolute;left:0;top:0;z-index:").Append(get_bName2).Append(" >");
                   if (get_cName1=="2")
                   {
				       TempStrID.Append(cls_Web.swf(get_aName2,P1,P2));
                   }
                   else
                   {
                       TempStrID.Append("<img src=").Append(get_aName2).Append(" >");
                   }
                   TempStrID.Append("</div>");
                   //---無類別 col3
                   }
                   if ((get_bName1!="")&&(get_aName1!=""))
                   {
                   //---無類別 col1
				   TempStrID.Append("<div style=position:absolute;left:0;top:0;z-index:").Append(get_bName1).Append(" >");
                   if (get_cName1=="2")
                   {
				       TempStrID.Append(cls_Web.swf(get_aName1,P1,P2));
                   }
                   else
                   {
                       TempStrID.Append("<img src=").Append(get_aName1).Append(" >");
                   }
                   TempStrID.Append("</div>");
                   //---無類別 col1
                   }
                 //--swf
             }//if TempShowObjID
        }//TempArray

        // Callers receive the StringBuilder as object, and its ToString gives the markup.
        return TempStrID;
	}/*按照權限撈出資料結束----------------------------------------*/

    /// <summary>
    /// Like Me, but it draws on two Show5 lists. The Read5 list (Show5_1 '1') fills the my_ values,
    /// and the Read5Try list (Show5_1 '0') fills the get_ values, which take precedence. Both lists
    /// feed the hiding lists TempID1 and TempID2.
    /// </summary>
    public object Try(string LoginName,string U1_TB,string Show1_2,string Sex)
    /*按照權限撈出資料--------------------------------------------------------------*/
    {
        Str cls_Str=new Str();Web cls_Web=new Web();
        StringBuilder TempStrID1=new StringBuilder(),
                      TempStr=new StringBuilder(),
                      TempStrID2=new StringBuilder();
        string [] TempArray,TempArray1,TempArray2,TempArray3,TempArray4;
        int iTemp,iTemp1,iTemp2,iTemp3;
        //------------------
        string Show1_2_x_ID=ReadID1(Show1_2);
		string P1=Read(Show1_2_x_ID,"Show1_3");
		string P2=Read(Show1_2_x_ID,"Show1_4");
        string TempID=AllID3(Show1_2);
        //---
        TempArray=TempID.Split(',');
        //---
        string TempMyID1=AllID5(LoginName,U1_TB);
        TempArray1=TempMyID1.Split(',');
        // The second list comes from the Show5_01_ load and its values from Read5Try.
        string TempMyID2=AllID5Try(LoginName,U1_TB);
        TempArray2=TempMyID2.Split(',');
        //---
        iTemp=TempArray.Length;
        iTemp1=TempArray1.Length;
        iTemp2=TempArray2.Length;
        //---
        string TempShowObjID,
        //---取項目
				aName1,
				aName2,
				aName3,
        		bName3,
				aName_2,
				aName_3,
				myObj,
				myObjName,
				tryObj,
				tryObjName,
               //來自設定
				get_aObj_ID,
				get_uSex,
				my_aName1,
				my_aName2,
				my_bName1,
				my_bName2,
				my_cName1,
				get_aName1,
				get_aName2,
				get_bName1,
				get_bName2,
				get_cName1,
				get_aName_ID1,
				get_aName_ID2,
				get_aName_ID3,
               aName_ID3,
				aName_ID2,
				obj3Name_1,
				obj3Name_2,
				aKey;
        //---
        for (int i=0;i<iTemp;i++)
        {
		     // First pass: per entry, it finds the match in each list and records the Show2_3 and
		     // Show3_3 values of both.
		     TempShowObjID = TempArray[i].ToString();
             //---
             if (TempShowObjID!="")
             {
				 myObj="";
                 myObjName="";
                 tryObj="";
                 tryObjName="";
                   aName_ID2=Read3(TempShowObjID,"Show2_2");
                   aName_ID3=Read3(TempShowObjID,"Show3_2");
                   aKey=ReadID2(Show1_2,aName_ID2);
                   obj3Name_1=Read2(aKey,"Show2_3");
                   obj3Name_2=Read3(TempShowObjID,"Show3_3");
                 switch(Sex)
                 {
					case "1":
                         aName1=Read3(TempShowObjID,"Show3_6");
						 aName3=Read3(TempShowObjID,"Show3_13");
						 break;
					case "2":
                         aName1=Read3(TempShowObjID,"Show3_8");
						 aName3=Read3(TempShowObjID,"Show3_14");
						 break;
                 }//switch
               //---
                 for (int j=0;j<iTemp1;j++)
                 {
                 get_aObj_ID=TempArray1[j].ToString();
                 if (get_aObj_ID!="")
                 {
                 //--
                 get_aObj_ID=Read5(LoginName,U1_TB,get_aObj_ID,"Show4_ID");
             if (get_aObj_ID!="")
             {
                   get_uSex=Read4(get_aObj_ID,"Show4_14");
                   if ((get_uSex==Sex)||(get_uSex=="3"))
                   {
                           get_aName_ID1=Read4(get_aObj_ID,"Show1_2");//教學對象
                           get_aName_ID2=Read4(get_aObj_ID,"Show2_2");//類別
                           get_aName_ID3=Read4(get_aObj_ID,"Show3_2");//項目
                           // myObj and myObjName are reset for every qualifying setting before the
                           // match test. After the loop they therefore hold the matched values, or
                           // "" when nothing matched.
                           myObj="";
                           myObjName="";
                           if ((Show1_2==get_aName_ID1)&&(aName_ID2==get_aName_ID2)&&(aName_ID3==get_aName_ID3))
                           {
								aKey=ReadID2(Show1_2,aName_ID2);
								myObj=Read2(aKey,"Show2_3");
								myObjName=Read3(TempShowObjID,"Show3_3");
								break;
                           }//if -show1.2,2.2,show3.2
                     }//get_uSex
                 }//get_aObj_ID
                 //--
                 }
                 }
                 for (int j=0;j<iTemp2;j++)
                 {
                 get_aObj_ID=TempArray2[j].ToString();
                 if (get_aObj_ID!="")
                 {
                 //--
                 get_aObj_ID=Read5Try(LoginName,U1_TB,get_aObj_ID,"Show4_ID");
             if (get_aObj_ID!="")
             {
                   get_uSex=Read4(get_aObj_ID,"Show4_14");
                   if ((get_uSex==Sex)||(get_uSex=="3"))
                   {
                           get_aName_ID1=Read4(get_aObj_ID,"Show1_2");//教學對象
                           get_aName_ID2=Read4(get_aObj_ID,"Show2_2");//類別
                           get_aName_ID3=Read4(get_aObj_ID,"Show3_2");//項目
                           // The same reset applies to the Read5Try list, so tryObj reflects only
                           // a real match.
                           tryObj="";
                           tryObjName="";
                           if ((Show1_2==get_aName_ID1)&&(aName_ID2==get_aName_ID2)&&(aName_ID3==get_aName_ID3))
                           {
								aKey=ReadID2(Show1_2,aName_ID2);
								tryObj=Read2(aKey,"Show2_3");
								tryObjName=Read3(TempShowObjID,"Show3_3");
								break;
                           }//if -show1.2,2.2,show3.2
                     }//get_uSex
                 }//get_aObj_ID
                 //--
                 }
                 }
               //---
				 if (tryObj=="")
				 {
				   // Combines the two matches. Example: tryObj "" and myObj "A" give "A"; tryObj
				   // "B" and myObj "A" give "B,A"; tryObj "B" with myObj "" stays "B". The names
				   // combine in the same way.
				   if (myObj!="")
				   {tryObj=myObj;tryObjName=myObjName;}
				 }
				 else if (myObj!="")
				 {
				   tryObj=tryObj+","+myObj;
				   tryObjName=tryObjName+","+myObjName;
				 }
                 // Each entry adds one slot to both buffers, even when the slot is empty.
                 TempStr.Append(tryObj).Append(",");TempStrID2.Append(tryObjName).Append(",");
             }//if TempShowObjID
        }//TempArray
        //--------------
        TempStrID1.Length=0;
        // Collapses the Show2_3 values into TempID1 without duplicates, using cls_Str.IsIn against
        // the list built so far.
        TempArray3=TempStr.ToString().Split(',');
        iTemp3=TempArray3.Length;
        //-------------
        for (int k=0;k<iTemp3;k++)
        {
            obj3Name_1=TempArray3[k].ToString();
            if (obj3Name_1!="")
            {
              if (!cls_Str.IsIn(obj3Name_1,TempStrID1.ToString().TrimEnd(',')))
              {
              TempStrID1.Append(obj3Name_1).Append(",");
			  }
            }
        }//for k
		string TempID1=TempStrID1.ToString().TrimEnd(',');
        TempStrID1.Length=0;
        //---------
        TempArray4=TempStrID2.ToString().Split(',');
        // The buffer, cleared again, now collects the Show3_3 values into TempID2 the same way.
        iTemp3=TempArray4.Length;
        //-------------
        for (int k=0;k<iTemp3;k++)
        {
            obj3Name_2=TempArray4[k].ToString();
            if (obj3Name_2!="")
            {
              if (!cls_Str.IsIn(obj3Name_2,TempStrID1.ToString().TrimEnd(',')))
              {
              TempStrID1.Append(obj3Name_2).Append(",");
			  }
            }
        }//for k
		string TempID2=TempStrID1.ToString().TrimEnd(',');
        TempStrID1.Length=0;
        //---------
        TempStrID1.Append("<img src=img/temp.gif width=").Append(P1).Append(" height=").Append(P2).Append(" >");
        for (int i=0;i<iTemp;i++)
        {
		     TempShowObjID = TempArray[i].ToString();
             //---
             if (TempShowObjID!="")
             {
               //---自已
				 aName1="";
                 aName3="";
                 get_aName1="";
                 get_aName2="";
                 get_bName1="";
                 get_bName2="";
                 get_cName1="";
                 // The my_ values are reset per entry, along with the get_ values above, so
                 // nothing carries over from the previous entry.
                 my_aName1="";
                 my_aName2="";
                 my_bName1="";
                 my_bName2="";
                 my_cName1="";
                 aName_ID2=Read3(TempShowObjID,"Show2_2");
                 aName_ID3=Read3(TempShowObjID,"Show3_2");
				 aName2=Read3(TempShowObjID,"Show3_4");
				 bName3=Read3(TempShowObjID,"Show3_12");
				 aName_2=Read3(TempShowObjID,"Show3_7");
				 aName_3=Read3(TempShowObjID,"Show3_9");
                 switch(Sex)
                 {
					case "1":
                         aName1=Read3(TempShowObjID,"Show3_6");
						 aName3=Read3(TempShowObjID,"Show3_13");
						 break;
					case "2":
                         aName1=Read3(TempShowObjID,"Show3_8");
						 aName3=Read3(TempShowObjID,"Show3_14");
						 break;
                 }//switch
               //---
                 for (int j=0;j<iTemp1;j++)
                 {
                 get_aObj_ID=TempArray1[j].ToString();
                 if (get_aObj_ID!="")
                 {
                 //--
                 get_aObj_ID=Read5(LoginName,U1_TB,get_aObj_ID,"Show4_ID");
             if (get_aObj_ID!="")
             {
                   get_uSex=Read4(get_aObj_ID,"Show4_14");
                   if ((get_uSex==Sex)||(get_uSex=="3"))
                   {
                           get_aName_ID1=Read4(get_aObj_ID,"Show1_2");//教學對象
                           get_aName_ID2=Read4(get_aObj_ID,"Show2_2");//類別
                           get_aName_ID3=Read4(get_aObj_ID,"Show3_2");//項目
                           // Reset per qualifying setting, so a non-matching setting that comes
                           // later in the list cannot leave stale values behind.
                           my_aName1="";
                           my_bName1="";
                           my_cName1="";
                           my_aName2="";
                           my_bName2="";
                           if ((Show1_2==get_aName_ID1)&&(aName_ID2==get_aName_ID2)&&(aName_ID3==get_aName_ID3))
                           {
								myObjName=Read3(TempShowObjID,"Show3_3");
								my_aName1=Read4(get_aObj_ID,"Show4_2");
								my_bName1=Read4(get_aObj_ID,"Show4_5");
								my_cName1=Read4(get_aObj_ID,"Show4_12");
								my_aName2=Read4(get_aObj_ID,"Show4_16");
								my_bName2=Read4(get_aObj_ID,"Show4_15");
								break;
                           }//if -show1.2,2.2,show3.2
                     }//get_uSex
                 }//get_aObj_ID
                 //--
                 }
                 }
                 for (int j=0;j<iTemp2;j++)
                 {
                 get_aObj_ID=TempArray2[j].ToString();
                 if (get_aObj_ID!="")
                 {
                 //--
                 get_aObj_ID=Read5Try(LoginName,U1_TB,get_aObj_ID,"Show4_ID");
             if (get_aObj_ID!="")
             {
                   get_uSex=Read4(get_aObj_ID,"Show4_14");
                   if ((get_uSex==Sex)||(get_uSex=="3"))
                   {
                           get_aName_ID1=Read4(get_aObj_ID,"Show1_2");//教學對象
                           get_aName_ID2=Read4(get_aObj_ID,"Show2_2");//類別
                           get_aName_ID3=Read4(get_aObj_ID,"Show3_2");//項目
                           // The same per-setting reset applies to the Read5Try list; a match then
                           // breaks out with its values set.
                           get_aName1="";
                           get_bName1="";
                           get_cName1="";
                           get_aName2="";
                           get_bName2="";
                           if ((Show1_2==get_aName_ID1)&&(aName_ID2==get_aName_ID2)&&(aName_ID3==get_aName_ID3))
                           {
								get_aName1=Read4(get_aObj_ID,"Show4_2");
								get_bName1=Read4(get_aObj_ID,"Show4_5");
								get_cName1=Read4(get_aObj_ID,"Show4_12");
								get_bName2=Read4(get_aObj_ID,"Show4_15");
								get_aName2=Read4(get_aObj_ID,"Show4_16");
								break;
                           }//if -show1.2,2.2,show3.2
                     }//get_uSex
                 }//get_aObj_ID
                 //--
                 }
                 }
               //------
               //---資料合理化2
				 if ((get_aName1=="")&&(my_aName1!="")&&(!cls_Str.IsIn(aName_ID3,TempID2))&&(!cls_Str.IsIn(aName_ID2,TempID1)))
				 {
				 // Fallback: if the Read5Try list gave no col1 source, the Read5 list's match is
				 // used instead. This happens only when cls_Str.IsIn finds neither this entry's
				 // Show3_2 in TempID2 nor its Show2_2 in TempID1.
				 get_aName1=my_aName1;
				 get_aName2=my_aName2;
				 get_bName1=my_bName1;
				 get_bName2=my_bName2;
				 get_cName1=my_cName1;
				 }
                 // When Show3_9 is "1", the chosen matched layer hides the own layer in the same
                 // column, as in Me.
                 if ((get_aName1!="")&&(get_bName1!="")&&(aName_3=="1"))
                 {
                 aName1="";}
                 if ((get_aName2!="")&&(get_bName2!="")&&(aName_3=="1"))
                 {
                 aName3="";}
                 // Own layers are hidden when this entry's Show2_2 is in TempID1 or its Show3_2 is
                 // in TempID2, per cls_Str.IsIn.
                 if (cls_Str.IsIn(aName_ID2,TempID1))
                 {
                 aName1="";aName3="";}
                 if (cls_Str.IsIn(aName_ID3,TempID2))
                 {
                 aName1="";aName3="";}
				 //--swf
                   if ((bName3!="")&&(aName3!=""))
                   {
                   //---自已 col3
                   TempStrID1.Append("<div style=position:absolute;left:0;top:0;z-index:").Append(bName3).Append(" >");
                   // Same output scheme as Me: stacked divs at left 0 and top 0 with stored
                   // z-index values, and swf when the flag is "2".
                   if (aName_2=="2")
                   {
				       TempStrID1.Append(cls_Web.swf(aName3,P1,P2));
                   }
                   else
                   {
                       TempStrID1.Append("<img src=").Append(aName3).Append(" >");
                   }
                   TempStrID1.Append("</div>");
                   //---自已 col3
				   }
                   if ((aName2!="")&&(aName1!=""))
                   {
                   //---自已 col1
				   TempStrID1.Append("<div style=position:absolute;left:0;top:0;z-index:").Append(aName2).Append(" >");
                   if (aName_2=="2")
                   {
				       TempStrID1.Append(cls_Web.swf(aName1,P1,P2));
                   }
                   else
                   {
                       TempStrID1.Append("<img src=").Append(aName1).Append(" >");
                   }
                   TempStrID1.Append("</div>");
                   //---自已 col1
                   }
                   if ((get_bName2!="")&&(get_aName2!=""))
                   {
                   //---無類別 col3
				   TempStrID1.Append("<div style=position:absolute;left:0;top:0;z-index:").Append(get_bName2).Append(" >");
                   if (get_cName1=="2")
                   {
				       TempStrID1.Append(cls_Web.swf(get_aName2,P1,P2));
                   }
                   else
                   {
                       TempStrID1.Append("<img src=").Append(get_aName2).Append(" >");
                   }
                   TempStrID1.Append("</div>");
                   //---無類別 col3
                   }
                   if ((get_bName1!="")&&(get_aName1!=""))
                   {
                   //---無類別 col1
				   TempStrID1.Append("<div style=position:absolute;left:0;top:0;z-index:").Append(get_bName1).Append(" >");
                   if (get_cName1=="2")
                   {
				       TempStrID1.Append(cls_Web.swf(get_aName1,P1,P2));
                   }
                   else
                   {
                       TempStrID1.Append("<img src=").Append(get_aName1).Append(" >");
                   }
                   TempStrID1.Append("</div>");
                   //---無類別 col1
                   }
                 //--swf
             }//if TempShowObjID
        }//TempArray

        // Returns the StringBuilder typed as object, starting with the spacer img.
        return TempStrID1;
	}/*按照權限撈出資料結束----------------------------------------*/

    /// <summary>
    /// Follows the same steps as Try. The second list comes from AllID5TryMy and Read5TryMy
    /// (Show5_1 and Show5_4 '1', stored under MyShow5_ID_ keys) instead of the Show5_1 '0' list.
    /// </summary>
    public object TryMy(string LoginName,string U1_TB,string Show1_2,string Sex)
    /*按照權限撈出資料--------------------------------------------------------------*/
    {
        Str cls_Str=new Str();Web cls_Web=new Web();
        StringBuilder TempStrID1=new StringBuilder(),
                      TempStr=new StringBuilder(),
                      TempStrID2=new StringBuilder();
        string [] TempArray,TempArray1,TempArray2,TempArray3,TempArray4;
        int iTemp,iTemp1,iTemp2,iTemp3;
        //------------------
        string Show1_2_x_ID=ReadID1(Show1_2);
		string P1=Read(Show1_2_x_ID,"Show1_3");
		string P2=Read(Show1_2_x_ID,"Show1_4");
        string TempID=AllID3(Show1_2);
        //---
        TempArray=TempID.Split(',');
        //---
        string TempMyID1=AllID5(LoginName,U1_TB);
        TempArray1=TempMyID1.Split(',');
        // This list is loaded by ReadDB5TryMy and marked by Show5_11_{LoginName}_All_ID.
        string TempMyID2=AllID5TryMy(LoginName,U1_TB);
        TempArray2=TempMyID2.Split(',');
        //---
        iTemp=TempArray.Length;
        iTemp1=TempArray1.Length;
        iTemp2=TempArray2.Length;
        //---
        string TempShowObjID,
        //---取項目
				aName1,
				aName2,
				aName3,
        		bName3,
				aName_2,
				aName_3,
				myObj,
				myObjName,
				tryObj,
				tryObjName,
               //來自設定
				get_aObj_ID,
				get_uSex,
				my_aName1,
				my_aName2,
				my_bName1,
				my_bName2,
				my_cName1,
				get_aName1,
				get_aName2,
				get_bName1,
				get_bName2,
				get_cName1,
				get_aName_ID1,
				get_aName_ID2,
				get_aName_ID3,
               aName_ID3,
				aName_ID2,
				obj3Name_1,
				obj3Name_2,
				aKey;
        //---
        for (int i=0;i<iTemp;i++)
        {
		     TempShowObjID = TempArray[i].ToString();
             //---
             if (TempShowObjID!="")
             {
				 myObj="";
                 myObjName="";
                 tryObj="";
                 tryObjName="";
                   aName_ID2=Read3(TempShowObjID,"Show2_2");
                   aName_ID3=Read3(TempShowObjID,"Show3_2");
                   aKey=ReadID2(Show1_2,aName_ID2);
                   obj3Name_1=Read2(aKey,"Show2_3");
                   obj3Name_2=Read3(TempShowObjID,"Show3_3");
                 switch(Sex)
                 {
					case "1":
                         aName1=Read3(TempShowObjID,"Show3_6");
						 aName3=Read3(TempShowObjID,"Show3_13");
						 break;
					case "2":
                         aName1=Read3(TempShowObjID,"Show3_8");
						 aName3=Read3(TempShowObjID,"Show3_14");
						 break;
                 }//switch
               //---
                 for (int j=0;j<iTemp1;j++)
                 {
                 get_aObj_ID=TempArray1[j].ToString();
                 if (get_aObj_ID!="")
                 {
                 //--
                 get_aObj_ID=Read5(LoginName,U1_TB,get_aObj_ID,"Show4_ID");
             if (get_aObj_ID!="")
             {
                   get_uSex=Read4(get_aObj_ID,"Show4_14");
                   if ((get_uSex==Sex)||(get_uSex=="3"))
                   {
                           get_aName_ID1=Read4(get_aObj_ID,"Show1_2");//教學對象
                           get_aName_ID2=Read4(get_aObj_ID,"Show2_2");//類別
                           get_aName_ID3=Read4(get_aObj_ID,"Show3_2");//項目
                           myObj="";
                           myObjName="";
                           if ((Show1_2==get_aName_ID1)&&(aName_ID2==get_aName_ID2)&&(aName_ID3==get_aName_ID3))
                           {
								aKey=ReadID2(Show1_2,aName_ID2);
								myObj=Read2(aKey,"Show2_3");
								myObjName=Read3(TempShowObjID,"Show3_3");
								break;
                           }//if -show1.2,2.2,show3.2
                     }//get_uSex
                 }//get_aObj_ID
                 //--
                 }
                 }
                 for (int j=0;j<iTemp2;j++)
                 {
                 get_aObj_ID=TempArray2[j].ToString();
                 if (get_aObj_ID!="")
                 {
                 //--
                 get_aObj_ID=Read5TryMy(LoginName,U1_TB,get_aObj_ID,"Show4_ID");
             if (get_aObj_ID!="")
             {
                   get_uSex=Read4(get_aObj_ID,"Show4_14");
                   if ((get_uSex==Sex)||(get_uSex=="3"))
                   {
                           get_aName_ID1=Read4(get_aObj_ID,"Show1_2");//教學對象
                           get_aName_ID2=Read4(get_aObj_ID,"Show2_2");//類別
                           get_aName_ID3=Read4(get_aObj_ID,"Show3_2");//項目
                           tryObj="";
                           tryObjName="";
                           if ((Show1_2==get_aName_ID1)&&(aName_ID2==get_aName_ID2)&&(aName_ID3==get_aName_ID3))
                           {
								aKey=ReadID2(Show1_2,aName_ID2);
								tryObj=Read2(aKey,"Show2_3");
								tryObjName=Read3(TempShowObjID,"Show3_3");
								break;
                           }//if -show1.2,2.2,show3.2
                     }//get_uSex
                 }//get_aObj_ID
                 //--
                 }
                 }
               //---
				 if (tryObj=="")
				 {
				   if (myObj!="")
				   {tryObj=myObj;tryObjName=myObjName;}
				 }
				 else if (myObj!="")
				 {
				   tryObj=tryObj+","+myObj;
				   tryObjName=tryObjName+","+myObjName;
				 }
                 // One slot per entry, combining the Read5TryMy and Read5 matches as in Try.
                 TempStr.Append(tryObj).Append(",");TempStrID2.Append(tryObjName).Append(",");
             }//if TempShowObjID
        }//TempArray
        //--------------
        TempStrID1.Length=0;
        TempArray3=TempStr.ToString().Split(',');
        iTemp3=TempArray3.Length;
        //-------------
        for (int k=0;k<iTemp3;k++)
        {
            obj3Name_1=TempArray3[k].ToString();
            if (obj3Name_1!="")
            {
              if (!cls_Str.IsIn(obj3Name_1,TempStrID1.ToString().TrimEnd(',')))
              {
              TempStrID1.Append(obj3Name_1).Append(",");
			  }
            }
        }//for k
		// TempID1 holds the duplicate-free Show2_3 values from both lists.
		string TempID1=TempStrID1.ToString().TrimEnd(',');
        TempStrID1.Length=0;
        //---------
        TempArray4=TempStrID2.ToString().Split(',');
        iTemp3=TempArray4.Length;
        //-------------
        for (int k=0;k<iTemp3;k++)
        {
            obj3Name_2=TempArray4[k].ToString();
            if (obj3Name_2!="")
            {
              if (!cls_Str.IsIn(obj3Name_2,TempStrID1.ToString().TrimEnd(',')))
              {
              TempStrID1.Append(obj3Name_2).Append(",");
			  }
            }
        }//for k
		// TempID2 holds the duplicate-free Show3_3 values from both lists.
		string TempID2=TempStrID1.ToString().TrimEnd(',');
        TempStrID1.Length=0;
        //---------
        TempStrID1.Append("<img src=img/temp.gif width=").Append(P1).Append(" height=").Append(P2).Append(" >");
        for (int i=0;i<iTemp;i++)
        {
		     TempShowObjID = TempArray[i].ToString();
             //---
             if (TempShowObjID!="")
             {
               //---自已
				 aName1="";
                 aName3="";
                 get_aName1="";
                 get_aName2="";
                 get_bName1="";
                 get_bName2="";
                 get_cName1="";
                 my_aName1="";
                 my_aName2="";
                 my_bName1="";
                 my_bName2="";
                 my_cName1="";
                 aName_ID2=Read3(TempShowObjID,"Show2_2");
                 aName_ID3=Read3(TempShowObjID,"Show3_2");
				 aName2=Read3(TempShowObjID,"Show3_4");
				 bName3=Read3(TempShowObjID,"Show3_12");
				 aName_2=Read3(TempShowObjID,"Show3_7");
				 aName_3=Read3(TempShowObjID,"Show3_9");
                 switch(Sex)
                 {
					case "1":
                         aName1=Read3(TempShowObjID,"Show3_6");
						 aName3=Read3(TempShowObjID,"Show3_13");
						 break;
					case "2":
                         aName1=Read3(TempShowObjID,"Show3_8");
						 aName3=Read3(TempShowObjID,"Show3_14");
						 break;
                 }//switch
               //---
                 for (int j=0;j<iTemp1;j++)
                 {
                 get_aObj_ID=TempArray1[j].ToString();
                 if (get_aObj_ID!="")
                 {
                 //--
                 get_aObj_ID=Read5(LoginName,U1_TB,get_aObj_ID,"Show4_ID");
             if (get_aObj_ID!="")
             {
                   get_uSex=Read4(get_aObj_ID,"Show4_14");
                   if ((get_uSex==Sex)||(get_uSex=="3"))
                   {
                           get_aName_ID1=Read4(get_aObj_ID,"Show1_2");//教學對象
                           get_aName_ID2=Read4(get_aObj_ID,"Show2_2");//類別
                           get_aName_ID3=Read4(get_aObj_ID,"Show3_2");//項目
                           my_aName1="";
                           my_bName1="";
                           my_cName1="";
                           my_aName2="";
                           my_bName2="";
                           if ((Show1_2==get_aName_ID1)&&(aName_ID2==get_aName_ID2)&&(aName_ID3==get_aName_ID3))
                           {
								myObjName=Read3(TempShowObjID,"Show3_3");
								my_aName1=Read4(get_aObj_ID,"Show4_2");
								my_bName1=Read4(get_aObj_ID,"Show4_5");
								my_cName1=Read4(get_aObj_ID,"Show4_12");
								my_aName2=Read4(get_aObj_ID,"Show4_16");
								my_bName2=Read4(get_aObj_ID,"Show4_15");
								break;
                           }//if -show1.2,2.2,show3.2
                     }//get_uSex
                 }//get_aObj_ID
                 //--
                 }
                 }
                 for (int j=0;j<iTemp2;j++)
                 {
                 get_aObj_ID=TempArray2[j].ToString();
                 if (get_aObj_ID!="")
                 {
                 //--
                 get_aObj_ID=Read5TryMy(LoginName,U1_TB,get_aObj_ID,"Show4_ID");
             if (get_aObj_ID!="")
             {
                   get_uSex=Read4(get_aObj_ID,"Show4_14");
                   if ((get_uSex==Sex)||(get_uSex=="3"))
                   {
                           get_aName_ID1=Read4(get_aObj_ID,"Show1_2");//教學對象
                           get_aName_ID2=Read4(get_aObj_ID,"Show2_2");//類別
                           get_aName_ID3=Read4(get_aObj_ID,"Show3_2");//項目
                           get_aName1="";
                           get_bName1="";
                           get_cName1="";
                           get_aName2="";
                           get_bName2="";
                           if ((Show1_2==get_aName_ID1)&&(aName_ID2==get_aName_ID2)&&(aName_ID3==get_aName_ID3))
                           {
								get_aName1=Read4(get_aObj_ID,"Show4_2");
								get_bName1=Read4(get_aObj_ID,"Show4_5");
								get_cName1=Read4(get_aObj_ID,"Show4_12");
								get_aName2=Read4(get_aObj_ID,"Show4_16");
								get_bName2=Read4(get_aObj_ID,"Show4_15");
								break;
                           }//if -show1.2,2.2,show3.2
                     }//get_uSex
                 }//get_aObj_ID
                 //--
                 }
                 }
               //------
               //---資料合理化2
				 if ((get_aName1=="")&&(my_aName1!="")&&(!cls_Str.IsIn(aName_ID3,TempID2))&&(!cls_Str.IsIn(aName_ID2,TempID1)))
				 {
				 // The Read5 match is used only when the TryMy list gave no col1 source and this
				 // entry is in neither hiding list.
				 get_aName1=my_aName1;
				 get_aName2=my_aName2;
				 get_bName1=my_bName1;
				 get_bName2=my_bName2;
				 get_cName1=my_cName1;
				 }
                 if ((get_aName1!="")&&(get_bName1!="")&&(aName_3=="1"))
                 {
                 aName1="";}
                 if ((get_aName2!="")&&(get_bName2!="")&&(aName_3=="1"))
                 {
                 aName3="";}
                 // The same hiding rules as Try, applied with this method's TempID1 and TempID2.
                 if (cls_Str.IsIn(aName_ID2,TempID1))
                 {
                 aName1="";aName3="";}
                 if (cls_Str.IsIn(aName_ID3,TempID2))
                 {
                 aName1="";aName3="";}
				 //--swf
                   if ((bName3!="")&&(aName3!=""))
                   {
                   //---自已 col3
                   TempStrID1.Append("<div style=position:absolute;left:0;top:0;z-index:").Append(bName3).Append(" >");
                   if (aName_2=="2")
                   {
				       TempStrID1.Append(cls_Web.swf(aName3,P1,P2));
                   }
                   else
                   {
                       TempStrID1.Append("<img src=").Append(aName3).Append(" >");
                   }
                   TempStrID1.Append("</div>");
                   //---自已 col3
				   }
                   if ((aName2!="")&&(aName1!=""))
                   {
                   //---自已 col1
				   TempStrID1.Append("<div style=position:absolute;left:0;top:0;z-index:").Append(aName2).Append(" >");
                   if (aName_2=="2")
                   {
				       TempStrID1.Append(cls_Web.swf(aName1,P1,P2));
                   }
                   else
                   {
                       TempStrID1.Append("<img src=").Append(aName1).Append(" >");
                   }
                   TempStrID1.Append("</div>");
                   //---自已 col1
                   }
                   if ((get_bName2!="")&&(get_aName2!=""))
                   {
                   //---無類別 col3
				   TempStrID1.Append("<div style=position:absolute;left:0;top:0;z-index:").Append(get_bName2).Append(" >");
                   if (get_cName1=="2")
                   {
				       TempStrID1.Append(cls_Web.swf(get_aName2,P1,P2));
                   }
                   else
                   {
                       TempStrID1.Append("<img src=").Append(get_aName2).Append(" >");
                   }
                   TempStrID1.Append("</div>");
                   //---無類別 col3
                   }
                   if ((get_bName1!="")&&(get_aName1!=""))
                   {
                   //---無類別 col1
				   TempStrID1.Append("<div style=position:absolute;left:0;top:0;z-index:").Append(get_bName1).Append(" >");
                   if (get_cName1=="2")
                   {
				       TempStrID1.Append(cls_Web.swf(get_aName1,P1,P2));
                   }
                   else
                   {
                       TempStrID1.Append("<img src=").Append(get_aName1).Append(" >");
                   }
                   TempStrID1.Append("</div>");
                   //---無類別 col1
                   }
                 //--swf
             }//if TempShowObjID
        }//TempArray

        // Returns the StringBuilder typed as object.
        return TempStrID1;
	}/*按照權限撈出資料結束----------------------------------------*/

    /// <summary>
    /// Draws only the group's own layers for Sex, with no login, no Show4 settings and no hiding
    /// rules. It emits no spacer img.
    /// </summary>
    public object Default(string Show1_2,string Sex)
	/*按照權限撈出資料-*/
    {
        Web cls_Web=new Web();
        StringBuilder TempStrID=new StringBuilder();
        //---
        string Show1_2_x_ID=ReadID1(Show1_2);
		string P1=Read(Show1_2_x_ID,"Show1_3");
		string P2=Read(Show1_2_x_ID,"Show1_4");
        string TempID=AllID3(Show1_2);
        //---
        string [] TempArray;
        string TempShowObjID,
		aName1,aName2,aName3,aName_2,aName_3,aName_ID2,aName_ID3;
		string bName3;
        TempArray=TempID.Split(',');
        int K,J=TempArray.Length;
        //---
        for (K=0;K<J;K++)
        {
		     TempShowObjID = TempArray[K].ToString();
             //---
             if (TempShowObjID!="")
             {
               //---自已
                   aName1="";
                   aName3="";
                   aName_ID2=Read3(TempShowObjID,"Show2_2");
                   aName_ID3=Read3(TempShowObjID,"Show3_2");
				   aName2=Read3(TempShowObjID,"Show3_4");
				   bName3=Read3(TempShowObjID,"Show3_12");
				   aName_2=Read3(TempShowObjID,"Show3_7");
				   aName_3=Read3(TempShowObjID,"Show3_9");
                 // Sex "1" and "2" pick the column sources as in Me; any other value leaves both
                 // "" and draws nothing.
                 switch(Sex)
                 {
					case "1":
                         aName1=Read3(TempShowObjID,"Show3_6");
						 aName3=Read3(TempShowObjID,"Show3_13");
						 break;
					case "2":
                         aName1=Read3(TempShowObjID,"Show3_8");
						 aName3=Read3(TempShowObjID,"Show3_14");
						 break;
                 }//switch
                 //--swf
                   //---自已 col3
                   if ((aName3!="")&&(aName3!=""))
                   {
                   // Only aName3 is tested before writing, so bName3 goes into the z-index as is,
                   // even when it is "".
                   TempStrID.Append("<div style=position:absolute;left:0;top:0;z-index:").Append(bName3).Append(" >");
                   // Here Show3_7 "1" writes an img tag, and any other value, "" included, goes to
                   // cls_Web.swf with P1 and P2.
                   if (aName_2=="1")
                   {
                       TempStrID.Append("<img src=").Append(aName3).Append(" >");
                   }
                   else
                   {
				       TempStrID.Append(cls_Web.swf(aName3,P1,P2));
                   }
                   TempStrID.Append("</div>");
                   //---自已 col3
				   }
                   if ((aName1!="")&&(aName1!=""))
                   {
                   //---自已 col1
				   TempStrID.Append("<div style=position:absolute;left:0;top:0;z-index:").Append(aName2).Append(" >");
                   if (aName_2=="1")
                   {
                       TempStrID.Append("<img src=").Append(aName1).Append(" >");
                   }
                   else
                   {
				       TempStrID.Append(cls_Web.swf(aName1,P1,P2));
                   }
                   TempStrID.Append("</div>");
                   //---自已 col1
                   }
                 //--swf
             }//if TempShowObjID
        }//TempArray
        // Returns the StringBuilder typed as object.
        return TempStrID;
	}//Default//
	//---
    public void Clear4()
    {
        // Loads Show4 if needed, then, per id, passes the group list key and the Show4_1 to
        // Show4_22 field keys to cls_App.Del.
        App cls_App=new App();
        string [] TempArray;
        string aObj_ID,aName_ID1,aName_ID2,aName_ID3,aKey;
        //-------
        string T=AllID4();
        TempArray=T.Split(',');
        int I=TempArray.Length;
        for (int i=0;i<I;i++)
        {
            aObj_ID = TempArray[i].ToString();
            // The link values are read first, because the group key is built from them.
            aName_ID1=Read4(aObj_ID,"Show1_2");
            aName_ID2=Read4(aObj_ID,"Show2_2");
            aName_ID3=Read4(aObj_ID,"Show3_2");
            cls_App.Del("Show4_All_ID_"+aName_ID1+"_"+aName_ID2+"_"+aName_ID3);
            //--------------------------------
            aKey="Show4_ID_"+aObj_ID;
            cls_App.Del(aKey+"_Show4_1");
            cls_App.Del(aKey+"_Show4_2");
            cls_App.Del(aKey+"_Show4_3");
            cls_App.Del(aKey+"_Show4_4");
            cls_App.Del(aKey+"_Show4_5");
            cls_App.Del(aKey+"_Show4_6");
            cls_App.Del(aKey+"_Show4_7");
            cls_App.Del(aKey+"_Show4_8");
            cls_App.Del(aKey+"_Show4_9");
            cls_App.Del(aKey+"_Show4_10");
            cls_App.Del(aKey+"_Show4_11");
            cls_App.Del(aKey+"_Show4_12");
            cls_App.Del(aKey+"_Show4_13");
            cls_App.Del(aKey+"_Show4_14");
            cls_App.Del(aKey+"_Show4_15");
            cls_App.Del(aKey+"_Show4_16");
            cls_App.Del(aKey+"_Show4_17");
            cls_App.Del(aKey+"_Show4_18");
            cls_App.Del(aKey+"_Show4_19");
            cls_App.Del(aKey+"_Show4_20");
            cls_App.Del(aKey+"_Show4_21");
            cls_App.Del(aKey+"_Show4_22");
        }//next
        // Removed last, so the Read4 calls in the loop never trigger a reload mid-clear.
        cls_App.Del("Show4_All_ID");
    }//Clear4()

    /// <summary>
    /// Clears one login's Show5 cache: the Show5_ID_ field keys of each id in its list, then its
    /// marker. The next AllID5 or Read5 call for that login reloads.
    /// </summary>
    public void Clear5(string LoginName,string U1_TB)
    {
        App cls_App=new App();
        string [] TempArray;
        string aObj_ID,aKey;
        //-------
        string T=AllID5(LoginName,U1_TB);
        TempArray=T.Split(',');
        int I=TempArray.Length;
        for (int i=0;i<I;i++)
        {
            aObj_ID = TempArray[i].ToString();
                aKey="Show5_ID_"+aObj_ID;
                cls_App.Del(aKey+"_Show4_ID");
                cls_App.Del(aKey+"_Show5_1");
                cls_App.Del(aKey+"_Show5_2");
                cls_App.Del(aKey+"_Show5_3");
        }//next
        cls_App.Del("Show5_"+LoginName+"_All_ID");
    }//Clear5()

    /// <summary>
    /// Deletes only the Show4_ID entry of each id in the Show5_01_ list, then that list's marker.
    /// </summary>
    public void Clear5Try(string LoginName,string U1_TB)
    {
        App cls_App=new App();
        string [] TempArray;
        string aObj_ID,aKey;
        //-------
        string T=AllID5Try(LoginName,U1_TB);
        TempArray=T.Split(',');
        int I=TempArray.Length;
        for (int i=0;i<I;i++)
        {
            aObj_ID = TempArray[i].ToString();
                aKey="Show5_ID_"+aObj_ID;
                cls_App.Del(aKey+"_Show4_ID");
        }//next
        cls_App.Del("Show5_01_"+LoginName+"_All_ID");
    }//Clear5Try()

    /// <summary>
    /// Deletes the MyShow5_ID_ entries and the Show5_11_ marker for the login.
    /// </summary>
    public void Clear5TryMy(string LoginName,string U1_TB)
    {
        App cls_App=new App();
        string [] TempArray;
        string aObj_ID,aKey;
        //-------
        string T=AllID5TryMy(LoginName,U1_TB);
        TempArray=T.Split(',');
        int I=TempArray.Length;
        for (int i=0;i<I;i++)
        {
            aObj_ID = TempArray[i].ToString();
                aKey="MyShow5_ID_"+aObj_ID;
                cls_App.Del(aKey+"_Show4_ID");
        }//next
        cls_App.Del("Show5_11_"+LoginName+"_All_ID");
    }//Clear5TryMy()
	//===SHOW4
    public string AllID5(string LoginName,string U1_TB)
	  {
        // Goes through ReadMyDB, which on a login's first load also stamps {LoginName}_UpTimeShow
        // and may rebuild or prune {LoginName}_ShowAllID.
        ReadMyDB (LoginName,U1_TB);
        StringBuilder strXML=new StringBuilder();
        strXML.Append(HttpContext.Current.Application["Show5_"+LoginName+"_All_ID"]);
        return strXML.ToString();
	  }
    public string AllID5Try(string LoginName,string U1_TB)
	  {
        // Loads and returns the login's Show5_1 '0' id list, or "".
        ReadDB5Try (LoginName,U1_TB);
        StringBuilder strXML=new StringBuilder();
        strXML.Append(HttpContext.Current.Application["Show5_01_"+LoginName+"_All_ID"]);
        return strXML.ToString();
	  }
    public string AllID5TryMy(string LoginName,string U1_TB)
	  {
        // Loads and returns the login's Show5_1 '1', Show5_4 '1' id list, or "".
        ReadDB5TryMy (LoginName,U1_TB);
        StringBuilder strXML=new StringBuilder();
        strXML.Append(HttpContext.Current.Application["Show5_11_"+LoginName+"_All_ID"]);
        return strXML.ToString();
	  }
    public string AllID4()
	  {
        // Full list of Show4 ids in ascending Show4_14 order.
        ReadDB4 ();
		StringBuilder strXML=new StringBuilder();
        strXML.Append(HttpContext.Current.Application["Show4_All_ID"]);
        return strXML.ToString();
	   }
    public string AllID(string Show1_2,string Show2_2,string Show3_2)
	   {
        // Despite sharing the name AllID with the Show1 accessor, this overload reads the Show4
        // group list for the given triple.
        ReadDB4 ();
		StringBuilder strXML=new StringBuilder();
        strXML.Append(HttpContext.Current.Application["Show4_All_ID_"+Show1_2+"_"+Show2_2+"_"+Show3_2]);
        return strXML.ToString();
	   }
    public string Read4(string Show4_ID,string FieldName)
	   {
		// Returns a stored Show4 field for an id. A DBNull or a missing key yields "", which the
		// markup methods treat as absent.
		ReadDB4();
        StringBuilder strPut=new StringBuilder();
        strPut.Append(HttpContext.Current.Application["Show4_ID_"+Show4_ID+"_"+FieldName]);
        return strPut.ToString();
   	 }

    public string Read5(string LoginName,string U1_TB,string Show5_ID,string FieldName)
	   {
		// Loads via ReadMyDB for this login and U1_TB, but the value key Show5_ID_{id}_{field}
		// contains neither LoginName nor U1_TB.
		ReadMyDB(LoginName,U1_TB);
        StringBuilder strPut=new StringBuilder();
        strPut.Append(HttpContext.Current.Application["Show5_ID_"+Show5_ID+"_"+FieldName]);
        return strPut.ToString();
   	 }

    public string Read5Try(string LoginName,string U1_TB,string Show5_ID,string FieldName)
	   {
		// Loads via ReadDB5Try, then reads the same Show5_ID_ prefix that Read5 uses.
		ReadDB5Try(LoginName,U1_TB);
        StringBuilder strPut=new StringBuilder();
        strPut.Append(HttpContext.Current.Application["Show5_ID_"+Show5_ID+"_"+FieldName]);
        return strPut.ToString();
   	 }

    public string Read5TryMy(string LoginName,string U1_TB,string Show5_ID,string FieldName)
	   {
		// Loads via ReadDB5TryMy and reads the MyShow5_ID_ prefix that only that loader writes.
		ReadDB5TryMy(LoginName,U1_TB);
        StringBuilder strPut=new StringBuilder();
        strPut.Append(HttpContext.Current.Application["MyShow5_ID_"+Show5_ID+"_"+FieldName]);
        return strPut.ToString();
   	 }
}
}
