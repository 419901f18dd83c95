// Stand-in for Microsoft SQL Server: the SQL side. Every statement is handed to SQLite after the
// few T-SQL changes that the data layer's SQL and db/Lanritor.sql need; it is not a T-SQL engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>A parameter as the client sent it; UseDefault when it came without a value.</summary>
    public class SqlArgument
    {
        public string Name;
        public object Value;
        public bool IsOutput;
        public bool UseDefault;
    }

    /// <summary>An error that goes back under SQL Server's own number.</summary>
    public class SqlServerError : Exception
    {
        public readonly int Number;

        public SqlServerError(int number, string message) : base(message)
        {
            Number = number;
        }
    }

    /// <summary>What one statement gave back: a result set, or a count of rows (-1 for none).</summary>
    public class StatementResult
    {
        public List<string> Columns;
        public List<object[]> Rows;
        public int RecordsAffected = -1;
    }

    /// <summary>The results of one request, and the output parameters of a procedure call.</summary>
    public class BatchResult
    {
        public List<StatementResult> Statements = new List<StatementResult>();
        public List<SqlArgument> OutputParameters = new List<SqlArgument>();
    }

    /// <summary>One client connection's SQLite connection.</summary>
    public class SqlEngine : IDisposable
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private static readonly Regex CreateProcedure = new Regex(@"^\s*CREATE\s+PROC(?:EDURE)?\s+([\w\.\[\]]+)(.*?)\s+AS\s+(.*)$", Options);
        private static readonly Regex CreateSchema = new Regex(@"^\s*CREATE\s+SCHEMA\s+[\w\[\]]+\s*;?\s*$", Options);
        private static readonly Regex ExecProcedure = new Regex(@"^\s*(?:EXEC(?:UTE)?\s+)?([\w\.\[\]]+)\s*;?\s*$", Options);
        private static readonly Regex SetParameter = new Regex(@"^\s*SET\s+(@\w+)\s*=\s*(.+)$", Options);
        private static readonly Regex SelectTop = new Regex(@"^(\s*SELECT\s+)TOP\s*\(?\s*(\d+)\s*\)?\s+(.*)$", Options);
        private static readonly Regex DecimalType = new Regex(@"^(?:decimal|numeric)_\d+_(\d+)$", Options);
        private static readonly Regex InsertInto = new Regex(@"^\s*INSERT\s+(?:INTO\s+)?\[?(\w+)\]?", Options);
        private static readonly Regex UpdateFrom = new Regex(@"^\s*UPDATE\s+(\[?\w+\]?)\s+SET\s+((?:(?!\bWHERE\b)[^()])+?)\s+FROM\s+(.+?)\s+WHERE\s+(.+)$", Options);

        private readonly SqliteConnection connection;
        // @@IDENTITY is the connection's last identity; SCOPE_IDENTITY() that of the running batch or procedure.
        private object identity = DBNull.Value, scopeIdentity = DBNull.Value;

        public SqlEngine(string databasePath)
        {
            connection = new SqliteConnection("Data Source=" + databasePath + ";Default Timeout=30;Pooling=False");
            connection.Open();
            // GETDATE() here gives the local time as text, not as a datetime value as on SQL
            // Server, so its results come back as strings.
            connection.CreateFunction("GETDATE", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
            connection.CreateFunction("SCOPE_IDENTITY", () => scopeIdentity);
            connection.CreateFunction("CONNECTION_IDENTITY", () => identity);
            Run("CREATE TABLE IF NOT EXISTS StandInProcedure (Name TEXT PRIMARY KEY, Definition TEXT)", null);
        }

        /// <summary>Runs a script's batches, separated by GO lines, as sqlcmd would.</summary>
        public void RunScript(string path)
        {
            foreach (string batch in Regex.Split(File.ReadAllText(path), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length > 0) ExecuteBatch(batch);
            }
        }

        /// <summary>A SQL batch: a CREATE PROCEDURE, a procedure's name (with or without EXEC), or statements.</summary>
        public BatchResult ExecuteBatch(string text)
        {
            text = Regex.Replace(text, @"^(\s*--[^\n]*\n)+", "");
            Match create = CreateProcedure.Match(text);
            if (create.Success)
            {
                Run("INSERT OR REPLACE INTO StandInProcedure (Name, Definition) VALUES (@name, @definition)",
                    new Dictionary<string, object> { { "@name", ProcedureKey(create.Groups[1].Value) }, { "@definition", text } });
                return new BatchResult();
            }
            // CREATE SCHEMA succeeds here without creating anything, unlike SQL Server.
            if (CreateSchema.IsMatch(text)) return new BatchResult();
            Match exec = ExecProcedure.Match(text);
            if (exec.Success && FindProcedure(exec.Groups[1].Value) != null)
                return ExecuteProcedure(exec.Groups[1].Value, new List<SqlArgument>());
            BatchResult result = new BatchResult();
            RunStatements(text, new Dictionary<string, object>(), result);
            return result;
        }

        /// <summary>sp_executesql: the text, its parameter declarations, then the values by name.</summary>
        public BatchResult ExecuteSql(List<SqlArgument> arguments)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // The declarations in the second argument are skipped, so values keep the type the
            // client sent and an undeclared name is still bound. SQL Server, by contrast, converts
            // each value to its declared type and rejects an undeclared name.
            for (int i = 2; i < arguments.Count; i++) parameters[arguments[i].Name] = arguments[i].Value;
            BatchResult result = new BatchResult();
            RunStatements((string)arguments[0].Value, parameters, result);
            return result;
        }

        /// <summary>
        /// Runs a stored procedure with the arguments bound by name to its declared parameters. One
        /// sent without a value, or not sent, takes its declared default; with none the call fails
        /// with error 201, and an argument that names no declared parameter with error 8145, as on
        /// SQL Server.
        /// </summary>
        public BatchResult ExecuteProcedure(string name, List<SqlArgument> arguments)
        {
            string definition = FindProcedure(name);
            if (definition == null) throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
            Match create = CreateProcedure.Match(definition);
            string procedure = create.Groups[1].Value.Replace("[", "").Replace("]", "").Split('.').Last();
            Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            List<string> outputs = new List<string>();
            foreach (string declaration in SplitTopLevel(create.Groups[2].Value, ','))
            {
                Match p = Regex.Match(declaration, @"^\s*(@\w+)\s+[\w]+(?:\s*\([^)]*\))?\s*(?:=\s*(.+?))?\s*(OUT|OUTPUT)?\s*$", Options);
                if (!p.Success) continue;
                string parameterName = p.Groups[1].Value;
                SqlArgument argument = arguments.Find(a => string.Equals(a.Name, parameterName, StringComparison.OrdinalIgnoreCase));
                if ((argument == null || argument.UseDefault) && !p.Groups[2].Success)
                    throw new SqlServerError(201, "Procedure or function '" + procedure + "' expects parameter '" + parameterName + "', which was not supplied.");
                // An argument keeps the type it arrived with, where SQL Server would first convert
                // it to the parameter's declared type.
                parameters[parameterName] = argument != null && !argument.UseDefault ? argument.Value : Literal(p.Groups[2].Value);
                if (argument != null && argument.IsOutput) outputs.Add(parameterName);
            }
            SqlArgument unknown = arguments.Find(a => !parameters.ContainsKey(a.Name));
            if (unknown != null) throw new SqlServerError(8145, unknown.Name + " is not a parameter for procedure " + procedure + ".");
            BatchResult result = new BatchResult();
            RunStatements(create.Groups[3].Value, parameters, result);
            foreach (string output in outputs)
                result.OutputParameters.Add(new SqlArgument { Name = output, Value = parameters[output], IsOutput = true });
            return result;
        }

        private void RunStatements(string text, Dictionary<string, object> parameters, BatchResult result)
        {
            scopeIdentity = DBNull.Value;
            foreach (string statement in SplitTopLevel(text, ';'))
            {
                if (statement.Trim().Length == 0) continue;
                Match set = SetParameter.Match(statement);
                // SET is handled only for a name that is a parameter; any other T-SQL variable,
                // including one made by DECLARE, goes to SQLite unchanged, and SQLite does not
                // support it.
                if (set.Success && parameters.ContainsKey(set.Groups[1].Value))
                {
                    StatementResult value = Run("SELECT " + Translate(set.Groups[2].Value), parameters);
                    parameters[set.Groups[1].Value] = value.Rows.Count > 0 ? value.Rows[0][0] : DBNull.Value;
                    continue;
                }
                StatementResult done = Run(Translate(statement), parameters);
                Match insert = InsertInto.Match(statement);
                // As on SQL Server, an INSERT into a table with no identity column sets both to NULL.
                if (insert.Success)
                    identity = scopeIdentity = done.RecordsAffected > 0 && HasIdentity(insert.Groups[1].Value) ? Run("SELECT last_insert_rowid()", null).Rows[0][0] : DBNull.Value;
                result.Statements.Add(done);
            }
        }

        private StatementResult Run(string sql, Dictionary<string, object> parameters)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                if (parameters != null)
                {
                    foreach (KeyValuePair<string, object> parameter in parameters)
                    {
                        if (Regex.IsMatch(sql, Regex.Escape(parameter.Key) + @"\b", RegexOptions.IgnoreCase))
                            command.Parameters.AddWithValue(NameAsWritten(sql, parameter.Key), ToSqlite(parameter.Value));
                    }
                }
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    StatementResult result = new StatementResult();
                    if (reader.FieldCount == 0)
                    {
                        result.RecordsAffected = reader.RecordsAffected;
                        return result;
                    }
                    result.Columns = new List<string>();
                    result.Rows = new List<object[]>();
                    for (int i = 0; i < reader.FieldCount; i++) result.Columns.Add(reader.GetName(i));
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        // A decimal(p,s) column's value goes back as a decimal of scale s, as on SQL Server.
                        for (int i = 0; i < row.Length; i++)
                        {
                            Match type = DecimalType.Match(reader.GetDataTypeName(i));
                            if (type.Success && !(row[i] is DBNull))
                                row[i] = decimal.Parse(Convert.ToDecimal(row[i]).ToString("F" + type.Groups[1].Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        }
                        result.Rows.Add(row);
                    }
                    return result;
                }
            }
        }

        /// <summary>The T-SQL-to-SQLite changes, and no more.</summary>
        private static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"\(\s*max\s*\)", "", RegexOptions.IgnoreCase);
            // SQLite reports a declared type without its parentheses, so decimal(18,2) keeps its scale as decimal_18_2.
            sql = Regex.Replace(sql, @"\b(decimal|numeric)\s*\(\s*(\d+)\s*,\s*(\d+)\s*\)", "$1_$2_$3", RegexOptions.IgnoreCase);
            // IDENTITY's seed and increment are dropped, and SQLite numbers the rows itself, so
            // IDENTITY(100,5) gives keys from 1 upward instead of starting at 100 as on SQL
            // Server.
            sql = Regex.Replace(sql, @"\b(?:big)?int\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)(?:\s+NOT\s+NULL)?\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"@@IDENTITY\b", "CONNECTION_IDENTITY()", RegexOptions.IgnoreCase);
            Match top = SelectTop.Match(sql);
            // Only a TOP right after the statement's first SELECT is rewritten; any other TOP goes
            // to SQLite as written, and SQLite rejects it.
            if (top.Success) sql = top.Groups[1].Value + top.Groups[3].Value.TrimEnd() + " LIMIT " + top.Groups[2].Value;
            Match update = UpdateFrom.Match(sql);
            if (update.Success)
            {
                string table = update.Groups[1].Value;
                string assignments = Regex.Replace(update.Groups[2].Value, Regex.Escape(table) + @"\.", "");
                sql = "UPDATE " + table + " SET " + assignments + " WHERE rowid IN (SELECT " + table + ".rowid FROM "
                    + update.Groups[3].Value + " WHERE " + update.Groups[4].Value + ")";
            }
            return sql;
        }

        /// <summary>A T-SQL IDENTITY primary key is SQLite's INTEGER PRIMARY KEY (see Translate).</summary>
        private bool HasIdentity(string table)
        {
            StatementResult found = Run("SELECT COUNT(*) FROM pragma_table_info(@table) WHERE pk = 1 AND type = 'INTEGER'",
                new Dictionary<string, object> { { "@table", table } });
            return (long)found.Rows[0][0] > 0;
        }

        private string FindProcedure(string name)
        {
            StatementResult found = Run("SELECT Definition FROM StandInProcedure WHERE Name = @name",
                new Dictionary<string, object> { { "@name", ProcedureKey(name) } });
            return found.Rows.Count > 0 ? (string)found.Rows[0][0] : null;
        }

        /// <summary>[Flite].[X], Flite.X and flite.x are one name; dbo. is the default schema.</summary>
        private static string ProcedureKey(string name)
        {
            string key = name.Replace("[", "").Replace("]", "").Trim().ToLowerInvariant();
            return key.StartsWith("dbo.") ? key.Substring(4) : key;
        }

        /// <summary>A parameter is bound under the spelling the statement uses.</summary>
        private static string NameAsWritten(string sql, string name)
        {
            Match m = Regex.Match(sql, Regex.Escape(name) + @"\b", RegexOptions.IgnoreCase);
            return m.Value;
        }

        private static object Literal(string text)
        {
            text = text.Trim();
            if (text.Length == 0 || text.Equals("NULL", StringComparison.OrdinalIgnoreCase)) return DBNull.Value;
            if (text.StartsWith("N'")) text = text.Substring(1);
            if (text.StartsWith("'")) return text.Substring(1, text.Length - 2).Replace("''", "'");
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long integer)) return integer;
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>Dates go to SQLite as text yyyy-MM-dd HH:mm:ss.fff, bit as 0/1, decimal as REAL.</summary>
        private static object ToSqlite(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime date) return date.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (value is bool flag) return flag ? 1L : 0L;
            // Decimal values go in as binary doubles, so digits beyond about 15 significant places
            // can change, where SQL Server stores decimals exactly.
            if (value is decimal number) return (double)number;
            return value;
        }

        /// <summary>Splits on a separator outside quotes, brackets and parentheses.</summary>
        private static List<string> SplitTopLevel(string text, char separator)
        {
            List<string> parts = new List<string>();
            StringBuilder current = new StringBuilder();
            int depth = 0;
            char quote = '\0';
            foreach (char c in text)
            {
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0';
                }
                else if (c == '\'' || c == '"') quote = c;
                else if (c == '[') quote = ']';
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == separator && depth == 0)
                {
                    parts.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            parts.Add(current.ToString());
            return parts;
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
