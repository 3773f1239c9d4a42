// Stand-in for SQL Server (engine half): runs the project's T-SQL on SQLite (Microsoft.Data.Sqlite)
// in a database file. It translates only what the project's SQL uses: the column types nvarchar (its
// length kept), int, float and datetime, PATINDEX, LEN, LEFT, SUBSTRING, CONVERT(INT|VARCHAR(n), x),
// `+` between strings, GO, transactions, and stored procedures, whose CREATE PROCEDURE text is kept in
// the file and run statement by statement (SELECT @x = ..., SET NOCOUNT). The procedures' logic lives
// in db/ESTIMATE.sql.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
    public sealed class SqlResult
    {
        public List<string> ColumnNames;   // null when the statement returns no rows (insert/update/delete)
        public List<Type> ColumnTypes;     // typeof(string), int, long, double, DateTime
        public List<object[]> Rows;        // DBNull.Value for NULL
        public int RecordsAffected;        // -1 for a select
    }

    public sealed class SqlEngineException : Exception
    {
        public SqlEngineException(string message) : base(message) { }
    }

    public sealed class SqlEngine
    {
        /// <summary>
        /// Datetime values are kept as text to the millisecond in this format, while SQL Server's
        /// datetime rounds them to steps of 1/300 second (.000, .003, .007).
        /// </summary>
        const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        const string NoName = "__noname";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        readonly SqliteConnection conn;
        readonly object gate = new object();

        // opens/creates the SQLite file; runs the schema file's GO batches when the file is new
        public SqlEngine(string databaseFile, string schemaFile)
        {
            bool isNew = !File.Exists(databaseFile) || new FileInfo(databaseFile).Length == 0;
            conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = databaseFile }.ToString());
            conn.Open();
            RegisterFunctions();
            RunRaw("CREATE TABLE IF NOT EXISTS __procedures (name TEXT PRIMARY KEY COLLATE NOCASE, definition TEXT NOT NULL)");
            if (!isNew) return;
            try
            {
                RunRaw("BEGIN");
                foreach (string batch in SplitGo(File.ReadAllText(schemaFile)))
                    Execute(batch, new Dictionary<string, object>());
                RunRaw("COMMIT");
            }
            catch (Exception e)
            {
                conn.Close();
                SqliteConnection.ClearAllPools();
                File.Delete(databaseFile);
                throw new SqlEngineException("The schema " + schemaFile + " failed: " + e.Message);
            }
        }

        // a SQL batch, or sp_executesql's statement with its parameters (keys include '@'); results in order
        public List<SqlResult> Execute(string sql, IReadOnlyDictionary<string, object> parameters)
        {
            lock (gate)
            {
                var scope = new Scope();
                if (parameters != null)
                    foreach (var p in parameters) scope.Set(p.Key, p.Value);
                var results = new List<SqlResult>();
                List<Node> all = Parse(sql);
                if (IsProcedureDefinition(all))
                {
                    StoreProcedure(all, sql);
                    return results;
                }
                foreach (List<Node> statement in SplitStatements(all))
                    RunStatement(statement, scope, results);
                return results;
            }
        }

        // a transaction of one TDS connection: that connection's thread holds the engine from begin to
        // commit or rollback, so the other connections wait and see none of its statements until then
        public void Begin()
        {
            Monitor.Enter(gate);
            try { RunRaw("BEGIN"); }
            catch { Monitor.Exit(gate); throw; }
        }

        public void End(bool commit)
        {
            try { RunRaw(commit ? "COMMIT" : "ROLLBACK"); }
            finally { Monitor.Exit(gate); }
        }

        // a stored procedure by name; outputs holds the names (with '@') of the output parameters on entry
        // (values null) and is filled with their values on return
        public List<SqlResult> ExecuteProcedure(string name, IReadOnlyDictionary<string, object> parameters, IDictionary<string, object> outputs)
        {
            lock (gate)
            {
                string definition = null;
                foreach (object[] row in Query("SELECT definition FROM __procedures WHERE name = @n", new Dictionary<string, object> { { "@n", name } }))
                    definition = (string)row[0];
                if (definition == null) throw new SqlEngineException("Could not find stored procedure '" + name + "'.");
                List<Node> all = Parse(definition);
                // CREATE PROC[EDURE] name params AS body
                string procName = Text(all[2]);
                int i = 3;
                var declared = new List<Declared>();
                List<Node> header = new List<Node>();
                while (i < all.Count && !IsWord(all[i], "AS")) header.Add(all[i++]);
                if (header.Count == 1 && header[0] is Group g) header = g.Items;
                foreach (List<Node> item in SplitOn(header, ","))
                {
                    if (item.Count == 0) continue;
                    var d = new Declared { Name = Text(item[0]) };
                    d.IsOutput = item.Any(n => IsWord(n, "OUTPUT") || IsWord(n, "OUT"));
                    declared.Add(d);
                }
                List<Node> body = all.Skip(i + 1).ToList();
                if (body.Count >= 2 && IsWord(body[0], "BEGIN") && IsWord(body[body.Count - 1], "END"))
                    body = body.Skip(1).Take(body.Count - 2).ToList();

                var scope = new Scope { InProcedure = true };
                var given = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                if (parameters != null) foreach (var p in parameters) given[p.Key.StartsWith("@") ? p.Key : "@" + p.Key] = p.Value;
                var outs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                if (outputs != null) foreach (string k in outputs.Keys) outs.Add(k.StartsWith("@") ? k : "@" + k);
                // Every declared parameter must be supplied or be a requested output. A default
                // written in the procedure's header (@p int = 0) is never used, whereas SQL Server
                // lets a parameter with a default be left out.
                foreach (Declared d in declared)
                {
                    if (given.TryGetValue(d.Name, out object v)) scope.Set(d.Name, v);
                    else if (outs.Contains(d.Name) && d.IsOutput) scope.Set(d.Name, DBNull.Value);
                    else throw new SqlEngineException("Procedure or function '" + procName + "' expects parameter '" + d.Name + "', which was not supplied.");
                }
                foreach (string k in given.Keys)
                    if (!declared.Any(d => string.Equals(d.Name, k, StringComparison.OrdinalIgnoreCase)))
                        throw new SqlEngineException("Procedure or function " + procName + " has too many arguments specified.");

                var results = new List<SqlResult>();
                // A body is parted into statements only at ';'. Two statements with no semicolon
                // between them therefore reach SQLite as one and fail, whereas SQL Server needs no
                // separator.
                foreach (List<Node> statement in SplitStatements(body))
                    RunStatement(statement, scope, results);
                if (outputs != null)
                    foreach (string k in outputs.Keys.ToList())
                    {
                        string key = k.StartsWith("@") ? k : "@" + k;
                        outputs[k] = scope.Has(key) ? (scope.Get(key) ?? DBNull.Value) : DBNull.Value;
                    }
                return results;
            }
        }

        // ---------------------------------------------------------------- statements

        sealed class Declared { public string Name; public bool IsOutput; }

        sealed class Scope
        {
            readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            public bool InProcedure, NoCount;
            public bool Has(string name) => values.ContainsKey(name);
            public object Get(string name) => values[name];
            public void Set(string name, object value)
            {
                if (!name.StartsWith("@")) name = "@" + name;
                values[name] = value ?? DBNull.Value;
            }
        }

        void RunStatement(List<Node> st, Scope scope, List<SqlResult> results)
        {
            if (st.Count == 0) return;
            string first = st[0] is Token t0 && t0.Kind == Kind.Word ? t0.Text.ToUpperInvariant() : "";
            if (first == "SET")
            {
                // Only SET NOCOUNT has an effect here. SET @variable = value is skipped as well,
                // so the variable keeps its old value, whereas SQL Server assigns it.
                if (st.Count > 2 && IsWord(st[1], "NOCOUNT")) scope.NoCount = IsWord(st[2], "ON");
                return; // other SET options are ignored
            }
            if (first == "CREATE" && st.Count > 1 && IsWord(st[1], "TABLE"))
            {
                RunRaw(TranslateCreateTable(st));
                return;
            }
            if (first == "SELECT" && st.Count > 2 && st[1] is Token pv && pv.Kind == Kind.Param && IsOp(st[2], "="))
            {
                RunAssignment(st, scope);
                return;
            }
            // Control-of-flow, EXEC and USE statements are refused outright. SQL Server runs them.
            if (first == "BEGIN" || first == "END" || first == "USE" || first == "EXEC" || first == "EXECUTE" || first == "IF" || first == "WHILE")
                throw new SqlEngineException("The SQL Server stand-in does not take '" + first + "' statements.");

            // Anything Translate does not rewrite goes to SQLite as written. T-SQL that SQLite
            // lacks, such as TOP n or [..] sets in LIKE, fails or matches otherwise than on SQL
            // Server.
            SqlResult r = RunSql(Translate(st), scope);
            // Counts of affected rows are dropped only inside a procedure with NOCOUNT on. In a
            // plain batch, SET NOCOUNT ON changes nothing here, whereas SQL Server stops sending
            // the counts.
            if (r.ColumnNames != null || !(scope.InProcedure && scope.NoCount))
                results.Add(r);
        }

        // SELECT @a = expr, @b = expr FROM ... : the last row's values go to the variables
        void RunAssignment(List<Node> st, Scope scope)
        {
            int end = st.FindIndex(1, n => IsWord(n, "FROM") || IsWord(n, "WHERE") || IsWord(n, "ORDER"));
            if (end < 0) end = st.Count;
            var names = new List<string>();
            var select = new List<Node> { st[0] };
            foreach (List<Node> item in SplitOn(st.Skip(1).Take(end - 1).ToList(), ","))
            {
                if (item.Count < 3 || !(item[0] is Token p) || p.Kind != Kind.Param || !IsOp(item[1], "="))
                    throw new SqlEngineException("A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
                names.Add(p.Text);
                if (select.Count > 1) select.Add(new Token(Kind.Op, ","));
                select.AddRange(item.Skip(2));
            }
            select.AddRange(st.Skip(end));
            SqlResult r = RunSql(Translate(select), scope);
            if (r.Rows.Count == 0) return;
            object[] last = r.Rows[r.Rows.Count - 1];
            for (int i = 0; i < names.Count; i++) scope.Set(names[i], last[i]);
        }

        /// <summary>
        /// The procedure text is only tokenized and stored. Syntax errors in its body appear only
        /// when it is run, whereas SQL Server reports them at CREATE PROCEDURE.
        /// </summary>
        void StoreProcedure(List<Node> all, string sql)
        {
            if (all.Count < 4) throw new SqlEngineException("Incorrect syntax near 'PROCEDURE'.");
            string name = Text(all[2]);
            if (Query("SELECT name FROM __procedures WHERE name = @n", new Dictionary<string, object> { { "@n", name } }).Count > 0)
                throw new SqlEngineException("There is already an object named '" + name + "' in the database.");
            Query("INSERT INTO __procedures (name, definition) VALUES (@n, @d)", new Dictionary<string, object> { { "@n", name }, { "@d", sql } });
        }

        static bool IsProcedureDefinition(List<Node> all) =>
            all.Count > 2 && IsWord(all[0], "CREATE") && (IsWord(all[1], "PROCEDURE") || IsWord(all[1], "PROC"));

        // ---------------------------------------------------------------- translation

        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "AS", "ON", "SET", "ORDER", "GROUP", "BY", "HAVING",
            "INSERT", "INTO", "VALUES", "UPDATE", "DELETE", "JOIN", "INNER", "OUTER", "LEFT", "RIGHT", "FULL",
            "CROSS", "UNION", "ALL", "DISTINCT", "TOP", "IS", "LIKE", "IN", "BETWEEN", "EXISTS", "CASE", "WHEN",
            "THEN", "ELSE", "END", "ASC", "DESC", "CREATE", "TABLE", "DROP", "COLLATE", "ESCAPE"
        };

        static readonly Dictionary<string, string> Functions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "LEFT", "TSQL_LEFT" }, { "SUBSTRING", "TSQL_SUBSTRING" }, { "LEN", "TSQL_LEN" }, { "PATINDEX", "TSQL_PATINDEX" }
        };

        // one statement (as nodes) to SQLite text: functions, CONVERT, `+`, unnamed columns
        string Translate(List<Node> st)
        {
            st = new List<Node>(st);
            if (IsWord(st[0], "SELECT")) NameColumns(st);
            return Emit(st);
        }

        // a select-list item that is an expression without alias gets one that comes back as ""
        static void NameColumns(List<Node> st)
        {
            if (st.Count < 2) return;
            int start = IsWord(st[1], "DISTINCT") ? 2 : 1;
            int end = st.FindIndex(start, n => IsWord(n, "FROM") || IsWord(n, "WHERE") || IsWord(n, "ORDER") || IsWord(n, "GROUP") || IsWord(n, "UNION") || IsWord(n, "INTO") || IsWord(n, "HAVING"));
            if (end < 0) end = st.Count;
            var items = SplitOn(st.GetRange(start, end - start), ",");
            var rebuilt = new List<Node>();
            int k = 0;
            foreach (List<Node> item in items)
            {
                if (rebuilt.Count > 0) rebuilt.Add(new Token(Kind.Op, ","));
                rebuilt.AddRange(item);
                bool plainColumn = item.Count > 0 && item.Select((n, i) => i % 2 == 0 ? (n is Token w && (w.Kind == Kind.Word || IsOp(w, "*"))) : IsOp(n, ".")).All(b => b) && item.Count % 2 == 1;
                bool aliased = item.Any(n => IsWord(n, "AS")) ||
                    (item.Count >= 2 && item[item.Count - 1] is Token last && (last.Kind == Kind.Word || last.Kind == Kind.String) && !Keywords.Contains(last.Text)
                     && !(item[item.Count - 2] is Token prev && prev.Kind == Kind.Op && prev.Text != ")") && !(item[item.Count - 2] is Token pw && pw.Kind == Kind.Word && Keywords.Contains(pw.Text)));
                if (!plainColumn && !aliased)
                {
                    rebuilt.Add(new Token(Kind.Word, "AS"));
                    rebuilt.Add(new Token(Kind.Word, "\"" + NoName + (k) + "\""));
                }
                k++;
            }
            st.RemoveRange(start, end - start);
            st.InsertRange(start, rebuilt);
        }

        string TranslateCreateTable(List<Node> st)
        {
            int gi = st.FindIndex(n => n is Group);
            if (gi < 0) throw new SqlEngineException("Incorrect syntax near 'TABLE'.");
            var columns = new List<string>();
            foreach (List<Node> def in SplitOn(((Group)st[gi]).Items, ","))
            {
                string type = Text(def[1]).ToLowerInvariant().Trim('[', ']');
                int rest = def.Count > 2 && def[2] is Group ? 3 : 2;
                string mapped;
                switch (type)
                {
                    case "nvarchar": // a longer value is refused, as SQL Server refuses it
                        // A value that is too long fails SQLite's CHECK constraint with SQLite's
                        // message, not SQL Server's truncation error. NOCASE also counts trailing
                        // spaces, so 'a ' = 'a' is false here but true on SQL Server.
                        mapped = "TEXT COLLATE NOCASE" + (rest == 3 ? " CHECK (length(" + Text(def[0]) + ") <= " + Emit(((Group)def[2]).Items) + ")" : "");
                        break;
                    case "datetime": mapped = "DATETIME"; break;
                    case "int": mapped = "INT"; break;
                    case "float": mapped = "FLOAT"; break;
                    default: throw new SqlEngineException("The SQL Server stand-in does not take the column type '" + type + "'.");
                }
                columns.Add(Text(def[0]) + " " + mapped + (def.Count > rest ? " " + Emit(def.Skip(rest).ToList()) : ""));
            }
            return Emit(st.Take(gi).ToList()) + " (" + string.Join(", ", columns) + ")";
        }

        // emits nodes; where a run between separators has a binary `+`, it becomes TSQL_ADD(a, b)
        static string Emit(List<Node> nodes)
        {
            var sb = new StringBuilder();
            var run = new List<Node>();
            for (int i = 0; i < nodes.Count; i++)
            {
                Node n = nodes[i];
                if (IsSeparator(n, i + 1 < nodes.Count ? nodes[i + 1] : null))
                {
                    Append(sb, EmitRun(run));
                    run.Clear();
                    Append(sb, EmitNode(n));
                }
                else run.Add(n);
            }
            Append(sb, EmitRun(run));
            return sb.ToString();
        }

        static void Append(StringBuilder sb, string s)
        {
            if (s.Length == 0) return;
            if (sb.Length > 0 && !(sb[sb.Length - 1] == '.' || s[0] == '.' || s[0] == ',' || sb[sb.Length - 1] == '(' || s[0] == ')')) sb.Append(' ');
            sb.Append(s);
        }

        static bool IsSeparator(Node n, Node next)
        {
            if (!(n is Token t)) return false;
            if (t.Kind == Kind.Op) return t.Text == "," || t.Text == ";" || t.Text == "=" || t.Text == "<" || t.Text == ">" || t.Text == "<=" || t.Text == ">=" || t.Text == "<>" || t.Text == "!=";
            if (t.Kind == Kind.Word) return Keywords.Contains(t.Text) && !(next is Group && Functions.ContainsKey(t.Text));
            return false;
        }

        static bool IsArith(Node n) => n is Token t && t.Kind == Kind.Op && (t.Text == "+" || t.Text == "-" || t.Text == "*" || t.Text == "/" || t.Text == "%");

        static string EmitRun(List<Node> run)
        {
            // terms split at binary + and -
            var terms = new List<List<Node>>();
            var ops = new List<string>();
            var current = new List<Node>();
            bool hasPlus = false;
            for (int i = 0; i < run.Count; i++)
            {
                Node n = run[i];
                bool binary = (IsOp(n, "+") || IsOp(n, "-")) && current.Count > 0 && !IsArith(current[current.Count - 1]);
                if (binary)
                {
                    terms.Add(current);
                    ops.Add(((Token)n).Text);
                    if (((Token)n).Text == "+") hasPlus = true;
                    current = new List<Node>();
                }
                else current.Add(n);
            }
            terms.Add(current);
            if (!hasPlus) return EmitSimple(run);
            string expr = EmitSimple(terms[0]);
            for (int i = 0; i < ops.Count; i++)
                expr = ops[i] == "+" ? "TSQL_ADD(" + expr + ", " + EmitSimple(terms[i + 1]) + ")" : "(" + expr + " - " + EmitSimple(terms[i + 1]) + ")";
            return expr;
        }

        static string EmitSimple(List<Node> nodes)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < nodes.Count; i++)
            {
                Node n = nodes[i];
                if (n is Token w && w.Kind == Kind.Word && i + 1 < nodes.Count && nodes[i + 1] is Group call)
                {
                    Append(sb, EmitCall(w.Text, call));
                    i++;
                }
                else Append(sb, EmitNode(n));
            }
            return sb.ToString();
        }

        static string EmitNode(Node n) => n is Group g ? "(" + Emit(g.Items) + ")" : ((Token)n).Emit();

        static string EmitCall(string name, Group call)
        {
            if (name.Equals("CONVERT", StringComparison.OrdinalIgnoreCase))
            {
                var args = SplitOn(call.Items, ",");
                if (args.Count != 2 || args[0].Count == 0) throw new SqlEngineException("The SQL Server stand-in takes CONVERT(type, value) only.");
                string type = Text(args[0][0]).ToLowerInvariant();
                string value = Emit(args[1]);
                switch (type)
                {
                    case "int":
                        return "TSQL_TOINT(" + value + ")";
                    case "varchar":
                        string length = args[0].Count > 1 && args[0][1] is Group lg ? Emit(lg.Items) : "30";
                        return "TSQL_TOSTR(" + value + ", " + length + ")";
                    default:
                        throw new SqlEngineException("The SQL Server stand-in does not take CONVERT to '" + type + "'.");
                }
            }
            string fn = Functions.TryGetValue(name, out string f) ? f : name;
            return fn + "(" + Emit(call.Items) + ")";
        }

        // ---------------------------------------------------------------- tokens

        enum Kind { Word, String, Number, Param, Op }

        abstract class Node { }

        sealed class Token : Node
        {
            public readonly Kind Kind;
            public readonly string Text;
            public Token(Kind kind, string text) { Kind = kind; Text = text; }
            public string Emit() => Text;
        }

        sealed class Group : Node
        {
            public readonly List<Node> Items = new List<Node>();
        }

        static bool IsWord(Node n, string w) => n is Token t && t.Kind == Kind.Word && t.Text.Equals(w, StringComparison.OrdinalIgnoreCase);
        static bool IsOp(Node n, string o) => n is Token t && t.Kind == Kind.Op && t.Text == o;
        static string Text(Node n) => n is Token t ? t.Text : "(" + Emit(((Group)n).Items) + ")";

        static List<List<Node>> SplitOn(List<Node> nodes, string op)
        {
            var parts = new List<List<Node>> { new List<Node>() };
            foreach (Node n in nodes)
            {
                if (IsOp(n, op)) parts.Add(new List<Node>());
                else parts[parts.Count - 1].Add(n);
            }
            return parts;
        }

        static List<List<Node>> SplitStatements(List<Node> nodes) => SplitOn(nodes, ";").Where(s => s.Count > 0).ToList();

        static List<Node> Parse(string sql)
        {
            var root = new Group();
            var stack = new Stack<Group>();
            stack.Push(root);
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                    continue;
                }
                if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int e = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = e < 0 ? sql.Length : e + 2;
                    continue;
                }
                Token token;
                if (c == '\'')
                {
                    int s = i;
                    int j = s + 1;
                    while (true)
                    {
                        if (j >= sql.Length) throw new SqlEngineException("Unclosed quotation mark after the character string '" + sql.Substring(s + 1) + "'.");
                        if (sql[j] == '\'')
                        {
                            if (j + 1 < sql.Length && sql[j + 1] == '\'') { j += 2; continue; }
                            break;
                        }
                        j++;
                    }
                    token = new Token(Kind.String, sql.Substring(s, j + 1 - s));
                    i = j + 1;
                }
                else if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    int j = sql.IndexOf(close, i + 1);
                    if (j < 0) throw new SqlEngineException("Unclosed identifier near '" + sql.Substring(i) + "'.");
                    token = new Token(Kind.Word, "\"" + sql.Substring(i + 1, j - i - 1) + "\"");
                    i = j + 1;
                }
                else if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
                {
                    int j = i + 1;
                    while (j < sql.Length && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_' || sql[j] == '@' || sql[j] == '$' || sql[j] == '#')) j++;
                    token = new Token(c == '@' ? Kind.Param : Kind.Word, sql.Substring(i, j - i));
                    i = j;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < sql.Length && char.IsDigit(sql[i + 1])))
                {
                    int j = i;
                    while (j < sql.Length && (char.IsDigit(sql[j]) || sql[j] == '.')) j++;
                    if (j < sql.Length && (sql[j] == 'e' || sql[j] == 'E'))
                    {
                        j++;
                        if (j < sql.Length && (sql[j] == '+' || sql[j] == '-')) j++;
                        while (j < sql.Length && char.IsDigit(sql[j])) j++;
                    }
                    token = new Token(Kind.Number, sql.Substring(i, j - i));
                    i = j;
                }
                else if (c == '(')
                {
                    var g = new Group();
                    stack.Peek().Items.Add(g);
                    stack.Push(g);
                    i++;
                    continue;
                }
                else if (c == ')')
                {
                    if (stack.Count == 1) throw new SqlEngineException("Incorrect syntax near ')'.");
                    stack.Pop();
                    i++;
                    continue;
                }
                else
                {
                    string two = i + 1 < sql.Length ? sql.Substring(i, 2) : "";
                    string op = two == "<=" || two == ">=" || two == "<>" || two == "!=" ? two : c.ToString();
                    token = new Token(Kind.Op, op);
                    i += op.Length;
                }
                stack.Peek().Items.Add(token);
            }
            if (stack.Count != 1) throw new SqlEngineException("Incorrect syntax: a parenthesis is not closed.");
            return root.Items;
        }

        static IEnumerable<string> SplitGo(string script)
        {
            var batch = new StringBuilder();
            foreach (string line in script.Replace("\r\n", "\n").Split('\n'))
            {
                if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
                {
                    if (batch.ToString().Trim().Length > 0) yield return batch.ToString();
                    batch.Clear();
                }
                else batch.Append(line).Append('\n');
            }
            if (batch.ToString().Trim().Length > 0) yield return batch.ToString();
        }

        // ---------------------------------------------------------------- SQLite

        void RunRaw(string sql)
        {
            int rc = raw.sqlite3_exec(conn.Handle, sql, out string error);
            if (rc != raw.SQLITE_OK) throw new SqlEngineException(error ?? raw.sqlite3_errmsg(conn.Handle).utf8_to_string());
        }

        List<object[]> Query(string sql, Dictionary<string, object> parameters)
        {
            var scope = new Scope();
            foreach (var p in parameters) scope.Set(p.Key, p.Value);
            return RunSql(sql, scope).Rows;
        }

        SqlResult RunSql(string sql, Scope scope)
        {
            sqlite3 db = conn.Handle;
            int rc = raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt stmt, out string tail);
            if (rc != raw.SQLITE_OK) throw new SqlEngineException(raw.sqlite3_errmsg(db).utf8_to_string());
            if (!string.IsNullOrWhiteSpace(tail) && tail.Trim() != ";")
            {
                stmt?.Dispose();
                throw new SqlEngineException("Incorrect syntax near '" + tail.Trim() + "'.");
            }
            if (stmt == null || stmt.IsInvalid) return new SqlResult { Rows = new List<object[]>(), RecordsAffected = -1 };
            using (stmt)
            {
                int count = raw.sqlite3_bind_parameter_count(stmt);
                for (int i = 1; i <= count; i++)
                {
                    // looked up without regard to case, so @BillNO takes the value of @BillNo
                    string name = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                    if (name == null || !scope.Has(name)) throw new SqlEngineException("Must declare the scalar variable \"" + name + "\".");
                    Bind(stmt, i, scope.Get(name));
                }
                int columns = raw.sqlite3_column_count(stmt);
                var rows = new List<object[]>();
                while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
                {
                    var row = new object[columns];
                    for (int c = 0; c < columns; c++) row[c] = ColumnValue(stmt, c);
                    rows.Add(row);
                }
                if (rc != raw.SQLITE_DONE) throw new SqlEngineException(raw.sqlite3_errmsg(db).utf8_to_string());
                if (columns == 0)
                {
                    string verb = sql.TrimStart().Split(' ')[0].ToUpperInvariant();
                    bool dml = verb == "INSERT" || verb == "UPDATE" || verb == "DELETE";
                    return new SqlResult { Rows = rows, RecordsAffected = dml ? raw.sqlite3_changes(db) : -1 };
                }
                var result = new SqlResult { ColumnNames = new List<string>(), ColumnTypes = new List<Type>(), Rows = rows, RecordsAffected = -1 };
                for (int c = 0; c < columns; c++)
                {
                    string name = raw.sqlite3_column_name(stmt, c).utf8_to_string() ?? "";
                    result.ColumnNames.Add(name.StartsWith(NoName, StringComparison.Ordinal) ? "" : name);
                    Type type = DeclaredType(raw.sqlite3_column_decltype(stmt, c).utf8_to_string()) ?? ValueType(rows, c);
                    result.ColumnTypes.Add(type);
                    foreach (object[] row in rows) row[c] = ConvertTo(row[c], type);
                }
                return result;
            }
        }

        static void Bind(sqlite3_stmt stmt, int i, object v)
        {
            switch (v)
            {
                case null: case DBNull _: raw.sqlite3_bind_null(stmt, i); break;
                case string s: raw.sqlite3_bind_text(stmt, i, s); break;
                case DateTime d: raw.sqlite3_bind_text(stmt, i, d.ToString(DateFormat, Inv)); break;
                case double d: raw.sqlite3_bind_double(stmt, i, d); break;
                case int n: raw.sqlite3_bind_int64(stmt, i, n); break;
                case long n: raw.sqlite3_bind_int64(stmt, i, n); break;
                default: raw.sqlite3_bind_text(stmt, i, Convert.ToString(v, Inv)); break;
            }
        }

        static object ColumnValue(sqlite3_stmt stmt, int c)
        {
            switch (raw.sqlite3_column_type(stmt, c))
            {
                case raw.SQLITE_INTEGER: return raw.sqlite3_column_int64(stmt, c);
                case raw.SQLITE_FLOAT: return raw.sqlite3_column_double(stmt, c);
                case raw.SQLITE_TEXT: return raw.sqlite3_column_text(stmt, c).utf8_to_string();
                default: return DBNull.Value;
            }
        }

        // the column types TranslateCreateTable makes; an expression has none
        static Type DeclaredType(string decl)
        {
            switch (decl)
            {
                case "TEXT": return typeof(string);
                case "INT": return typeof(int);
                case "FLOAT": return typeof(double);
                case "DATETIME": return typeof(DateTime);
                default: return null;
            }
        }

        /// <summary>
        /// An expression column's type is taken from the values returned. No rows or all NULL gives
        /// string, and whole numbers give int or long. The same query can thus report different
        /// types on different data, unlike SQL Server's fixed result types.
        /// </summary>
        static Type ValueType(List<object[]> rows, int c)
        {
            bool any = false, allInt = true, fitsInt = true, allNumber = true;
            foreach (object[] row in rows)
            {
                object v = row[c];
                if (v is DBNull) continue;
                any = true;
                if (v is long l) { if (l < int.MinValue || l > int.MaxValue) fitsInt = false; }
                else if (v is double) allInt = false;
                else { allInt = false; allNumber = false; }
            }
            if (!any || !allNumber) return typeof(string);
            if (allInt) return fitsInt ? typeof(int) : typeof(long);
            return typeof(double);
        }

        // a stored value as the .NET type of its column (SQL Server's implicit conversions, e.g. '' -> 0)
        static object ConvertTo(object v, Type type)
        {
            if (v is DBNull || v == null) return DBNull.Value;
            try
            {
                if (type == typeof(string)) return v is string s ? s : v is double d ? d.ToString("R", Inv) : Convert.ToString(v, Inv);
                if (type == typeof(DateTime)) return ToDate(v);
                if (v is string text)
                {
                    text = text.Trim();
                    if (text.Length == 0) text = "0";
                    if (type == typeof(int)) return int.Parse(text, NumberStyles.Integer, Inv);
                    if (type == typeof(long)) return long.Parse(text, NumberStyles.Integer, Inv);
                    if (type == typeof(double)) return double.Parse(text, NumberStyles.Float, Inv);
                }
                if (type == typeof(int)) return Convert.ToInt32(v is double dd ? Math.Truncate(dd) : v, Inv);
                if (type == typeof(long)) return Convert.ToInt64(v is double dl ? Math.Truncate(dl) : v, Inv);
                return Convert.ChangeType(v, type, Inv);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
            {
                throw new SqlEngineException("Conversion failed when converting the value '" + Convert.ToString(v, Inv) + "' to data type " + type.Name + ".");
            }
        }

        static DateTime ToDate(object v)
        {
            if (v is DateTime dt) return dt;
            if (v is string s)
            {
                if (s.Trim().Length == 0) return TypeInfo.Base1900;
                if (DateTime.TryParseExact(s, new[] { DateFormat, "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss" }, Inv, DateTimeStyles.None, out DateTime d)) return d;
                if (DateTime.TryParse(s, Inv, DateTimeStyles.None, out d)) return d;
                throw new FormatException();
            }
            return TypeInfo.Base1900.AddDays(Convert.ToDouble(v, Inv));
        }

        // ---------------------------------------------------------------- T-SQL functions

        void RegisterFunctions()
        {
            conn.CreateFunction<object, object, object>("TSQL_ADD", Add, true);
            conn.CreateFunction<object, object, object>("TSQL_LEFT", (s, n) =>
            {
                if (IsNull(s) || IsNull(n)) return null;
                long len = ToLong(n);
                if (len < 0) throw new SqlEngineException("Invalid length parameter passed to the left function.");
                string text = Str(s);
                return text.Substring(0, (int)Math.Min(len, text.Length));
            }, true);
            conn.CreateFunction<object, object, object, object>("TSQL_SUBSTRING", (s, start, length) =>
            {
                if (IsNull(s) || IsNull(start) || IsNull(length)) return null;
                long len = ToLong(length);
                if (len < 0) throw new SqlEngineException("Invalid length parameter passed to the substring function.");
                string text = Str(s);
                long from = ToLong(start), to = from + len; // 1-based, end exclusive
                from = Math.Max(from, 1);
                to = Math.Min(to, text.Length + 1);
                return to <= from ? "" : text.Substring((int)from - 1, (int)(to - from));
            }, true);
            conn.CreateFunction<object, object>("TSQL_LEN", s => IsNull(s) ? null : (object)(long)Str(s).TrimEnd(' ').Length, true);
            conn.CreateFunction<object, object, object>("TSQL_PATINDEX", (pattern, s) =>
            {
                if (IsNull(pattern) || IsNull(s)) return null;
                Match m = PatternRegex(Str(pattern)).Match(Str(s));
                return (long)(m.Success ? m.Index + 1 : 0);
            }, true);
            // The result is a 64-bit value with no range check. CONVERT(INT, '3000000000')
            // succeeds here, whereas SQL Server reports an overflow converting it to int.
            conn.CreateFunction<object, object>("TSQL_TOINT", v =>
            {
                if (IsNull(v)) return null;
                if (v is long) return v;
                if (v is double d) return (long)Math.Truncate(d);
                string text = Str(v).Trim();
                if (text.Length == 0) return 0L;
                if (long.TryParse(text, NumberStyles.AllowLeadingSign, Inv, out long l)) return l;
                throw new SqlEngineException("Conversion failed when converting the nvarchar value '" + Str(v) + "' to data type int.");
            }, true);
            // A longer value is cut to the length, which SQL Server also does for strings. SQL
            // Server, however, gives '*' for an int that does not fit. A double is written in
            // round-trip form, not in SQL Server's default float style of at most six digits.
            conn.CreateFunction<object, object, object>("TSQL_TOSTR", (v, length) =>
            {
                if (IsNull(v)) return null;
                string text = Str(v);
                long len = ToLong(length);
                return text.Length > len ? text.Substring(0, (int)len) : text;
            }, true);
        }

        static bool IsNull(object v) => v == null || v is DBNull;

        static string Str(object v) => v is string s ? s : v is double d ? d.ToString("R", Inv) : Convert.ToString(v, Inv);

        static long ToLong(object v)
        {
            if (v is long l) return l;
            if (v is double d) return (long)Math.Truncate(d);
            if (long.TryParse(Str(v).Trim(), NumberStyles.AllowLeadingSign, Inv, out long r)) return r;
            throw new SqlEngineException("Conversion failed when converting the nvarchar value '" + Str(v) + "' to data type int.");
        }

        // `+`: two strings join (NULL if either is NULL); otherwise numbers add, a string converted to a number
        static object Add(object a, object b)
        {
            if (IsNull(a) || IsNull(b)) return null;
            if (a is string sa && b is string sb) return sa + sb;
            object x = ToNumber(a), y = ToNumber(b);
            if (x is long lx && y is long ly) return lx + ly;
            return Convert.ToDouble(x, Inv) + Convert.ToDouble(y, Inv);
        }

        static object ToNumber(object v)
        {
            if (v is long || v is double) return v;
            string text = Str(v).Trim();
            if (text.Length == 0) return 0L;
            if (long.TryParse(text, NumberStyles.AllowLeadingSign, Inv, out long l)) return l;
            if (double.TryParse(text, NumberStyles.Float, Inv, out double d)) return d;
            throw new SqlEngineException("Conversion failed when converting the nvarchar value '" + Str(v) + "' to data type int.");
        }

        static readonly Dictionary<string, Regex> patterns = new Dictionary<string, Regex>();

        // a PATINDEX pattern (%, _, [..], [^..]) as a regex that finds the first match
        static Regex PatternRegex(string pattern)
        {
            lock (patterns)
            {
                if (patterns.TryGetValue(pattern, out Regex cached)) return cached;
                string p = pattern;
                bool openStart = p.StartsWith("%"), openEnd = p.EndsWith("%") && p.Length > 1;
                if (openStart) p = p.Substring(1);
                if (openEnd && p.Length > 0) p = p.Substring(0, p.Length - 1);
                var sb = new StringBuilder(openStart ? "" : "^");
                for (int i = 0; i < p.Length; i++)
                {
                    char c = p[i];
                    if (c == '%') sb.Append(".*");
                    else if (c == '_') sb.Append('.');
                    else if (c == '[')
                    {
                        int e = p.IndexOf(']', i + 1);
                        if (e < 0) { sb.Append(Regex.Escape("[")); continue; }
                        string set = p.Substring(i + 1, e - i - 1);
                        bool negate = set.StartsWith("^");
                        if (negate) set = set.Substring(1);
                        sb.Append('[').Append(negate ? "^" : "").Append(set.Replace("\\", "\\\\").Replace("[", "\\[")).Append(']');
                        i = e;
                    }
                    else sb.Append(Regex.Escape(c.ToString()));
                }
                if (!openEnd) sb.Append('$');
                var regex = new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
                patterns[pattern] = regex;
                return regex;
            }
        }
    }
}
