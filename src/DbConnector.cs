/*
 * Runs SQL text against the database named by the "Veritabani" connection string, which the
 * constructor reads once. ExecuteDataTable returns the rows of a query, and ExecuteNonQuery runs a
 * command with no result. Exceptions reach the caller.
 */
using System.Configuration;
using System.Data;
using System.Data.OleDb;

namespace BusLayer
{
    public class DbConnector
    {
        private string _ConnectionString;

        public DbConnector()
        {
            _ConnectionString = ConfigurationManager.ConnectionStrings["Veritabani"].ConnectionString;
        }

        public DataTable ExecuteDataTable(string sql)
        {
            DataTable dt = new DataTable();
            // The adapter opens and closes the connection itself while filling, so this method
            // never opens it.
            OleDbDataAdapter da = new OleDbDataAdapter(sql, new OleDbConnection(_ConnectionString));
            da.Fill(dt);
            return dt;
        }

        public void ExecuteNonQuery(string sql)
        {
            OleDbConnection conn = new OleDbConnection(_ConnectionString);
            try
            {
                conn.Open();
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // Closing in finally releases the connection even when the command throws.
                conn.Close();
            }
        }
    }
}
