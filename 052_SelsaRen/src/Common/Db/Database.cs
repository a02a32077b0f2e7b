/*
 * Implements the SQL Server side of BaseDatabase: single commands and whole scripts run over a
 * SqlConnection. Server errors and informational messages become SqlServerMessage entries tagged
 * with m_executedLine. ExecuteScript and ExecuteScriptFile open a connection only when none is
 * open, split the work into batches and advance m_executedLine after each one. They report
 * progress through OnProgressChanged and return GetSqlErrors.
 * SetSqlServerVersionAndDatabaseVersion fills ServerVersion, DBVersion, IsSQLAzure and
 * IsSQLOnLinux, which the supported-version check and ConnectTelemetry then read.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.ReactiveTelemetry;

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;

namespace SelsaRen.Common.Db
{
    public class Database : BaseDatabase
    { 
        /// <summary>
        /// Both limits are compared with values scaled like compatibility levels (major version ×
        /// 10), so 150 admits version 15 and below. Azure is checked against the database's
        /// compatibility level instead.
        /// </summary>
        private const int MAX_SUPPORTED_AZURE_DB_VERSION = 150;
        private const int MAX_SUPPORTED_SQL_SERVER_VERSION = 150;

        public Database()
            : this(new CurrentSession())
        {
        }

        public Database(IDatabaseInfo databaseInfo)
            : base(databaseInfo)
        {
            // Starts with an unconfigured SqlConnection, while the base constructor receives the
            // connection settings.
            Connection = new SqlConnection();
        }

        /// <summary>
        /// Sets/gets a connection object
        /// </summary>
        public new SqlConnection Connection
        {
            // The as-cast yields null if the base holds a connection of another type.
            get => base.Connection as SqlConnection;
            set => base.Connection = value;
        }

        /// <summary>
        /// Connection information object
        /// </summary>
        public IDatabaseInfo DatabaseInfo => m_session as IDatabaseInfo;

        /// <summary>
        /// Returns formated SQL server version string
        /// </summary>
        public string FormatedSQLServerVersion
        {
            get
            {
                string version = "";
                try
                {
                    // Without a connection, or on any error, the empty string is returned.
                    if (Connected)
                    {
                        version = (string)ExecuteScalar("SELECT @@VERSION v");
                        // Normalizes line breaks and tabs, for example "A\r\nB\tC" becomes
                        // "A\n\nB\tC", then "A\nB\tC", then "A\r\nB\tC". It finally ends as "
                        // A\r\nB    C" with a four-space prefix.
                        version = version.Replace("\r", "\n").Replace("\n\n", "\n");
                        version = version.Replace("\n", "\r\n");
                        version = " ".PadRight(4) + version.Replace("\t", " ".PadRight(4));
                    }
                }
                catch
                {
                }
                return version;
            }
        }

        /// <summary>
        /// Checks if user logged in the database has dbo privileges
        /// </summary>
        public override bool IsDbo =>  (int) ExecuteScalar("SELECT IS_MEMBER('db_owner')") == 1;

        /// <summary>
        /// Checks if user logged in the current SQL server instance has sysadmin privileges
        /// </summary>
        public override bool IsSysadmin => (int) ExecuteScalar("SELECT IS_SRVROLEMEMBER('sysadmin')") == 1;

        /// <summary>
        /// Returns SQL Server version name
        /// </summary>
        public override string ServerVersionName
        {
            get
            {
                try
                {
                    if (Connected)
                    {
                        var version = (string)ExecuteScalar("SELECT @@VERSION v");
                        // Keeps the text before the first parenthesis, so "Microsoft SQL Server
                        // 2019 (RTM) ..." gives "Microsoft SQL Server 2019". Without a "(",
                        // Substring throws, and the error is logged and "" returned.
                        return version.Substring(0, version.IndexOf('(')).Trim();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
                return "";
            }
        }

        /// <summary>
        /// Handles exceptions thrown by database operation
        /// </summary>
        /// <param name="ex"></param>
        protected override void HandleException(Exception ex)
        {
            SqlException sqlException;

            // A single SqlException can carry several errors, and each becomes its own message.
            if ((sqlException = (ex as SqlException)) != null)
            {
                foreach (SqlError err in sqlException.Errors)
                {
                    SQLServerMessages.Add(new SqlServerMessage(err, m_executedLine));
                }
            }
            else
            {
                // Other exceptions become one message built with the same fixed arguments that
                // Execute uses.
                SQLServerMessages.Add(new SqlServerMessage(ex.Message, 0, 15, m_executedLine));
            }
        }

        protected override void ConnectTelemetry()
        {
            // Reports the server version plus the database version, Azure flag and Linux flag, as
            // set by SetSqlServerVersionAndDatabaseVersion.
            Telemetry.Instance.LogTargetSystem("Database", "Microsoft SQL Server", $"{ServerVersion}",
                new Dictionary<string, string>
                {
                    {"DatabaseVersion", $"{DBVersion}"},
                    {"IsSqlAzure", $"{IsSQLAzure}"},
                    { "IsSqlOnLinux", $"{IsSQLOnLinux}" }
                });
        }

        public static bool DbInfoAreEqual(IDatabaseInfo db1, IDatabaseInfo db2)
        {
            // Returns false whenever either argument is null, including when both are.
            if (db1 == null || db2 == null)
            {
                return false;
            }

            if (db1.SourceType != db2.SourceType)
            {
                return false;
            }

            if (db1.SourceType == DataSourceType.Backup)
            {
                // Both arrays null counts as equal, while only one null counts as different.
                if (db1.BackupFiles == null || db2.BackupFiles == null)
                {
                    return (db1.BackupFiles == db2.BackupFiles);
                }

                if (db1.BackupFiles.Length != db2.BackupFiles.Length)
                {
                    return false;
                }

                // The comparison is order-sensitive and case-insensitive. {"A.bak","b.bak"} equals
                // {"a.BAK","B.bak"} but not {"b.bak","a.bak"}.
                for (int i = 0; i < db1.BackupFiles.Length; i++)
                {
                    if (string.Compare(db1.BackupFiles[i], db2.BackupFiles[i], StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        return false;
                    }
                }

                return true;
            }

            // Non-backup sources are equal when server, database, login, password and trust all
            // match exactly, case-sensitively. They are also equal when both name the same
            // non-empty snapshot file, even if their server details differ.
            return ((db1.ServerName == db2.ServerName) && (db1.DatabaseName == db2.DatabaseName) && (db1.Login == db2.Login) && (db1.Password == db2.Password) && (db1.TrustedConnection == db2.TrustedConnection)) ||
                ((!string.IsNullOrEmpty(db1.SnapshotFilename)) && (!string.IsNullOrEmpty(db2.SnapshotFilename)) && (db1.SnapshotFilename == db2.SnapshotFilename));
        }

        public override void Connect()
        {
            // Closing first makes Connect act as a reconnect on an already open instance.
            CloseConnection();
            OpenConnection();
        }

        public override void Execute(DbCommand command)
        {
            try
            {
                // The handler is attached only for this call, so info messages are tagged with the
                // current line. The finally block detaches it so that repeated calls do not stack
                // handlers.
                Connection.InfoMessage += SqlInfoMessagesHandler;
                command.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                // Failures are recorded in SQLServerMessages rather than rethrown, so callers must
                // inspect the messages or GetSqlErrors.
                foreach (SqlError err in ex.Errors)
                {
                    SQLServerMessages.Add(new SqlServerMessage(err, m_executedLine));
                }
            }
            catch (Exception ex)
            {
                SQLServerMessages.Add(new SqlServerMessage(ex.Message, 0, 15, m_executedLine));
            }
            finally
            {
                Connection.InfoMessage -= SqlInfoMessagesHandler;
            }
        }

        protected override DbDataAdapter CreateDataAdapter(DbCommand command)
        {
            // The cast throws InvalidCastException for any command that is not a SqlCommand.
            return new SqlDataAdapter((SqlCommand)command);
        }

        protected override DbDataAdapter CreateDataAdapter(string commandText, string connectString)
        {
            return new SqlDataAdapter(commandText, connectString);
        }

        /// <summary>
        /// Executes a script
        /// </summary>
        /// <param name="script">Script to run</param>
        /// <param name="compileOnly">Compile only</param>
        /// <returns>Sql errors if failed, empty string otherwise</returns>
        public override string ExecuteScript(string script, bool compileOnly)
        {
            // Previous errors are cleared, and the connection opened and later closed, only when
            // this call had to connect. A caller that keeps a connection open therefore
            // accumulates messages across calls.
            bool createdConnection = !Connected;

            try
            {
                if (createdConnection)
                {
                    ClearErrors();
                    Connect();
                }

                m_executedLine = 1;

                if (compileOnly)
                {
                    // Set on the same connection, this makes the server compile every following
                    // batch without running it, until PARSEONLY is turned off.
                    Execute("SET PARSEONLY ON");
                }

                SqlStatement[] sqlStatements = SplitScriptByGo(script);

                var totalSteps = sqlStatements.Length;
                var givenStep = 0;

                foreach (SqlStatement sqlStatement in sqlStatements)
                {
                    if (!string.IsNullOrEmpty(sqlStatement.Statement))
                    {
                        Execute(sqlStatement.Statement);
                    }
                    // The line is updated after the batch runs, so messages raised by a batch
                    // carry the value left by the previous batch, which is 1 for the first.
                    m_executedLine = sqlStatement.Line;

                    try
                    {
                        givenStep++;
                        // With 4 batches the reported progress is 25, 50, 75 and 100. An empty
                        // list skips the loop, so no division by zero occurs. Handler exceptions
                        // are logged and not propagated.
                        var percentDone = (int)((givenStep * 100.0) / totalSteps);
                        OnProgressChanged(percentDone);
                    }
                    catch (Exception e)
                    {
                        Logger.Exception(e);
                    }
                }

                if (compileOnly)
                {
                    Execute("SET PARSEONLY OFF");
                }

                return GetSqlErrors();
            }
            finally
            {
                if (createdConnection)
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// Executes SQL script located at scriptPath
        /// </summary>
        /// <param name="scriptPath">Script path</param>
        /// <param name="compileOnly">Compile only</param>
        /// <returns>Sql errors if there are any, otherwise empty</returns>
        public override string ExecuteScriptFile(string scriptPath, bool compileOnly)
        {
            // Uses the same connect-only-if-needed rule as ExecuteScript.
            bool createdConnection = !Connected;

            try
            {
                if (createdConnection)
                {
                    ClearErrors();
                    Connect();
                }

                m_executedLine = 1;

                using (StreamReader sr = File.OpenText(scriptPath))
                {
                    // Exposed so that parser_BatchParsed can compute progress. The finally block
                    // clears it again.
                    m_stream = sr.BaseStream;

                    if (compileOnly)
                    {
                        Execute("SET PARSEONLY ON");
                    }

                    SqlBatchParser parser = new SqlBatchParser();
                    // Batches are executed from inside Parse through this handler, so they run as
                    // they are read, not after the whole file is parsed.
                    parser.BatchParsed += parser_BatchParsed;

                    try
                    {
                        parser.Parse(sr);
                    }
                    catch (SqlBatchParsingException ex)
                    {
                        // A parse failure ends Parse and is recorded with the parser's line
                        // number. Batches that already ran are not undone.
                        SqlServerMessage msg = new SqlServerMessage(ex.Message, 0, 15, ex.LineNumber);
                        SQLServerMessages.Add(msg);
                    }

                    if (compileOnly)
                    {
                        Execute("SET PARSEONLY OFF");
                    }

                    return GetSqlErrors();
                }
            }
            finally
            {
                m_stream = null;

                if (createdConnection)
                {
                    CloseConnection();
                }
            }
        }

        public override List<string> GetDatabasesList(bool showSystemDatabases)
        {
            string commandStr;
            // On Azure every database name is listed. Elsewhere, only databases the login can
            // access are listed, or all of them for sysadmin members.
            if (IsSQLAzure)
            {
                if (showSystemDatabases)
                {
                    commandStr = "select [name] from master.dbo.sysdatabases order by [name]";
                }
                else
                {
                    // The four system databases are excluded by name only.
                    commandStr =
                        "select [name] from master.dbo.sysdatabases where [name] not in ('master', 'msdb', 'tempdb', 'model') order by [name]";
                }
            }
            else
            {
                if (showSystemDatabases)
                {
                    commandStr =
                        "select [name] from master.dbo.sysdatabases where (is_srvrolemember('sysadmin')=1 or has_dbaccess([name])=1) order by [name]";
                }
                else
                {
                    commandStr =
                        "select [name] from master.dbo.sysdatabases where (is_srvrolemember('sysadmin')=1 or has_dbaccess([name])=1) and [name] not in ('master', 'msdb', 'tempdb', 'model') order by [name]";
                }
            }

            List<string> databases = new List<string>();
            DbDataReader dr = null;

            try
            {
                dr = ExecuteReader(commandStr);
                while (dr.Read())
                {
                    databases.Add(dr.GetString(0));
                }
            }
            finally
            {
                // The reader is closed even if Read throws. It stays null if ExecuteReader itself
                // threw.
                dr?.Close();
            }

            return databases;
        }

        public static SqlStatement[] SplitScriptByGo(string script)
        {
            return SqlBatchParser.SplitScriptByGo(script);
        }

        private void CheckSupportedSqlServer()
        {
            if (IsSQLAzure)
            {
                CheckSupportedSqlServerVersionAzure();
            }
            else
            {
                CheckSupportedSqlServerVersion(); 
            }
        }

        private void CheckSupportedSqlServerVersion()
        {
            // For example, 150 passes, while 160 throws with the readable version name.
            if (ServerVersion <= MAX_SUPPORTED_SQL_SERVER_VERSION)
            {
                return;
            }

            throw new UnsupportedSqlServerException(ServerVersionName);
        }

        private void CheckSupportedSqlServerVersionAzure()
        {
            // An Azure database at compatibility level 160, for example, throws.
            if (DBVersion <= MAX_SUPPORTED_AZURE_DB_VERSION)
            {
                return;
            }

            throw new UnsupportedSqlServerException($"Database compatibility level {DBVersion}");
        }

        /// <summary>
        /// Handles even ParserBatched, to split a buffer by batches
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void parser_BatchParsed(object sender, SqlBatchParsedEventArgs e)
        {
            // Empty batches are not sent to the server but still advance the line.
            if (!string.IsNullOrEmpty(e.BatchText))
            {
                Execute(e.BatchText);
            }

            m_executedLine = e.Line;

            if (m_stream != null)
            {
                try
                {
                    // The position belongs to the underlying stream, which StreamReader reads
                    // ahead in buffered blocks, so the percentage is approximate. Errors are
                    // logged, not rethrown.
                    long currentPos = m_stream.Position;
                    long totalBytes = m_stream.Length;

                    var percentDone = (int)((currentPos * 100.0) / totalBytes);

                    OnProgressChanged(percentDone);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }
        }
        protected override void SetSqlServerVersionAndDatabaseVersion()
        {
            // EngineEdition 5 identifies Azure SQL Database.
            IsSQLAzure = (int)ExecuteScalar("SELECT SERVERPROPERTY('EngineEdition')") == 5;
            if (!IsSQLAzure)
            {
                // Provisional value taken from master's compatibility level. It is overwritten
                // below when Connection.ServerVersion parses.
                ServerVersion = Convert.ToInt32(ExecuteScalar("SELECT cmptlevel FROM master.dbo.sysdatabases WHERE name='master'"));
                var version = (string)ExecuteScalar("SELECT @@VERSION v");
                IsSQLOnLinux = version?.Contains("on Linux") ?? false;
            }
            try
            {
                // "15.00.2000" has major 15 and gives 150. If parsing fails, a non-Azure server
                // keeps master's level and Azure keeps its prior value.
                var version = new Version(Connection.ServerVersion);
                ServerVersion = version.Major * 10;
            }
            catch (SystemException)
            {
            }

            if (!IsSQLAzure)
            {
                // Reads the compatibility level of the database the connection currently uses.
                // Azure reads it from sys.databases instead.
                DBVersion = Convert.ToInt32(ExecuteScalar("SELECT cmptlevel FROM master.dbo.sysdatabases WHERE name=DB_NAME()"));
            }
            else
            {
                DBVersion = Convert.ToInt32(ExecuteScalar("SELECT compatibility_level FROM sys.databases WHERE name=DB_NAME()"));
            }
        }

        protected override void CheckSupportedServerVersion()
        {
            // Hooks the Azure-or-on-premises version check into the base class.
            CheckSupportedSqlServer();
        }

        private void SqlInfoMessagesHandler(object sender, SqlInfoMessageEventArgs args)
        {            
            // Each informational message is appended with the line current at that moment.
            foreach (SqlError err in args.Errors)
            {
                SQLServerMessages.Add(new SqlServerMessage(err, m_executedLine));
            }
        }
    }
}
