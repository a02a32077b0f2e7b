using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Utility;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using Microsoft.Data.SqlClient;
using ScriptingObjects = SelsaRen.Common.Scripting;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

namespace SelsaRen.Common.Formatting.Helpers
{
    /// <summary>
    /// Provide helper methods for SQL
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// Gets a list of databases from server
        /// </summary>
        /// <param name="server">SQL server name</param>
        /// <param name="login">SQL Server login</param>
        /// <param name="password">SQL Server password</param>
        /// <param name="auth">Authentication type.</param>
        /// <returns>A list of databases</returns>
        public static List<string> EnumDatabases(string server,
            string login,
            string password,
            SqlAuthenticationMethod auth)
        {
            // initialize new database list
            List<string> databases = new List<string>();

            // initialize and connect the server
            SqlConnection connection = GetConnection(server, null, login, password, auth, null);

            // initialize scripting class
            IScripting scripting = new Scripting.Scripting();
            // Unchecking all load options first means only the database list is loaded, not every
            // object in each database.
            scripting.Init(new System.Data.SqlClient.SqlConnection(connection.ConnectionString));
            scripting.FormatProvider.Options.Load.UncheckAll();

            // load databases only
            scripting.LoadDatabasesDescription();

            // If any step above throws, the connection is never closed, because there is no
            // finally.
            foreach (DbDescription item in scripting.Databases)
                // populate database list
                databases.Add(item.Name);

            // free scripting object
            scripting.Free();

            // close sql connection
            connection.Close();
            connection.Dispose();

            // sort database list
            databases.Sort();

            return databases;
        }

        /// <summary>
        /// Get initialized SQL connection
        /// </summary>
        /// <param name="server">SQL server name</param>
        /// <param name="databaseName">SQL database name</param>
        /// <param name="userName">SQL user name</param>
        /// <param name="password">SQL user password</param>
        /// <param name="auth">Authentication type</param>
        /// <param name="extraOptions">Extra SQL options</param>
        /// <returns>Initialized and connected connection</returns>
        public static SqlConnection GetConnection(string server,
            string databaseName,
            string userName,
            string password,
            SqlAuthenticationMethod auth,
            string extraOptions)
        {
            // null user name
            if (string.IsNullOrEmpty(userName))
                userName = null;

            // null password
            if (string.IsNullOrEmpty(password))
                password = null;

            // db part
            string database = GetConnectionString(server, databaseName, userName, password, auth, extraOptions);

            // initialize SQL connection
            SqlConnection connection = new SqlConnection(database);

            // The error message rebuilds the connection string with the password masked by
            // asterisks of the same length, e.g. "abc" gives "***".
            try
            {
                // connect
                connection.Open();
            }
            catch (Exception ex)
            {
                // hide password for security reasons
                if (password != null)
                    password = new string('*', password.Length);

                // recalculate database
                database = GetConnectionString(server, databaseName, userName, password, auth, extraOptions);

                // display message
                throw new InvalidOperationException(StringUtility.Format("Could not connect to server with message: {0}.\n Connection string: {1}",
                    ex.Message, database));
            }

            return connection;
        }

