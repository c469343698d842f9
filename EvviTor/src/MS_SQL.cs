/*
 * Runs SQL text against SQL Server through SqlClient, opening a new connection for each call.
 * Callers either set Server, DataName, UID and PWD and then call Conn to assemble a connection
 * string, or assign a full string through ConnSet. Every query method uses whatever is in db_Conn
 * at call time. Statements arrive as whole strings and are executed as given, with no parameters.
 * InsertOn stores a prefix that only Write prepends, and InsertOff clears it.
 */
using System;
using System.Data.SqlClient;

namespace EvviTor
{
	public class MS_SQL
	{
		/// <summary>
		/// 声明内部变量
		/// </summary>
		private string db_Server;
		private string db_DataName;
		private string db_UID;
		private string db_PWD;
		private string db_Conn;
		/// <summary>
		/// Prefix that only Write prepends; it stays empty unless InsertOn has been called.
		/// </summary>
		private string db_Insert="";
       
		/// <summary>
       	/// 构造函数(默认连接)
       	/// </summary>
		public MS_SQL()
		{
			// All settings start empty, so nothing connects until Conn or ConnSet fills db_Conn.
			db_Server="";
			db_DataName="";
			db_UID="";
			db_PWD="";
			db_Conn="";
		}
	    
		/// <summary>
		/// 数据库配置信息
		/// </summary>
        #region 配置信息
		public string Server
		{
			set{db_Server=value;}
		}
		public string DataName
		{
			set{db_DataName=value;}
		}
		public string UID
		{
			set{db_UID=value;}
		}
		public string PWD
		{
			set{db_PWD=value;}
		}
        //构造连接字符串
        public void Conn()
        {
            // Concatenates the four settings as server=…; uid=…; pwd=…; database=…. Values are
            // copied in at this moment, so setters called later have no effect until Conn runs
            // again.
            db_Conn = "server=" + db_Server + "; uid=" + db_UID + "; pwd=" + db_PWD + "; database=" + db_DataName;
        }
        //设置连接字符串
        public string ConnSet
        {
            set { db_Conn = value; }
        }
        #endregion 
        
        //读取连接字符串
        public string ConnGet
        {
            get { return db_Conn; }
        }

        /// <summary>
        /// 检测数据库连接是否正确
        /// </summary>
        /// <returns>true(连接正常) false(连接失败)</returns>
        #region 检测数据库连接是否正确
        public bool CanConnect()
        {
            // Any failure, including an empty or malformed connection string, is caught and
            // reported as false. The connection is opened only to test it and is closed right
            // away.
            try
            {
               SqlConnection SqlConn = new SqlConnection(db_Conn);
               SqlConn.Open();
               SqlConn.Close();
               return true;

             }
             catch
             {
            }
            return false;
        }
        #endregion 

        /// <summary>
        /// 写入数据库
        /// </summary>
        /// <param name="strSQL">SQL语句</param>
        /// 写入数据
        #region 写入数据
        public void Write(string strSQL)
        {  
            using (SqlConnection Conn = new SqlConnection(db_Conn))
            {
                // With InsertOn active, the command text is "set identity_insert T on", a line
                // break, then strSQL, sent as one batch on the same connection.
                SqlCommand SQLcmd = new SqlCommand(db_Insert + strSQL);
                SQLcmd.Connection = Conn;
                SQLcmd.Connection.Open();
                // Any results are not read; the using block disposes the connection.
                SQLcmd.ExecuteReader();
                SQLcmd.Connection.Close();
                Conn.Close();
            }
        }
        #endregion 

        /// <summary>
        /// 写入并获取自增新ID
        /// </summary>
        /// <param name="strSQL">SQL语句</param>
        /// <returns>自增新ID</returns>
        #region 写入并获取自增新ID
        public string Write_Ref_NewID(string strSQL)
        {
            string CID = "";
            using (SqlConnection Conn = new SqlConnection(db_Conn))
            {
                // Appends a select of @@identity to the same batch, so ExecuteScalar returns the
                // last identity value generated on this connection as text, e.g. "42" after an
                // insert. The InsertOn prefix is not applied here.
                strSQL += " select @@identity";
                SqlCommand SQLcmd = new SqlCommand(strSQL);
                SQLcmd.Connection = Conn;
                SQLcmd.Connection.Open();
                // If the batch yields no result set, ExecuteScalar returns null and the ToString
                // call throws.
                CID = SQLcmd.ExecuteScalar().ToString();
                SQLcmd.Connection.Close();
                Conn.Close();
            }
            return CID;
        }
        #endregion 

