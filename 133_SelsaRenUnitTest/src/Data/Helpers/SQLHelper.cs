using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using SelsaRen.UnitTest.Utility;

namespace SelsaRen.UnitTest.Data.Helpers
{
    /// <summary>
    /// Helper that encapsulates a methods that exist in SQL library.
    /// <remarks>
    /// All methods are thread safe
    /// </remarks>
    /// </summary>
    public static class SqlHelper
    {
        internal const string BATCH_SPLITTER = "GO";
        internal const string USE_DATABASE = "USE [{0}]";

        /// <summary>
        /// Switches the system database current database to another declared one
        /// </summary>
        /// <param name="connection">Database connection to use to switch database</param>
        /// <param name="dbName">The database name to switch to</param>
        public static void UseDatabase(SqlConnection connection, string dbName)
        {
            // Closing brackets are doubled so USE [{0}] cannot be broken out of; a null name gives
            // USE [], which the server rejects.
            string sql = string.Format(USE_DATABASE, (dbName ?? string.Empty).Replace("]", "]]")); ;
            ExecNonQuery(connection, sql);
        }

        /// <summary>
        /// Executes a query against a database and returns no result
        /// </summary>
        /// <param name="connection">Database connection to use to execute SQL</param>
        /// <param name="script">SQL script to execute</param>
        public static void ExecNonQuery(SqlConnection connection, string script)
        {
            using (SqlCommand cmd = new SqlCommand(script, connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Executes a query against a database and returns the first result
        /// </summary>
        /// <param name="connection">Database connection to use to execute SQL</param>
        /// <param name="script">SQL script to execute</param>
        /// <returns>First datatable if any</returns>
        internal static DataTable ExecTableQuery(SqlConnection connection, string script)
        {
             try
            {
                DataSet ds = ExecDatasetSql(connection, script);
                // A script that returns no result set gives an empty table instead of null.
                return ds.Tables.Count == 0 ? new DataTable() : ds.Tables[0];
            }
            catch (SqlException ex)
            {
                LogHelper.LogException("Error while retrieving sql data.", ex);
                throw;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Unexpected error occured while retrieving sql data.", ex);
                throw;
            }
        }

        /// <summary>
        /// Executes a query against a database
        /// </summary>
        /// <param name="connection">Database connection to use to execute SQL</param>
        /// <param name="script">SQL script to execute</param>
        internal static DataSet ExecDatasetSql(SqlConnection connection, string script)
        {
            DataSet result = new DataSet();
            using (var adapter = new SqlDataAdapter())
            using (var cmd = new SqlCommand(script, connection))
            {
                adapter.SelectCommand = cmd;
                adapter.Fill(result);
            }
            return result;
        }

        /// <summary>
        /// Executes SQL and returns the custom information message 
        /// </summary>
        /// <param name="connection">Database connection to use to execute SQL</param>
        /// <param name="script">SQL script to execute</param>
        /// <returns></returns>
        internal static string ExecInfo(SqlConnection connection, string script)
        {
            var result = new StringBuilder();
            // Informational messages such as PRINT output are appended in the order they arrive
            // for this call.
            var infoMessageDelegate = new SqlInfoMessageEventHandler(delegate(object sender, SqlInfoMessageEventArgs args)
                {
                    result.Append(args.Message);

                });
            try
            {
                connection.InfoMessage += infoMessageDelegate;
                using (var cmd = new SqlCommand(script, connection))
                {
                    cmd.ExecuteNonQuery();
                }
                return result.ToString();
            }
            finally
            {
                // The handler is always detached, even on failure, so later commands on the same
                // connection do not append to this result.
                connection.InfoMessage -= infoMessageDelegate;
            }
        }
    }
}
