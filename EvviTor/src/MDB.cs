/*
 * Wraps an Access database reached through OLE DB, keeping only a file path and a connection
 * string. A caller sets FileName and calls Conn to build the Jet connection string, or supplies a
 * string through ConnSet. Every query method then opens its own connection from that string, runs
 * the SQL text exactly as given, and closes it. Results come from the first row only: a yes/no for
 * whether a row exists, one or several field values as strings, or an integer from a column named
 * c.
 */
using System;
using System.Data.OleDb;

namespace EvviTor
{
    public class MDB
    {
        private string db_FileName; // 数据库的路径
        private string db_Conn;		// 数据库的连接字符串

        public MDB()
        {
            db_FileName = "";
            db_Conn = "";
        }
        // 对象属性
        public string FileName		// MDB 的路径
        {
            set
            {
                db_FileName = value;
            }
        }

        /// <summary>
        /// Overwrites any string given through ConnSet, so call it only after FileName is set and
        /// before the query methods.
        /// </summary>
        public void Conn()		// 得到 MDB 的连接字符串
        {
            db_Conn = ("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db_FileName);
        }

        public string ConnSet		// MDB 的连接字符串
        {
            set
            {
                db_Conn = value;
            }
        }
        public string ConnGet
        {
            get
            {
                return (db_Conn);
            }
        }

        // 对象方法
        public bool CanConnect()	// 是否能连接到 MDB
        {
            // Opens and closes a throwaway connection. Any failure, including an empty or
            // malformed connection string, yields false instead of an exception.
            try
            {
                OleDbConnection objConn = new OleDbConnection(db_Conn);
                objConn.Open();
                objConn.Close();
                return (true);
            }
            catch (Exception)
            {
            }
            return (false);
        }

        public void Write(string strSQL)	// 执行写操作的 SQL 语句
        {
            // The using block disposes the connection even if the SQL throws. The reader's results
            // are never consumed.
            using (OleDbConnection objConn = new OleDbConnection(db_Conn))
            {
                OleDbCommand objComm = new OleDbCommand(strSQL);
                objComm.Connection = objConn;
                objComm.Connection.Open();
                objComm.ExecuteReader();
                objComm.Connection.Close();
                objConn.Close();
            }
        }

        public bool IsNull(string strSQL)	// 执行读取的 SQL 语句,检查其结果集是否为空
        {
            using (OleDbConnection objConn = new OleDbConnection(db_Conn))
            {
                OleDbCommand objComm = new OleDbCommand(strSQL);
                objComm.Connection = objConn;
                objComm.Connection.Open();
                OleDbDataReader objReader = objComm.ExecuteReader();
                // Returning here still closes the connection, because leaving the using block
                // disposes it.
                if (objReader.Read())
                {
                    return (false);
                }
                objComm.Connection.Close();
                objConn.Close();
            }
            return (true);
        }

        public void Read(string strSQL, string strGet, ref string[] GetDB)	// 执行读取的 SQL 语句，得一条记录
        {
            using (OleDbConnection objConn = new OleDbConnection(db_Conn))
            {
                OleDbCommand objComm = new OleDbCommand(strSQL);
                objComm.Connection = objConn;
                objComm.Connection.Open();
                OleDbDataReader objReader = objComm.ExecuteReader();
                // Only the first row is used. With no rows, GetDB keeps its previous contents.
                if (objReader.Read())
                {
                    // Field names are split on commas and trimmed, so "Name, Age" fills GetDB[0]
                    // from Name and GetDB[1] from Age. GetDB must already hold at least that many
                    // slots.
                    string[] fields = strGet.Split(',');
                    for (int i = 0; i < fields.Length; i++)
                    {
                        // Each value goes through ToString, so a database null becomes an empty
                        // string.
                        GetDB[i] = objReader[fields[i].TrimEnd(' ').TrimStart(' ')].ToString();
                    }
                }
                objComm.Connection.Close();
                objConn.Close();
            }
        }

        public string Read(string strSQL, string FieldName)
        {
            // The empty string is returned when the query yields no row.
            string S = "";
            using (OleDbConnection objConn = new OleDbConnection(db_Conn))
            {
                OleDbCommand objComm = new OleDbCommand(strSQL);
                objComm.Connection = objConn;
                objComm.Connection.Open();
                OleDbDataReader objReader = objComm.ExecuteReader();
                if (objReader.Read())
                {
                    S = objReader[FieldName.TrimEnd(' ').TrimStart(' ')].ToString();
                }
                objComm.Connection.Close();
                objConn.Close();
            }
            return (S);
        }

        public int Max(string strSQL)	// 执行读取的 SQL 语句,得一计数(SELECT COUNT(字段名) AS C FROM 表名 WHERE 条件表达式)
        {
            // Stays "0" when no row comes back, so an empty result gives 0.
            string MaxID = "0";
            using (OleDbConnection objConn = new OleDbConnection(db_Conn))
            {
                OleDbCommand objComm = new OleDbCommand(strSQL);
                objComm.Connection = objConn;
                objComm.Connection.Open();
                OleDbDataReader objReader = objComm.ExecuteReader();
                if (objReader.Read())
                {
                    // OleDbDataReader falls back to a case-insensitive name match, so a column
                    // aliased AS C is found by "c".
                    MaxID = objReader["c"].ToString();
                }
                objComm.Connection.Close();
                objConn.Close();
            }
            return (Convert.ToInt32(MaxID));
        }
    }
}
