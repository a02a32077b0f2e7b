using System;
using System.Data;
using System.Data.SqlClient;
using SelsaRen.UnitTest.Data.Providers;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.Utility;

namespace SelsaRen.UnitTest.Data.Helpers
{
    /// <summary>
    /// Provides a helper methods to work with tSQLt framework inside the database
    /// </summary>
    public static class FrameworkHelper
    {
        /// <summary>
        /// The splitter matches a newline followed by GO, so a GO at the very start of a script or
        /// inside a longer word after a line break also splits; the batches are run in order.
        /// </summary>
        private const string BATCH_SPLITTER_LINE = "\nGO";
        private const string RES_TSQLT_CLASS = "Scripts.tSQLt.tSQLt.class.sql";
        private const string RES_SET_CLR_ENABLED = "Scripts.tSQLt.SetClrEnabled.sql";
        private const string RES_IS_CLR_ENABLED = "Scripts.IsClrEnabled.sql";
        private const string RES_SAMPLE_DATABASE = "Scripts.tSQLt.Example.sql";
        private const string RES_SQL_COP = "Scripts.SQLCop.SQLCop.sql";
        private const string RES_PUBS_DEMO_KIT = "Scripts.PubsDemoKit.sql";

        /// <summary>
        /// Matched as a substring of the server message; when it appears and TRUSTWORTHY is off,
        /// GetInstalledVersion sets TRUSTWORTHY ON and queries again.
        /// </summary>
        private const string ERROR = "The server may be running out of resources, or the assembly may not be trusted with PERMISSION_SET = EXTERNAL_ACCESS or UNSAFE. Run the query again, or check documentation to see how to solve the assembly trust issues. For more information about this error";

