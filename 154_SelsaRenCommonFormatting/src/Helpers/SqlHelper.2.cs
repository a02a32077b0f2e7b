using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Scripting;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

namespace SelsaRen.Common.Formatting.Helpers
{
    /// <summary>
    /// Common static helper methods.
    /// </summary>
    public static class SqlHelper
    {


        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="databaseName">Name of the database.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <param name="auth"></param>
        /// <param name="extraOptions">The extra options.</param>
        /// <returns></returns>
        public static string GetConnectionString
        (
            string server,
            string databaseName,
            string userName,
            string password,
            SqlAuthenticationMethod auth,
            string extraOptions
        )
        {
            var result = new StringBuilder();
            result.AppendFormat("data source={0};", server);

            // A null user name means integrated security; GetConnection turns "" into null before
            // calling here.
            if (userName == null)
            {
                if (password != null)
                {
                    throw new ArgumentException("password should also be null when integrated authentication is desired");
                }

                // Azure AD Integrated with no user adds no credential keywords, only the
                // Authentication keyword.
                if (auth != SqlAuthenticationMethod.ActiveDirectoryIntegrated)
                {
                    //integrated authentication - Windows
                    result.Append("integrated security=SSPI");
                }
                else
                {
                    result.Append("Authentication=Active Directory Integrated");
                }
            }
            else
            {
                if (auth != SqlAuthenticationMethod.ActiveDirectoryIntegrated)
                {
                    result.AppendFormat("User ID={0};", userName);

                    if (auth != SqlAuthenticationMethod.ActiveDirectoryInteractive)
                    {
                        // The password is quoted with doubled inner quotes so a value containing
                        // ';' or '"' stays a single keyword value; for example a"b becomes "a""b".
                        result.AppendFormat("password =\"{0}\"",
                        password == null ? "" : password.Replace("\"", "\"\""));
                    }
                }

                switch (auth)
                {
                    case SqlAuthenticationMethod.ActiveDirectoryPassword:
                        result.AppendFormat(";Authentication=Active Directory Password");
                        break;

                    case SqlAuthenticationMethod.ActiveDirectoryIntegrated:
                        result.AppendFormat(";Authentication=Active Directory Integrated");
                        break;

                    case SqlAuthenticationMethod.ActiveDirectoryInteractive:
                        result.AppendFormat(";Authentication=Active Directory Interactive");
                        break;
                }
            }

            // Extra options are appended verbatim after a ';' separator.
            if (extraOptions != null)
            {
                result.AppendFormat(";{0}", extraOptions);
            }



            if (!string.IsNullOrEmpty(databaseName))
            {
                // The catalog is quoted with single quotes unless it starts with one, in which
                // case double quotes are used; e.g. Sales becomes 'Sales'.
                result.AppendFormat(@";initial catalog={1}{0}{1}", databaseName, databaseName[0] == '\'' ? '"' : '\'');
            }

            return result.ToString();
        }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="databaseName">Name of the database.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <param name="auth"></param>
        /// <param name="extraOptions">The extra options.</param>
        /// <returns></returns>
        public static SqlConnection GetConnection
        (
            string server,
            string databaseName,
            string userName,
            string password,
            SqlAuthenticationMethod auth,
            string extraOptions
        )
        {
            // Empty strings are normalized to null so they fall into the integrated-security
            // branch of GetConnectionString.
            if (string.IsNullOrEmpty(userName))
            {
                userName = null;
            }

            if (string.IsNullOrEmpty(password))
            {
                password = null;
            }

            var connectionString = GetConnectionString(server, databaseName, userName, password, auth, extraOptions);
            var connection = new SqlConnection(connectionString);
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                if (password != null)
                {
                    // The connection string is rebuilt with a password of asterisks of the same
                    // length, so the error text never carries the real password.
                    password = new string('*', password.Length);
                }
                connectionString = GetConnectionString(server, databaseName, userName, password, auth, extraOptions);
                // The original exception is not kept as the inner exception; only its message goes
                // into the new one.
                throw new InvalidOperationException(
                        StringUtility.Format("Could not connect to server with message: {0}.\n " +
                                             "Connection string: {1}", ex.Message, connectionString));
            }