        /// <summary>
        /// Get SQL connection string
        /// </summary>
        /// <param name="server">SQL server name</param>
        /// <param name="databaseName">SQL database name</param>
        /// <param name="userName">SQL user name</param>
        /// <param name="password">SQL user password</param>
        /// <param name="auth">Authentication type.</param>
        /// <param name="extraOptions">Extra SQL options</param>
        /// <returns>Connection string</returns>
        public static string GetConnectionString(string server,
                                                 string databaseName,
                                                 string userName,
                                                 string password,
                                                 SqlAuthenticationMethod auth,
                                                 string extraOptions)
        {
            // initialize connection string builder
            var connectionStringBuilder = new StringBuilder();

            // append server part of connection string
            connectionStringBuilder.AppendFormat("data source={0};", server);

            // check if username
            if (userName == null)
            {
                // when username is null, password should be null as well
                if (password != null)
                    throw new ArgumentException("password should also be null when integrated authentication is desired");

                //
                // configuration with windows authentication
                //
                // append user option
                if (auth != SqlAuthenticationMethod.ActiveDirectoryIntegrated)
                {
                    // No trailing semicolon is appended here; later parts start with their own
                    // ';', so the string still parses.
                    connectionStringBuilder.Append("integrated security=SSPI");
                }
                else
                {
                    connectionStringBuilder.Append("Authentication=Active Directory Integrated");
                }
            }
            else
            {
                //
                // configuration with user/pass authentication
                //
                if (auth != SqlAuthenticationMethod.ActiveDirectoryIntegrated)
                {
                    // Active Directory Integrated takes no user or password, so only the
                    // Authentication keyword is added for it.
                    connectionStringBuilder.AppendFormat("User ID={0};", userName);

                    // active directory interactive need user/pass separately
                    if (auth != SqlAuthenticationMethod.ActiveDirectoryInteractive)
                    {
                        // append user option
                        connectionStringBuilder.AppendFormat("password =\"{0}\"", password == null ? "" : password.Replace("\"", "\"\""));
                    }
                }

                // Methods not listed here add no Authentication keyword, so the driver's default
                // applies.
                switch (auth)
                {
                    case SqlAuthenticationMethod.ActiveDirectoryPassword:
                        connectionStringBuilder.AppendFormat(";Authentication=Active Directory Password");
                        break;

                    case SqlAuthenticationMethod.ActiveDirectoryIntegrated:
                        connectionStringBuilder.AppendFormat(";Authentication=Active Directory Integrated");
                        break;

                    case SqlAuthenticationMethod.ActiveDirectoryInteractive:
                        connectionStringBuilder.AppendFormat(";Authentication=Active Directory Interactive");
                        break;
                }
            }

            // check extra options
            if (extraOptions != null)
                // append extra options
                connectionStringBuilder.AppendFormat(";{0}", extraOptions);

            // if user did not provide db name we will skip this part
            if (!string.IsNullOrEmpty(databaseName))
            {
                // append db name of connection string
                connectionStringBuilder.AppendFormat(";initial catalog={1}{0}{1}", databaseName, databaseName[0] == '\'' ? '"' : '\'');
            }

            return connectionStringBuilder.ToString();
        }

        /// <summary>
        /// Gets a list of databases from current connected server
        /// </summary>
        /// <param name="currentSession">Current connected SQL server session</param>
        /// <returns>A list of server databases</returns>
        public static List<string> GetDatabasesFromServer(MsSQLConnectionInfo currentSession)
        {
            List<string> databasesList = new List<string>();

            //initialize sql connection
            MsSQLConnection sqlConnection = new MsSQLConnection(currentSession);

            // On failure, the list falls back to just the database the connection info points at;
            // the error is logged only if that fallback throws as well.
            try
            {
                //connect to db
                sqlConnection.Connect();

                //get databases
                return sqlConnection.GetDatabasesList(true);
            }
            catch (Exception ex)
            {
                try
                {
                    //clear list
                    databasesList.Clear();

                    //add selected database
                    databasesList.Add(sqlConnection.DatabaseInfo.DatabaseName);
                }
                catch
                {
                    //log exception
                    FormattingLogger.Instance.Exception(ex);
                }
            }
            finally
            {
                if (sqlConnection.Connected)
                    sqlConnection.CloseConnection();
            }

            return databasesList;
        }

