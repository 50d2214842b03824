// Stand-in for SQL Server: one catalog (database) is one SQLite file, made on first use from the
// catalog's T-SQL script; runs T-SQL batches and the script's stored procedures on it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    // tsql(type, value): the value as a column of that T-SQL type stores it (Col.Store), for the
    // conversion triggers of each table and for strings compared with a typed column; T-SQL's error
    // where it doesn't convert (an Exception returned is an SQLite error).
    [SqliteFunction(Name = "tsql", Arguments = 2, FuncType = FunctionType.Scalar)]
    class StoreFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            var c = Col.FromDecl((string)a[0]);
            return a[1] is DBNull ? null : c.Store(a[1]) ?? new InvalidCastException(c.Kind == 'g' ? "Conversion failed when converting from a character string to uniqueidentifier."
                : c.Kind == 't' ? "Conversion failed when converting date and/or time from character string."
                : c.Kind == 'd' ? "Error converting data type nvarchar to numeric."
                : "Conversion failed when converting the nvarchar value '" + a[1] + "' to data type " + a[0] + ".");
        }
    }

    // single(rows, value): the value of a scalar subquery, or T-SQL's error 512 where it has more rows than one.
    [SqliteFunction(Name = "single", Arguments = 2, FuncType = FunctionType.Scalar)]
    class SingleFunction : SqliteFunction
    {
        public override object Invoke(object[] a) => (long)a[0] <= 1 ? a[1] : new InvalidOperationException("Subquery returned more than 1 value. This is not permitted "
            + "when the subquery follows =, !=, <, <= , >, >= or when the subquery is used as an expression.");
    }

    class Catalog
    {
        static Catalog()
        {
            SqliteFunction.RegisterFunction(typeof(StoreFunction));
            SqliteFunction.RegisterFunction(typeof(SingleFunction));
        }

        readonly string file;
        readonly Dictionary<string, (string[] Params, string Body)> procedures = new Dictionary<string, (string[], string)>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, Dictionary<string, string>> columns;   // table or view -> column -> declared type

        public Catalog(string name, string dataFolder, string[] scriptFolders)
        {
            string script = scriptFolders.Select(f => Path.Combine(f, name + ".sql")).FirstOrDefault(File.Exists)
                ?? throw new InvalidOperationException("Cannot open database \"" + name + "\": there is no " + name + ".sql.");
            file = Path.Combine(dataFolder, name + ".db");
            bool create = !File.Exists(file);
            string current = "";
            try
            {
                using (var db = Open())
                {
                    if (create) Exec(db, "PRAGMA journal_mode=WAL");
                    using (var tx = db.BeginTransaction())
                    {
                        foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                        {
                            current = batch.Trim();
                            var toks = TSql.Tokens(batch);
                            // Procedure bodies are kept as text and tokenized only when called, so
                            // a syntax error in one shows at the call; SQL Server rejects it at
                            // CREATE PROCEDURE.
                            if (toks.Count > 1 && toks[0].Is("CREATE") && (toks[1].Is("PROC") || toks[1].Is("PROCEDURE"))) AddProcedure(batch, toks);
                            else if (create && toks.Count > 0)
                            {
                                LoadColumns(db);
                                Run(db, toks, null, null);
                            }
                        }
                        tx.Commit();
                    }
                    LoadColumns(db);
                }
            }
            catch (Exception e)
            {
                if (create) File.Delete(file);
                throw new InvalidOperationException(name + ".sql: " + e.Message + " In: " + (current.Length > 300 ? current.Substring(0, 300) + "..." : current));
            }
        }

        public SqliteConnection Open()
        {
            var db = new SqliteConnection("Data Source=" + file);
            db.Open();
            Exec(db, "PRAGMA busy_timeout=30000");
            return db;
        }

        // CREATE PROC[EDURE] name @a type [= default] [OUTPUT], ... AS [BEGIN] body [END]
        void AddProcedure(string batch, List<Tok> toks)
        {
            int at = toks.FindIndex(k => k.Is("AS"));
            int first = toks.FindIndex(k => k.Kind == 'p' || k.Text == "(" || k.Is("AS"));
            var ps = toks.Take(at).Where(k => k.Kind == 'p').Select(k => k.Text.ToLowerInvariant()).ToArray();
            bool block = toks[at + 1].Is("BEGIN") && toks[toks.Count - 1].Is("END");
            int start = toks[at + (block ? 2 : 1)].Start;
            string body = block ? batch.Substring(start, toks[toks.Count - 1].Start - start) : batch.Substring(start);
            procedures[toks[first - 1].Name] = (ps, body);
        }

        void LoadColumns(SqliteConnection db)
        {
            var all = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            using (var cmd = Command(db, "SELECT name FROM sqlite_master WHERE type IN ('table','view')"))
            using (var r = cmd.ExecuteReader())
                while (r.Read()) all[r.GetString(0)] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var table in all)
                using (var cmd = Command(db, "PRAGMA table_info([" + table.Key + "])"))
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) table.Value[r.GetString(1)] = r.GetString(2);
            columns = all;
        }

        // The declared type of a column, looked up first in the tables the statement names.
        string ColumnType(List<Tok> statement, string column)
        {
            foreach (var table in columns.OrderBy(x => statement.Any(k => k.Name.Equals(x.Key, StringComparison.OrdinalIgnoreCase)) ? 0 : 1))
                if (table.Value.TryGetValue(column, out var type)) return type;
            return null;
        }

        public void Call(SqliteConnection db, string name, IDictionary<string, object> args, Tds w)
        {
            if (!procedures.TryGetValue(name, out var p)) throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
            // An argument the caller leaves out is NULL here even where the procedure declares a
            // default; SQL Server uses the default, and fails for a parameter without one.
            Run(db, TSql.Tokens(p.Body), p.Params.ToDictionary(x => x, x => args.TryGetValue(x, out var v) ? v : DBNull.Value), w);
        }

        public void Run(SqliteConnection db, string sql, IDictionary<string, object> args, Tds w) => Run(db, TSql.Tokens(sql), args, w);

        // Runs each statement and, for a client (w not null), writes its result and DONE.
        void Run(SqliteConnection db, List<Tok> toks, IDictionary<string, object> args, Tds w)
        {
            foreach (var statement in TSql.Statements(toks))
            {
                var st = TSql.Apply(statement);
                string first = st[0].Text.ToUpperInvariant(), output = null;
                var sql = new TSql(st, c => ColumnType(st, c), args);
                // INSERT ... OUTPUT INSERTED.x INTO @v VALUES (...): the INSERT, then @v gets x of the row inserted.
                int at = first == "INSERT" ? st.FindIndex(k => k.Is("OUTPUT")) : -1;
                if (at > 0)
                {
                    int into = st.FindIndex(at, k => k.Is("INTO"));
                    output = "INSERT INTO [" + st[into + 1].Text + "] SELECT" + sql.Emit(at + 1, into) + " FROM" + sql.Emit(2, st.FindIndex(k => k.Text == "("))
                        + " WHERE rowid = last_insert_rowid()";
                    st = st.Take(at).Concat(st.Skip(into + 2)).ToList();
                    sql = new TSql(st, c => ColumnType(st, c), args);
                }
                if ((first == "CREATE" || first == "DECLARE") && st.Count > 2 && (st[1].Is("TABLE") || st[2].Is("TABLE")))
                {
                    foreach (string s in CreateTable(st, sql)) Exec(db, s);
                    w?.Done(Tds.More, 0, 0);
                    continue;
                }
                using (var cmd = Command(db, sql.Emit(0, st.Count)))
                {
                    // A parameter the statement names but args lacks is bound as NULL, where SQL
                    // Server fails with "Must declare the scalar variable".
                    foreach (string p in st.Where(k => k.Kind == 'p' && !k.Text.StartsWith("@@")).Select(k => k.Text.ToLowerInvariant()).Distinct())
                        cmd.Parameters.Add(new SqliteParameter(p, args != null && args.TryGetValue(p, out var v) ? v : DBNull.Value));
                    if (first == "SELECT")
                    {
                        Select(cmd, sql, w);
                        continue;
                    }
                    int n = cmd.ExecuteNonQuery();
                    if (output != null) Exec(db, output);
                    int code = first == "INSERT" ? 0xC3 : first == "DELETE" ? 0xC4 : first == "UPDATE" ? 0xC5 : 0;
                    w?.Done(code == 0 ? Tds.More : (ushort)(Tds.More | Tds.Count), code, n);
                }
            }
        }

        // Wire types: the declared type of a direct column, else the one T-SQL gives the
        // expression (TSql.SelectTypes), else the values' own.
        static void Select(SqliteCommand cmd, TSql sql, Tds w)
        {
            using (var r = cmd.ExecuteReader())
            {
                var cols = new Col[r.FieldCount];
                string[] items = null;
                for (int i = 0; i < cols.Length; i++)
                {
                    string decl = r.GetDataTypeName(i);
                    if (decl == "")
                    {
                        items = items ?? sql.SelectTypes();
                        decl = items.Length == cols.Length ? items[i] : null;
                    }
                    cols[i] = Col.FromDecl(decl);
                }
                var rows = new List<object[]>();
                while (r.Read())
                {
                    var row = new object[cols.Length];
                    for (int i = 0; i < row.Length; i++)
                        row[i] = r.IsDBNull(i) ? null : cols[i]?.Kind == 't' || cols[i]?.Kind == 'g' ? r.GetString(i) : r.GetValue(i);
                    rows.Add(row);
                }
                for (int i = 0; i < cols.Length; i++)
                {
                    cols[i] = cols[i] ?? Col.FromValues(rows.Select(x => x[i]).Where(v => v != null).ToList());
                    cols[i].Name = r.GetName(i);
                }
                w?.Rows(cols, rows);
                w?.Done(Tds.More | Tds.Count, 0xC1, rows.Count);
            }
        }

        // Text and GUID columns compare without case; an IDENTITY column is filled from the rowid
        // by a trigger, so last_insert_rowid() is SCOPE_IDENTITY(); triggers convert what is stored
        // into a column of another type than text to that type (Col.Store), or fail as T-SQL does.
        // DECLARE @v TABLE (...) is a temporary table [@v].
        static IEnumerable<string> CreateTable(List<Tok> st, TSql sql)
        {
            int open = st.FindIndex(k => k.Text == "("), close = sql.Close(open);
            bool variable = st[0].Is("DECLARE");
            string table = st[open - 1].Name, create = "CREATE TABLE [";
            if (variable)
            {
                table = st[1].Text;
                // A redeclared table variable replaces the old one and lives on this connection
                // past the batch; SQL Server keeps one only for its batch and rejects a second
                // DECLARE of the same name.
                create = "DROP TABLE IF EXISTS temp.[" + table + "]; CREATE TEMP TABLE [";
            }
            var defs = new List<string>();
            var triggers = new List<string>();
            var typed = new List<(string Name, string Type)>();
            foreach (var (a, b) in sql.Parts(open + 1, close))
            {
                if (new[] { "CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK" }.Any(st[a].Is))
                {
                    defs.Add(sql.Emit(a, b));
                    continue;
                }
                string type = st[a + 1].Text;
                int j = a + 2;
                if (j < b && st[j].Text == "(")
                {
                    int c = sql.Close(j);
                    if (!st[j + 1].Is("max")) type += string.Concat(st.GetRange(j, c - j + 1).Select(k => k.Text));
                    j = c + 1;
                }
                int id = st.FindIndex(j, b - j, k => k.Is("IDENTITY"));
                // IDENTITY's seed and increment are dropped and the column takes the rowid, so
                // IDENTITY(100,10) numbers as the rowid does; SQL Server starts at the seed and
                // steps by the increment.
                string rest = id < 0 ? sql.Emit(j, b) : sql.Emit(j, id) + sql.Emit(st[id + 1].Text == "(" ? sql.Close(id + 1) + 1 : id + 1, b);
                if (id >= 0)
                {
                    rest = Regex.Replace(rest, @"\bNOT\s+NULL\b", "", RegexOptions.IgnoreCase);
                    // The trigger fills only a NULL, so an explicit value inserted into the
                    // IDENTITY column is kept; SQL Server refuses one unless IDENTITY_INSERT is
                    // ON.
                    triggers.Add($"CREATE TRIGGER [{table}_{st[a].Name}_identity] AFTER INSERT ON [{table}] WHEN new.[{st[a].Name}] IS NULL "
                        + $"BEGIN UPDATE [{table}] SET [{st[a].Name}] = new.rowid WHERE rowid = new.rowid; END");
                }
                char kind = Col.FromDecl(type).Kind;
                defs.Add(st[a].Text + " " + type + rest + (kind == 's' || kind == 'g' ? " COLLATE NOCASE" : ""));
                if (kind != 's' && kind != 'x') typed.Add((st[a].Name, type));
            }
            if (typed.Count > 0)
            {
                string body = $"UPDATE [{table}] SET " + string.Join(", ", typed.Select(c => $"[{c.Name}] = tsql('{c.Type}', [{c.Name}])")) + " WHERE rowid = new.rowid; END";
                triggers.Add($"CREATE TRIGGER [{table}_insert_types] AFTER INSERT ON [{table}] BEGIN " + body);
                triggers.Add($"CREATE TRIGGER [{table}_update_types] AFTER UPDATE OF " + string.Join(", ", typed.Select(c => $"[{c.Name}]")) + $" ON [{table}] BEGIN " + body);
            }
            return new[] { create + table + "] (" + string.Join(",", defs) + ")" }.Concat(triggers);
        }

        static void Exec(SqliteConnection db, string sql)
        {
            using (var cmd = Command(db, sql)) cmd.ExecuteNonQuery();
        }

        static SqliteCommand Command(SqliteConnection db, string sql)
        {
            var cmd = db.CreateCommand();
            cmd.CommandText = sql;
            return cmd;
        }
    }
}
