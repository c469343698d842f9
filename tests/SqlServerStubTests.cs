/*
 * Runs the site's T-SQL through an in-process server over SqlClient and checks rows, column types,
 * rewritten SQL and SqlException numbers. SqlStub is built once for the test class through xunit's
 * IClassFixture: it starts the server, creates the tables from the DBN scripts and hands out
 * MS_SQL helpers and a raw row reader, all using one connection string. All tests share that
 * database, so rows stay between tests, and the tests mostly keep to separate tables so that their
 * counts hold.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using EvviTor;
using SqlServerStub;
using Xunit;

namespace QuaroLin.Tests
{
	/// <summary>A SQL Server stand-in started in-process on a free port, with tables made by the project's own DBN scripts.</summary>
	public class SqlStub : IDisposable
	{
		public readonly Server Server;
		public readonly string Dir, Conn;

		public SqlStub()
		{
			// A fresh folder under the temp path for each fixture keeps the server's files apart
			// from other runs.
			Dir = Path.Combine(Path.GetTempPath(), "sqlstub-" + Guid.NewGuid().ToString("N"));
			Server = new Server(0, Dir);
			// Port 0 is passed in and the port the server reports is read back into the connection
			// string.
			Conn = "server=127.0.0.1," + Server.Port + "; uid=sa; pwd=x; database=QuaroLin";
			var n = new DBN();
			// The scripts run in this order, each through a new MS_SQL, so every table and index
			// exists before any test runs.
			foreach (string s in new[] { n.GetU1_MSSQL(), n.GetS2_MSSQL(), n.GetB1_MSSQL("0"), n.GetB1_MSSQL("1"), n.GetB1_Index_MSSQL("0"),
				n.GetB1_Index_MSSQL("1"), n.GetU2_X_MSSQL("0"), n.GetU2_X_Index_MSSQL("0"), n.GetU2_X_MSSQL("1"), n.GetU2_X_Index_MSSQL("1"),
				n.GetU3_X_MSSQL("0"), n.GetU3_X_Index_MSSQL("0"), n.GetCode1_MSSQL(), n.GetCode2_MSSQL(), n.GetM1_X_MSSQL("0"), n.GetA1_X_MSSQL("0") })
				Db().Write(s);
		}

		public MS_SQL Db() { var m = new MS_SQL(); m.ConnSet = Conn; return m; }

		/// <summary>Every row of every result, columns joined by '|'; parameters as name, value pairs.</summary>
		public List<string> Rows(string sql, params string[] param)
		{
			var res = new List<string>();
			using (var c = new SqlConnection(Conn))
			{
				c.Open();
				var cmd = new SqlCommand(sql, c);
				// Arguments come in name, value pairs, so an even count is needed or param[i + 1]
				// reads past the end.
				for (int i = 0; i < param.Length; i += 2) cmd.Parameters.AddWithValue(param[i], param[i + 1]);
				// The do-while over NextResult collects the rows of every result set of a batch,
				// not just the first.
				using (var r = cmd.ExecuteReader())
					do while (r.Read()) res.Add(string.Join("|", Enumerable.Range(0, r.FieldCount).Select(i => r[i].ToString())));
					while (r.NextResult());
			}
			return res;
		}

		public void Dispose()
		{
			Server.Stop();
			// Pools are cleared after the stop so no pooled connection to the stopped server stays
			// open.
			SqlConnection.ClearAllPools();
			// A failed delete of the folder is ignored so disposal still finishes.
			try { Directory.Delete(Dir, true); } catch (Exception) { }
		}
	}

	/// <summary>The T-SQL the site sends, run through the stand-in with SqlClient as the site does.</summary>
	public class SqlServerStubTests : IClassFixture<SqlStub>
	{
		readonly SqlStub db;
		static readonly CultureInfo C = CultureInfo.InvariantCulture;   // DateTime.Now text as under LANG=C

		public SqlServerStubTests(SqlStub stub) { db = stub; }

		/// <summary>
		/// Returns the SqlException number, or 0 when the action succeeds; any other exception type
		/// passes through.
		/// </summary>
		static int Error(Action a) { try { a(); } catch (SqlException e) { return e.Number; } return 0; }

		/// <summary>
		/// The two index counts are read from sqlite_master, which is where the server keeps its
		/// tables.
		/// </summary>
		[Fact]
		public void DbnScriptsGiveTypedColumnsAndPerTableIndexes()
		{
			// IX_QuaroLin_U2_0 stands on both U2 tables; the B1 index script runs its statements together.
			Assert.Equal(new[] { "2", "12" }, new[] { "QuaroLin_U2_", "QuaroLin_B1_0" }.Select(t => db.Rows(
				"select count(*) as c from sqlite_master where type='index' and tbl_name like '" + t + "%'")[0]));
			// Running the U1 script a second time fails with 2714, SQL Server's number for an
			// object that already exists.
			Assert.Equal(2714, Error(() => db.Db().Write(new DBN().GetU1_MSSQL())));
			using (var c = new SqlConnection(db.Conn))
			{
				c.Open();
				var r = new SqlCommand("select top 1 B1_ID,B1_TB,U1_1,B1_2 from QuaroLin_B1_0 union all select U3_15,U3_3,U3_16,U3_17 from QuaroLin_U3_0", c).ExecuteReader();
				// Column types come from the first select of the union: decimal, int, string and
				// DateTime.
				Assert.Equal(new[] { typeof(decimal), typeof(int), typeof(string), typeof(DateTime) }, Enumerable.Range(0, 4).Select(r.GetFieldType));
			}
			// RewriteText returns one string per statement; here the S2 script becomes a single
			// SQLite CREATE TABLE.
			Assert.Equal(new[] { "CREATE TABLE [QuaroLin_S2] ([S2_ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, [U1_1] nvarchar(20) COLLATE NOCASE, "
				+ "[S2_1] nvarchar(20) COLLATE NOCASE, [S2_2] nvarchar(3) COLLATE NOCASE, [S2_3] datetime)" }, TSql.RewriteText(new DBN().GetS2_MSSQL()));
		}

		[Fact]
		public void InsertSelectIdentityAndIdentityInsert()
		{
			var m = db.Db();
			string first = m.Write_Ref_NewID("insert into QuaroLin_U1(U1_1,U1_TB) values('Ann',0)");
			// Identities go up by one, and the '' given for U1_TB is accepted rather than
			// rejected.
			Assert.Equal((int.Parse(first) + 1).ToString(), m.Write_Ref_NewID("insert into QuaroLin_U1(U1_1,U1_TB) values('Bob','')"));
			// Admin_DB's copy: explicit ids inside set identity_insert on/off; new ids go on from there.
			m.Write("set identity_insert QuaroLin_U1 on \r\ninsert into QuaroLin_U1(U1_ID,U1_1,U1_TB) values(100,'Cy',1)\r\n set identity_insert QuaroLin_U1 off");
			// The explicit id 100 moves the counter, so the next generated id is 101.
			Assert.Equal("101", m.Write_Ref_NewID("insert into QuaroLin_U1(U1_1,U1_TB) values('Di',0)"));
			// identity_insert is per session: a pooled connection taken again starts with it off.
			m.InsertOn("QuaroLin_U1");
			// 544 is the error for an explicit identity value while identity_insert is off.
			Assert.Equal(544, Error(() => m.Write("insert into QuaroLin_U1(U1_ID,U1_1,U1_TB) values(200,'Ed',0)")));
			Assert.Equal("0", m.Read("select * from QuaroLin_U1 where U1_1='bob '", "U1_TB"));   // '' into int, CI, trailing spaces
		}

		[Fact]
		public void TopAtEveryLevelAndBeforeUnionAll()
		{
			var t0 = new DateTime(2026, 12, 14, 13, 2, 55);
			// Rows alternate between B1_0 and B1_1 by i % 2, each an hour later than the one
			// before, so u19 is newest and B1_1 holds the odd numbers.
			for (int i = 0; i < 20; i++)
				db.Db().Write("insert into QuaroLin_B1_" + i % 2 + "(NB1_ID,U1_1,B1_2,B1_4) values(1,'u" + i + "','" + t0.AddHours(i).ToString(C) + "',0)");
			var p = new PageBelrinia { MaxDr = 20, PageNum = 3, NextPage = 2 };
			p.Init();
			// Page 2 of 3: the 4th to 6th newest over both sub-tables, newest first.
			Assert.Equal(new[] { "u16", "u15", "u14" }, db.Rows(p.Get_strSQL(1, "QuaroLin_B1", " where NB1_ID=1", " order by B1_2")).Select(r => r.Split('|')[4]));
			// B1_1 holds u1, u3 … u19, so the two newest are u19 and u17.
			Assert.Equal(new[] { "u19", "u17" }, db.Rows("select top 2 * from QuaroLin_B1_1 order by B1_2 DESC").Select(r => r.Split('|')[4]));
			// Each TOP becomes a LIMIT at the end of its select, and every branch of the union is
			// wrapped in a subquery so its own order and limit apply before the union.
			Assert.Equal("select * from (select * from (select * from T_0 order by x DESC limit 6) A0 limit 6) union all "
				+ "select * from (select * from (select * from T_1 limit 6) A1 limit 6)",
				TSql.RewriteText("select top 6 * from (select top 6 * from T_0 order by x DESC) A0  union all select top 6 * from (select top 6 * from T_1) A1")[0]);
		}

		[Fact]
		public void StatementsRunTogetherAndAnErrorEndsOnlyItsOwn()
		{
			var m = db.Db();
			string id = m.Write_Ref_NewID("insert into QuaroLin_Code1(NB1_ID,Code1_1,Code1_2,Code1_3) values(1,'1','2','x')");
			string html = new string('页', 9000);   // several packets each way
			m.Write("insert into QuaroLin_Code2(Code1_ID,Code2_1,Code2_3,Code2_4) values(" + id + ",'a','" + html + "','" + DateTime.Now.ToString(C) + "')");
			Assert.Equal(html, m.Read("select * from QuaroLin_Code1,QuaroLin_Code2 where QuaroLin_Code1.Code1_ID=QuaroLin_Code2.Code1_ID", "Code2_3"));
			// The empty in () makes the update fail with 102, yet the delete run on after it in
			// the same batch still removes the row, as the next count shows.
			Assert.Equal(102, Error(() => m.Write("update QuaroLin_Code1 set Code1_3='y' where Code1_ID in ()delete from QuaroLin_Code1 where Code1_ID=" + id)));
			Assert.Equal(0, m.Max("select count(*) as c from QuaroLin_Code1 where Code1_ID=" + id));
			// Three statements with no separators: the select, then the delete from Code2, then
			// the delete from Code1.
			m.Write("select * from QuaroLin_Code1 where Code1_ID=" + id + "delete from QuaroLin_Code2 where Code1_ID=" + id + "\r\ndelete from QuaroLin_Code1 where Code1_ID=" + id);
			Assert.Equal(0, m.Max("select count(*) as c from QuaroLin_Code2 where Code1_ID=" + id));
			// 208 is the number for a table name that does not exist.
			Assert.Equal(208, Error(() => m.Write("select * from QuaroLin_Nothing")));
		}

		[Fact]
		public void DatesWrittenAsTextAreStoredAsDatesSortedAndCounted()
		{
			var m = db.Db();
			var now = DateTime.Now;
			// Four dates: invariant text 40 days back, invariant text 10 minutes back, ISO text 2
			// days back, and an empty string.
			foreach (string d in new[] { now.AddDays(-40).ToString(C), now.AddMinutes(-10).ToString(C), now.AddDays(-2).ToString("yyyy-MM-dd HH:mm:ss"), "" })
				m.Write("insert into QuaroLin_S2(U1_1,S2_1,S2_2,S2_3) values('a','ip','1','" + d + "')");
			var sorted = db.Rows("select S2_3 from QuaroLin_S2 order by S2_3").Select(Convert.ToDateTime).ToList();
			// The empty string is stored as 1900-01-01, so it sorts first; order is 1900, −40
			// days, −2 days, −10 minutes.
			Assert.Equal(new DateTime(1900, 1, 1), sorted[0]);
			Assert.Equal(now.AddMinutes(-10).ToString(C), sorted[3].ToString(C));
			Assert.Equal(sorted.OrderBy(x => x), sorted);
			// User.Hack: DateDiff("n") within 30 minutes, DateDiff("d") older than 30 days deleted.
			Assert.Equal(1, m.Max("select count(*) as c from QuaroLin_S2 where S2_2='1' and DateDiff(\"n\",S2_3,'" + DateTime.Now.ToString(C) + "')<30"));
			// The 40-day row and the 1900 row are over 30 days old, leaving the other two.
			m.Write("delete from QuaroLin_S2 where DateDiff(\"d\",S2_3,'" + DateTime.Now.ToString(C) + "')>30");
			Assert.Equal(2, m.Max("select count(*) as c from QuaroLin_S2"));
			// Day-first text cannot be read as a date under this format, giving 241.
			Assert.Equal(241, Error(() => m.Write("update QuaroLin_S2 set S2_3='31/12/2026'")));
		}

		[Fact]
		public void ValuesConvertedToColumnTypesAndTextComparedCaseInsensitively()
		{
			var m = db.Db();
			// '' goes to 0 in U3_3, '2.5' to 2.5 in U3_15 and '' to 1900-01-01 in U3_17.
			m.Write("insert into QuaroLin_U3_0(U1_1,U3_3,U3_15,U3_17) values('Zoe','','2.5','')");
			// 'ZOE' finds 'Zoe', since text compares without regard to case.
			var row = db.Rows("select U3_3,U3_15,U3_17 from QuaroLin_U3_0 where U1_1='ZOE' and U1_1 like '%o%'").Single().Split('|');
			Assert.Equal(new object[] { "0", 2.5, new DateTime(1900, 1, 1) }, new object[] { row[0], double.Parse(row[1]), Convert.ToDateTime(row[2]) });
			// 245 is the number for text that cannot be converted to int.
			Assert.Equal(245, Error(() => m.Write("insert into QuaroLin_U3_0(U1_1,U3_3) values('Zoe','abc')")));
			Assert.Equal(8114, Error(() => m.Write("update QuaroLin_B1_1 set NB1_ID='' where U1_1='Zoe'")));   // '' is no decimal
			// 21 characters into U1_1 fail with 8152, the truncation error.
			Assert.Equal(8152, Error(() => m.Write("insert into QuaroLin_U3_0(U1_1) values('" + new string('z', 21) + "')")));
		}

		[Fact]
		public void ParametersGoThroughSpExecuteSql()
		{
			// Five rows, Mem0 to Mem4, with rising M1_ID.
			for (int i = 0; i < 5; i++) db.Db().Write("insert into QuaroLin_M1_0(U1_1,M1_1) values('Mem" + i + "','t')");
			// Admin_User's search: nested paging with like @SearchWord.
			string sql = "select top 3 * from (select top 3 * from QuaroLin_M1_0 where U1_1 like @SearchWord order by M1_ID Desc)a order by M1_ID ";
			// The inner TOP 3 by M1_ID descending picks Mem4, Mem3 and Mem2, and the outer order
			// puts them back in ascending order; '%mem%' matches regardless of case.
			Assert.Equal(new[] { "Mem2", "Mem3", "Mem4" }, db.Rows(sql, "@SearchWord", "%mem%").Select(r => r.Split('|')[1]));
			Assert.Single(db.Rows("select * from QuaroLin_M1_0 where U1_1=@U1_1", "@U1_1", "MEM1"));
			// A 5000-character parameter is accepted and simply matches no row.
			Assert.Empty(db.Rows("select * from QuaroLin_M1_0 where U1_1=@U1_1", "@U1_1", new string('m', 5000)));
		}

		[Fact]
		public void OtherConnectionsWriteWhileAReaderIsOpen()
		{
			for (int i = 0; i < 5; i++) db.Db().Write("insert into QuaroLin_A1_0(U1_1,A1_TB) values('r',0)");
			using (var c = new SqlConnection(db.Conn))
			{
				c.Open();
				// The reader keeps its own connection open while each update goes through a new
				// connection.
				var r = new SqlCommand("select * from QuaroLin_A1_0", c).ExecuteReader();
				while (r.Read()) db.Db().Write("update QuaroLin_A1_0 set A1_TB=A1_TB+1 where A1_ID=" + r["A1_ID"]);
			}
			// Every row read is raised by exactly one, so all five rows end at A1_TB=1.
			Assert.Equal(5, db.Db().Max("select count(*) as c from QuaroLin_A1_0 where A1_TB=1"));
		}
	}
}
