/*
 * Loads the QuaroLin_NB1 category rows, and the QuaroLin_NB2 rows under each, into
 * HttpApplicationState as strings under composite keys, then answers parent, child and descendant
 * questions and renders HTML lists, trees and template output from that cache. The private Read()
 * is the load guard: the field and list accessors call it, and it queries the store once per empty
 * cache. While a category row is read, its NB2 rows are loaded with a separate query. The type
 * lists and the all-ID list are comma-joined strings in NB1_3 order, and every renderer splits
 * them again. Clear removes the keys so the next accessor reloads from the database.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;

namespace EvviTor
{
    /// <summary>
    /// Keeps QuaroLin_NB1 category rows, and the QuaroLin_NB2 values under each, in application state as
    /// strings, loading them on first use. It renders them as HTML lists, trees and template
    /// pickers. NB1_1 holds the type, and SubID holds the parent ID, with "0" for a root.
    /// </summary>
    public class NB
    {
        /// <summary>
        /// Application key of the comma list of every loaded NB1_ID. Read only queries the database
        /// while this entry is null, so a non-null value marks the cache as loaded. It is written
        /// last by the loaders and removed by Clear.
        /// </summary>
        private string m_All_ID = "NB_All_ID";

        /// <summary>
        /// Key of the comma list of all IDs of one type, in NB1_3 order; type "1" gives "All_ID_1".
        /// </summary>
        private string All_ID_Type(string NB1_1)
        {
            return "All_ID_" + NB1_1;
        }
        /// <summary>
        /// Key of the same kind as All_ID_Type, but it lists only the rows of that type whose SubID
        /// is "0".
        /// </summary>
        private string All_ID_Type_Root(string NB1_1)
        {
            return "All_ID_Root_" + NB1_1;
        }
        /// <summary>
        /// Prefix of a category's field keys. The loaders and Read(id, field) add "_" and a field
        /// name, so the SubID of ID 7 sits under "NB1_ID_7_SubID".
        /// </summary>
        private string CacheID(string NB1_ID)
        {
            return "NB1_ID_" + NB1_ID;
        }
        /// <summary>
        /// Key prefix of one NB2 row, built from its category and its NB2_2 value. For NB1_ID 7 and
        /// NB2_2 "x", NB2_3 is stored under "NB1_ID_7_x_NB2_3", so NB2_2 acts as the row's name
        /// within its category.
        /// </summary>
        private string Cache2ID(string NB1_ID, string NB2_2)
        {
            return "NB1_ID_" + NB1_ID + "_" + NB2_2;
        }
        /// <summary>
        /// Maps the type codes "0" through "4" to fixed display labels; any other code gives an
        /// empty string.
        /// </summary>
        public string Name(string NB1_1)
        {
            string S = "";

            switch (NB1_1)
            {
                case "0":
                    S = "网站模版";
                    break;
                case "1":
                    S = "社区论坛";
                    break;
                case "2":
                    S = "新闻系统";
                    break;
                case "3":
                    S = "下载系统";
                    break;
                case "4":
                    S = "虚拟形象";
                    break;
                default:
                    break;
            }

            return S;
        }
        /// <summary>
        /// Number of type codes, 0 through 4. It matches the cases in Name and bounds the loop in
        /// Del_All_ID_Type, so any type lists outside this range are never reset there.
        /// </summary>
        public Int32 NumType()
        {
            return 5;//0~4
        }
        /// <summary>
        /// Nulls the full and root ID lists of types 0 to 4. Read_SQL and Read_MDB append to
        /// whatever list already exists, so a reload without this reset would list every ID twice.
        /// </summary>
        public void Del_All_ID_Type()
        {
            string NB1_1, TypeName, TypeName_Root;
            Int32 NumType_Num = NumType();
            System.Web.HttpContext.Current.Application.Lock();
            for (Int32 i = 0; i < NumType_Num; i++)
            {
                NB1_1 = i.ToString();
                TypeName = All_ID_Type(NB1_1); System.Web.HttpContext.Current.Application[TypeName] = null;
                TypeName_Root = All_ID_Type_Root(NB1_1); System.Web.HttpContext.Current.Application[TypeName_Root] = null;
            }
            System.Web.HttpContext.Current.Application.UnLock();
        }
        /// <summary>
        /// Stores one category row as six separate application entries, each overwriting any
        /// earlier value. No lock is taken here, so callers that need consistency hold the
        /// application lock, as Read does around the loaders.
        /// </summary>
        public void Cache_Write(string NB1_ID, string SubID, string NB1_1, string NB1_2, string NB1_3, string NB1_4, string NB1_5)
        {
            string MyID = CacheID(NB1_ID);
            System.Web.HttpContext.Current.Application[MyID + "_SubID"] = SubID;
            System.Web.HttpContext.Current.Application[MyID + "_NB1_1"] = NB1_1;
            System.Web.HttpContext.Current.Application[MyID + "_NB1_2"] = NB1_2;
            System.Web.HttpContext.Current.Application[MyID + "_NB1_3"] = NB1_3;
            System.Web.HttpContext.Current.Application[MyID + "_NB1_4"] = NB1_4;
            System.Web.HttpContext.Current.Application[MyID + "_NB1_5"] = NB1_5;
        }
        /// <summary>
        /// Stores the three value columns of one NB2 row. Because NB2_2 is part of the key, a
        /// second row with the same NB1_ID and NB2_2 replaces the first.
        /// </summary>
        public void Cache2_Write(string NB1_ID, string NB2_2, string NB2_3, string NB2_4, string NB2_5)
        {
            string MyID = Cache2ID(NB1_ID, NB2_2);
            System.Web.HttpContext.Current.Application[MyID + "_NB2_3"] = NB2_3;
            System.Web.HttpContext.Current.Application[MyID + "_NB2_4"] = NB2_4;
            System.Web.HttpContext.Current.Application[MyID + "_NB2_5"] = NB2_5;
        }
        /// <summary>
        /// Writes a single NB2 field whose name the caller chooses; Read2 with the same NB1_ID,
        /// NB2_2 and field name reads it back.
        /// </summary>
        public void Cache2_Write(string NB1_ID, string NB2_2, string Field, string Value)
        {
            string MyID = Cache2ID(NB1_ID, NB2_2);
            System.Web.HttpContext.Current.Application[MyID + "_" + Field] = Value;
        }
        /// <summary>
        /// Calls Read() first, so reading a value on an empty cache triggers the full load, NB2
        /// rows included. Appending the application value to a StringBuilder turns a missing entry
        /// into an empty string instead of null.
        /// </summary>
        public string Read2(string NB1_ID, string NB2_2, string Field)
        {
            Read();
            string MyID = Cache2ID(NB1_ID, NB2_2);
            StringBuilder MyStr = new StringBuilder();
            MyStr.Append(System.Web.HttpContext.Current.Application[MyID + "_" + Field]);
            return MyStr.ToString();
        }
        /// <summary>
        /// Nulls the NB2_3, NB2_4 and NB2_5 entries of one (NB1_ID, NB2_2) pair, the same three
        /// that the five-argument Cache2_Write sets.
        /// </summary>
        public void Cache2_Clear(string NB1_ID, string NB2_ID, string NB2_2)
        {
            string MyID = Cache2ID(NB1_ID, NB2_2);
            System.Web.HttpContext.Current.Application[MyID + "_NB2_3"] = null;
            System.Web.HttpContext.Current.Application[MyID + "_NB2_4"] = null;
            System.Web.HttpContext.Current.Application[MyID + "_NB2_5"] = null;
        }

        /// <summary>
        /// Loads both tables when the marker is null, with a check before and after taking the
        /// application lock. The outer check keeps loaded requests from locking. The inner check
        /// stops a second request that waited on the lock from loading again after the first one
        /// finished.
        /// </summary>
        private void Read()
        {
            string tmpCheckTable = "QuaroLin_NB1";
            if (System.Web.HttpContext.Current.Application[m_All_ID] == null)
            {
                string tmpConnDB = "";
                dbType tmpDBType = dbType.Stop;
                Road tmpRoad = new Road();
                // Road.Read fills the store type and connection string for the table through its
                // ref arguments. If the type is neither Access nor MSSQL, the switch below loads
                // nothing and m_All_ID stays null, so the next call tries again.
                tmpRoad.Read(tmpCheckTable,ref tmpDBType,ref tmpConnDB);
                // Ordering by NB1_3 fixes the order of every ID list built by the loaders, and
                // with it the order in which all renderers below emit items.
                string MyStr = "select * from QuaroLin_NB1 order by NB1_3";
                System.Web.HttpContext.Current.Application.Lock();	//锁定
                if (System.Web.HttpContext.Current.Application[m_All_ID] == null)
                {
                    // The type lists are reset inside the lock and just before loading, because
                    // the loaders append to them.
                    Del_All_ID_Type();
                    switch (tmpDBType)
                    {
                        case dbType.Access:
                            Read_MDB(MyStr, tmpConnDB);
                            break;
                        case dbType.MSSQL:
                            Read_SQL(MyStr, tmpConnDB);
                            break;
                    }
                }
                System.Web.HttpContext.Current.Application.UnLock();//解除锁定
            }
        }
        /// <summary>
        /// For each NB1 row: caches its fields, adds the ID to the all-ID list and to its type
        /// list, adds it to the root list when SubID is "0", then loads that category's NB2 rows.
        /// Rows (5, type 1, SubID 0), (7, type 1, SubID 5), (9, type 2, SubID 0) give NB_All_ID
        /// "5,7,9", All_ID_1 "5,7", All_ID_Root_1 "5", and "9" for both type 2 lists.
        /// </summary>
        private void Read_SQL(string strSQL, string dbConn)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder MyStr = new StringBuilder();
            string SubID, NB1_1, NB1_ID, TypeName, TypeName_Root;
            using (SqlConnection myConn1 = new SqlConnection(dbConn))
            {
                SqlCommand myCmm1 = new SqlCommand(strSQL);
                myCmm1.Connection = myConn1;
                myCmm1.Connection.Open();
                // The reader stays open while Read2_SQL opens its own connection for each row, so
                // a load costs one NB2 query per category row.
                SqlDataReader myDataReader1 = myCmm1.ExecuteReader(); ;
                while (myDataReader1.Read())
                {
                    NB1_ID = myDataReader1["NB1_ID"].ToString();
                    NB1_1 = myDataReader1["NB1_1"].ToString();
                    SubID = myDataReader1["SubID"].ToString();
                    Cache_Write(NB1_ID, SubID, NB1_1, myDataReader1["NB1_2"].ToString(), myDataReader1["NB1_3"].ToString(), myDataReader1["NB1_4"].ToString(), myDataReader1["NB1_5"].ToString());

                    sb.Append(NB1_ID).Append(",");
                    TypeName = All_ID_Type(NB1_1);
                    TypeName_Root = All_ID_Type_Root(NB1_1);
                    // The builder is reused for each row. Emptying it and appending the current
                    // application value means each row extends the list stored so far.
                    MyStr.Length = 0;
                    MyStr.Append(System.Web.HttpContext.Current.Application[TypeName]);
                    // A comma is added only when the list already has content, so the list never
                    // starts with a comma: "" becomes "5", and "5" becomes "5,7".
                    if (MyStr.Length != 0) { MyStr.Append(","); } MyStr.Append(NB1_ID);
                    System.Web.HttpContext.Current.Application[TypeName] = MyStr.ToString();
                    // Only the exact string "0" marks a root; a null SubID becomes "" through
                    // ToString and is not counted as a root.
                    if (SubID == "0")
                    {
                        MyStr.Length = 0;
                        MyStr.Append(System.Web.HttpContext.Current.Application[TypeName_Root]);
                        if (MyStr.Length != 0) { MyStr.Append(","); } MyStr.Append(NB1_ID);
                        System.Web.HttpContext.Current.Application[TypeName_Root] = MyStr.ToString();
                    }

                    // The parameter is reused for the child query, so the NB2 rows of this
                    // category are cached before the next NB1 row is read.
                    strSQL = "select * from QuaroLin_NB2 where NB1_ID=" + NB1_ID;

                    Read2_SQL(strSQL, dbConn);
                }
                myCmm1.Connection.Close();
                myConn1.Close();
            }
            // This is set only after all rows are read, so it is the last entry written. An empty
            // table still stores an empty string rather than null, and Read treats that as loaded.
            System.Web.HttpContext.Current.Application[m_All_ID] = sb.ToString().TrimEnd(',');
        }
        /// <summary>
        /// Same steps as Read_SQL, but through OleDb for an Access store, with Read2_MDB loading
        /// the NB2 rows of each category.
        /// </summary>
        private void Read_MDB(string strSQL, string dbConn)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder MyStr = new StringBuilder();
            string SubID, NB1_1, NB1_ID, TypeName, TypeName_Root;
            using (OleDbConnection myConn1 = new OleDbConnection(dbConn))
            {
                OleDbCommand myCmm1 = new OleDbCommand(strSQL);
                myCmm1.Connection = myConn1;
                myCmm1.Connection.Open();
                OleDbDataReader myDataReader1 = myCmm1.ExecuteReader(); ;
                while (myDataReader1.Read())
                {
                    NB1_ID = myDataReader1["NB1_ID"].ToString();
                    NB1_1 = myDataReader1["NB1_1"].ToString();
                    SubID = myDataReader1["SubID"].ToString();
                    Cache_Write(NB1_ID, SubID, NB1_1, myDataReader1["NB1_2"].ToString(), myDataReader1["NB1_3"].ToString(), myDataReader1["NB1_4"].ToString(), myDataReader1["NB1_5"].ToString());


                    // The all-ID list keeps a trailing comma while rows are read; it is trimmed
                    // once when stored below.
                    sb.Append(NB1_ID).Append(",");
                    TypeName = All_ID_Type(NB1_1);
                    TypeName_Root = All_ID_Type_Root(NB1_1);
                    MyStr.Length = 0;
                    MyStr.Append(System.Web.HttpContext.Current.Application[TypeName]);
                    if (MyStr.Length != 0) { MyStr.Append(","); } MyStr.Append(NB1_ID);
                    System.Web.HttpContext.Current.Application[TypeName] = MyStr.ToString();
                    if (SubID == "0")
                    {
                        MyStr.Length = 0;
                        MyStr.Append(System.Web.HttpContext.Current.Application[TypeName_Root]);
                        if (MyStr.Length != 0) { MyStr.Append(","); } MyStr.Append(NB1_ID);
                        System.Web.HttpContext.Current.Application[TypeName_Root] = MyStr.ToString();
                    }

                    strSQL = "select * from QuaroLin_NB2 where NB1_ID=" + NB1_ID;

                    Read2_MDB(strSQL, dbConn);
                }
                myCmm1.Connection.Close();
                myConn1.Close();
            }
            // Stores the all-ID list last, as in Read_SQL, which marks the cache as loaded.
            System.Web.HttpContext.Current.Application[m_All_ID] = sb.ToString().TrimEnd(',');
        }
        /// <summary>
        /// Runs the caller's query against the store configured for QuaroLin_NB2 and caches each row.
        /// The result must carry NB1_ID and NB2_2 through NB2_5. No application lock is taken here,
        /// unlike Read and Clear2.
        /// </summary>
        public void Read2(string strSQL)
        {
            string tmpCheckTable = "QuaroLin_NB2";
            string tmpConnDB = "";
            dbType tmpDBType = dbType.Stop;
            Road tmpRoad = new Road();
            // The connection comes from the entry for QuaroLin_NB2, not QuaroLin_NB1, so this call
            // reads whatever store that table is set to.
            tmpRoad.Read(tmpCheckTable,ref tmpDBType,ref tmpConnDB);
            switch (tmpDBType)
            {
                case dbType.Access:
                    Read2_MDB(strSQL, tmpConnDB);
                    break;
                case dbType.MSSQL:
                    Read2_SQL(strSQL, tmpConnDB);
                    break;
            }
        }
        /// <summary>
        /// Caches every row of the caller's query through the five-argument Cache2_Write. The
        /// result must contain the NB1_ID and NB2_2 through NB2_5 columns, or the reader's column
        /// lookup fails.
        /// </summary>
        private void Read2_SQL(string strSQL, string dbConn)
        {
            using (SqlConnection MyConnection = new SqlConnection(dbConn))
            {
                SqlCommand NB2Command = new SqlCommand(strSQL);
                NB2Command.Connection = MyConnection;
                NB2Command.Connection.Open();
                SqlDataReader NB2DataReader1 = NB2Command.ExecuteReader(); ;
                while (NB2DataReader1.Read())
                {
                    Cache2_Write(NB2DataReader1["NB1_ID"].ToString(), NB2DataReader1["NB2_2"].ToString(), NB2DataReader1["NB2_3"].ToString(), NB2DataReader1["NB2_4"].ToString(), NB2DataReader1["NB2_5"].ToString());
                }
                NB2Command.Connection.Close();
                MyConnection.Close();
            }
        }
        /// <summary>
        /// OleDb counterpart of Read2_SQL for an Access store.
        /// </summary>
        private void Read2_MDB(string strSQL, string dbConn)
        {
            using (OleDbConnection MyConnection = new OleDbConnection(dbConn))
            {
                OleDbCommand NB2Command = new OleDbCommand(strSQL);
                NB2Command.Connection = MyConnection;
                NB2Command.Connection.Open();
                OleDbDataReader NB2DataReader1 = NB2Command.ExecuteReader(); ;
                while (NB2DataReader1.Read())
                {
                    Cache2_Write(NB2DataReader1["NB1_ID"].ToString(), NB2DataReader1["NB2_2"].ToString(), NB2DataReader1["NB2_3"].ToString(), NB2DataReader1["NB2_4"].ToString(), NB2DataReader1["NB2_5"].ToString());
                }
                NB2Command.Connection.Close();
                MyConnection.Close();
            }
        }
        /// <summary>
        /// Reads the NB2 rows only to rebuild their cache keys, then nulls the three value fields
        /// of each through Cache2_Clear. The columns NB1_ID, NB2_ID and NB2_2 must be present in
        /// the result.
        /// </summary>
        private void Clear2_SQL(string strSQL, string dbConn)
        {
            using (SqlConnection MyConnection = new SqlConnection(dbConn))
            {
                SqlCommand NB2Command = new SqlCommand(strSQL);
                NB2Command.Connection = MyConnection;
                NB2Command.Connection.Open();
                SqlDataReader NB2DataReader1 = NB2Command.ExecuteReader(); ;
                while (NB2DataReader1.Read())
                {
                    Cache2_Clear(NB2DataReader1["NB1_ID"].ToString(), NB2DataReader1["NB2_ID"].ToString(), NB2DataReader1["NB2_2"].ToString());
                }
                NB2Command.Connection.Close();
                MyConnection.Close();
            }
        }
        /// <summary>
        /// OleDb counterpart of Clear2_SQL for an Access store.
        /// </summary>
        private void Clear2_MDB(string strSQL, string dbConn)
        {
            using (OleDbConnection MyConnection = new OleDbConnection(dbConn))
            {
                OleDbCommand NB2Command = new OleDbCommand(strSQL);
                NB2Command.Connection = MyConnection;
                NB2Command.Connection.Open();
                OleDbDataReader NB2DataReader1 = NB2Command.ExecuteReader(); ;
                while (NB2DataReader1.Read())
                {
                    Cache2_Clear(NB2DataReader1["NB1_ID"].ToString(), NB2DataReader1["NB2_ID"].ToString(), NB2DataReader1["NB2_2"].ToString());
                }
                NB2Command.Connection.Close();
                MyConnection.Close();
            }
        }
        /// <summary>
        /// Removes the cached NB2 values of one category. The application lock is held across both
        /// the query and the nulling, so readers that lock see either all of this category's values
        /// or none of them.
        /// </summary>
        private void Clear2(string NB1_ID)
        {
            string tmpCheckTable = "QuaroLin_NB2";
            string tmpConnDB = "";
            dbType tmpDBType = dbType.Stop;
            Road tmpRoad = new Road();
            tmpRoad.Read(tmpCheckTable,ref tmpDBType,ref tmpConnDB);
            string MyStr = "select * from QuaroLin_NB2 where NB1_ID=" + NB1_ID;
            System.Web.HttpContext.Current.Application.Lock();	//锁定
            switch (tmpDBType)
            {
                case dbType.Access:
                    Clear2_MDB(MyStr, tmpConnDB);
                    break;
                case dbType.MSSQL:
                    Clear2_SQL(MyStr, tmpConnDB);
                    break;
            }
            System.Web.HttpContext.Current.Application.UnLock();//解除锁定
        }

        /// <summary>
        /// Calling AllID() runs Read() first, so on an empty cache Clear loads everything from the
        /// database before removing it. Each category's six field entries and its NB2 values are
        /// removed. Then, under the lock, the marker and the type lists go, which makes the next
        /// accessor reload.
        /// </summary>
        public void Clear()
        {
            string MyID, tmpID;
            App MyApp = new App();
            string AllID = this.AllID();
            string[] AA = AllID.Split(',');
            Int32 Num = AA.Length;
            for (Int32 i = 0; i < Num; i++)
            {
                tmpID = AA[i].ToString();
                MyID = CacheID(tmpID);
                MyApp.Del(MyID + "_SubID");
                MyApp.Del(MyID + "_NB1_1");
                MyApp.Del(MyID + "_NB1_2");
                MyApp.Del(MyID + "_NB1_3");
                MyApp.Del(MyID + "_NB1_4");
                MyApp.Del(MyID + "_NB1_5");
                // NB2 keys are built from NB2_2 values, and those values are not kept in the
                // cache. Clear2 therefore queries QuaroLin_NB2 again to find which keys to null.
                Clear2(tmpID);
            }
            // The marker is removed only after all per-record entries. From this point Read sees
            // an empty cache and queries again.
            System.Web.HttpContext.Current.Application.Lock();	//锁定
            MyApp.Del(m_All_ID);
            this.Del_All_ID_Type();
            System.Web.HttpContext.Current.Application.UnLock();//解除锁定
        }

        /// <summary>
        /// Comma list of every ID of the given type, in NB1_3 order; an unknown type gives "".
        /// </summary>
        public string AllID(string NB1_1)
        {
            Read();
            string MyID = All_ID_Type(NB1_1);
            StringBuilder MyStr = new StringBuilder();
            MyStr.Append(System.Web.HttpContext.Current.Application[MyID]);
            return MyStr.ToString();
        }
        /// <summary>
        /// Comma list of the root IDs of the given type; "" when the type has no roots.
        /// </summary>
        public string AllID_Root(string NB1_1)
        {
            Read();
            string MyID = All_ID_Type_Root(NB1_1);
            StringBuilder MyStr = new StringBuilder();
            MyStr.Append(System.Web.HttpContext.Current.Application[MyID]);
            return MyStr.ToString();
        }
        /// <summary>
        /// Comma list of every cached ID across all types; the renderers and Clear split it on
        /// commas.
        /// </summary>
        public string AllID()
        {
            Read();
            StringBuilder MyStr = new StringBuilder();
            MyStr.Append(System.Web.HttpContext.Current.Application[m_All_ID]);
            return MyStr.ToString();
        }
        /// <summary>
        /// True when no category of the same type has SubID equal to NB1_ID, that is, the ID has no
        /// children. With "5,7" where 7 has SubID 5, SubIsNull("5") is false and SubIsNull("7") is
        /// true. The renderers use it to choose between the expand icon and the plain one.
        /// </summary>
        public Boolean SubIsNull(string NB1_ID)
        {
            // An empty ID returns false, so it is treated as having children.
            if (NB1_ID == "") return false;

            // Only the list of the ID's own type is scanned, so a child recorded under a different
            // type is not found.
            string AllID = this.AllID(Read(NB1_ID, "NB1_1"));
            string[] AA = AllID.Split(',');
            int Num = AA.Length;
            for (Int32 i = 0; i < Num; i++)
            {
                if (NB1_ID == Read(AA[i].ToString(), "SubID"))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns one cached category field as a string after making sure the cache is loaded; an
        /// unknown ID or field gives "".
        /// </summary>
        public string Read(string NB1_ID, string FieldName)
        {
            Read();
            string MyID = CacheID(NB1_ID) + "_" + FieldName;
            StringBuilder MyStr = new StringBuilder();
            MyStr.Append(System.Web.HttpContext.Current.Application[MyID]);
            return MyStr.ToString();
        }
        /// <summary>
        /// Follows SubID links upward and returns the topmost ID before "0". For 9 → 7 → 5 → 0 it
        /// returns "5". An ID that is a root, or one not in the cache (its SubID reads as ""),
        /// comes back unchanged.
        /// </summary>
        public string SID(string NB1_ID)
        {
            string MyID = NB1_ID;
            string MyStr = NB1_ID;
            while (MyStr != "0" & MyStr != "")
            {
                MyID = MyStr;
                MyStr = this.Read(MyStr, "SubID");
            }
            return MyID;
        }
        /// <summary>
        /// Returns the direct parent, or the ID itself when it is a root. An ID not in the cache
        /// returns "", because its SubID reads as "" and not "0".
        /// </summary>
        public string ParentID(string NB1_ID)
        {
            string SubID = this.Read(NB1_ID, "SubID");
            if (SubID == "0")
            {
                return NB1_ID;
            }
            else
            {
                return SubID;
            }
        }
        /// <summary>
        /// Lists all ancestors from nearest to farthest, without the "0" end marker. For 9 → 7 → 5
        /// → 0 the result is "7,5"; a root gives "".
        /// </summary>
        public string ParentID_All(string NB1_ID)
        {
            Read();
            Str oStr = new Str();

            StringBuilder MyStr = new StringBuilder();
            string SubID = NB1_ID;
            while (SubID != "0" && SubID != "")
            {
                SubID = Read(SubID, "SubID");
                // An unknown link reads as "" and passes this test, which adds an empty entry and
                // a comma. The loop then ends, and TrimEnd removes the trailing comma.
                if (SubID != "0")
                {
                    MyStr.Append(SubID).Append(",");
                }
            }
            return MyStr.ToString().TrimEnd(',');
        }
        /// <summary>
        /// Returns every descendant of NB1_ID within its type, depth-first, in NB1_3 order. With 7
        /// and 8 under 5, and 11 under 7, SubID_All("5") gives "7,11,8".
        /// </summary>
        public string SubID_All(string NB1_ID)//返回该栏目下的所有子栏目
        {
            string tmpCheckUse, tmpStr;

            string NB1_1 = Read(NB1_ID, "NB1_1");

            StringBuilder MyStr = new StringBuilder();

            string AllSys = AllID(NB1_1);
            string[] AA = AllSys.Split(',');
            // Each entry's SubID is compared with NB1_ID. A match is a direct child, added before
            // its own descendants, which SubID_All2 collects.
            for (Int32 i = 0; i < AA.Length; i++)
            {
                tmpCheckUse = AA[i].ToString();
                if (tmpCheckUse != "")
                {
                    if (NB1_ID == Read(tmpCheckUse, "SubID"))
                    {
                        MyStr.Append(tmpCheckUse).Append(",");
                        tmpStr = SubID_All2(tmpCheckUse, AA);
                        if (tmpStr != "") { MyStr.Append(tmpStr).Append(","); }
                    }
                }
            }
            return MyStr.ToString().TrimEnd(',');
        }
        /// <summary>
        /// Recursive step of SubID_All over the same ID array. Each level rescans the whole array,
        /// so the work grows with the number of IDs times the depth of the tree.
        /// </summary>
        private string SubID_All2(string NB1_ID, string[] D)
        {
            StringBuilder MyStr = new StringBuilder();
            string tmpCheckUse, tmpStr;
            for (Int32 i = 0; i < D.Length; i++)
            {
                tmpCheckUse = D[i].ToString();
                if (tmpCheckUse != "")
                {
                    if (NB1_ID == Read(tmpCheckUse, "SubID"))
                    {
                        MyStr.Append(tmpCheckUse).Append(",");
                        tmpStr = SubID_All2(tmpCheckUse, D);
                        if (tmpStr != "") { MyStr.Append(tmpStr).Append(","); }
                    }
                }
            }
            return MyStr.ToString().TrimEnd(',');
        }
        /// <summary>
        /// Returns only the direct children of NB1_ID, from its own type list, in NB1_3 order; ""
        /// when it has none. List, List_Sub, Tree_Sub and RootAll_Sub build their levels from it.
        /// </summary>
        public string SubNext(string NB1_ID)
        {
            string tmpCheckUse;

            StringBuilder MyStr = new StringBuilder();

            string AllSys = AllID(Read(NB1_ID, "NB1_1"));
            string[] AA = AllSys.Split(',');
            foreach (string A in AA)
            {
                tmpCheckUse = A.ToString();
                if (tmpCheckUse != "")
                {
                    if (NB1_ID == Read(tmpCheckUse, "SubID"))
                    {
                        MyStr.Append(tmpCheckUse).Append(",");
                    }
                }
            }
            return MyStr.ToString().TrimEnd(',');
        }

        /// <summary>
        /// Renders a hidden, absolutely positioned drop-down with one link per ID in MyID, in the
        /// order given. Entries whose NB1_4 is "1" or "3", or whose NB1_5 is "1", are skipped.
        /// NB1_1 is written into every link as given. The StringBuilder is returned as an object.
        /// </summary>
        public object ListMyNB(string NB1_1, string MyID, string Url, string NameID, string CssUrl)
        {
            StringBuilder MyStr = new StringBuilder();

            StringBuilder tmpNBName = new StringBuilder();
            string tmpMyID1 = MyID;
            string[] arrMyID = tmpMyID1.Split(',');
            Int32 NumID = arrMyID.Length;
            string tmpNB1_ID, tmpNB1_4, tmpNB1_5;

            MyStr.Append("<div class=List_Div style=position:relative;z-index:9999>");
            MyStr.Append("<div class=List_DivSub ID=ListMyID style=position:absolute;display:none >");
            MyStr.Append("<table class=List_TB width=100% cellspacing=0 cellpadding=0>");

            // The count includes entries that the filter below skips, so the padding rows appear
            // whenever MyID has a comma, even if few entries are shown.
            if (NumID > 1) { MyStr.Append("<tr class=List_TR ><td height=6></td></tr>"); }
            for (Int32 i = 0; i < NumID; i++)
            {
                tmpNB1_ID = arrMyID[i].ToString();
                if (tmpNB1_ID != "")
                {
                    tmpNB1_4 = Read(tmpNB1_ID, "NB1_4");
                    tmpNB1_5 = Read(tmpNB1_ID, "NB1_5");
                    // The same filter appears in ListRoot and List_Sub; List and the tree methods
                    // check NB1_4 only, and RootAll checks NB1_5 only.
                    if (tmpNB1_4 != "1" && tmpNB1_4 != "3" && tmpNB1_5 != "1")
                    {
                        tmpNBName.Length = 0;//"" 
                        tmpNBName.Append(Read(tmpNB1_ID, "NB1_2"));

                        MyStr.Append("<tr class=List_TR onmouseover=this.className='List_TR2' onmouseout=this.className='List_TR' >");
                        MyStr.Append("<td>");
                        MyStr.Append("<nobr>&nbsp;&nbsp;");
                        MyStr.Append("<img src=" + CssUrl + "/img/line_0.gif align=absmiddle >");
                        // Parameters are appended with "&", so Url must already contain a query
                        // string for the link to parse.
                        MyStr.Append("<a href=");
                        MyStr.Append(Url);
                        MyStr.Append("&NB1_ID=");
                        MyStr.Append(tmpNB1_ID);
                        MyStr.Append("&NB1_1=");
                        MyStr.Append(NB1_1);
                        MyStr.Append(" class=List >");
                        MyStr.Append(tmpNBName);
                        MyStr.Append("</a>");
                        MyStr.Append("&nbsp;&nbsp;</nobr></td>");
                        MyStr.Append("</tr>");
                    }
                }
            }

            if (NumID > 1) { MyStr.Append("<tr class=List_TR ><td height=12></td></tr>"); }
            MyStr.Append("</table>");
            MyStr.Append("</div>");
            MyStr.Append("</div>");
            return MyStr;
        }
        public object ListRoot(string NB1_1, string Url, string NameID, string CssUrl)
        {
            StringBuilder MyStr = new StringBuilder();

            StringBuilder tmpNBName = new StringBuilder();
            string tmpNB1_ID, tmpNB1_4, tmpNB1_5;
            Boolean tmpSubIsNull;
            Int32 LineSub = 0;


            // The loop below works over every ID of the type and keeps only roots, so NumID, which
            // sets the padding rows, counts non-root IDs as well.
            string tmpMyID1 = AllID(NB1_1);
            string[] arrMyID = tmpMyID1.Split(',');
            Int32 NumID = arrMyID.Length;

            MyStr.Append("<div class=List_Div style=position:relative;z-index:9999>");
            MyStr.Append("<div class=List_DivSub ID=ListRoot style=position:absolute;display:none >");
            MyStr.Append("<table class=List_TB width=100% cellspacing=0 cellpadding=0>");

            if (NumID > 1) { MyStr.Append("<tr class=List_TR ><td height=6></td></tr>"); }
            for (Int32 i = 0; i < NumID; i++)
            {
                tmpNB1_ID = arrMyID[i].ToString();
                if (tmpNB1_ID != "" && Read(tmpNB1_ID, "SubID") == "0")
                {
                    tmpNB1_4 = Read(tmpNB1_ID, "NB1_4");
                    tmpNB1_5 = Read(tmpNB1_ID, "NB1_5");
                    if (tmpNB1_4 != "1" && tmpNB1_4 != "3" && tmpNB1_5 != "1")
                    {
                        tmpNBName.Length = 0;//"" 
                        tmpNBName.Append(Read(tmpNB1_ID, "NB1_2"));

                        MyStr.Append("<tr class=List_TR onmouseover=this.className='List_TR2' onmouseout=this.className='List_TR' >");
                        MyStr.Append("<td>");
                        MyStr.Append("<nobr>&nbsp;&nbsp;");

                        // The result is kept, and it decides both the icon on this row and whether
                        // the hidden row below is filled.
                        tmpSubIsNull = SubIsNull(tmpNB1_ID);
                        if (tmpSubIsNull == false)
                        {
                            // The icon ID is "PLT" and the hidden row ID is "LT", each followed by
                            // the category ID and NameID. The click passes the row ID to the page
                            // script XL, so the two must stay in step here, in List and in
                            // List_Sub.
                            MyStr.Append("<img ID=PLT" + tmpNB1_ID + NameID + " align=absmiddle src=" + CssUrl + "/img/line_2.gif onclick=XL('LT" + tmpNB1_ID + NameID + "'); >");
                        }
                        else
                        {
                            MyStr.Append("<img src=" + CssUrl + "/img/line_0.gif align=absmiddle >");
                        }
                        MyStr.Append("<a href=");
                        MyStr.Append(Url);
                        MyStr.Append("&NB1_ID=");
                        MyStr.Append(tmpNB1_ID);
                        MyStr.Append("&NB1_1=");
                        MyStr.Append(NB1_1);
                        MyStr.Append(" class=List >");
                        MyStr.Append(tmpNBName);
                        MyStr.Append("</a>");
                        MyStr.Append("&nbsp;&nbsp;</nobr></td>");
                        MyStr.Append("</tr>");

                        //-------------显示下级--
                        MyStr.Append("<tr ID=LT" + tmpNB1_ID + NameID + " style=display:none>");
                        MyStr.Append("<td>");
                        if (tmpSubIsNull == false)
                        {
                            MyStr.Append("<table width=100% cellspacing=0 cellpadding=0 >");
                            // The children start at indent 0; List_Sub adds 12 pixels before
                            // writing its first row.
                            MyStr.Append(List_Sub(tmpNB1_ID, Url, LineSub, CssUrl, NameID));
                            MyStr.Append("</table>");
                        }
                        MyStr.Append("</td>");
                        MyStr.Append("</tr>");
                    }
                }
            }
            if (NumID > 1) { MyStr.Append("<tr class=List_TR ><td height=12></td></tr>"); }
            MyStr.Append("</table>");
            MyStr.Append("</div>");
            MyStr.Append("</div>");
            return MyStr;
        }
        /// <summary>
        /// Renders the children of NB1_ID as a hidden drop-down whose div ID is "List" followed by
        /// NB1_ID, with deeper levels in collapsible rows filled by List_Sub.
        /// </summary>
        public object List(string NB1_ID, string Url, string NameID, string CssUrl)
        {
            StringBuilder MyStr = new StringBuilder();

            StringBuilder tmpNBName = new StringBuilder();
            string tmpNB1_ID, tmpNB1_1, tmpNB1_4;
            Boolean tmpSubIsNull;
            Int32 LineSub = 0;
            tmpNB1_ID = this.SubNext(NB1_ID);
            // Links at this level carry the parent's type, read from NB1_ID.
            tmpNB1_1 = this.Read(NB1_ID, "NB1_1");

            string[] arrMyID = tmpNB1_ID.Split(',');
            Int32 NumID = arrMyID.Length;

            MyStr.Append("<div class=List_Div style=position:relative;z-index:9999>");
            MyStr.Append("<div class=List_DivSub ID=List" + NB1_ID + " style=position:absolute;display:none >");
            MyStr.Append("<table class=List_TB width=100% cellspacing=0 cellpadding=0>");
            if (NumID > 1) { MyStr.Append("<tr class=List_TR ><td height=6></td></tr>"); }

            for (Int32 i = 0; i < NumID; i++)
            {
                tmpNB1_ID = arrMyID[i].ToString();
                if (tmpNB1_ID != "")
                {
                    tmpNB1_4 = Read(tmpNB1_ID, "NB1_4");
                    // Only NB1_4 is checked here, so children with NB1_5 "1" still appear at this
                    // first level, though List_Sub drops them deeper down.
                    if (tmpNB1_4 != "1" && tmpNB1_4 != "3")
                    {
                        tmpNBName.Length = 0;//"" 
                        tmpNBName.Append(Read(tmpNB1_ID, "NB1_2"));

                        MyStr.Append("<tr class=List_TR onmouseover=this.className='List_TR2' onmouseout=this.className='List_TR' >");
                        MyStr.Append("<td>");
                        MyStr.Append("<nobr>&nbsp;&nbsp;");
                        // LineSub is never increased in this method, so the spacer is always zero
                        // wide and the first level is not indented.
                        MyStr.Append("<img src=img/temp.gif width=" + LineSub + " height=1>");

                        tmpSubIsNull = SubIsNull(tmpNB1_ID);
                        if (tmpSubIsNull == false)
                        {
                            MyStr.Append("<img ID=PLT" + tmpNB1_ID + NameID + " align=absmiddle src=" + CssUrl + "/img/line_2.gif onclick=XL('LT" + tmpNB1_ID + NameID + "'); >");
                        }
                        else
                        {
                            MyStr.Append("<img src=" + CssUrl + "/img/line_0.gif align=absmiddle >");
                        }
                        MyStr.Append("<a href=");
                        MyStr.Append(Url);
                        MyStr.Append("&NB1_ID=");
                        MyStr.Append(tmpNB1_ID);
                        MyStr.Append("&NB1_1=");
                        MyStr.Append(tmpNB1_1);
                        MyStr.Append(" class=List >");
                        MyStr.Append(tmpNBName);
                        MyStr.Append("</a>");
                        MyStr.Append("&nbsp;&nbsp;</nobr></td>");
                        MyStr.Append("</tr>");

                        //-------------显示下级--
                        MyStr.Append("<tr ID=LT" + tmpNB1_ID + NameID + " style=display:none>");
                        MyStr.Append("<td>");
                        if (tmpSubIsNull == false)
                        {
                            MyStr.Append("<table width=100% cellspacing=0 cellpadding=0 >");
                            MyStr.Append(List_Sub(tmpNB1_ID, Url, LineSub, CssUrl, NameID));
                            MyStr.Append("</table>");
                        }
                        MyStr.Append("</td>");
                        MyStr.Append("</tr>");
                    }
                }
            }
            if (NumID > 1) { MyStr.Append("<tr class=List_TR ><td height=12></td></tr>"); }
            MyStr.Append("</table>");
            MyStr.Append("</div>");
            MyStr.Append("</div>");
            return MyStr;
        }
        /// <summary>
        /// Writes table rows for the children of NB1_ID, without an enclosing table; the caller
        /// supplies one. W is the indent in pixels inherited from the level above.
        /// </summary>
        public object List_Sub(string NB1_ID, string Url, Int32 W, string CssUrl, string NameID)
        {
            StringBuilder MyStr = new StringBuilder();

            StringBuilder tmpNBName = new StringBuilder();
            string tmpNB1_ID, tmpNB1_1, tmpNB1_4, tmpNB1_5;
            Boolean tmpSubIsNull;
            Int32 LineSub = 0;
            tmpNB1_ID = this.SubNext(NB1_ID);
            tmpNB1_1 = Read(NB1_ID, "NB1_1");

            string[] arrMyID = tmpNB1_ID.Split(',');
            Int32 NumID = arrMyID.Length;

            for (Int32 i = 0; i < NumID; i++)
            {
                tmpNB1_ID = arrMyID[i].ToString();
                if (tmpNB1_ID != "")
                {
                    tmpNB1_4 = Read(tmpNB1_ID, "NB1_4");
                    tmpNB1_5 = Read(tmpNB1_ID, "NB1_5");
                    if (tmpNB1_4 != "1" && tmpNB1_4 != "3" && tmpNB1_5 != "1")
                    {
                        // Only the first shown child adds 12 pixels, and its siblings use the same
                        // value. Each level is therefore 12 pixels deeper: from W 0, children get
                        // 12 and grandchildren 24.
                        if (LineSub < 1) { W = W + 12; }
                        LineSub = LineSub + 1;
                        tmpNBName.Length = 0;//"" 
                        tmpNBName.Append(Read(tmpNB1_ID, "NB1_2"));

                        MyStr.Append("<tr class=List_TR onmouseover=this.className='List_TR2' onmouseout=this.className='List_TR' >");
                        MyStr.Append("<td>");
                        MyStr.Append("<nobr>&nbsp;&nbsp;");
                        // The indent is drawn as a transparent spacer image of width W; the image
                        // path is relative to the page, not CssUrl.
                        MyStr.Append("<img src=img/temp.gif width=" + W + " height=1>");
                        tmpSubIsNull = SubIsNull(tmpNB1_ID);
                        if (tmpSubIsNull == false)
                        {
                            MyStr.Append("<img ID=PLT" + tmpNB1_ID + NameID + " align=absmiddle src=" + CssUrl + "/img/line_2.gif onclick=XL('LT" + tmpNB1_ID + NameID + "'); >");
                        }
                        else
                        {
                            MyStr.Append("<img src=" + CssUrl + "/img/line_0.gif align=absmiddle >");
                        }
                        MyStr.Append("<a href=");
                        MyStr.Append(Url);
                        MyStr.Append("&NB1_ID=");
                        MyStr.Append(tmpNB1_ID);
                        MyStr.Append("&NB1_1=");
                        MyStr.Append(tmpNB1_1);
                        MyStr.Append(" class=List >");
                        MyStr.Append(tmpNBName);
                        MyStr.Append("</a>");
                        MyStr.Append("&nbsp;&nbsp;</nobr></td>");
                        MyStr.Append("</tr>");

                        //-------------显示下级--
                        MyStr.Append("<tr ID=LT" + tmpNB1_ID + NameID + " style=display:none>");
                        MyStr.Append("<td>");
                        if (tmpSubIsNull == false)
                        {
                            MyStr.Append("<table width=100% cellspacing=0 cellpadding=0 >");
                            // The bumped W is passed down, and it is why the indentation builds up
                            // level by level.
                            MyStr.Append(List_Sub(tmpNB1_ID, Url, W, CssUrl, NameID));
                            MyStr.Append("</table>");
                        }
                        MyStr.Append("</td>");
                        MyStr.Append("</tr>");
                    }
                }
            }
            return MyStr;
        }

        /// <summary>
        /// Renders all visible roots of a type as a clickable tree, with sub-levels from Tree_Sub.
        /// It returns a string, unlike the other renderers.
        /// </summary>
        public string Tree(string NB1_1, string CssUrl)
        {
            string tmpNB1_4, tmpURL = "";
            StringBuilder MyStr = new StringBuilder();
            string tmpNB1_ID;
            StringBuilder tmpNBName = new StringBuilder();
            Boolean tmpSubIsNull;
            Int32 LineSub = 0;

            // Types "1" and "2" share one target page. Type "0" or any unknown type leaves the URL
            // empty, so links start with "&NB1_ID=".
            switch (NB1_1)
            {
                case "1"://社区系统
                    tmpURL = "SyvaZa.aspx?A=D2_3";
                    break;
                case "2"://新闻系统
                    tmpURL = "SyvaZa.aspx?A=D2_3";
                    break;
                case "3":
                    tmpURL = "SyvaZa.aspx?A=D2_4";
                    break;
                case "4":
                    tmpURL = "SyvaZa.aspx?A=D2_5";
                    break;
                default:
                    break;
            }
            // As in ListRoot, all IDs of the type are split and roots are picked out in the loop.
            string tmpMyID1 = AllID(NB1_1);
            string[] arrMyID = tmpMyID1.Split(',');
            Int32 NumID = arrMyID.Length;

            MyStr.Append("<table class=Tree_TB width=100% cellspacing=0 cellpadding=2>");
            if (NumID > 1) { MyStr.Append("<tr class=Tree_TR ><td height=2></td></tr>"); }
            for (Int32 i = 0; i < NumID; i++)
            {
                tmpNB1_ID = arrMyID[i].ToString();
                if (tmpNB1_ID != "" && Read(tmpNB1_ID, "SubID") == "0")
                {
                    tmpNB1_4 = Read(tmpNB1_ID, "NB1_4");
                    if (tmpNB1_4 != "1" && tmpNB1_4 != "3")
                    {
                        tmpNBName.Length = 0;//"" 
                        tmpNBName.Append(Read(tmpNB1_ID, "NB1_2"));

                        tmpSubIsNull = SubIsNull(tmpNB1_ID);
                        if (tmpSubIsNull == false)
                        {
                            // On rows with children the whole row is clickable; TreeX is passed
                            // the ID of the hidden row below.
                            MyStr.Append("<tr class=Tree_TR onmouseover=this.className='Tree_TR2' onmouseout=this.className='Tree_TR' onclick=TreeX('Tree" + tmpNB1_ID + "')>");
                        }
                        else
                        {
                            MyStr.Append("<tr class=Tree_TR onmouseover=this.className='Tree_TR2' onmouseout=this.className='Tree_TR'>");
                        }
                        MyStr.Append("<td>");
                        MyStr.Append("<nobr>");
                        MyStr.Append("<img src=img/temp.gif width=" + LineSub + " height=1>");

                        if (tmpSubIsNull == false)
                        {
                            MyStr.Append("<img ID=PTree" + tmpNB1_ID + " align=absmiddle src=" + CssUrl + "/img/line_2.gif >");
                        }
                        else
                        {
                            MyStr.Append("<img src=" + CssUrl + "/img/line_0.gif align=absmiddle >");
                        }
                        MyStr.Append("<a href=");
                        MyStr.Append(tmpURL);
                        MyStr.Append("&NB1_ID=");
                        MyStr.Append(tmpNB1_ID);
                        MyStr.Append("&NB1_1=");
                        MyStr.Append(NB1_1);
                        // The link stops the click from reaching the row, so clicking the name
                        // follows the link without also running the row's toggle.
                        MyStr.Append(" class=List onclick=event.cancelBubble=true>");
                        MyStr.Append(tmpNBName);
                        MyStr.Append("</a>");
                        MyStr.Append("</nobr></td>");
                        MyStr.Append("</tr>");

                        //-------------显示下级--
                        MyStr.Append("<tr ID=Tree" + tmpNB1_ID + " style=display:none>");
                        MyStr.Append("<td>");

                        if (tmpSubIsNull == false)
                        {
                            // Tree_Sub gets indent 0 and the same URL, and it returns a complete
                            // nested table.
                            MyStr.Append(Tree_Sub(tmpNB1_ID, tmpURL, LineSub, CssUrl));

                        }


                        MyStr.Append("</td>");
                        MyStr.Append("</tr>");
                    }
                }
            }

            if (NumID > 1) { MyStr.Append("<tr class=Tree_TR ><td height=12></td></tr>"); }
            MyStr.Append("</table>");
            // The builder is turned into a string here, while Tree_Sub and the List methods return
            // the StringBuilder itself.
            return MyStr.ToString();
        }
        /// <summary>
        /// Renders the children of NB1_ID as a nested table in the Tree style, recursing into any
        /// child with children of its own. Entries with NB1_4 "1" or "3" are skipped.
        /// </summary>
        public object Tree_Sub(string NB1_ID, string Url, Int32 W, string CssUrl)
        {
            StringBuilder MyStr = new StringBuilder();

            StringBuilder tmpNBName = new StringBuilder();
            string tmpNB1_ID, tmpNB1_1, tmpNB1_4;
            Boolean tmpSubIsNull;
            Int32 LineSub = 0;

            tmpNB1_ID = SubNext(NB1_ID);
            tmpNB1_1 = Read(NB1_ID, "NB1_1");

            string[] arrMyID = tmpNB1_ID.Split(',');
            Int32 NumID = arrMyID.Length;

            // Unlike List_Sub, this method wraps its own rows in a table, so callers append its
            // result directly inside a cell.
            MyStr.Append("<table width=100% cellspacing=0 cellpadding=0 >");
            for (Int32 i = 0; i < NumID; i++)
            {
                tmpNB1_ID = arrMyID[i].ToString();
                if (tmpNB1_ID != "")
                {
                    tmpNB1_4 = Read(tmpNB1_ID, "NB1_4");
                    if (tmpNB1_4 != "1" && tmpNB1_4 != "3")
                    {
                        // Adds 12 pixels once per level, as in List_Sub; the first level under a
                        // root is indented 12 and the next 24.
                        if (LineSub < 1) { W = W + 12; }
                        LineSub = LineSub + 1;
                        tmpNBName.Length = 0;//"" 
                        tmpNBName.Append(Read(tmpNB1_ID, "NB1_2"));

                        tmpSubIsNull = SubIsNull(tmpNB1_ID);
                        if (tmpSubIsNull == false)
                        {
                            MyStr.Append("<tr class=Tree_TR onmouseover=this.className='Tree_TR2' onmouseout=this.className='Tree_TR' onclick=TreeX('Tree" + tmpNB1_ID + "') >");
                        }
                        else
                        {
                            MyStr.Append("<tr class=Tree_TR onmouseover=this.className='Tree_TR2' onmouseout=this.className='Tree_TR' >");
                        }
                        MyStr.Append("<td>");
                        MyStr.Append("<nobr>");
                        MyStr.Append("<img src=img/temp.gif width=" + W + " height=1>");

                        if (tmpSubIsNull == false)
                        {
                            MyStr.Append("<img ID=PTree" + tmpNB1_ID + " align=absmiddle src=" + CssUrl + "/img/line_2.gif >");
                        }
                        else
                        {
                            MyStr.Append("<img src=" + CssUrl + "/img/line_0.gif align=absmiddle >");
                        }
                        MyStr.Append("<a href=");
                        MyStr.Append(Url);
                        MyStr.Append("&NB1_ID=");
                        MyStr.Append(tmpNB1_ID);
                        MyStr.Append("&NB1_1=");
                        MyStr.Append(tmpNB1_1);
                        MyStr.Append(" class=List onclick=event.cancelBubble=true>");
                        MyStr.Append(tmpNBName);
                        MyStr.Append("</a>");
                        MyStr.Append("</nobr></td>");
                        MyStr.Append("</tr>");

                        //-------------显示下级--
                        MyStr.Append("<tr ID=Tree" + tmpNB1_ID + " style=display:none>");
                        MyStr.Append("<td>");
                        if (tmpSubIsNull == false)
                        {
                            MyStr.Append(Tree_Sub(tmpNB1_ID, Url, W, CssUrl));
                        }
                        MyStr.Append("</td>");
                        MyStr.Append("</tr>");
                    }
                }
            }
            MyStr.Append("</table>");
            return MyStr;
        }





        /// <summary>
        /// Fills the HTM template once for each root in All_ID whose NB1_5 is not "1", and places
        /// each root's filled descendants in a hidden div with ID "T" followed by its ID. The
        /// placeholders filled here are SystemName, SystemID, SystemWidth, onclick, CheckMyID and
        /// SystemLine.
        /// </summary>
        public object RootAll(string NB1_1, string HTM, string MyID, string All_ID, string NotInMyID, string IsInMyID)
        {

            Str MyStr1 = new Str();

            Read();

            StringBuilder MyStr = new StringBuilder();

            string tmpNB1_ID, tmpNB1_Post, tmpHTM;
            // The IDs come from the caller's All_ID, not from AllID(NB1_1). NB1_1 is only passed
            // on to RootAll_Sub, and the root test reads SubID from the cache.
            string tmpMyID1 = All_ID;
            string[] arrMyID = tmpMyID1.Split(',');
            Int32 NumID = arrMyID.Length;
            for (Int32 i = 0; i < NumID; i++)
            {
                tmpNB1_ID = arrMyID[i].ToString();
                if (tmpNB1_ID != "" && Read(tmpNB1_ID, "SubID") == "0" && Read(tmpNB1_ID, "NB1_5") != "1")
                {
                    tmpHTM = HTM;
                    tmpHTM = tmpHTM.Replace("{--SystemName--}", Read(tmpNB1_ID, "NB1_2"));
                    tmpHTM = tmpHTM.Replace("{--SystemID--}", tmpNB1_ID);
                    tmpHTM = tmpHTM.Replace("{--SystemWidth--}", "0");

                    // Root items call both XL, with the ID of their hidden div, and NBC, with
                    // their own ID. Sub-items call XL only.
                    string tmpOnClick = "onclick=XL('T" + tmpNB1_ID + "');NBC('" + tmpNB1_ID + "')";
                    tmpHTM = tmpHTM.Replace("{--onclick--}", tmpOnClick);

                    string tmpCheckMyID = "";
                    // The result of Str.IsIn for this ID and MyID decides whether the NotInMyID or
                    // the IsInMyID text is placed into the CheckMyID slot.
                    if (!MyStr1.IsIn(tmpNB1_ID, MyID))
                    { tmpCheckMyID = NotInMyID; }
                    else
                    { tmpCheckMyID = IsInMyID; }
                    tmpHTM = tmpHTM.Replace("{--CheckMyID--}", tmpCheckMyID);

                    // SystemLine becomes "2" when the item has children and "0" when it has none,
                    // matching the line_2 and line_0 image names used by the other renderers.
                    tmpNB1_Post = "0";
                    if (!SubIsNull(tmpNB1_ID))
                    { tmpNB1_Post = "2"; }
                    tmpHTM = tmpHTM.Replace("{--SystemLine--}", tmpNB1_Post);
                    MyStr.Append("<div>");
                    MyStr.Append(tmpHTM);
                    MyStr.Append("</div>");

                    // Unlike RootAll_Sub, the hidden child div is written for every root, even one
                    // without children, in which case it stays empty.
                    MyStr.Append("<div  ID=T" + tmpNB1_ID + " style=display:none>");
                    MyStr.Append(RootAll_Sub(NB1_1, tmpNB1_ID, 0, HTM, MyID, NotInMyID, IsInMyID));
                    MyStr.Append("</div>");
                }
            }
            return MyStr;
        }
        /// <summary>
        /// Fills HTM for each child of NB1_ID whose NB1_5 is not "1", with indent W plus 12, and
        /// recurses into children that have their own. This level also sets the display slot to
        /// "none".
        /// </summary>
        public object RootAll_Sub(string NB1_1, string NB1_ID, Int32 W, string HTM, string MyID, string NotInMyID, string IsInMyID)
        {
            Str MyStr1 = new Str();

            StringBuilder MyStr = new StringBuilder();

            string tmpNB1_ID, tmpNB1_Post, tmpHTM, tmpCheckMyID;
            Int32 LineSub = 0;
            tmpNB1_ID = SubNext(NB1_ID);
            string[] arrMyID = tmpNB1_ID.Split(',');
            Int32 NumID = arrMyID.Length;
            for (Int32 i = 0; i < NumID; i++)
            {
                tmpNB1_ID = arrMyID[i].ToString();
                if (tmpNB1_ID != "" && Read(tmpNB1_ID, "NB1_5") != "1")
                {
                    // W goes up by 12 once per level, so with RootAll starting at 0 the children
                    // get SystemWidth "12" and the grandchildren "24".
                    if (LineSub < 1) { W = W + 12; }
                    LineSub = LineSub + 1;

                    tmpNB1_Post = "0";
                    if (!SubIsNull(tmpNB1_ID))
                    { tmpNB1_Post = "2"; }

                    tmpHTM = HTM;
                    tmpHTM = tmpHTM.Replace("{--SystemName--}", Read(tmpNB1_ID, "NB1_2"));
                    tmpHTM = tmpHTM.Replace("{--SystemID--}", tmpNB1_ID);
                    tmpHTM = tmpHTM.Replace("{--SystemWidth--}", W.ToString());
                    tmpHTM = tmpHTM.Replace("{--SystemLine--}", tmpNB1_Post);
                    tmpHTM = tmpHTM.Replace("{--onclick--}", "onclick=XL('T" + tmpNB1_ID + "')");
                    tmpHTM = tmpHTM.Replace("{--display--}", "none");

                    tmpCheckMyID = "";
                    if (!MyStr1.IsIn(tmpNB1_ID, MyID))
                    { tmpCheckMyID = NotInMyID; }
                    else
                    { tmpCheckMyID = IsInMyID; }
                    tmpHTM = tmpHTM.Replace("{--CheckMyID--}", tmpCheckMyID);
                    MyStr.Append(tmpHTM);
                    // The nested div is written only when the item has children, using the
                    // SystemLine value computed above.
                    if (tmpNB1_Post == "2")
                    {
                        MyStr.Append("<div  ID=T" + tmpNB1_ID + " style=display:none>");
                        MyStr.Append(RootAll_Sub(NB1_1, tmpNB1_ID, W, HTM, MyID, NotInMyID, IsInMyID));
                        MyStr.Append("</div>");
                    }
                }
            }
            return MyStr;
        }

        /// <summary>
        /// Adds up one numeric field over every ID of a type. Each value goes through
        /// Convert.ToInt32, which throws FormatException on an empty or non-numeric field and
        /// OverflowException on a value outside Int32. A missing field reads as "" and so also
        /// throws.
        /// </summary>
        public Int32 Total(string NB1_1, string FieldName)
        {
            string tmpNB1_ID;
            Int32 NumTotal = 0;

            string tmpMyID1 = AllID(NB1_1);
            string[] arrMyID = tmpMyID1.Split(',');
            Int32 NumID = arrMyID.Length;

            for (Int32 i = 0; i < NumID; i++)
            {
                tmpNB1_ID = arrMyID[i].ToString();
                if (tmpNB1_ID != "")
                {
                    NumTotal = NumTotal + System.Convert.ToInt32(Read(tmpNB1_ID, FieldName));
                }
            }
            return NumTotal;
        }
    }
}