        /// <summary>
        /// If connection exist get the version otherwise display the error
        /// </summary>
        /// <param name="connectionString">Current connection string</param>
        /// <param name="database">Database name where exist folder of tests</param>
        /// <param name="error">Will return error or null</param>
        public static bool IsFrameworkInstalled(string connectionString, string database, out string error)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                return IsFrameworkInstalled(conn, database, out error);
            }
        }

        /// <summary>
        /// Checks if SQL Cop is installed in given database.
        /// </summary>
        public static bool IsSqlCopInstalled(string connectionString, string database, out string error)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                return IsSqlCopInstalled(conn, database, out error);
            }
        }

        /// <summary>
        /// If connection exist get the version otherwise display the error
        /// </summary>
        /// <param name="connection">Current connection</param>
        /// <param name="database">Database name where exist folder of tests</param>
        /// <param name="error">Will return error or null</param>
        public static bool IsFrameworkInstalled(SqlConnection connection, string database, out string error)
        {
            try
            {
                SqlHelper.UseDatabase(connection, database);
                error = null;
                // DBNull.Value means tSQLt.Info is absent or returned no rows; a failed trust
                // retry also yields DBNull.
                return GetInstalledVersion(connection) != DBNull.Value;
            }
            catch (SqlException ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Checks if SQL Cop is installed in given database.
        /// </summary>
        private static bool IsSqlCopInstalled(SqlConnection connection, string database, out string error)
        {
            try
            {
                SqlHelper.UseDatabase(connection, database);
                error = null;
                return GetInstalledSqlCop(connection) != DBNull.Value;
            }
            catch (SqlException ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Checks it tSQLt sample database is installed
        /// </summary>
        /// <param name="connection">SQL connection</param>
        /// <param name="error">Error</param>
        /// <returns>True if exist; otherwise False</returns>
        public static bool IsSampleDatabaseInstalled(SqlConnection connection, out string error)
        {
            try
            {
                error = null;
                // The sample check only tests whether the server has a tSQLt_Example database,
                // whatever the current database is.
                return GetInstalledSampleDatabase(connection) != string.Empty;
            }
            catch (SqlException ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Checks if pubs database is installed
        /// </summary>
        /// <param name="connection">SQL connection</param>
        /// <param name="error">Error</param>
        /// <returns>True if exist; otherwise False</returns>
        public static bool IsPubsDemoKitInstalled(SqlConnection connection, out string error)
        {
            try
            {
                error = null;
                // Any non-empty result means PUBS_QA exists on the server; query errors are
                // swallowed below and read as not installed.
                if (GetInstalledSPubsDemoKit(connection) != string.Empty)
                {
                    return true;
                }
                return false;
            }
            catch (SqlException ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Get current version of tSQLT installed on selected server and evaluate if need to display update option.
        /// </summary>
        /// <param name="connectionString">Current Connection</param>
        /// <param name="database">Database name where exist folder of tests</param>
        public static string GetInstalledVersion(string connectionString, string database)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                try
                {
                    return GetInstalledVersion(conn, database);
                }
                catch (SqlException ex)
                {
                    // A failed USE or query is logged and reported as an empty version, the same
                    // value as "not installed".
                    LogHelper.LogException(string.Format("Can't get installed version for '{0}'", database), ex);
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Get current version of tSQLT installed on selected server and evaluate if need to display update option.
        /// </summary>
        /// <param name="connection">Current Connection</param>
        /// <param name="database">Database name where exist folder of tests</param>
        public static string GetInstalledVersion(SqlConnection connection, string database)
        {
            SqlHelper.UseDatabase(connection, database);
            object result = GetInstalledVersion(connection);
            // Both null and DBNull map to an empty string, so callers cannot tell a missing
            // framework from an empty version value.
            return result == null || result == DBNull.Value ? string.Empty : result.ToString();
        }

        /// <summary>
        /// Install tSQLt framework on a given database
        /// </summary>
        public static void InstallFramework(SqlConnection connection, string database, IFrameworkProvider provider)
        {
            SqlHelper.UseDatabase(connection, database);
            // CLR must be on before the framework script runs, since the script loads a CLR
            // assembly.
            if (!IsClrEnabled(connection))
                ExecEmbeddedSql(connection, RES_SET_CLR_ENABLED);

            ExecSql(connection, provider.FrameworkSql);
        }

        /// <summary>
        /// Set appropriate clr if is it disabled
        /// </summary>
        /// <param name="connectionString">Server connection</param>
        public static void EnableClrIfNotEnabled(string connectionString)
        {
           try
            {
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    conn.Open();
                    // Exceptions are logged and dropped, so the caller never learns whether CLR
                    // was enabled.
                    if (!IsClrEnabled(conn))
                        ExecEmbeddedSql(conn, RES_SET_CLR_ENABLED);
                }
            }
            catch (SqlException ex)
            {
                LogHelper.LogException(ex);
            }
        }

        /// <summary>
        /// Install tSQLt framework on a given database without provider
        /// </summary>
        public static void InstallFramework(SqlConnection connection, string database)
        {
            SqlHelper.UseDatabase(connection, database);
            if (!IsClrEnabled(connection))
                ExecEmbeddedSql(connection, RES_SET_CLR_ENABLED);

            ExecSql(connection, GetDefaulttSQLtScript());
        }

        /// <summary>
        /// Uninstalls tSQLt framework from a given database.
        /// </summary>
        /// <param name="connection">SQL connection</param>
        /// <param name="database">Database  name</param>
        /// <param name="removeClasses">if set to <c>true</c> [remove classes].</param>
        public static void UninstallFramework(SqlConnection connection, string database, bool removeClasses)
        {
            SqlHelper.UseDatabase(connection, database);
            string error;
            // Classes are deleted only while the framework is still present, because
            // DeleteAllClasses depends on it; this must happen before tSQLt.Uninstall.
            if (removeClasses && IsFrameworkInstalled(connection, database, out error))
                TestsDataProvider.DeleteAllClasses(connection, database);            
            // Throws a SqlException when tSQLt is not installed, because the procedure does not
            // exist.
            ExecNonQuery(connection, "tSQLt.Uninstall");
        }

        /// <summary>
        /// Cleans current version and install new one 
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="database">Database name</param>
        /// <param name="provider">Installation provider used</param>
        public static void ReinstallOrUpdateFramework(SqlConnection connection, string database, IFrameworkProvider provider)
        {
            // Test classes are kept during reinstall, so only the framework objects are replaced.
            UninstallFramework(connection, database, false);
            InstallFramework(connection, database, provider);
        }

        /// <summary>
        /// Returns the default script that enables CLR on the server
        /// </summary>
        /// <returns>The SQL script that enables CLR on the server</returns>
        public static string GetDefaultClrScript()
        {
            return Utils.GetEmbeddedText(RES_SET_CLR_ENABLED);
        }

        /// <summary>
        /// Returns the default tSQLt framework script required to be installed on the server for testing
        /// </summary>
        /// <returns>The SQL framework that should be installed or updated on the server</returns>
        public static string GetDefaulttSQLtScript()
        {
            return Utils.GetEmbeddedText(RES_TSQLT_CLASS);
        }

        /// <summary>
        /// Returns the tSQLt framework sample script required to be installed on the server for sample testing
        /// </summary>
        /// <returns>The SQL framework sample tests that should be installed on the server</returns>
        public static string GetSampleDatabaseScript()
        {
            return Utils.GetEmbeddedText(RES_SAMPLE_DATABASE);
        }

        /// <summary>
        /// Returns the pubs demo kit framework script required to be installed on the server for pubs demo kit testing
        /// </summary>
        /// <returns>The SQL framework pubs demo kit script that should be installed on the server</returns>
        public static string GetPubsDemoKitScript()
        {
            return Utils.GetEmbeddedText(RES_PUBS_DEMO_KIT);
        }

        /// <summary>
        /// Opens connection to verify if trustworthy option is on
        /// </summary>
        /// <param name="connection">Opened test connection to database.</param>
        /// <param name="dbName">Database name</param>
        public static bool IsTrustworthyOn(SqlConnection connection, string dbName)
        {
            string query = "select is_trustworthy_on from sys.databases where name = @dbName";
            DataSet result = new DataSet();
            using (SqlCommand cmd = new SqlCommand(query, connection))
            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
            {
                // A null name is sent as an empty string, which matches no row.
                cmd.Parameters.AddWithValue("@dbName", dbName ?? string.Empty);
                adapter.Fill(result);
            }
            // Throws IndexOutOfRangeException when no database has this name, because there is no
            // row to read.
            return (bool)result.Tables[0].Rows[0][0];
        }

        /// <summary>
        /// Alter database Trustworthy option and installed version.
        /// </summary>
        /// <param name="connection">Opened test connection to database.</param>
        /// <param name="dbName">Database name</param>
        public static object AlterDatabase(SqlConnection connection, string dbName)
        {
            try
            {
                // Closing brackets are doubled so the name stays inside one bracket-quoted
                // identifier.
                SqlHelper.ExecNonQuery(connection, "ALTER DATABASE [" + (dbName ?? string.Empty).Replace("]", "]]") + "] SET TRUSTWORTHY ON;");
                // Queries the version again after changing the trust setting; a second trust
                // failure there yields DBNull because TRUSTWORTHY is already on.
                return GetInstalledVersion(connection);//requery
            }
            catch (SqlException)
            {
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Installs tSQLt sample database to connected server.
        /// </summary>
        /// <param name="currentConnectionString">Connection string for connected server.</param>
        /// <returns>Error.</returns>
        public static string InstallSampleDatabase(string currentConnectionString)
        {
            string err;
            try
            {
                using (SqlConnection conn = new SqlConnection(currentConnectionString))
                {
                    conn.Open();
                    ExecEmbeddedSql(conn, RES_SAMPLE_DATABASE);
                    err = null;
                }
            }
            catch (SqlException ex)
            {
                err = ex.Message;
            }
            return err;
        }

        /// <summary>
        /// Installs pubs demo kit to connected server.
        /// </summary>
        /// <param name="currentConnectionString">Connection string for connected server.</param>
        /// <returns>Error.</returns>
        public static string InstallPubsDemoKit(string currentConnectionString)
        {
            string err;
            try
            {
                using (SqlConnection conn = new SqlConnection(currentConnectionString))
                {
                    conn.Open();
                    ExecEmbeddedSql(conn, RES_PUBS_DEMO_KIT);
                    err = null;
                }
            }
            catch (SqlException ex)
            {
                err = ex.Message;
            }
            return err;
        }


        /// <summary>
        /// Returns the default SQL Cop tests that should be installed on the server for testing.
        /// </summary>
        /// <returns>SQL Cop tests script.</returns>
        public static string GetDefaultSQLCopScript()
        {
            return Utils.GetEmbeddedText(RES_SQL_COP);
        }

        /// <summary>
        /// Installs SQL Cop tests on the server.
        /// </summary>
        /// <param name="connection">SQL connection.</param>
        /// <param name="database">Database name.</param>
        /// <returns>Error if it happens; otherwise <c>NULL</c>.</returns>
        public static string InstallSqlCopTests(SqlConnection connection, string database)
        {
            string error = null;
            try
            {
                // A closed connection is opened here, but a connection opened this way stays open
                // for the caller to close.
                if (connection.State != System.Data.ConnectionState.Open)
                {
                    connection.Open();
                }

                SqlHelper.UseDatabase(connection, database);

                ExecEmbeddedSql(connection, RES_SQL_COP);
            }
            catch (SqlException ex)
            {
                LogHelper.LogException("Failed to install SQL Cop tests:: ", ex);
                error = ex.Message;
            }

            return error;
        }

        #region Private Methods

        private static bool IsClrEnabled(SqlConnection connection)
        {
            string script = Utils.GetEmbeddedText(RES_IS_CLR_ENABLED);
            DataSet ds = SqlHelper.ExecDatasetSql(connection, script);
            // The embedded script must return one int column in its first row, and 1 means
            // enabled; any other type throws InvalidCastException.
            return (int)ds.Tables[0].Rows[0][0] == 1;
        }

        private static void ExecEmbeddedSql(SqlConnection connection, string partialResName)
        {
            string script = Utils.GetEmbeddedText(partialResName);
            ExecSql(connection, script);
        }

        private static void ExecSql(SqlConnection connection, string sql)
        {
            string[] batch = sql.Split(new[] {BATCH_SPLITTER_LINE}, StringSplitOptions.RemoveEmptyEntries);
            foreach (string batchItem in batch)
            {
                ExecNonQuery(connection, batchItem);
            }
        }

        private static void ExecNonQuery(SqlConnection connection, string sql)
        {
            using (SqlCommand cmd = new SqlCommand(sql, connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        private static object GetInstalledVersion(SqlConnection connection)
        {
            try
            {
                // Guarded by IF EXISTS, so a missing function returns no result set instead of an
                // error.
                DataSet ds = SqlHelper.ExecDatasetSql(connection, "IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'tSQLt.Info')) SELECT * FROM tSQLt.Info()");
                if (ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
                {
                    return DBNull.Value;
                }

                return ds.Tables[0].Rows[0]["Version"];
            }
            catch (SqlException ex)
            {
                // Other SQL errors fall through to DBNull.Value, which reads as not installed.
                if (ex.Message.Contains(ERROR) && !IsTrustworthyOn(connection, connection.Database))
                {
                    return AlterDatabase(connection, connection.Database);
                }
            }

            return DBNull.Value;
        }

        private static object GetInstalledSqlCop(SqlConnection connection)
        {
            try
            {
                // Presence is judged only by the SQLCop schema, not by the tests it should hold.
                var result = SqlHelper.ExecTableQuery(connection, "SELECT name FROM sys.schemas WHERE name = 'SQLCop'");

                if (result.Rows.Count < 1)
                {
                    return DBNull.Value;
                }

                return result.Rows[0]["name"];
            }
            catch (SqlException)
            {
                return DBNull.Value;
            }
        }

        private static string GetInstalledSampleDatabase(SqlConnection connection)
        {
            try
            {
                DataSet ds = SqlHelper.ExecDatasetSql(connection, "IF(db_id('tSQLt_Example') IS NOT NULL) SELECT 1 as DbExists");
                if (ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
                {
                    return string.Empty;
                }
                return ds.Tables[0].Rows[0]["DbExists"].ToString();
            }
            catch (SqlException)
            {
                return string.Empty;
            }
        }
        private static string GetInstalledSPubsDemoKit(SqlConnection connection)
        {
            try
            {
                DataSet ds = SqlHelper.ExecDatasetSql(connection, "IF(db_id('PUBS_QA') IS NOT NULL) SELECT 1 as DbExists");
                if (ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
                {
                    return string.Empty;
                }
                return ds.Tables[0].Rows[0]["DbExists"].ToString();
            }
            catch (SqlException)
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