            return connection;
        }
        /// <summary>
        /// Tests whether an SQLConnection can be established 
        /// for the given connection string.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>True if the connection could be established</returns>
        public static bool TestConnection(string connectionString)
        {
            // Attempt to open SQL Connection
            SqlConnection con = new SqlConnection(connectionString);
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                // Parsed again only to mask the password before logging.
                var maskedConnection = new SqlConnectionStringBuilder(connectionString);
                if (!string.IsNullOrEmpty(maskedConnection.Password))
                {
                    maskedConnection.Password = new string('*', maskedConnection.Password.Length);
                }
                FormattingLogger.Instance.Info(
                        StringUtility.Format("Could not connect to server with message: {0}.\n " +
                                             "Connection string: {1}", ex.Message, maskedConnection.ConnectionString));
                return false;
            }
            con.Dispose();
            return true;
        }

        public static IList<SyntaxError> ParseToSyntaxErrors(IList<ParserError> errors, string code)
        {
            IList<SyntaxError> ret = new List<SyntaxError>();
            foreach (ParserError error in errors)
            {
                // Parser positions are 1-based; this takes the distance from the error column to
                // the next space on that line so the error spans one token.
                string line = code
                            .Split(new[] { Environment.NewLine }, StringSplitOptions.None)[error.Line - 1];
                int end = line.IndexOf(' ', error.Column - 1);
                int diff = (end < 0 ? line.Length : end) - error.Column;
                // If no space follows, the end location is the end of the line.
                ret.Add(new SyntaxError(error.Message, new Location(error.Line - 1, error.Column - 1), new Location(error.Line - 1, error.Column + diff)));            
            }

            return ret;
        }

        /// <summary>
        /// Enums the databases.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="login">The login.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        public static List<string> EnumDatabases(string server, string login, string password, SqlAuthenticationMethod auth)
        {
            var databaseNames = new List<string>();

            // Connect to the database
            var connection = GetConnection(server, null, login, password, auth, null);
            IScripting scripter = new Scripting.Scripting();
            scripter.Init(connection);

            // Get the list of databases
            scripter.FormatProvider.Options.Load.UncheckAll();
            // Load options are cleared first so only database descriptions are loaded, not their
            // objects.
            scripter.LoadDatabasesDescription();
            foreach (DbDescription database in scripter.Databases)
            {
                databaseNames.Add(database.Name);
            }

            scripter.Free();
            connection.Close();
            connection.Dispose();
            // Names are sorted with the default culture-sensitive comparer.
            databaseNames.Sort();

            return databaseNames;
        }

        /// <summary>
        /// Gets a list of databases from a SQL Server instance.
        /// </summary>
        /// <param name="currentSession">Current session</param>
        /// <returns>List of databases</returns>
        public static List<string> GetDatabasesFromServer(CurrentSession currentSession)
        {
            var listDatabases = new List<string>();

            var conn = new Database(currentSession);
            try
            {
                conn.Connect();

                return conn.GetDatabasesList(true);
            }
            catch (Exception ex)
            {
                // On failure the list falls back to the session's own database name; the original
                // error is logged only if that fallback also fails.
                try
                {
                    listDatabases.Clear();
                    listDatabases.Add(conn.DatabaseInfo.DatabaseName);
                }
                catch
                {
                    FormattingLogger.Instance.Exception(ex);
                }
            }
            finally
            {
                // The connection is closed on every path, including the early return of the
                // database list.
                if (conn.Connected)
                {
                    conn.CloseConnection();
                }
            }

            return listDatabases;
        }

        /// <summary>
        /// Gets a list of online databases from a SQL Server instance.
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <returns>List of databases</returns>
        public static List<string> GetOnlineDatabasesFromServer(string connectionString)
        {
            const string DATABASE_NAME_COLUMN = "name";

            const string SQL = "SELECT name FROM sys.databases " +
                               "WHERE state_desc LIKE 'ONLINE'";

            var listDatabases = new List<string>();

            using (var conn = new SqlConnection(connectionString))
            {
                var command = new SqlCommand(SQL, conn);

                conn.Open();

                var dataReader = command.ExecuteReader();
                try
                {
                    while (dataReader.Read())
                    {
                        listDatabases.Add(Convert.ToString(dataReader[DATABASE_NAME_COLUMN]));
                    }
                }
                finally
                {
                    dataReader.Close();
                }
            }

            return listDatabases;
        }

        /// <summary>
        /// Gets a list of databases supported by the selected version of SQL Azure
        /// from a SQL Server instance
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <returns>List of databases</returns>
        public static List<string> GetSupportedAzureDatabases(string connectionString)
        {
            const string DATABASE_NAME_COLUMN = "name";

            const string SQL = "SELECT name FROM sys.databases " +
                               "Where compatibility_level < 160 AND state_desc LIKE 'ONLINE'";

            var listDatabases = new List<string>();

            using (var conn = new SqlConnection(connectionString))
            {
                var command = new SqlCommand(SQL, conn);

                conn.Open();

                var dataReader = command.ExecuteReader();
                try
                {
                    while (dataReader.Read())
                    {
                        listDatabases.Add(Convert.ToString(dataReader[DATABASE_NAME_COLUMN]));
                    }
                }
                finally
                {
                    dataReader.Close();
                }
            }

            return listDatabases;
        }

        /// <summary>
        /// Determine if a specified SQLCLR function is of type FS or FT
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <param name="functionName">Function name</param>
        /// <returns>Function type</returns>
        public static string IsClrFunctionOfType(string connectionString, string functionName)
        {
            string functionType = string.Empty;
            using (SqlConnection sqlConn = new SqlConnection(connectionString))
            {
                sqlConn.Open();
                string sql;
                // Compares the major part of ServerVersion, so "08.00.2039" matches "08" and the
                // older sysobjects catalog is used for that version.
                if (StringUtility.Compare(
                    sqlConn.ServerVersion.Substring(0, sqlConn.ServerVersion.IndexOf('.')),
                    "08", true) == 0)
                {
                    sql = "select type from sysobjects where type in ('AF', 'FS', 'FT', 'PC') and name = @functionName";
                }
                else
                {
                    sql = "select type from sys.objects where type in ('AF', 'FS', 'FT', 'PC') and name = @functionName";
                }
                SqlCommand sc = new SqlCommand(sql, sqlConn);
                // A null name is sent as DBNull, which matches no rows.
                sc.Parameters.AddWithValue("@functionName", (object)functionName ?? DBNull.Value);
                var dr = sc.ExecuteReader();
                if (!dr.HasRows)
                {
                    // This early return leaves the reader unclosed; disposing the connection ends
                    // it.
                    return functionType;
                }

                dr.Read();
                functionType = dr.GetString(0);
                dr.Close();
            }

            return functionType;
        }

        /// <summary>
        /// Determines whether this specified sql object is 2000 object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        /// 	<c>true</c> if [is 2000 object] [the specified object]; otherwise, <c>false</c>.
        /// </returns>
        public static bool Is2000Object(SqlObject obj)
        {            
            // True only for the base SqlTable kind, not the 2005, 2008 or 2012 table kinds.
            return !(obj is Sql2005Table || obj is Sql2008Table || obj is Sql2012Table) && obj is SqlTable;
        }

        /// <summary>
        /// Determines whether this specified sql view is 2000 view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <returns>
        /// 	<c>true</c> if [is 2000 view] [the specified view]; otherwise, <c>false</c>.
        /// </returns>
        public static bool Is2000View(SqlObject view)
        {
            return !(view is Sql2005View || view is Sql2008View || view is Sql2012View) && view is SqlView;
        }

        /// <summary>
        /// Gets the table describing query.
        /// </summary>
        /// <param name="schemaName">Name of the schema.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="parentName">Name of the parent.</param>
        /// <param name="user">The user.</param>
        /// <param name="spType">Type of the sp.</param>
        /// <returns></returns>
        public static string GetTableDescribingQuery(string schemaName, string tableName, string parentName, string user, StoredProcedureQueryType spType)
        {
            switch (spType)
            {
                case StoredProcedureQueryType.Describe:
                    return string.Format("sp_describe_first_result_set N'select * from [{0}].[{1}]', null, 0;", schemaName, tableName);
                case StoredProcedureQueryType.SetFMTONDescribe:
                    return string.Format("SET FMTONLY ON; select name from [{0}].[{1}]; RETURN", schemaName, tableName);
                case StoredProcedureQueryType.Parse:
                    var username = user;
                    // A bracketed user name such as [bob] is reduced to bob, because it is wrapped
                    // in brackets again inside the query text.
                    if (!string.IsNullOrEmpty(username) && username.StartsWith("[") && username.EndsWith("]"))
                    {
                        username = username.Substring(1, username.Length - 2);
                    }

                    // Names go into the SQL text unescaped, so a ']' or a quote in a schema, table
                    // or user name breaks the statement.
                    return string.Format(@"SELECT 
                                                name 
                                            FROM sys.all_columns AS c 
                                            INNER JOIN sys.dm_exec_describe_first_result_set (N'drop table if exists [{1}]; SELECT * INTO [{1}] FROM [{0}].[{2}];', null, 0) AS sp ON c.name=sp.name COLLATE DATABASE_DEFAULT
                                            WHERE object_id = object_id(N'[{0}].[{2}]')", schemaName, username, tableName);                  
            }

            return null;
        }

        /// <summary>
        /// Determines whether the database is system database.
        /// </summary>
        /// <param name="database">Name of the database.</param>
        /// <returns>true if database is system database, otherwise false</returns>
        public static bool IsSystemDatabase(string database)
        {
            // The comparison is ordinal and case-sensitive, so "Master" is not treated as a system
            // database.
            if (string.Equals(database, "master") ||
                string.Equals(database, "model") ||
                string.Equals(database, "msdb") ||
                string.Equals(database, "tempdb"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the object is system object.
        /// </summary>
        /// <param name="schema">Schema name</param> 
        /// <param name="objectName">Object name</param>
        /// <returns>true if object is system object, otherwise false</returns>
        public static bool IsSystemObject(string schema, string objectName = "")
        {
            string[] systemSchemas = { "cdc", "sys", "INFORMATION_SCHEMA" };
            string[] systemObjects = { "systranschemas", "sysdiagrams" };
            // The schema lookup is case-sensitive, unlike the ignore-case "dbo" check below.
            if (Array.IndexOf(systemSchemas, schema) > -1)
            {
                return true;
            }

            if (StringUtility.Compare("dbo", schema) == 0 && Array.IndexOf(systemObjects, objectName) > -1)
            {
                return true;
            }

            return false;
        }
    }
}
