// SQL Server stand-in: turns the T-SQL batches the site sends into SQLite statements.
// It rewrites only what the site sends and SQLite lacks:
// statements run together, TOP at every level, the DBN CREATE TABLE / CREATE INDEX scripts,
// DateDiff, set identity_insert, select @@identity, and values written into typed columns.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStub
{
    public enum StmtKind { Sql, Query, IdentityInsert, Identity, Error, None }

    /// <summary>One statement of a batch, ready for SQLite (or handled by the session itself).</summary>
    public class Stmt
    {
        public StmtKind Kind;
        public string Sql, Table, Error;
        public bool On, ExplicitId, HasIdentity;
    }

    public class SqlError : Exception
    {
        public SqlError(string msg) : base(msg) { }
    }

    public static class TSql
    {
        static readonly CultureInfo Us = new CultureInfo("en-US"), Inv = CultureInfo.InvariantCulture;
        static readonly HashSet<string> Starts = new HashSet<string> { "select", "insert", "update", "delete", "create", "set" };
        static readonly HashSet<string> Ops = new HashSet<string> { "=", "<>", "!=", "<", ">", "<=", ">=" };

        class Node
        {
            public string T;
            public List<Node> K;
            public bool G { get { return K != null; } }
            public string L { get { return K == null ? T.ToLowerInvariant() : ""; } }
        }

        /// <summary>
        /// Splits a batch into statements and rewrites each for SQLite. Lazy: a statement is rewritten
        /// only when reached, so it sees tables made by the statements before it. columns(table) gives a
        /// table's column name -> declared type (lower case, "identity" for the identity column) or null.
        /// </summary>
        public static IEnumerable<Stmt> Rewrite(string batch, Func<string, Dictionary<string, string>> columns)
        {
            List<List<string>> parts;
            try { parts = Split(Tokens(batch)); }
            catch (SqlError e) { return new[] { Fail(e) }; }
            return parts.Select(p => { try { return One(p, columns); } catch (SqlError e) { return Fail(e); } });
        }

        static Stmt Fail(SqlError e) { return new Stmt { Kind = StmtKind.Error, Error = e.Message }; }

        static List<string> Tokens(string s)
        {
            var t = new List<string>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                int j = i + 1;
                if (c == '\'')
                {
                    while (true)
                    {
                        if (j >= n) throw new SqlError("Unclosed quotation mark after the character string '" + s.Substring(i + 1) + "'.");
                        if (s[j] != '\'') j++;
                        else if (j + 1 < n && s[j + 1] == '\'') j += 2;
                        else { j++; break; }
                    }
                }
                else if (c == '[' || c == '"')
                {
                    j = s.IndexOf(c == '[' ? ']' : '"', i + 1) + 1;
                    if (j == 0) throw new SqlError("Unclosed quotation mark after the character string '" + s.Substring(i + 1) + "'.");
                }
                else if (char.IsDigit(c)) while (j < n && (char.IsDigit(s[j]) || s[j] == '.')) j++;
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                    while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '@' || s[j] == '#' || s[j] == '$')) j++;
                else if ((c == '<' || c == '>' || c == '!') && j < n && (s[j] == '=' || (c == '<' && s[j] == '>'))) j++;
                t.Add(s.Substring(i, j - i));
                i = j;
            }
            return t;
        }

        // Statements follow each other with or without a separator: a statement keyword at depth 0
        // starts a new one (except select after union [all], and set inside an update).
        static List<List<string>> Split(List<string> t)
        {
            var res = new List<List<string>>();
            List<string> cur = null;
            int depth = 0;
            for (int i = 0; i < t.Count; i++)
            {
                string w = t[i].ToLowerInvariant();
                if (depth == 0 && cur != null && cur.Count > 0 && Starts.Contains(w))
                {
                    string prev = cur[cur.Count - 1].ToLowerInvariant();
                    bool cont = w == "select" && (prev == "all" || prev == "union")
                        || w == "set" && !(i + 1 < t.Count && t[i + 1].ToLowerInvariant() == "identity_insert");
                    if (!cont) cur = null;
                }
                if (w == ";" && depth == 0) { cur = null; continue; }
                if (cur == null) { cur = new List<string>(); res.Add(cur); }
                if (w == "(") depth++;
                else if (w == ")" && --depth < 0) throw new SqlError("Incorrect syntax near ')'.");
                cur.Add(t[i]);
            }
            if (depth != 0) throw new SqlError("Incorrect syntax near '" + t[t.Count - 1] + "'.");
            return res;
        }

        static List<Node> Tree(List<string> t, ref int i)
        {
            var l = new List<Node>();
            while (i < t.Count)
            {
                string s = t[i++];
                if (s == "(") l.Add(new Node { K = Tree(t, ref i) });
                else if (s == ")") break;
                else l.Add(new Node { T = s });
            }
            return l;
        }

        static string Out(List<Node> l)
        {
            var sb = new StringBuilder();
            foreach (var n in l)
            {
                if (sb.Length > 0) sb.Append(' ');
                sb.Append(n.G ? "(" + Out(n.K) + ")" : n.T);
            }
            return sb.ToString();
        }

        static string Name(string s)
        {
            return s.Length > 1 && (s[0] == '[' || s[0] == '"') ? s.Substring(1, s.Length - 2) : s;
        }

        static bool IsStr(Node n) { return !n.G && n.T[0] == '\''; }

        // The items of a comma list.
        static List<List<Node>> Items(List<Node> l)
        {
            var res = new List<List<Node>> { new List<Node>() };
            foreach (var n in l)
                if (!n.G && n.T == ",") res.Add(new List<Node>());
                else res[res.Count - 1].Add(n);
            return res;
        }

        static Stmt One(List<string> st, Func<string, Dictionary<string, string>> cols)
        {
            for (int i = 0; i + 1 < st.Count; i++)
                if (Name(st[i]).ToLowerInvariant() == "dbo" && st[i + 1] == ".") st.RemoveRange(i--, 2);
            string w0 = st[0].ToLowerInvariant(), w1 = st.Count > 1 ? st[1].ToLowerInvariant() : "";
            if (w0 == "set")
            {
                if (w1 == "identity_insert" && st.Count == 4)
                    return new Stmt { Kind = StmtKind.IdentityInsert, Table = Name(st[2]), On = st[3].ToLowerInvariant() == "on" };
                return new Stmt { Kind = StmtKind.None };
            }
            if (w0 == "select" && w1 == "@@identity" && st.Count == 2) return new Stmt { Kind = StmtKind.Identity };
            int p = 0;
            var tree = Tree(st, ref p);
            if (w0 == "create") return Create(tree);
            // Declared types of the columns of every table the statement names.
            var types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var s in st)
            {
                if (!(char.IsLetter(s[0]) || s[0] == '[' || s[0] == '_')) continue;
                var m = cols(Name(s));
                if (m != null) foreach (var kv in m) if (!types.ContainsKey(kv.Key)) types[kv.Key] = kv.Value;
            }
            var stmt = new Stmt { Kind = w0 == "select" ? StmtKind.Query : StmtKind.Sql };
            if (w0 == "insert") Insert(tree, stmt, cols);
            Walk(tree, types, w0 == "update");
            stmt.Sql = Out(tree);
            return stmt;
        }

        static void Walk(List<Node> l, Dictionary<string, string> types, bool update)
        {
            foreach (var n in l) if (n.G) Walk(n.K, types, false);
            bool assign = false;
            for (int i = 0; i < l.Count; i++)
            {
                string w = l[i].L;
                if (update && w == "set") assign = true;
                else if (w == "where") assign = false;
                bool group = i + 1 < l.Count && l[i + 1].G;
                if (w == "in" && group && l[i + 1].K.Count == 0) throw new SqlError("Incorrect syntax near ')'.");
                // DateDiff("d", a, b): the date part becomes a string for the DateDiff function.
                if (w == "datediff" && group && l[i + 1].K.Count > 0 && !l[i + 1].K[0].G)
                    l[i + 1].K[0].T = "'" + Name(l[i + 1].K[0].T).ToLowerInvariant() + "'";
                string type;
                if (Ops.Contains(w) && i > 0 && i + 1 < l.Count && !l[i - 1].G && IsStr(l[i + 1])
                    && types.TryGetValue(Name(l[i - 1].T), out type))
                    l[i + 1].T = Convert(type, l[i + 1].T, assign, w);
            }
            Top(l);
        }

        // select top N ... -> select ... limit N; a part of a union with TOP is wrapped in
        // select * from (...), since SQLite takes LIMIT only at the end of a compound select.
        static void Top(List<Node> l)
        {
            var parts = new List<List<Node>> { new List<Node>() };
            var seps = new List<List<Node>>();
            for (int i = 0; i < l.Count; i++)
            {
                if (l[i].L == "union")
                {
                    var sep = new List<Node> { l[i] };
                    if (i + 1 < l.Count && l[i + 1].L == "all") sep.Add(l[++i]);
                    seps.Add(sep);
                    parts.Add(new List<Node>());
                }
                else parts[parts.Count - 1].Add(l[i]);
            }
            bool changed = false;
            for (int k = 0; k < parts.Count; k++)
            {
                var p = parts[k];
                if (p.Count < 3 || p[0].L != "select" || p[1].L != "top") continue;
                var n = p[2];
                p.RemoveRange(1, 2);
                p.Add(new Node { T = "limit" });
                p.Add(new Node { T = n.G ? Out(n.K) : n.T });
                if (parts.Count > 1)
                    parts[k] = new List<Node> { new Node { T = "select" }, new Node { T = "*" }, new Node { T = "from" }, new Node { K = p } };
                changed = true;
            }
            if (!changed) return;
            l.Clear();
            for (int k = 0; k < parts.Count; k++)
            {
                if (k > 0) l.AddRange(seps[k - 1]);
                l.AddRange(parts[k]);
            }
        }

        // insert into T (cols) values (vals): each quoted value converted to its column's type.
        static void Insert(List<Node> l, Stmt stmt, Func<string, Dictionary<string, string>> cols)
        {
            int i = l.Count > 1 && l[1].L == "into" ? 2 : 1;
            if (i >= l.Count || l[i].G) return;
            stmt.Table = Name(l[i].T);
            var m = cols(stmt.Table);
            if (m == null) return;
            stmt.HasIdentity = m.ContainsValue("identity");
            if (i + 3 >= l.Count || !l[i + 1].G || l[i + 2].L != "values" || !l[i + 3].G) return;
            var names = Items(l[i + 1].K);
            var vals = Items(l[i + 3].K);
            if (names.Count != vals.Count)
                throw new SqlError("There are " + (names.Count > vals.Count ? "more" : "fewer")
                    + " columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement.");
            for (int k = 0; k < names.Count; k++)
            {
                string type;
                if (names[k].Count != 1 || !m.TryGetValue(Name(names[k][0].T), out type)) continue;
                if (type == "identity") stmt.ExplicitId = true;
                if (vals[k].Count == 1 && IsStr(vals[k][0])) vals[k][0].T = Convert(type, vals[k][0].T, true, "=");
            }
        }

        static bool IsNumber(string type)
        {
            return type == "identity" || type.StartsWith("int") || type.StartsWith("decimal") || type.StartsWith("float");
        }

        // A quoted value written into (or compared with) a column of the given declared type,
        // converted as SQL Server does: '' is 0 or 1900-01-01, dates are stored as yyyy-MM-dd HH:mm:ss.fff.
        static string Convert(string type, string lit, bool assign, string op)
        {
            string v = lit.Substring(1, lit.Length - 2).Replace("''", "'");
            if (type.StartsWith("datetime")) return "'" + ToDate(v) + "'";
            if (IsNumber(type))
            {
                // '' is 0 for int and float; a decimal (and any other text) is refused, as SQL Server does.
                v = v.Trim();
                bool whole = type.StartsWith("int"), fl = type.StartsWith("float");
                long n;
                decimal d;
                if (v == "" && (whole || fl)) return "0";
                if (whole && long.TryParse(v, NumberStyles.Integer, Inv, out n)) return n.ToString(Inv);
                if (!whole && decimal.TryParse(v, NumberStyles.Float, Inv, out d)) return d.ToString(Inv);
                if (whole) throw new SqlError("Conversion failed when converting the nvarchar value '" + v + "' to data type int.");
                throw new SqlError("Error converting data type nvarchar to " + (fl ? "float." : "numeric."));
            }
            if (assign)
            {
                int open = type.IndexOf('('), len;
                if (open > 0 && int.TryParse(type.Substring(open + 1).TrimEnd(')'), out len) && v.Length > len)
                    throw new SqlError("String or binary data would be truncated.");
                return lit;
            }
            // Comparisons ignore trailing spaces, as SQL Server pads the shorter side.
            return op == "=" || op == "<>" || op == "!=" ? "'" + v.TrimEnd(' ').Replace("'", "''") + "'" : lit;
        }

        /// <summary>Reads a date as SQL Server does with us_english (m/d/y; y first when the year leads).</summary>
        public static DateTime ParseDate(string v)
        {
            v = v.Trim();
            if (v == "") return new DateTime(1900, 1, 1);
            DateTime d;
            if (DateTime.TryParse(v, Us, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
            throw new SqlError("Conversion failed when converting date and/or time from character string.");
        }

        public static string ToDate(string v) { return ParseDate(v).ToString("yyyy-MM-dd HH:mm:ss.fff", Inv); }

        // The DBN scripts: [dbo]. and ON [PRIMARY] / TEXTIMAGE_ON dropped, identity -> INTEGER PRIMARY KEY
        // AUTOINCREMENT (ids never reused), the CI collation -> NOCASE, index names made per table.
        static Stmt Create(List<Node> l)
        {
            if (l.Count > 3 && l[1].L == "table" && l[3].G)
            {
                var defs = new List<string>();
                foreach (var d in Items(l[3].K))
                {
                    if (d.Count < 2) throw new SqlError("Incorrect syntax near ','.");
                    string type = Name(d[1].T).ToLowerInvariant();
                    int j = 2;
                    if (j < d.Count && d[j].G) type += "(" + string.Join(",", d[j++].K.Where(x => x.T != ",").Select(x => x.L)) + ")";
                    bool ident = false, notNull = false;
                    for (; j < d.Count; j++)
                    {
                        if (d[j].L == "identity") ident = true;
                        else if (d[j].L == "not") notNull = true;
                    }
                    bool text = type.Contains("char") || type.Contains("text");
                    defs.Add(d[0].T + " " + (ident ? "INTEGER PRIMARY KEY AUTOINCREMENT" : type + (text ? " COLLATE NOCASE" : ""))
                        + (notNull ? " NOT NULL" : ""));
                }
                return new Stmt { Kind = StmtKind.Sql, Sql = "CREATE TABLE " + l[2].T + " (" + string.Join(", ", defs) + ")" };
            }
            int i = l.Count > 1 && l[1].L == "clustered" ? 2 : 1;
            if (i + 4 < l.Count && l[i].L == "index" && l[i + 2].L == "on" && l[i + 4].G)
            {
                string table = Name(l[i + 3].T);
                return new Stmt { Kind = StmtKind.Sql, Sql = "CREATE INDEX [" + table + "__" + Name(l[i + 1].T)
                    + "] ON [" + table + "] (" + Out(l[i + 4].K) + ")" };
            }
            throw new SqlError("Incorrect syntax near 'create'.");
        }
    }
}
