// Stand-in for System.Data.OleDb: Jet/Access cannot be had on this host, so these classes give
// the members that src/ calls (connection, command, parameters, reader, adapter) and hand the work
// on to Mono.Data.Sqlite over an SQLite file. The Access SQL in src/ stays as written: each
// statement is rewritten here into SQLite's dialect (TOP n, DELETE *, @@identity, now(),
// getdate(), datediff), and ? parameters are bound in the order they were added.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection inner;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(DateDiff));
        }

        /// <summary>
        /// Only the Data Source value is kept here, and Provider and every other setting are
        /// ignored; the real OleDbConnection reads the whole string and loads the named provider.
        /// </summary>
        public OleDbConnection(string connectionString)
        {
            // "Provider=...;Data Source=<file>;": only the file is kept.
            string file = Regex.Match(connectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value;
            inner = new SqliteConnection("Data Source=" + file);
        }

        public ConnectionState State
        {
            get { return inner.State; }
        }

        public void Open()
        {
            inner.Open();
        }

        public void Close()
        {
            if (inner.State != ConnectionState.Closed)
                inner.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class OleDbParameterCollection
    {
        internal readonly List<object> values = new List<object>();

        // Access binds ? markers by position; the name is only a label.
        public void AddWithValue(string parameterName, object value)
        {
            // In this stub AddWithValue returns nothing and stores only the value, with null
            // turned into DBNull; the real collection returns the new OleDbParameter.
            values.Add(value ?? DBNull.Value);
        }

        public void Clear()
        {
            values.Clear();
        }
    }

    public class OleDbCommand : IDisposable
    {
        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        internal SqliteCommand Build()
        {
            SqliteCommand c = new SqliteCommand(Translate(CommandText), Connection.inner);
            foreach (object v in parameters.values)
                c.Parameters.Add(new SqliteParameter { Value = v });
            return c;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand c = Build())
                return c.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand c = Build())
                return c.ExecuteScalar();
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Build().ExecuteReader());
        }

        /// <summary>
        /// Dispose does nothing in this stub, while the real OleDbCommand releases its resources.
        /// </summary>
        public void Dispose()
        {
        }

        // Rewrites the Access forms that SQLite does not read.
        internal static string Translate(string sql)
        {
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value;
            sql = Regex.Replace(sql, @"^\s*delete\s+\*\s+from\b", "delete from", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"@@identity", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\b(now|getdate)\(\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bdatediff\(\s*(\w+)\s*,", "datediff('$1',", RegexOptions.IgnoreCase);
            return sql;
        }
    }

    public class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader inner;
        private bool closed;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            inner = reader;
        }

        public bool Read()
        {
            if (closed)
                throw new InvalidOperationException("Invalid attempt to call Read when reader is closed.");
            return inner.Read();
        }

        public object this[string name]
        {
            get { return inner[name]; }
        }

        public void Close()
        {
            if (!closed)
            {
                closed = true;
                inner.Close();
            }
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet)
        {
            return Fill(dataSet, "Table");
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            using (SqliteCommand c = SelectCommand.Build())
            using (SqliteDataAdapter a = new SqliteDataAdapter(c))
                return a.Fill(dataSet, srcTable);
        }
    }

    // Access's DateDiff for the two intervals the site uses: 'd' (days) and month.
    [SqliteFunction(Name = "datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
    internal class DateDiff : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[1] is DBNull || args[2] is DBNull)
                return DBNull.Value;
            DateTime a = DateTime.Parse(Convert.ToString(args[1], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            DateTime b = DateTime.Parse(Convert.ToString(args[2], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            // Any interval other than 'd' is counted here as a month difference, whereas Access's
            // DateDiff also takes years, quarters, weeks, hours, minutes and seconds.
            if (Convert.ToString(args[0]).ToLowerInvariant() == "d")
                return (long)(b.Date - a.Date).TotalDays;
            return (long)((b.Year - a.Year) * 12 + b.Month - a.Month);
        }
    }
}