        /// <summary>
        /// Gets a list of databases with ONLINE status from current connected server
        /// </summary>
        /// <param name="connectionString">Session parameters as string to enable connection from all dlls</param>
        /// <returns>A list of server databases</returns>
        public static List<string> GetOnlineDatabasesFromServer(string connectionString)
        {
            // The reader is closed in the finally and the connection is disposed by the using,
            // even when a read fails.
            string dbNameQuery = "SELECT name FROM sys.databases WHERE state_desc LIKE 'ONLINE'";

            var databasesList = new List<string>();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand(dbNameQuery, con);
                con.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                try
                {
                    while (reader.Read())
                    {
                        databasesList.Add(Convert.ToString(reader["name"]));
                    }
                }
                finally
                {
                    // Always call Close when done reading.
                    reader.Close();
                }
            }
            return databasesList;
        }

        /// <summary>
        /// Gets a list of databases with ONLINE status and compatibility level lower than 150
        /// </summary>
        /// <param name="connectionString">Session parameters as string to enable connection from all dlls</param>
        /// <returns>A list of server databases</returns>
        public static List<string> GetSupportedAzureDatabases(string connectionString)
        {
            // Only online databases below compatibility level 150 are returned.
            string dbNameQuery = "SELECT name FROM sys.databases Where compatibility_level < 150 AND state_desc LIKE 'ONLINE'";
            var databasesList = new List<string>();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand(dbNameQuery, con);
                con.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                try
                {
                    while (reader.Read())
                    {
                        databasesList.Add(Convert.ToString(reader["name"]));
                    }
                }
                finally
                {
                    // Always call Close when done reading.
                    reader.Close();
                }
            }
            return databasesList;
        }

        /// <summary>
        /// Indicates if current <see cref="ScriptingObjects.SqlObject"/>
        /// is SQL 2000 <see cref="ScriptingObjects.SqlTable"/> or not.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>If table is SQL 2000 table <c>true</c> otherwise <c>false</c></returns>
        public static bool Is2000Object(ScriptingObjects.SqlObject obj)
        {
            ScriptingObjects.SqlTable sqlTable = obj as ScriptingObjects.SqlTable;
            ScriptingObjects.Sql2005Table sql2005 = obj as ScriptingObjects.Sql2005Table;
            ScriptingObjects.Sql2008Table sql2008 = obj as ScriptingObjects.Sql2008Table;
            ScriptingObjects.Sql2012Table sql2012 = obj as ScriptingObjects.Sql2012Table;
            // Sql2005, Sql2008 and Sql2012 tables are tested separately and excluded, so true
            // means a plain SqlTable of no newer kind.
            return sql2005 == null
                   && sql2008 == null
                   && sql2012 == null
                   && sqlTable != null;
        }

        /// <summary>
        /// Indicates if current <see cref="ScriptingObjects.SqlObject"/>
        /// is SQL 2000 <see cref="ScriptingObjects.SqlView"/> or not.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <returns>If view is SQL 2000 view <c>true</c> otherwise <c>false</c></returns>
        public static bool Is2000View(ScriptingObjects.SqlObject view)
        {
            ScriptingObjects.SqlView sqlView = view as ScriptingObjects.SqlView;
            ScriptingObjects.Sql2005View sql2005 = view as ScriptingObjects.Sql2005View;
            ScriptingObjects.Sql2008View sql2008 = view as ScriptingObjects.Sql2008View;
            ScriptingObjects.Sql2012View sql2012 = view as ScriptingObjects.Sql2012View;
            return sql2005 == null
                   && sql2008 == null
                   && sql2012 == null
                   && sqlView != null;
        }

        /// <summary>
        /// Indicates if current <see cref="ScriptingObjects.SqlObject"/>
        /// is SQL 2000 <see cref="ScriptingObjects.SqlProcedure"/> or not.
        /// </summary>
        /// <param name="procedure">The procedure.</param>
        /// <returns>If procedure is SQL 2000 procedure <c>true</c> otherwise <c>false</c></returns>
        public static bool Is2000Procedure(ScriptingObjects.SqlObject procedure)
        {
            return procedure is ScriptingObjects.SqlProcedure && !(procedure is ScriptingObjects.Sql2005Procedure);
        }

        /// <summary>
        /// Indicates if current <see cref="ScriptingObjects.SqlObject"/>
        /// is SQL 2000 <see cref="ScriptingObjects.SqlFunction"/> or not.
        /// </summary>
        /// <param name="function">The function.</param>
        /// <returns>If function is SQL 2000 function <c>true</c> otherwise <c>false</c></returns>
        public static bool Is2000Function(ScriptingObjects.SqlObject function)
        {
            return function is ScriptingObjects.SqlFunction && !(function is ScriptingObjects.Sql2005Function);
        }

        /// <summary>
        /// Method for obtaining function type from specified connection string
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <param name="functionName">Function name</param>
        /// <returns>Function type string (empty value if function does not exists or it is not CLR function</returns>
        public static string IsClrFunctionOfType(string connectionString, string functionName)
        {
            //default value
            string result = string.Empty;

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                string query;

                // ServerVersion starts with the major version, e.g. "08.00.2039" gives "08"; that
                // case queries sysobjects, all others sys.objects.
                if (StringUtility.Compare(connection.ServerVersion.Substring(0, connection.ServerVersion.IndexOf('.')), "08", true) == 0)
                    query = "select type from sysobjects where type in ('AF', 'FS', 'FT', 'PC') and name = @name";
                else
                    query = "select type from sys.objects where type in ('AF', 'FS', 'FT', 'PC') and name = @name";

                SqlCommand command = new SqlCommand(query, connection);
                // A null name is sent as an empty string, because a null parameter value would not
                // be sent as SQL NULL.
                command.Parameters.AddWithValue("@name", (object)functionName ?? string.Empty);

                SqlDataReader reader = command.ExecuteReader();
                // Returning from inside the using still disposes the connection, and with it the
                // open reader.
                if (!reader.HasRows)
                    return result;

                reader.Read();
                result = reader.GetString(0);
                reader.Close();
            }

            return result;
        }

        /// <summary>
        /// Indicates if current <paramref name="database"/> is system database
        /// </summary>
        /// <param name="database">The database.</param>
        /// <returns>If database is system <c>true</c> otherwise <c>false</c></returns>
        public static bool IsSystemDatabase(string database)
        {
            // The comparison is ordinal and case-sensitive, so "Master" is not treated as a system
            // database.
            return string.Equals(database, "master")
                || string.Equals(database, "model")
                || string.Equals(database, "msdb")
                || string.Equals(database, "tempdb");
        }

        /// <summary>
        /// Indicates if schema and/or function/procedure name is system
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <param name="objectName">Name of the object.</param>
        /// <returns>If schema and/or function/procedure name is system <c>true</c> otherwise <c>false</c></returns>
        public static bool IsSystemObject(string schema, string objectName = "")
        {
            // Schema lookup is case-sensitive, while the "dbo" check goes through
            // StringUtility.Compare.
            var systemSchemas = new string[3] { "cdc", "sys", "INFORMATION_SCHEMA" };
            var systemNames = new string[2] { "systranschemas", "sysdiagrams" };

            //check if schema is system
            if (Array.IndexOf(systemSchemas, schema) > -1)
                return true;

            //check if object is system dbo
            if (StringUtility.Compare("dbo", schema) == 0 &&
                Array.IndexOf(systemNames, objectName) > -1)
                return true;

            return false;
        }

        /// <summary>
        /// Parse list of <see cref="ParserError"/> errors to <see cref="SyntaxError"/>
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <param name="code">The T-SQL code to format.</param>
        /// <returns>
        /// List of <see cref="SyntaxError" />.
        /// </returns>
        public static IList<SyntaxError> ParseToSyntaxErrors(
            IList<ParserError> errors, string code)
        {
            IList<SyntaxError> returnValue = new List<SyntaxError>();
            foreach (ParserError error in errors)
            {
                // Parser positions are 1-based and Location is 0-based. If no space follows the
                // column, the end of the line is used instead; e.g. a space at
                // index 9 with column 5 gives 4, so the end is column 9 (0-based).
                string errorLine = code.Split(new string[] { Environment.NewLine }, StringSplitOptions.None)[error.Line - 1];
                int nSpaceIndex = errorLine.IndexOf(' ', error.Column - 1);
                int nBadEndPosition = (nSpaceIndex < 0 ? errorLine.Length : nSpaceIndex) - error.Column;
                returnValue.Add(
                    new SyntaxError(error.Message,
                                    new Location(error.Line - 1, error.Column - 1),
                                    new Location(error.Line - 1, error.Column + nBadEndPosition)));
            }

            return returnValue;
        }

        /// <summary>
        /// Method for testing connection on SQL server
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <returns>Value that indicates whether connection is successfully tested or not</returns>
        public static bool TestConnection(string connectionString)
        {
            //init sql connection
            SqlConnection connection = new SqlConnection(connectionString);

            // The connection is disposed once the test completes.
            try
            {
                //try to connect to server
                connection.Open();
            }
            catch (Exception ex)
            {
                //hide password for security reasons
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString ?? string.Empty);
                // The password is masked before the string is logged; an unparseable string throws
                // from the builder inside this catch.
                if (!string.IsNullOrEmpty(builder.Password))
                    builder.Password = new string('*', builder.Password.Length);

                //tracking logger
                FormattingLogger.Instance.Info(StringUtility.Format("Could not connect to server with message: {0}.\n Connection string: {1}", ex.Message, builder.ConnectionString));

                //connection test failed
                return false;
            }
            finally
            {
                connection.Dispose();
            }

            //connection test successfull
            return true;
        }
    }
}
