/*
 * Wraps ADO.NET calls against SQL Server: running batches, reading scalars and rows, inspecting
 * the server and editing connection strings. Overloads taking a connection string open and dispose
 * their own connection, while overloads taking a SqlConnection expect it already open and leave it
 * to the caller. Some methods let exceptions propagate, some log and return a fallback such as
 * false, null, an empty string or SqlVersion.Unknown, and GetSqlServerInfo records the error in
 * its result. Scripts containing GO lines must be split with SplitQueryByGo first, since each
 * command sends one batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Audit.Shared.SystemStatus;

namespace SelsaRen.Audit
{
    public class SqlHelper
    {
        #region Constants
        /// <summary>
        /// Default command timeout in seconds, also substituted when a caller passes 0 to the
        /// connection-based ExecuteQuery and ExecuteScalar.
        /// </summary>
        public const int COMMAND_TIMEOUT = 120;
        #endregion

        #region Public Static Functions
        /// <summary>
        /// Any exception, including a malformed connection string, is reported as false without
        /// logging.
        /// </summary>
        public static bool Connectable(string connectionString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                try
                {
                    connection.Open();
                    return connection.State == ConnectionState.Open;
                }
                catch
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// All queries share one connection and run in order; the first failure stops the rest, and
        /// earlier ones stay executed since no transaction is used.
        /// </summary>
        public static void ExecuteQueries(string connectionString, IEnumerable<string> queries, int commandTimeOut = COMMAND_TIMEOUT)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                ExecuteQueries(connection, queries, commandTimeOut);
            }
        }

        public static void ExecuteQueries(SqlConnection connection, IEnumerable<string> queries, int commandTimeOut = COMMAND_TIMEOUT)
        {
            foreach (string query in queries)
            {
                ExecuteQuery(connection, query, commandTimeOut);
            }
        }

        /// <summary>
        /// Routes a single query through ExecuteQueries so it gets the same open-and-dispose
        /// handling.
        /// </summary>
        public static void ExecuteQuery(string connectionString, string query, int commandTimeOut = COMMAND_TIMEOUT)
        {
            ExecuteQueries(connectionString, new[] { query }, commandTimeOut);
        }

        public static void ExecuteQuery(SqlConnection connection, string query, int commandTimeOut = COMMAND_TIMEOUT)
        {
            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = query;
                // Zero is replaced by the default here, so an unlimited timeout cannot be
                // requested through this method.
                if (commandTimeOut == 0)
                {
                    commandTimeOut = COMMAND_TIMEOUT;
                }
                cmd.CommandTimeout = commandTimeOut;
                cmd.ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(SqlConnection connection, string query, int commandTimeOut = COMMAND_TIMEOUT)
        {
            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = query;
                if (commandTimeOut == 0)
                {
                    commandTimeOut = COMMAND_TIMEOUT;
                }
                cmd.CommandTimeout = commandTimeOut;
                // ExecuteScalar returns the first column of the first row, null when there are no
                // rows and DBNull.Value when that cell is NULL.
                object result = cmd.ExecuteScalar();
                return result;
            }
        }

        public static object ExecuteScalar(string connectionString, string query, int commandTimeOut = COMMAND_TIMEOUT)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using (SqlCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = query;
                    // Unlike the connection overload, 0 is passed through unchanged, which ADO.NET
                    // treats as no time limit.
                    cmd.CommandTimeout = commandTimeOut;
                    object result = cmd.ExecuteScalar();
                    return result;
                }
            }
        }

        public static string GetCurrentDateFormated()
        {

            // Builds a local-time stamp of the form yyyyMMdd_HHmmss, always 15 characters thanks
            // to the fixed zero padding.
            return string.Format("{0}{1}{2}_{3}{4}{5}",
                                       DateTime.Now.Year.ToString("D4"),
                                       DateTime.Now.Month.ToString("D2"),
                                       DateTime.Now.Day.ToString("D2"),
                                       DateTime.Now.Hour.ToString("D2"),
                                       DateTime.Now.Minute.ToString("D2"),
                                       DateTime.Now.Second.ToString("D2"));
        }

        /// <summary>
        /// An iterator: nothing runs until enumeration starts, and the connection stays open until
        /// enumeration finishes or the enumerator is disposed; the command keeps its default
        /// timeout.
        /// </summary>
        public static IEnumerable<T> GetData<T>(string connectionString, string query, Func<SqlDataReader, T> mapping)
        {

            using (SqlConnection cnn = new SqlConnection(connectionString))
            {
                cnn.Open();
                SqlCommand cmd = new SqlCommand(query, cnn);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // mapping sees the reader on the current row and must copy out what it
                        // needs, because the same reader moves on to the next row afterwards.
                        yield return mapping(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Queries the the results from a SQL Server database connection
        /// </summary>
        /// <typeparam name="T">the query result type</typeparam>
        /// <param name="connection">a SqlConnection object connected to a database</param>
        /// <param name="query">the query to execute and receive data</param>
        /// <param name="mapping">a mapping of the SqlDataReader to the result type domain</param>
        /// <param name="timeout">the timeout of the query in seconds: the default is 30s.</param>
        /// <returns>a sequence of items of the result type</returns>
        public static IEnumerable<T> GetData<T>(SqlConnection connection, string query, Func<SqlDataReader, T> mapping, int timeout = 30)
        {
            // The caller owns the connection and must have it open before enumerating; only the
            // reader is disposed here.
            SqlCommand cmd = new SqlCommand(query, connection);
            cmd.CommandTimeout = timeout;
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    yield return mapping(reader);
                }
            }
        }

        public static string GetDatabaseSize(string databaseName, string connectionString)
        {
            try
            {
                string size;
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    // sp_helpdb for one database returns a first result set with a db_size column
                    // holding the size as text, and only its first row is read.
                    SqlCommand cmd = new SqlCommand("sp_helpdb", connection);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@DBNAME", SqlDbType.NVarChar).Value = databaseName;
                    SqlDataReader reader = cmd.ExecuteReader();
                    reader.Read();
                    size = reader.GetString(reader.GetOrdinal("db_size"));
                    connection.Close();
                }
                return size;
            }
            catch (Exception ex)
            {
                // Any failure, including an unknown database name, is logged and turned into an
                // empty string.
                SelsaRen.Common.Logging.Logger.Exception(ex);
                return string.Empty;
            }

        }

        /// <summary>
        /// Gets the first value of an integer returned from a query.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        public static int GetInt(string connectionString, string query)
        {
            // No rows give 0 through FirstOrDefault, and stopping after the first item disposes
            // the iterator and closes its connection; a NULL or non-int first column throws.
            return GetData(connectionString, query, reader => reader.GetInt32(0)).FirstOrDefault();
        }


        public static IEnumerable<string> SplitQueryByGo(string script)
        {
            try
            {
                List<string> result = new List<string>();
                StringBuilder currentSql = new StringBuilder();
                StringReader reader = new StringReader(script);
                while (true)
                {
                    string currentLine = reader.ReadLine();
                    if (currentLine == null)
                    {
                        break;
                    }
                    else if (currentLine.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
                    {
                        // Consecutive GO lines make no empty batches: A, GO, GO, B yields two
                        // batches, A and B, each ending with a newline; a batch of only blank
                        // lines is still kept since its length is not zero.
                        if (currentSql.Length > 0)
                        {
                            result.Add(currentSql.ToString());
                            currentSql.Clear();
                        }
                    }
                    else
                    {
                        currentSql.AppendLine(currentLine);
                    }
                }
                // Text after the last GO, or a script with no GO at all, becomes the final batch;
                // an empty script yields an empty list.
                if (currentSql.Length > 0)
                {
                    result.Add(currentSql.ToString());
                }
                return result;
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
                throw;
            }
        }

        public static SqlServerInfoResult GetSqlServerInfo(string connectionString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                // The result is created before opening so that connection failures can still be
                // reported through it.
                SqlServerInfoResult result = new SqlServerInfoResult(connectionString);
                try
                {
                    connection.Open();
                    object versionObj = new SqlCommand("SELECT @@Version", connection).ExecuteScalar();
                    string versionStr = versionObj.ToString();
                    result.VersionString = versionStr;
                    string clusteredStr = new SqlCommand("SELECT SERVERPROPERTY('IsClustered')", connection).ExecuteScalar().ToString();
                    // A clustered instance returns 1; any other value counts as not clustered.
                    result.IsClustered = clusteredStr == "1";
                    if (result.IsClustered)
                    {
                        string clusterNameHostStr = new SqlCommand("SELECT SERVERPROPERTY('MachineName')", connection).ExecuteScalar().ToString();
                        result.ClusterName = clusterNameHostStr;
                    }
                    // IsConnectable is set only after the version and cluster queries succeed, and
                    // the catch below sets it back to false if the xp_msver step then fails.
                    result.IsConnectable = true;
                    DataSet dsExec = new DataSet();
                    SqlCommand cmd = new SqlCommand("EXEC xp_msver	'Language',	'ProcessorCount', 'PhysicalMemory'", connection);
                    // The procedure runs once through ExecuteNonQuery and again through the
                    // adapter's Fill; only the filled table is read.
                    cmd.ExecuteNonQuery();
                    new SqlDataAdapter(cmd).Fill(dsExec);

                    // Reads column index 3 of rows 0, 1 and 2, relying on the three requested
                    // properties coming back in that row order.
                    result.Language = dsExec.Tables[0].Rows[0][3].ToString();
                    result.ProcessorCount = dsExec.Tables[0].Rows[1][3].ToString();
                    result.PhysicalMemory = dsExec.Tables[0].Rows[2][3].ToString();
                    return result;
                }
                catch (Exception ex)
                {
                    // Any exception, from opening or from a query, is kept as a message in the
                    // result instead of being thrown or logged.
                    result.IsConnectable = false;
                    result.ExceptionMessage = ex.Message;
                    return result;
                }
            }
        }

        #region [=== Connection ===]

        /// <summary>
        /// The caller owns the returned open connection and must dispose it; open failures
        /// propagate.
        /// </summary>
        public static SqlConnection OpenConnection(string connectionString)
        {
            SqlConnection connection = new SqlConnection(connectionString);
            connection.Open();
            return connection;
        }

        public static SqlVersion ServerVersion(string connectionString)
        {
            using (var cnn = new SqlConnection(connectionString))
            {
                try
                {
                    cnn.Open();
                    // Open failures and parsing errors alike are logged and reported as Unknown.
                    return ServerVersion(cnn);
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                    return SqlVersion.Unknown;
                }
                finally
                {
                    cnn.Close();
                }
            }
        }

        public static SqlVersion ServerVersion(SqlConnection connection)
        {
            // ServerVersion has the form major.minor.build with a zero-padded major, such as
            // 10.50.1600.
            var version = connection.ServerVersion;
            if (version == null)
                return SqlVersion.Unknown;

            var major = version.Split(new[] { "." }, StringSplitOptions.None);

            switch (major[0])
            {
                case "07": return SqlVersion.Sql7;
                case "08": return SqlVersion.Sql2000;
                case "09": return SqlVersion.Sql2005;
                // https://msdn.microsoft.com/en-us/library/ms174396(v=sql.130).aspx
                case "10":
                    // Major 10 covers two releases told apart by the minor part: 10.50.1600 has
                    // minor 50 and maps to Sql2008R2, while 10.00.1600 has minor 0 and maps to
                    // Sql2008.
                    if (int.Parse(major[1]) <= 5)
                        return SqlVersion.Sql2008;
                    return SqlVersion.Sql2008R2;
                case "11": return SqlVersion.Sql2012;
                case "12": return SqlVersion.Sql2014;
                case "13": return SqlVersion.Sql2016;
                // Majors above 13 and any unlisted form fall back to Unknown.
                default: return SqlVersion.Unknown;
            }
        }
        /// <summary>
        /// Sets the passed in database name to the initial catalog of a connection string
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public static string SetInitialCatalog(string connectionString, string databaseName)
        {
            // The builder reparses and rewrites the whole string, so keywords may come back in its
            // own spelling and order.
            var csb = new SqlConnectionStringBuilder(connectionString);
            csb.InitialCatalog = databaseName;
            return csb.ToString();
        }

        public static string SetInitialCatalogMaster(string connectionString)
        {
            var csb = new SqlConnectionStringBuilder(connectionString) { InitialCatalog = "master" };
            return csb.ToString();
        }


        /// <summary>
        /// Logs and returns false on any failure; a successful open is closed right away.
        /// </summary>
        public static bool TestConnection(string connectionString)
        {
            try
            {
                SqlConnection cnn = new SqlConnection(connectionString);
                cnn.Open();
                cnn.Close();
                return true;
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
                return false;
            }


        }

        /// <summary>
        /// Same as OpenConnection, but failures are logged and returned as null, so callers must
        /// check before use.
        /// </summary>
        public static SqlConnection TryOpenConnection(string connectionString)
        {
            try
            {
                return OpenConnection(connectionString);
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Unquotes object names wrapped with [], '' or "".
        /// </summary>
        /// <param name="objectName" type="string">
        ///     <para>
        /// The object name (or any sql quoted string).
        /// </para>
        /// <para>
        ///         Due to the SQL Quoting standard a double Quote is the way to escape a single quote within the string.
        /// </para>
        /// <para>
        /// Sample input/output
        /// [Human]] is a rat] -> Human] is a rat
        /// </para>
        /// </param>
        /// <returns cref="string">
        /// Unqoted object name.
        /// </returns>
        public static string UnquoteSqlName(string objectName)
        {
            // Null, blank and strings shorter than three characters come back unchanged, so [] and
            // [a stay as they are.
            if (string.IsNullOrWhiteSpace(objectName))
            {
                return objectName;
            }

            if (objectName.Length < 3)
            {
                return objectName;
            }

            char quoteFirst = objectName[0];
            char quoteSecond = ']';
            // Only the first character picks the quote pair; the last character is dropped without
            // being checked.
            switch (quoteFirst)
            {
                case '[':
                    quoteSecond = ']';
                    break;
                case '\'':
                    quoteSecond = '\'';
                    break;
                case '"':
                    quoteSecond = '"';
                    break;
                default:
                    return objectName;
            }

            // For efficiency, build the string manually
            StringBuilder sb = new StringBuilder(objectName.Length);
            // skip first and last
            for (int i = objectName.Length - 1, ii = 1; ii < i; ii++)
            {
                // Walks the characters between the first and last, collapsing a doubled closing
                // quote to one: for [a]]b] of length 6, the ] at index 2 is skipped because index
                // 3 is also ], the ] at index 3 is kept because b follows, giving a]b.
                char chr = objectName[ii];
                if (chr == quoteSecond)
                {
                    // A closing quote just before the final character has no partner left, so it
                    // is kept.
                    if (ii + 1 >= i || objectName[ii + 1] != quoteSecond)
                    {
                        sb.Append(chr);
                    }
                }
                else
                {
                    sb.Append(chr);
                }
            }
            // final built string
            return sb.ToString();
        }
        #endregion
    }
}
