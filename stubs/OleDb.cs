// Stand-in for the Access (Jet) database engine: the members of System.Data.OleDb that
// DbConnector calls, handing the work on to SQLite (Microsoft.Data.Sqlite). The "Data Source"
// of the connection string names the SQLite file; the Jet SQL that SQLite reads otherwise is
// rewritten: SELECT TOP n ... to SELECT ... LIMIT n, + outside quoted text to ||, COUNTER to INTEGER.
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly SqliteConnection Connection;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
            sqlite.DataSource = builder["Data Source"].ToString();
            sqlite.Pooling = false;
            Connection = new SqliteConnection(sqlite.ToString());
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }
    }

    public class OleDbCommand
    {
        private readonly SqliteCommand _Command;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            _Command = new SqliteCommand(ToSqlite(cmdText), connection.Connection);
        }

        public int ExecuteNonQuery()
        {
            return _Command.ExecuteNonQuery();
        }

        internal SqliteDataReader ExecuteReader()
        {
            return _Command.ExecuteReader();
        }

        private static string ToSqlite(string sql)
        {
            //the even parts lie outside quoted text
            string[] parts = sql.Split('\'');
            for (int i = 0; i < parts.Length; i += 2)
                parts[i] = Regex.Replace(parts[i].Replace("+", "||"), @"\bCOUNTER\b", "INTEGER", RegexOptions.IgnoreCase);
            return Regex.Replace(string.Join("'", parts), @"^\s*SELECT\s+TOP\s+(\d+)\s+(.*)$", "SELECT $2 LIMIT $1",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbConnection _Connection;
        private readonly OleDbCommand _SelectCommand;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            _Connection = selectConnection;
            _SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public int Fill(DataTable dataTable)
        {
            _Connection.Open();
            try
            {
                using (SqliteDataReader reader = _SelectCommand.ExecuteReader())
                {
                    //Access hands a Date/Time column back as DateTime; SQLite holds the text it was given,
                    //which the table turns into a DateTime in the invariant culture, not the caller's
                    CultureInfo locale = dataTable.Locale;
                    for (int i = 0; i < reader.FieldCount; i++)
                        dataTable.Columns.Add(reader.GetName(i), reader.GetDataTypeName(i) == "DATETIME" ? typeof(DateTime) : reader.GetFieldType(i));
                    dataTable.Locale = CultureInfo.InvariantCulture;
                    dataTable.Load(reader);
                    dataTable.Locale = locale;
                }
            }
            finally
            {
                _Connection.Close();
            }
            return dataTable.Rows.Count;
        }
    }
}
