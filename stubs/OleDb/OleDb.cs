// Stand-in for the Jet (Access) provider of System.Data.OleDb: only the members the project calls.
// The connection string's "Data Source" file is an SQLite database, opened through Mono.Data.Sqlite;
// the Access SQL the project sends is rewritten where SQLite lacks it (TOP, SELECT ... INTO, DateDiff).
// These internal types win over the framework's (warning CS0436, suppressed).
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal class OleDbConnection : IDisposable
	{
		internal SqliteConnection Db;
		string file;

		static OleDbConnection() { SqliteFunction.RegisterFunction(typeof(JetDateDiff)); }

		public OleDbConnection(string conn)
		{
			file = Regex.Match(conn, @"Data Source\s*=\s*([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim().Replace('\\', Path.DirectorySeparatorChar);
		}

		// Jet never creates the file: a missing database fails here.
		public void Open()
		{
			if (!File.Exists(file)) throw new FileNotFoundException("Could not find file '" + file + "'.", file);
			Db = new SqliteConnection("Data Source=" + file);
			Db.Open();
		}

		public void Close()
		{
			if (Db != null) Db.Dispose();
			Db = null;
		}

		public void Dispose() { Close(); }
	}

	internal class OleDbCommand
	{
		public OleDbConnection Connection;
		readonly string sql;
		readonly SqliteCommand cmd = new SqliteCommand();

		public OleDbCommand(string strSQL) { sql = strSQL; }

		public SqliteParameterCollection Parameters { get { return cmd.Parameters; } }

		// The whole result is read at once and the statement freed, so no SQLite lock or handle outlives the call.
		public OleDbDataReader ExecuteReader()
		{
			cmd.Connection = Connection.Db;
			cmd.CommandText = Jet(sql, Connection.Db);
			using (cmd) using (SqliteDataReader r = cmd.ExecuteReader()) return new OleDbDataReader(r);
		}

		static readonly Regex Into = new Regex(@"^\s*select\s+top\s+(\d+)\s+\*\s+into\s+(\w+)\s+from\s+(\w+)(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		static readonly Regex Top = new Regex(@"\bselect\s+(distinct\s+)?top\s+(\d+)\s+", RegexOptions.IgnoreCase);
		static readonly Regex Union = new Regex(@"\Gunion\b", RegexOptions.IgnoreCase);
		static readonly Regex DiffUnit = new Regex(@"\bDateDiff\s*\(\s*""(\w+)""", RegexOptions.IgnoreCase);

		static bool InLiteral(string s, int i) { return s.Substring(0, i).Split('\'').Length % 2 == 0; }

		static string Jet(string s, SqliteConnection db)
		{
			// SELECT TOP n * INTO new FROM old ...: a new table with old's structure (identity included), then the rows.
			Match m = Into.Match(s);
			if (m.Success)
			{
				string create;
				using (SqliteCommand c = new SqliteCommand("select sql from sqlite_master where type='table' and name=@n collate nocase", db))
				{
					c.Parameters.AddWithValue("@n", m.Groups[3].Value);
					create = c.ExecuteScalar() as string;
				}
				if (create == null) throw new InvalidOperationException("The input table or query '" + m.Groups[3].Value + "' cannot be found.");
				create = Regex.Replace(create, @"^(\s*create\s+table\s+)(""[^""]*""|\[[^\]]*\]|\S+?)(?=\s*\()", "$1[" + m.Groups[2].Value + "]", RegexOptions.IgnoreCase);
				s = create + ";\ninsert into [" + m.Groups[2].Value + "] select top " + m.Groups[1].Value + " * from " + m.Groups[3].Value + m.Groups[4].Value;
			}
			s = DiffUnit.Replace(s, d => InLiteral(s, d.Index) ? d.Value : "DateDiff('" + d.Groups[1].Value + "'");
			// TOP n -> LIMIT n at the end of that SELECT (its closing parenthesis, UNION or the end);
			// a member of a UNION is wrapped, since SQLite takes LIMIT only after the last one.
			for (m = Top.Match(s); m.Success; m = Top.Match(s))
			{
				while (m.Success && InLiteral(s, m.Index)) m = m.NextMatch();
				if (!m.Success) break;
				int end = m.Index + m.Length, depth = 0;
				for (; end < s.Length; end++)
				{
					char ch = s[end];
					if (ch == '\'') end = s.IndexOf('\'', end + 1) < 0 ? s.Length - 1 : s.IndexOf('\'', end + 1);
					else if (ch == '(') depth++;
					else if (ch == ')' && depth-- == 0) break;
					else if (depth == 0 && !char.IsLetterOrDigit(s[end - 1]) && Union.IsMatch(s, end)) break;
				}
				string part = "select " + m.Groups[1].Value + s.Substring(m.Index + m.Length, end - m.Index - m.Length).TrimEnd() + " limit " + m.Groups[2].Value;
				if (end < s.Length && s[end] != ')' || Regex.IsMatch(s.Substring(0, m.Index), @"\bunion\s+(all\s+)?$", RegexOptions.IgnoreCase))
					part = "select * from (" + part + ")";
				s = s.Substring(0, m.Index) + part + " " + s.Substring(end);
			}
			return s;
		}
	}

	internal class OleDbDataReader
	{
		readonly List<string> names = new List<string>();
		readonly List<object[]> rows = new List<object[]>();
		int row = -1;

		// Datetime columns come back as DateTime, numbers as numbers, NULL as DBNull, as from Jet.
		internal OleDbDataReader(SqliteDataReader r)
		{
			for (int i = 0; i < r.FieldCount; i++) names.Add(r.GetName(i));
			while (r.Read())
			{
				object[] v = new object[r.FieldCount];
				for (int i = 0; i < v.Length; i++)
				{
					DateTime d;
					if (r.IsDBNull(i)) v[i] = DBNull.Value;
					else if (Regex.IsMatch(r.GetDataTypeName(i) ?? "", "date|time", RegexOptions.IgnoreCase))
						v[i] = DateTime.TryParse(r.GetString(i), out d) ? (object)d : r.GetString(i);
					else v[i] = r.GetValue(i);
				}
				rows.Add(v);
			}
		}

		public bool Read() { return ++row < rows.Count; }

		public void Close() { }

		public object this[string name]
		{
			get
			{
				int i = names.IndexOf(name);
				if (i < 0) i = names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
				if (i < 0) throw new IndexOutOfRangeException(name);
				if (row < 0 || row >= rows.Count) throw new InvalidOperationException("No data exists for the row/column.");
				return rows[row][i];
			}
		}
	}

	[SqliteFunction(Name = "DateDiff", Arguments = 3, FuncType = FunctionType.Scalar)]
	internal class JetDateDiff : SqliteFunction
	{
		// Counts day ("d") or minute ("n") boundaries from a[1] to a[2], as Access does.
		public override object Invoke(object[] a)
		{
			DateTime x, y;
			if (!DateTime.TryParse(Convert.ToString(a[1]), out x) || !DateTime.TryParse(Convert.ToString(a[2]), out y)) return null;
			return Convert.ToString(a[0]) == "n" ? y.Ticks / TimeSpan.TicksPerMinute - x.Ticks / TimeSpan.TicksPerMinute : (long)(y.Date - x.Date).TotalDays;
		}
	}
}
