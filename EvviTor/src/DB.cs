using System;

namespace EvviTor
{
	//按表名由Road取得数据库类型和连接串，转给MDB(Access)或MS_SQL(MSSQL)；类型为Stop时什么也不做
	public class DB
	{
		private MDB Access = new MDB();
		private MS_SQL SqlServer = new MS_SQL();

		//按表名取得数据库类型，连接串交给Access和SqlServer
		private dbType Kind( string TableName )
		{
			Road r = new Road();
			dbType t = dbType.Stop;
			string Conn = "";
			r.Read( TableName, ref t, ref Conn );
			Access.ConnSet = Conn;
			SqlServer.ConnSet = Conn;
			return t;
		}

		//执行SQL语句
		public void Write( string strSQL, string TableName )
		{
			switch ( Kind( TableName ) )
			{
				case dbType.Access: Access.Write( strSQL ); break;
				case dbType.MSSQL: SqlServer.Write( strSQL ); break;
			}
		}

		//读第一条记录的字段(逗号分隔)到GetDB，无记录时GetDB不变
		public void Read( string strSQL, string TableName, string strGet, ref string[] GetDB )
		{
			switch ( Kind( TableName ) )
			{
				case dbType.Access: Access.Read( strSQL, strGet, ref GetDB ); break;
				case dbType.MSSQL: SqlServer.Read( strSQL, strGet, ref GetDB ); break;
			}
		}

		//读第一条记录的一个字段，无记录为""
		public string Read( string strSQL, string TableName, string FieldName )
		{
			switch ( Kind( TableName ) )
			{
				case dbType.Access: return Access.Read( strSQL, FieldName );
				case dbType.MSSQL: return SqlServer.Read( strSQL, FieldName );
			}
			return "";
		}

		//无记录为true
		public bool IsNull( string strSQL, string TableName )
		{
			switch ( Kind( TableName ) )
			{
				case dbType.Access: return Access.IsNull( strSQL );
				case dbType.MSSQL: return SqlServer.IsNull( strSQL );
			}
			return true;
		}

		//读 select count(*) as c 的c，无记录为0
		public int Max( string strSQL, string TableName )
		{
			switch ( Kind( TableName ) )
			{
				case dbType.Access: return Access.Max( strSQL );
				case dbType.MSSQL: return SqlServer.Max( strSQL );
			}
			return 0;
		}
	}
}