        /// <summary>
        /// 判断记录是否为空
        /// </summary>
        /// <param name="strSQL">SQL语句</param>
        /// <returns>true(不存在) false(存在)</returns>
        #region 判断记录是否存在
        public bool IsNull(string strSQL)
        {
            using (SqlConnection Conn = new SqlConnection(db_Conn))
            {
                SqlCommand SQLcmd = new SqlCommand(strSQL);
                SQLcmd.Connection = Conn;
                SQLcmd.Connection.Open();
                SqlDataReader SQLdr = SQLcmd.ExecuteReader();
                // The body returns on the first row, so this is a single check where any row means
                // false. Leaving through return still disposes the connection via using.
                while (SQLdr.Read())
                {
                    return false;
                }
                SQLcmd.Connection.Close();
                Conn.Close();
            }
           	// Reached only when the query returns no rows.
           	return true; 
        }
        #endregion 

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="strSQL">SQL语句</param>
        /// <param name="strGet">字段名(逗号分隔)</param>
        /// <param name="GetDB">返回结果(数组)</param>
        /// 读取数据(多个)
        #region 读取数据(多个)
        public void Read(string strSQL,string strGet,ref string[] GetDB)  
    	{
            using (SqlConnection Conn = new SqlConnection(db_Conn))
            {
                SqlCommand SQLcmd = new SqlCommand(strSQL);
                SQLcmd.Connection = Conn;
                SQLcmd.Connection.Open();
                SqlDataReader SQLdr = SQLcmd.ExecuteReader();
                if (SQLdr.Read())
                {
                    // Field names are split on commas and trimmed of spaces, so "Title, Author"
                    // reads columns Title and Author into GetDB[0] and GetDB[1]. GetDB must
                    // already hold at least that many slots, and with no row it is left unchanged.
                    string[] Get = strGet.Split(',');
                    for (int a = 0; a < Get.Length; a++)
                    {
                        GetDB[a] = SQLdr[Get[a].ToString().TrimEnd(' ').TrimStart(' ')].ToString();
                    }
                }
                SQLcmd.Connection.Close();
                Conn.Close();
            }
        }
        #endregion 

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="strSQL">SQL语句</param>
        /// <param name="FieldName">字段名</param>
        /// <returns>string类型的某个字段的值</returns>
        /// 读取数据(单个)
        #region 读取数据(单个)
        public string Read(string strSQL, string FieldName)
        {
            string GetDB = "";
            using (SqlConnection Conn = new SqlConnection(db_Conn))
            {
                SqlCommand SQLcmd = new SqlCommand(strSQL);
                SQLcmd.Connection = Conn;
                SQLcmd.Connection.Open();
                SqlDataReader SQLdr = SQLcmd.ExecuteReader();
                if (SQLdr.Read())
                {
                    // Only the first row is read. With no row the result stays empty, and a DBNull
                    // field also gives an empty string.
                    GetDB = SQLdr[FieldName.TrimEnd(' ').TrimStart(' ')].ToString();
                }
                SQLcmd.Connection.Close();
                Conn.Close();
            }
            return GetDB;
        }
        #endregion 

        /// <summary>
        /// 读取数据(统计最大值)
        /// </summary>
        /// <param name="strSQL">SQL语句</param>
        /// <returns>返回最大值(MAX)</returns>
        #region 读取数据(最大值)
        public int Max(string strSQL)
        {
            // The default "0" covers both no row and a NULL in column c, so an empty table gives
            // 0. The query must alias its result as c, e.g. "select max(id) as c from T".
            string GetDB = "0";
            using (SqlConnection Conn = new SqlConnection(db_Conn))
            {
                SqlCommand SQLcmd = new SqlCommand(strSQL);
                SQLcmd.Connection = Conn;
                SQLcmd.Connection.Open();
                SqlDataReader SQLdr = SQLcmd.ExecuteReader();
                if (SQLdr.Read())
                {
                    if (SQLdr["c"] != DBNull.Value) GetDB = SQLdr["c"].ToString();
                }
                SQLcmd.Connection.Close();
                Conn.Close();
            }
            // Throws if c holds text that is not an integer, such as "12.5".
            return Convert.ToInt32(GetDB);
        }
        #endregion 

        /// <summary>
        /// 数据库表允许写入自增ID
        /// </summary>
        /// <param name="TableName">表名</param>
        #region 数据库表允许写入自增ID
        public void InsertOn(string TableName)
        {
            // The table name is spliced in as text. The prefix applies to every later Write until
            // InsertOff is called.
            db_Insert = "set identity_insert " + TableName + " on \r\n";
        }
        #endregion 

        /// <summary>
        /// 数据库表恢复ID自动编号
        /// </summary>
        /// <param name="TableName">表名</param>
        #region 数据库表恢复ID自动编号
        public void InsertOff(string TableName)
        {
            // The prefix is cleared first so that Write does not send the on and off statements in
            // one batch. Any error from the off statement is swallowed.
            db_Insert = "";
            try { Write("set identity_insert " + TableName + " off"); }
            catch (Exception) { }
         } 
        #endregion 

        /// <summary>
        /// 批量事务执行
        /// </summary>
        /// <returns>Y(成功) N(失败)</returns>
        #region 批量事务执行
        public string WriteTS(string strSQL)
        {
            string InTss = "Y";
            using (SqlConnection Conn = new SqlConnection(db_Conn))
            {
                Conn.Open();
                SqlTransaction tx = Conn.BeginTransaction();
                try
                {
                    // The whole strSQL runs as one command inside the transaction, so several
                    // statements in the text commit or roll back together.
                    new SqlCommand(strSQL, Conn, tx).ExecuteNonQuery();  //如果要调用其他数据库,无法回滚数据,修改ConnSet连接即可
                    tx.Commit();     //事务提交
                }
                catch
                {
                    // Any exception from the batch or the commit ends here and becomes "N";
                    // nothing is rethrown.
                    tx.Rollback(); //事务回滚
                    InTss = "N";
                }
            }
            return InTss;
        }
        #endregion 
    }

}
