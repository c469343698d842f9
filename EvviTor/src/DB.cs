using System;

namespace EvviTor
{
	//按表名由Road取得数据库类型和连接串，转给MDB(Access)或MS_SQL(MSSQL)；类型为Stop时什么也不做
	public class DB
	{
		private MDB m = new MDB();
		private MS_SQL s = new MS_SQL();

		//按表名取得数据库类型，连接串交给m和s
		private dbType Kind( string TableName )
		{
			Road r = new Road();
			dbType t = dbType.Stop;
			string Conn = "";
			r.Read( TableName, ref t, ref Conn );
			m.ConnSet = Conn;
			s.ConnSet = Conn;
			return t;
		}

		//执行SQL语句
		public void Write( string strSQL, string TableName )
		{
			switch ( Kind( TableName ) )
			{
				case dbType.Access: m.Write( strSQL ); break;
				case dbType.MSSQL: s.Write( strSQL ); break;
			}
		}

		//读第一条记录的字段(逗号分隔)到GetDB，无记录时GetDB不变
		public void Read( string strSQL, string TableName, string strGet, ref string[] GetDB )
		{
			switch ( Kind( TableName ) )
			{
				case dbType.Access: m.Read( strSQL, strGet, ref GetDB ); break;
				case dbType.MSSQL: s.Read( strSQL, strGet, ref GetDB ); break;
			}
		}

		//读第一条记录的一个字段，无记录为""
		public string Read( string strSQL, string TableName, string FieldName )
		{
			switch ( Kind( TableName ) )
			{
				case dbType.Access: return m.Read( strSQL, FieldName );
				case dbType.MSSQL: return s.Read( strSQL, FieldName );
			}
			return "";
		}

		//无记录为true
		public bool IsNull( string strSQL, string TableName )
		{
			switch ( Kind( TableName ) )
			{
				case dbType.Access: return m.IsNull( strSQL );
				case dbType.MSSQL: return s.IsNull( strSQL );
			}
			return true;
		}

		//读 select count(*) as c 的c，无记录为0
		public int Max( string strSQL, string TableName )
		{
			switch ( Kind( TableName ) )
			{
				case dbType.Access: return m.Max( strSQL );
				case dbType.MSSQL: return s.Max( strSQL );
			}
			return 0;
		}
	}
}
