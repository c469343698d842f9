// SQL Server stand-in: a small TDS 7.4 listener on 127.0.0.1 for the managed System.Data.SqlClient,
// running the site's T-SQL (rewritten by TSql) on SQLite, one file <dataDir>/<database>.db per database.
// Usage: mono SqlServerStub.exe <port> <dataDir>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var s = new Server(int.Parse(args[0]), args[1]);
            Console.WriteLine("listening on 127.0.0.1:" + s.Port);
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public class Server
    {
        readonly TcpListener listener;
        readonly string dir;
        public readonly int Port;

        static Server() { SqliteFunction.RegisterFunction(typeof(DateDiffFunction)); }

        /// <summary>Starts listening.</summary>
        public Server(int port, string dataDir)
        {
            dir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(dir);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        void Accept()
        {
            while (true)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); }
                catch { return; }
                new Thread(new Session(c, dir).Run) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>DateDiff(part, a, b) counting day ('d') or minute ('n') boundaries, as SQL Server does.</summary>
    [SqliteFunction(Name = "DateDiff", Arguments = 3, FuncType = FunctionType.Scalar)]
    public class DateDiffFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[1] == null || a[1] is DBNull || a[2] == null || a[2] is DBNull) return null;
            DateTime x = TSql.ParseDate(a[1].ToString()), y = TSql.ParseDate(a[2].ToString());
            switch (a[0].ToString())
            {
                case "d": return (long)(y.Date - x.Date).TotalDays;
                case "n": return y.Ticks / TimeSpan.TicksPerMinute - x.Ticks / TimeSpan.TicksPerMinute;
            }
            throw new ArgumentException("DateDiff: unknown date part " + a[0]);
        }
    }

    /// <summary>Writes TDS tokens (little-endian).</summary>
    class Tds
    {
        public readonly MemoryStream M = new MemoryStream();
        readonly BinaryWriter w;
        public Tds() { w = new BinaryWriter(M); }
        public void U8(int v) { w.Write((byte)v); }
        public void U16(int v) { w.Write((ushort)v); }
        public void I32(int v) { w.Write(v); }
        public void U64(ulong v) { w.Write(v); }
        public void Bytes(byte[] b) { w.Write(b); }
        public void BStr(string s) { U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public void EnvChange(int type, byte[] body)
        {
            U8(0xE3); U16(body.Length + 1); U8(type); Bytes(body);
        }

        public void Done(int token, int status, int cmd, long count)
        {
            U8(token); U16(status); U16(cmd); U64((ulong)count);
        }

        public void Error(string msg)
        {
            const string server = "QuaroLin";
            U8(0xAA); U16(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            I32(50000); U8(1); U8(16);
            U16(msg.Length); Bytes(Encoding.Unicode.GetBytes(msg));
            BStr(server); BStr(""); I32(1);
        }
    }

    /// <summary>A result column as sent: TDS type, length, precision/scale.</summary>
    class Col
    {
        public string Name;
        public byte Type;   // 0x26 INTN, 0x6A DECIMALN, 0x6C NUMERICN, 0x6D FLTN, 0x6F DATETIMN, 0xE7 NVARCHAR
        public int Len;     // INTN 4/8; DECIMALN bytes; NVARCHAR max bytes (0xFFFF = max)
        public byte Prec, Scale;

        public static Col From(string name, string decl, List<object[]> rows, int i)
        {
            var c = new Col { Name = name };
            string d = (decl ?? "").ToLowerInvariant();
            int open = d.IndexOf('(');
            string[] args = open > 0 ? d.Substring(open + 1).TrimEnd(')').Split(',') : new string[0];
            if (d == "integer" || d.StartsWith("decimal"))
                c.SetDecimal(args.Length > 0 ? byte.Parse(args[0]) : (byte)18, args.Length > 1 ? byte.Parse(args[1]) : (byte)0);
            else if (d.StartsWith("int")) { c.Type = 0x26; c.Len = 4; }
            else if (d.StartsWith("float")) { c.Type = 0x6D; c.Len = 8; }
            else if (d.StartsWith("datetime")) { c.Type = 0x6F; c.Len = 8; }
            else if (d.Contains("char") || d.Contains("text"))
            {
                int n;
                c.Type = 0xE7;
                c.Len = args.Length == 1 && int.TryParse(args[0], out n) && n <= 4000 ? n * 2 : 0xFFFF;
            }
            else
            {
                // An expression (count(*) as c): typed from its values.
                var v = rows.Select(r => r[i]).FirstOrDefault(x => x != null && !(x is DBNull));
                if (v is long)
                {
                    c.Type = 0x26;
                    c.Len = rows.All(r => !(r[i] is long) || (long)r[i] >= int.MinValue && (long)r[i] <= int.MaxValue) ? 4 : 8;
                }
                else if (v is double) { c.Type = 0x6D; c.Len = 8; }
                else { c.Type = 0xE7; c.Len = 0xFFFF; }
            }
            return c;
        }

        public void SetDecimal(byte prec, byte scale)
        {
            Type = 0x6A; Prec = prec; Scale = scale;
            Len = prec <= 9 ? 5 : prec <= 19 ? 9 : prec <= 28 ? 13 : 17;
        }

        public void Meta(Tds t)
        {
            t.I32(0); t.U16(1); t.U8(Type);
            if (Type == 0xE7) { t.U16(Len); t.Bytes(Tds.Collation); }
            else
            {
                t.U8(Len);
                if (Type == 0x6A || Type == 0x6C) { t.U8(Prec); t.U8(Scale); }
            }
            t.BStr(Name);
        }

        public void Value(Tds t, object v)
        {
            try { v = v == null || v is DBNull ? null : Convert(v); }
            catch (Exception) { v = null; }
            if (Type == 0xE7)
            {
                if (v == null) { if (Len == 0xFFFF) t.U64(ulong.MaxValue); else t.U16(0xFFFF); return; }
                var b = Encoding.Unicode.GetBytes((string)v);
                if (Len != 0xFFFF) { t.U16(b.Length); t.Bytes(b); return; }
                t.U64((ulong)b.Length);
                if (b.Length > 0) { t.I32(b.Length); t.Bytes(b); }
                t.I32(0);
                return;
            }
            if (v == null) { t.U8(0); return; }
            t.U8(Len);
            switch (Type)
            {
                case 0x26: if (Len == 4) t.I32((int)(long)v); else t.U64((ulong)(long)v); break;
                case 0x6D: t.Bytes(BitConverter.GetBytes((double)v)); break;
                case 0x6F:
                    var dt = (DateTime)v;
                    long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                    int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    t.I32(days); t.I32((int)ticks);
                    break;
                default:
                    decimal m = (decimal)v;
                    for (int s = 0; s < Scale; s++) m *= 10;
                    var bits = decimal.GetBits(Math.Round(m));
                    t.U8(m < 0 ? 0 : 1);
                    for (int k = 0; k < (Len - 1) / 4; k++) t.I32(k < 3 ? bits[k] : 0);
                    break;
            }
        }

        object Convert(object v)
        {
            var inv = CultureInfo.InvariantCulture;
            switch (Type)
            {
                case 0xE7: return v is string ? v : v is DateTime ? ((DateTime)v).ToString(inv) : System.Convert.ToString(v, inv);
                case 0x26: var n = System.Convert.ToInt64(v, inv); if (Len == 4) checked { n = (int)n; } return n;
                case 0x6D: return System.Convert.ToDouble(v, inv);
                case 0x6F: return v is DateTime ? v : TSql.ParseDate(v.ToString());
                default: return System.Convert.ToDecimal(v, inv);
            }
        }
    }

    /// <summary>One client connection: its own SQLite connection and session state.</summary>
    class Session
    {
        readonly TcpClient client;
        readonly string dir;
        Stream net;
        SqliteConnection db;
        int packetSize = 4096;
        byte packetId;
        readonly HashSet<string> identityInsert = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        decimal? lastIdentity;
        readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        long schemaVersion = -1;
        bool schemaChecked;
        long Count;   // rows of the last statement

        public Session(TcpClient c, string dataDir) { client = c; dir = dataDir; }

        public void Run()
        {
            try
            {
                client.NoDelay = true;
                net = client.GetStream();
                byte type, status;
                byte[] msg;
                while ((msg = Read(out type, out status)) != null) Handle(type, status, msg);
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is SocketException || e is ObjectDisposedException)) Console.Error.WriteLine("SqlServerStub: " + e);
            }
            finally
            {
                client.Close();
                if (db != null) db.Dispose();
            }
        }

        // A whole message: its packets up to the one with the end-of-message bit.
        byte[] Read(out byte type, out byte status)
        {
            var ms = new MemoryStream();
            type = status = 0;
            for (bool first = true; ; first = false)
            {
                var h = ReadN(8);
                if (h == null) return null;
                if (first) { type = h[0]; status = h[1]; }
                var p = ReadN(((h[2] << 8) | h[3]) - 8);
                if (p == null) return null;
                ms.Write(p, 0, p.Length);
                if ((h[1] & 1) != 0) return ms.ToArray();
            }
        }

        byte[] ReadN(int n)
        {
            var b = new byte[n];
            for (int o = 0, r; o < n; o += r)
                if ((r = net.Read(b, o, n - o)) <= 0) return null;
            return b;
        }

        // The response, split into packets of the negotiated size, written at once.
        void Send(Tds t)
        {
            var data = t.M.ToArray();
            var o = new MemoryStream();
            int max = packetSize - 8, i = 0;
            do
            {
                int n = Math.Min(max, data.Length - i);
                o.Write(new byte[] { 4, (byte)(i + n >= data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 51, ++packetId, 0 }, 0, 8);
                o.Write(data, i, n);
                i += n;
            } while (i < data.Length);
            net.Write(o.GetBuffer(), 0, (int)o.Length);
        }

        void Handle(byte type, byte status, byte[] m)
        {
            var t = new Tds();
            if ((status & 0x18) != 0)
            {
                // RESETCONNECTION: a pooled connection taken again.
                identityInsert.Clear();
                lastIdentity = null;
                t.EnvChange(18, new byte[] { 0, 0 });
            }
            try
            {
                switch (type)
                {
                    case 0x12: PreLogin(t); break;
                    case 0x10: Login(m, t); break;
                    case 0x01:
                        int h = BitConverter.ToInt32(m, 0);
                        Exec(Encoding.Unicode.GetString(m, h, m.Length - h), null, t, false);
                        break;
                    case 0x03: Rpc(m, t); break;
                    case 0x06: t.Done(0xFD, 0x20, 0, 0); break;
                    default: throw new NotSupportedException("Request type " + type + " is not supported.");
                }
            }
            catch (Exception e) when (!(e is IOException))
            {
                t.Error(e.Message);
                t.Done(0xFD, 2, 0, 0);
            }
            Send(t);
        }

        void PreLogin(Tds t)
        {
            // VERSION, ENCRYPTION (NOT_SUP), INSTOPT, MARS; then the terminator.
            byte[][] opts = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            byte[] ids = { 0, 1, 2, 4 };
            int off = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                t.U8(ids[i]); t.U8(off >> 8); t.U8(off); t.U8(0); t.U8(opts[i].Length);
                off += opts[i].Length;
            }
            t.U8(0xFF);
            foreach (var o in opts) t.Bytes(o);
        }

        void Login(byte[] m, Tds t)
        {
            int size = BitConverter.ToInt32(m, 8);
            int ib = BitConverter.ToUInt16(m, 68), cch = BitConverter.ToUInt16(m, 70);
            string name = cch > 0 ? Encoding.Unicode.GetString(m, ib, cch * 2) : "master";
            packetSize = Math.Max(512, Math.Min(32767, size > 0 ? size : 4096));
            // WAL: readers and writers of the other sessions don't block each other; a busy database is retried.
            db = new SqliteConnection("Data Source=" + Path.Combine(dir, name + ".db") + ";Version=3;Journal Mode=WAL;Synchronous=Normal;Default Timeout=30");
            db.Open();

            var env = new Tds();
            env.BStr(name); env.BStr("master");
            t.EnvChange(1, env.M.ToArray());
            t.EnvChange(7, new byte[] { 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0 });
            var ack = new Tds();
            ack.U8(1); ack.Bytes(new byte[] { 0x74, 0, 0, 4 }); ack.BStr("Microsoft SQL Server"); ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            t.U8(0xAD); t.U16((int)ack.M.Length); t.Bytes(ack.M.ToArray());
            env = new Tds();
            env.BStr(packetSize.ToString()); env.BStr("4096");
            t.EnvChange(4, env.M.ToArray());
            t.Done(0xFD, 0, 0, 0);
        }

        // RPC: only sp_executesql (id 10): statement, parameter declarations, then the parameters.
        void Rpc(byte[] m, Tds t)
        {
            int o = BitConverter.ToInt32(m, 0);
            int nameLen = BitConverter.ToUInt16(m, o); o += 2;
            int proc = -1;
            if (nameLen == 0xFFFF) { proc = BitConverter.ToUInt16(m, o); o += 2; }
            else { if (Encoding.Unicode.GetString(m, o, nameLen * 2).ToLowerInvariant() == "sp_executesql") proc = 10; o += nameLen * 2; }
            o += 2;
            var ps = new List<KeyValuePair<string, object>>();
            while (o < m.Length && m[o] != 0x80 && m[o] != 0xFF) ps.Add(Param(m, ref o));
            if (proc != 10 || ps.Count < 1)
            {
                t.Error("Could not find stored procedure.");
                t.Done(0xFE, 2, 0, 0);
                return;
            }
            Exec((string)ps[0].Value, ps.Skip(2).ToList(), t, true);
        }

        static KeyValuePair<string, object> Param(byte[] m, ref int o)
        {
            int nl = m[o++];
            string name = Encoding.Unicode.GetString(m, o, nl * 2);
            o += nl * 2 + 1;
            byte type = m[o++];
            object v;
            switch (type)
            {
                case 0xE7: case 0xEF:   // NVARCHAR / NCHAR (0xFFFF: max, sent as PLP chunks)
                    int max = BitConverter.ToUInt16(m, o); o += 2 + 5;
                    if (max != 0xFFFF)
                    {
                        int len = BitConverter.ToUInt16(m, o); o += 2;
                        v = len == 0xFFFF ? null : Encoding.Unicode.GetString(m, o, len);
                        if (v != null) o += len;
                        break;
                    }
                    ulong total = BitConverter.ToUInt64(m, o); o += 8;
                    if (total == ulong.MaxValue) { v = null; break; }
                    var sb = new MemoryStream();
                    for (int n; (n = BitConverter.ToInt32(m, o)) != 0; o += n) { o += 4; sb.Write(m, o, n); }
                    o += 4;
                    v = Encoding.Unicode.GetString(sb.ToArray());
                    break;
                case 0x63:              // NTEXT (a long statement)
                    o += 4 + 5;
                    int tl = BitConverter.ToInt32(m, o); o += 4;
                    v = tl < 0 ? null : Encoding.Unicode.GetString(m, o, tl);
                    if (tl > 0) o += tl;
                    break;
                case 0x26:              // INTN
                    o++;
                    int il = m[o++];
                    v = il == 0 ? null : il == 1 ? m[o] : il == 2 ? BitConverter.ToInt16(m, o) : il == 4 ? BitConverter.ToInt32(m, o) : (object)BitConverter.ToInt64(m, o);
                    o += il;
                    break;
                default: throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
            return new KeyValuePair<string, object>(name, v);
        }

        // Runs each statement of the batch; an error ends only its own statement, as on SQL Server.
        void Exec(string text, List<KeyValuePair<string, object>> ps, Tds t, bool rpc)
        {
            int done = rpc ? 0xFF : 0xFD;
            var stmts = TSql.Rewrite(text, Columns).GetEnumerator();
            bool any = false, more;
            schemaChecked = false;
            for (more = stmts.MoveNext(); more; )
            {
                var s = stmts.Current;
                var r = new Tds();
                int status = Run(s, ps, r);
                schemaChecked = false;
                more = stmts.MoveNext();
                t.Bytes(r.M.ToArray());
                t.Done(done, status | (more || rpc ? 1 : 0), s.Kind == StmtKind.Query || s.Kind == StmtKind.Identity ? 0xC1 : 0, Count);
                any = true;
            }
            if (!any) t.Done(done, rpc ? 1 : 0, 0, 0);
            if (rpc) { t.U8(0x79); t.I32(0); t.Done(0xFE, 0, 0, 0); }
        }

        // One statement: its tokens into r; returns the DONE status bits (0x10 count, 0x02 error).
        int Run(Stmt s, List<KeyValuePair<string, object>> ps, Tds r)
        {
            Count = 0;
            try
            {
                switch (s.Kind)
                {
                    case StmtKind.Error: throw new SqlError(s.Error);
                    case StmtKind.None: return 0;
                    case StmtKind.IdentityInsert:
                        if (Columns(s.Table) == null) throw new SqlError("Invalid object name '" + s.Table + "'.");
                        if (s.On) identityInsert.Add(s.Table); else identityInsert.Remove(s.Table);
                        return 0;
                    case StmtKind.Identity:
                        var c = new Col { Name = "" };
                        c.SetDecimal(38, 0);
                        c.Type = 0x6C;
                        r.U8(0x81); r.U16(1); c.Meta(r);
                        r.U8(0xD1); c.Value(r, lastIdentity);
                        Count = 1;
                        return 0x10;
                }
                if (s.ExplicitId && !identityInsert.Contains(s.Table))
                    throw new SqlError("Cannot insert explicit value for identity column in table '" + s.Table + "' when IDENTITY_INSERT is set to OFF.");
                using (var cmd = new SqliteCommand(s.Sql, db))
                {
                    if (ps != null)
                        foreach (var p in ps)
                            if (s.Sql.IndexOf(p.Key, StringComparison.OrdinalIgnoreCase) >= 0) cmd.Parameters.AddWithValue(p.Key, p.Value);
                    if (s.Kind == StmtKind.Query) return Query(cmd, r);
                    Count = cmd.ExecuteNonQuery();
                    string w = s.Sql.Substring(0, 6).ToLowerInvariant();
                    if (w == "insert")
                    {
                        lastIdentity = null;
                        if (s.HasIdentity)
                            using (var id = new SqliteCommand("select last_insert_rowid()", db)) lastIdentity = (long)id.ExecuteScalar();
                    }
                    return w == "insert" || w == "update" || w == "delete" ? 0x10 : 0;
                }
            }
            catch (SqlError e)
            {
                Fail(r, e.Message);
            }
            catch (SqliteException e)
            {
                Fail(r, e.Message.Split('\n').Last().Trim());
            }
            return 2;
        }

        // A failed statement sends only its error (nothing it had written before).
        void Fail(Tds r, string msg)
        {
            r.M.SetLength(0);
            r.Error(msg);
            Count = 0;
        }

        // Reads the whole result first (no lock is held while the client reads), then sends it.
        int Query(SqliteCommand cmd, Tds r)
        {
            var rows = new List<object[]>();
            string[] names, decls;
            using (var rd = cmd.ExecuteReader())
            {
                names = Enumerable.Range(0, rd.FieldCount).Select(rd.GetName).ToArray();
                decls = Enumerable.Range(0, rd.FieldCount).Select(rd.GetDataTypeName).ToArray();
                while (rd.Read())
                {
                    var row = new object[rd.FieldCount];
                    for (int i = 0; i < row.Length; i++)
                    {
                        try { row[i] = rd.IsDBNull(i) ? null : rd.GetValue(i); }
                        catch (FormatException) { row[i] = null; }
                    }
                    rows.Add(row);
                }
            }
            var cols = names.Select((n, i) => Col.From(n, decls[i], rows, i)).ToList();
            r.U8(0x81); r.U16(cols.Count);
            foreach (var c in cols) c.Meta(r);
            foreach (var row in rows)
            {
                r.U8(0xD1);
                for (int i = 0; i < cols.Count; i++) cols[i].Value(r, row[i]);
            }
            Count = rows.Count;
            return 0x10;
        }

        // Column name -> declared type of a table ("identity" for the INTEGER PRIMARY KEY), or null.
        // Read once; read again when the schema changed (checked at most once per statement).
        Dictionary<string, string> Columns(string table)
        {
            Dictionary<string, string> m;
            if (tables.TryGetValue(table, out m) || schemaChecked) return m;
            schemaChecked = true;
            long v;
            using (var c = new SqliteCommand("PRAGMA schema_version", db)) v = (long)c.ExecuteScalar();
            if (v == schemaVersion) return null;
            schemaVersion = v;
            tables.Clear();
            var names = new List<string>();
            using (var c = new SqliteCommand("select name from sqlite_master where type='table'", db))
            using (var rd = c.ExecuteReader())
                while (rd.Read()) names.Add(rd.GetString(0));
            foreach (var n in names)
            {
                m = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                using (var c = new SqliteCommand("PRAGMA table_info([" + n + "])", db))
                using (var rd = c.ExecuteReader())
                    while (rd.Read())
                    {
                        string type = rd.GetString(2).ToLowerInvariant();
                        m[rd.GetString(1)] = type == "integer" && rd.GetInt64(5) > 0 ? "identity" : type;
                    }
                tables[n] = m;
            }
            return tables.TryGetValue(table, out m) ? m : null;
        }
    }
}
