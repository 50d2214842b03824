// Stand-in for SQL Server: splits T-SQL into statements and rewrites the T-SQL that SQLite lacks
// (only what the shop's SQL and LINQ to SQL's SQL Server provider send) into SQLite's dialect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    // One token: w word, i [bracketed] name, s 'string', n number, p @parameter, o symbol.
    class Tok
    {
        public string Text;
        public char Kind;
        public int Start;

        public bool Is(string word) => Kind == 'w' && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public string Name => Kind == 'i' ? Text.Substring(1, Text.Length - 2) : Text;
    }

    class TSql
    {
        readonly List<Tok> t;
        readonly Func<string, string> columnType;
        readonly IDictionary<string, object> args;

        // columnType gives the declared type of a column named in the statement (or null);
        // args are the bound parameters, keyed by lower-case name.
        public TSql(List<Tok> tokens, Func<string, string> columnType, IDictionary<string, object> args)
        {
            t = tokens;
            this.columnType = columnType;
            this.args = args;
        }

        public static List<Tok> Tokens(string s)
        {
            var list = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int start = i;
                char kind;
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && At(s, i + 1) == '-')
                {
                    i = s.IndexOf('\n', i);
                    if (i < 0) i = s.Length;
                    continue;
                }
                if (c == '/' && At(s, i + 1) == '*')
                {
                    i = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = i < 0 ? s.Length : i + 2;
                    continue;
                }
                if (c == '\'' || (c == 'N' || c == 'n') && At(s, i + 1) == '\'')
                {
                    start = i = c == '\'' ? i : i + 1;   // N'..' is the same string to SQLite
                    i = End(s, i, '\'');
                    kind = 's';
                }
                else if (c == '[') { i = End(s, i, ']'); kind = 'i'; }
                else if (char.IsDigit(c))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    kind = 'n';
                }
                else if (c == '@' || IsWord(c))
                {
                    i++;
                    while (i < s.Length && (IsWord(s[i]) || char.IsDigit(s[i]) || s[i] == '@')) i++;
                    kind = c == '@' ? 'p' : 'w';
                }
                else
                {
                    i += i + 1 < s.Length && new[] { "<=", ">=", "<>", "!=" }.Contains(s.Substring(i, 2)) ? 2 : 1;
                    kind = 'o';
                    int j = i;   // T-SQL also takes "> =" with a space for ">="
                    while (i - start == 1 && "<>!".IndexOf(c) >= 0 && j < s.Length && char.IsWhiteSpace(s[j])) j++;
                    if (j > i && At(s, j) == '=')
                    {
                        list.Add(new Tok { Text = c + "=", Kind = kind, Start = start });
                        i = j + 1;
                        continue;
                    }
                }
                list.Add(new Tok { Text = s.Substring(start, i - start), Kind = kind, Start = start });
            }
            return list;
        }

        static char At(string s, int i) => i < s.Length ? s[i] : '\0';
        static bool IsWord(char c) => char.IsLetter(c) || c == '_' || c == '#' || c > 127;

        // Index just past the closing quote; a doubled quote stays inside.
        static int End(string s, int i, char q)
        {
            for (i++; i < s.Length; i++)
            {
                if (s[i] != q) continue;
                if (At(s, i + 1) != q) return i + 1;
                i++;
            }
            return s.Length;
        }

        // T-SQL needs no ';' between statements: a new one starts at a top-level INSERT, UPDATE,
        // DELETE, CREATE, DROP or DECLARE, or at a SELECT that can't belong to the statement before it
        // (LINQ's "INSERT ... VALUES (...) SELECT CONVERT(Int,SCOPE_IDENTITY())").
        public static List<List<Tok>> Statements(List<Tok> toks)
        {
            var all = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            bool values = false;
            foreach (var k in toks)
            {
                bool split = k.Text == ";" && k.Kind == 'o';
                if (depth == 0 && k.Kind == 'w' && cur.Count > 0)
                {
                    string w = k.Text.ToUpperInvariant(), first = cur[0].Text.ToUpperInvariant();
                    var prev = cur[cur.Count - 1];
                    split = w == "INSERT" || w == "UPDATE" || w == "DELETE" || w == "CREATE" || w == "DROP" || w == "DECLARE"
                        || w == "SELECT" && !prev.Is("UNION") && !prev.Is("ALL") && !prev.Is("EXCEPT") && !prev.Is("INTERSECT")
                           && (first == "SELECT" || first == "UPDATE" || first == "DELETE" || first == "INSERT" && values);
                }
                if (split && cur.Count > 0)
                {
                    all.Add(cur);
                    cur = new List<Tok>();
                    values = false;
                }
                if (k.Text == ";" && k.Kind == 'o') continue;
                if (k.Text == "(") depth++;
                if (k.Text == ")") depth--;
                values |= k.Is("VALUES");
                cur.Add(k);
            }
            if (cur.Count > 0) all.Add(cur);
            return all;
        }

        public int Close(int open) => Close(t, open);

        static int Close(List<Tok> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Text == "(") depth++;
                if (t[i].Text == ")" && --depth == 0) return i;
            }
            throw new InvalidOperationException("Incorrect syntax: unclosed '('.");
        }

        // OUTER APPLY (SELECT items FROM ...) AS [a], as LINQ writes an aggregate over a navigation
        // (one row for each outer row): SQLite has no APPLY, so each [a].[item] becomes the scalar
        // subquery (SELECT item FROM ...) and the APPLY goes.
        public static List<Tok> Apply(List<Tok> t)
        {
            for (int i; (i = t.FindIndex(k => k.Is("APPLY"))) > 0 && t[i - 1].Is("OUTER") && t[i + 2].Is("SELECT");)
            {
                int close = Close(t, i + 1), end = close + (t[close + 1].Is("AS") ? 3 : 2);
                var sub = new TSql(t.GetRange(i + 1, close - i), null, null);
                int from = 2;
                while (!sub.t[from].Is("FROM")) from = sub.t[from].Text == "(" ? sub.Close(from) + 1 : from + 1;
                var items = sub.Parts(2, from).ToDictionary(p => sub.t[p.Item2 - 1].Name, p => sub.t.GetRange(p.Item1, p.Item2 - p.Item1
                    - (sub.t[p.Item2 - 2].Is("AS") ? 2 : 0)), StringComparer.OrdinalIgnoreCase);
                string alias = t[end - 1].Name;
                var rest = t.Take(i - 1).Concat(t.Skip(end)).ToList();
                t = new List<Tok>();
                for (int j = 0; j < rest.Count; j++)
                {
                    if (j + 2 < rest.Count && rest[j].Name.Equals(alias, StringComparison.OrdinalIgnoreCase) && rest[j + 1].Text == "."
                        && items.TryGetValue(rest[j + 2].Name, out var item))
                    {
                        t.AddRange(sub.t.Take(2).Concat(item).Concat(sub.t.Skip(from)));
                        j += 2;
                    }
                    else t.Add(rest[j]);
                }
            }
            return t;
        }

        // The comma-separated ranges of t[from, to).
        public List<(int, int)> Parts(int from, int to)
        {
            var parts = new List<(int, int)>();
            int start = from;
            for (int i = from; i < to; i++)
            {
                if (t[i].Text == "(") i = Close(i);
                else if (t[i].Text == ",")
                {
                    parts.Add((start, i));
                    start = i + 1;
                }
            }
            if (to > from) parts.Add((start, to));
            return parts;
        }

        static readonly string[] Functions = { "GETDATE", "NEWID", "SCOPE_IDENTITY", "LEN", "CHARINDEX", "DATEPART", "CONVERT", "STUFF", "DATALENGTH" };

        // SQLite text for t[i, end). A TOP of this SELECT becomes a LIMIT at the end of it.
        public string Emit(int i, int end)
        {
            var sb = new StringBuilder();
            string limit = null;
            while (i < end)
            {
                Tok k = t[i], n = i + 1 < end ? t[i + 1] : null;
                string w = k.Kind == 'w' ? k.Text.ToUpperInvariant() : null, s = k.Text;
                if ((k.Name.Equals("dbo", StringComparison.OrdinalIgnoreCase) || k.Is("INSERTED")) && n?.Text == ".")
                {
                    i += 2;
                    continue;
                }
                if (w == "TOP" && n != null && (t[i - 1].Is("SELECT") || t[i - 1].Is("DISTINCT")))
                {
                    int last = n.Text == "(" ? Close(i + 1) : i + 1;
                    limit = n.Text == "(" ? Emit(i + 2, last) : n.Text;
                    i = last + 1;
                    continue;
                }
                if (n?.Text == "(" && Functions.Contains(w))
                {
                    int close = Close(i + 1);
                    sb.Append(' ').Append(Call(w, Parts(i + 2, close)));
                    i = close + 1;
                    continue;
                }
                if (s == "(")
                {
                    int close = Close(i);
                    sb.Append(" (").Append(Scalar(i) ? Single(i + 1, close) : Emit(i + 1, close)).Append(" )");
                    i = close + 1;
                    continue;
                }
                if (k.Kind == 'p' && i > 0 && (t[i - 1].Is("FROM") || t[i - 1].Is("JOIN") || t[i - 1].Is("INTO"))) s = "[" + s + "]";   // table variable
                else if (k.Kind == 'p') s = s.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase) ? "last_insert_rowid()" : s.ToLowerInvariant();
                else if (s == "+" && k.Kind == 'o' && (IsString(i - 1, -1) || IsString(i + 1, 1))) s = "||";
                else if (w == "DELETE" && i == 0 && n != null && !n.Is("FROM")) s = "DELETE FROM";
                else if (w == "CLUSTERED" || w == "NONCLUSTERED") s = "";
                if ((k.Kind == 's' || k.Kind == 'p') && IsString(i, 0) && (Op(i - 1) || Op(i + 1)))
                    s = (Compared(i) is string type ? "tsql('" + type + "'," + s + ")" : s) + " COLLATE NOCASE";   // text compares without case
                sb.Append(' ').Append(s);
                i++;
            }
            if (limit != null) sb.Append(" LIMIT ").Append(limit);
            return sb.ToString();
        }

        string Call(string f, List<(int, int)> a)
        {
            string Arg(int x) => Emit(a[x].Item1, a[x].Item2);
            switch (f)
            {
                case "GETDATE":
                    // Whole seconds, so that the value survives datetime's 1/300 s on the wire unchanged.
                    return "strftime('%Y-%m-%d %H:%M:%S.000','now','localtime')";
                case "NEWID":
                    return "lower(hex(randomblob(4))||'-'||hex(randomblob(2))||'-'||hex(randomblob(2))||'-'||hex(randomblob(2))||'-'||hex(randomblob(6)))";
                case "SCOPE_IDENTITY":
                    return "last_insert_rowid()";
                case "LEN":
                    return "length(rtrim(" + Arg(0) + "))";
                case "STUFF":
                    return "(substr(" + Arg(0) + ",1,(" + Arg(1) + ")-1)||" + Arg(3) + "||substr(" + Arg(0) + ",(" + Arg(1) + ")+(" + Arg(2) + ")))";
                case "DATALENGTH":
                    return "(CASE typeof(" + Arg(0) + ") WHEN 'blob' THEN length(" + Arg(0) + ") ELSE 2*length(" + Arg(0) + ") END)";
                case "CHARINDEX":
                    return a.Count == 2 ? "instr(" + Arg(1) + "," + Arg(0) + ")" : throw new NotSupportedException("CHARINDEX with a start");
                case "DATEPART":
                    string part = t[a[0].Item1].Text.ToLowerInvariant();
                    string fmt = part == "year" ? "%Y" : part == "month" ? "%m" : part == "day" ? "%d" : part == "hour" ? "%H"
                        : part == "minute" ? "%M" : part == "second" ? "%S" : part == "dayofyear" ? "%j" : throw new NotSupportedException("DATEPART " + part);
                    return "CAST(strftime('" + fmt + "'," + Arg(1) + ") AS INTEGER)";
                default:
                    string x = Arg(1);
                    switch (Col.FromDecl(t[a[0].Item1].Text).Kind)
                    {
                        case 'i': return "CAST(" + x + " AS INTEGER)";
                        case 'b': return "(" + x + "<>0)";
                        case 'd': case 'f': return "CAST(" + x + " AS REAL)";
                        case 's':
                            // As T-SQL writes a GUID (upper case) and money or decimal (style 0: two or the scale's digits).
                            int len = a[1].Item2 - a[1].Item1;
                            string from = len == 1 || len == 3 && t[a[1].Item1 + 1].Text == "." ? ColumnType(a[1].Item1, 1) : null;
                            var c = Col.FromDecl(from);
                            return c?.Kind == 'g' ? "upper(" + x + ")" : c?.Kind != 'd' ? "CAST(" + x + " AS TEXT)"
                                : "printf('%." + (from.StartsWith("money", StringComparison.OrdinalIgnoreCase) ? 2 : c.Scale) + "f'," + x + ")";
                        case 't': return t[a[0].Item1].Is("date") ? "strftime('%Y-%m-%d 00:00:00.000'," + x + ")" : "(" + x + ")";
                        default: return "(" + x + ")";
                    }
            }
        }

        // Whether t[open] opens a subquery that T-SQL takes as one value (not one after IN, EXISTS, FROM, JOIN, ...).
        bool Scalar(int open)
        {
            int j = open - 1;
            while (j >= 0 && t[j].Text == "(") j--;
            return t[open + 1].Is("SELECT") && j >= 0 && !new[] { "IN", "EXISTS", "FROM", "JOIN", "APPLY", "UNION", "ALL", "AS" }.Any(t[j].Is);
        }

        // A scalar subquery t[from, close) of one item from rows: single(rows, item) is T-SQL's error 512 where there are more rows than one.
        string Single(int from, int close)
        {
            int i = from + 1, end = i;
            while (end < close && !t[end].Is("FROM")) end = t[end].Text == "(" ? Close(end) + 1 : end + 1;
            for (int j = end; j < close; j = t[j].Text == "(" ? Close(j) + 1 : j + 1)
                if (t[j].Is("UNION")) return Emit(from, close);
            if (t[i].Is("DISTINCT") || t[i].Is("TOP") || end == close || Parts(i, end).Count != 1) return Emit(from, close);
            int item = end - (t[end - 2].Is("AS") ? 2 : 0);
            return " SELECT single(COUNT(*) OVER ()," + Emit(i, item) + ")" + Emit(item, close);
        }

        // Whether the operand of '+' at t[j] (direction -1 left, +1 right) is a string, so that '+' joins strings.
        bool IsString(int j, int dir)
        {
            if (j < 0 || j >= t.Count) return false;
            if (t[j].Kind == 's') return true;
            if (t[j].Kind == 'p') return args != null && args.TryGetValue(t[j].Text.ToLowerInvariant(), out var v) && v is string;
            return Col.FromDecl(ColumnType(j, dir))?.Kind == 's';
        }

        // The declared type of the column named at t[j] (the last part of a dotted name), or null.
        string ColumnType(int j, int dir)
        {
            if (j < 0 || j >= t.Count || t[j].Kind != 'w' && t[j].Kind != 'i') return null;
            while (dir > 0 && j + 2 < t.Count && t[j + 1].Text == ".") j += 2;
            return columnType(t[j].Name);
        }

        bool Op(int o) => o >= 0 && o < t.Count && t[o].Kind == 'o' && new[] { "=", "<>", "!=", "<", ">", "<=", ">=" }.Contains(t[o].Text);

        // The type of a column other than text that t[j] is compared with (T-SQL converts a string to it), or null.
        string Compared(int j)
        {
            string type = Op(j - 1) ? ColumnType(j - 2, -1) : Op(j + 1) ? ColumnType(j + 2, 1) : null;
            char? kind = Col.FromDecl(type)?.Kind;
            return kind == 's' || kind == 'x' ? null : type;
        }

        // The declared T-SQL type of each item of the statement's select list that T-SQL types by
        // itself: CONVERT(type, ...), COUNT(...), decimal arithmetic, and SUM/MAX/MIN/AVG of a column; null for the rest.
        public string[] SelectTypes()
        {
            int i = 1;
            if (t[i].Is("DISTINCT")) i++;
            if (t[i].Is("TOP")) i = t[i + 1].Text == "(" ? Close(i + 1) + 1 : i + 2;
            int end = i;
            while (end < t.Count && !t[end].Is("FROM")) end = t[end].Text == "(" ? Close(end) + 1 : end + 1;
            return Parts(i, end).Select(p => ItemType(p.Item1, p.Item2)).ToArray();
        }

        string ItemType(int i, int end)
        {
            if (end - i > 2 && t[end - 2].Is("AS")) end -= 2;
            else if (end - i > 2 && (t[end - 1].Kind == 'w' || t[end - 1].Kind == 'i') && t[end - 2].Text == ")") end--;
            if (t[i].Text == "(" && t[i + 1].Is("SELECT"))
                return new TSql(t.GetRange(i + 1, Close(i) - i - 1), columnType, args).SelectTypes().FirstOrDefault();
            if (t[i].Text == "(" && Close(i) == end - 1) return ItemType(i + 1, end - 1);
            bool call = end - i >= 3 && t[i + 1].Text == "(";
            if (call && t[i].Is("CONVERT")) return t[i + 2].Text + (t[i + 3].Text == "(" ? string.Concat(t.GetRange(i + 3, Close(i + 3) - i - 2).Select(k => k.Text)) : "");
            if (call && t[i].Is("COUNT")) return "int";
            // Arithmetic over decimal (or money) and int columns is decimal: scale the sum of the operands' for *, 6 for /, else the largest.
            var top = new List<int>();
            for (int j = i; j < end; j = t[j].Text == "(" ? Close(j) + 1 : j + 1) top.Add(j);
            var ops = top.Where(j => t[j].Kind == 'o' && "+-*/".Contains(t[j].Text)).Select(j => t[j].Text).ToList();
            var cols = top.Where(j => (t[j].Kind == 'i' || t[j].Kind == 'w') && (j + 1 == end || t[j + 1].Text != "." && t[j + 1].Text != "("))
                .Select(j => Col.FromDecl(columnType(t[j].Name))).Where(c => c != null).ToList();
            if (ops.Count > 0 && cols.Any(c => c.Kind == 'd') && cols.All(c => c.Kind == 'd' || c.Kind == 'i'))
                return "decimal(38," + (ops.Contains("/") ? 6 : ops.Contains("*") ? cols.Sum(c => c.Scale) : cols.Max(c => c.Scale)) + ")";
            if (!call) return null;
            bool column = Close(i + 1) == end - 1 && (end - i == 4 || end - i == 6 && t[i + 3].Text == ".");
            return column && (t[i].Is("SUM") || t[i].Is("MAX") || t[i].Is("MIN") || t[i].Is("AVG")) ? columnType(t[end - 2].Name) : null;
        }
    }
}
