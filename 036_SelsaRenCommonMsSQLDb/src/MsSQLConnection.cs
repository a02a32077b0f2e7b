/*
 * Runs SQL Server work over a SqlClient connection on top of BaseConnection. It detects the server
 * kind and versions, rejects versions above the supported limits, executes commands and
 * GO-separated scripts, and lists databases. Server errors and informational messages are not
 * thrown from command or script execution. Instead they become SqlServerMessage entries in
 * SQLServerMessages, each tagged with m_executedLine, which the script runners advance batch by
 * batch. The script runners open and close the connection themselves only when it was not already
 * open.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ReactiveTelemetry;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.MsSQL.Db
{
    public class MsSQLConnection : BaseConnection
    {
        /// <summary>
        /// Compared with DBVersion on Azure and with ServerVersion otherwise. ServerVersion is the
        /// major version times ten, so major 15 gives 150 and passes, while 16 gives 160 and throws
        /// UnsupportedSqlServerException.
        /// </summary>
        private const int MAX_SUPPORTED_AZURE_DB_VERSION = 150;
        private const int MAX_SUPPORTED_SQL_SERVER_VERSION = 150;

        public MsSQLConnection()
            : this(new MsSQLConnectionInfo())
        {
        }

        public MsSQLConnection(MsSQLConnectionInfo databaseInfo)
            : base(databaseInfo)
        {
            Connection = new SqlConnection();
        }

        /// <summary>
        /// Hides the base property with a typed view, which is null if the base holds a different
        /// connection type.
        /// </summary>
        public new SqlConnection Connection { get => base.Connection as SqlConnection; set => base.Connection = value; }

        public new MsSQLConnectionInfo DatabaseInfo => m_session as MsSQLConnectionInfo;

        public string FormatedSQLServerVersion
        {
            get
            {
                var sqlVersion = "";

                try
                {
                    if (Connected)
                    {
                        sqlVersion = (string)ExecuteScalar("SELECT @@VERSION v");
                        sqlVersion = sqlVersion.Replace("\r", "\n").Replace("\n\n", "\n");
                        sqlVersion = sqlVersion.Replace("\n", "\r\n");
                        sqlVersion = " ".PadRight(4) + sqlVersion.Replace("\t", " ".PadRight(4));
                    }
                }
                catch
                {
                }

                return sqlVersion;
            }
        }

        public override bool IsDbo => (int)ExecuteScalar("SELECT IS_MEMBER('db_owner')") == 1;

        public override bool IsSysadmin => (int)ExecuteScalar("SELECT IS_SRVROLEMEMBER('sysadmin')") == 1;

        public override string ServerVersionName
        {
            get
            {
                try
                {
                    if (Connected)
                    {
                        string result = (string)ExecuteScalar("SELECT @@VERSION v");
                        // Keeps the text before the first '('. Without one, IndexOf returns -1 and
                        // Substring throws, and the logged exception leads to an empty string.
                        return result.Substring(0, result.IndexOf('(')).Trim();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }

                return "";
            }
        }

        public override void Connect()
        {
            CloseConnection();
            OpenConnection();
        }

        public override void Execute(DbCommand command)
        {
            try
            {
                // The handler is attached only while this command runs, so info messages carry the
                // line of the current batch. The finally block detaches it and disposes the
                // command on every path.
                Connection.InfoMessage += SqlInfoMessagesHandler;
                command.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                foreach (SqlError error in ex.Errors)
                    SQLServerMessages.Add(new SqlServerMessage(error, m_executedLine));
            }
            catch (Exception ex)
            {
                // Non-SQL failures are recorded with severity 15, which SqlServerMessage counts as
                // an error; neither kind of exception leaves this method.
                SQLServerMessages.Add(new SqlServerMessage(ex.Message, 0, 15, m_executedLine));
            }
            finally
            {
                Connection.InfoMessage -= SqlInfoMessagesHandler;
                command.Dispose();
            }
        }

        public override string ExecuteScript(string script, bool compileOnly)
        {
            // Errors are cleared only when this call opens the connection, so messages from
            // earlier work on an already open connection stay in the result.
            bool mustCloseConnection = !Connected;
            try
            {
                if (mustCloseConnection)
                {
                    ClearErrors();
                    Connect();
                }

                m_executedLine = 1;

                if (compileOnly)
                    Execute("SET PARSEONLY ON");

                var statements = SplitScriptByGo(script);
                int total = statements.Length;
                int current = 0;
                foreach (var s in statements)
                {
                    if (!string.IsNullOrEmpty(s.Statement))
                    {
                        Execute(s.Statement);
                    }

                    // The line stored after each batch becomes the base line for messages of the
                    // next batch.
                    m_executedLine = s.Line;
                    try
                    {
                        current++;
                        // Progress counts batches: 3 of 4 done gives 75. An empty script never
                        // enters the loop, so a zero total is never divided by.
                        var percentage = (int)(current * 100.0 / total);
                        OnProgressChanged(percentage);
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                    }
                }

                if (compileOnly)
                    Execute("SET PARSEONLY OFF");

                return GetSqlErrors();
            }
            finally
            {
                if (mustCloseConnection)
                    CloseConnection();
            }
        }

        public override string ExecuteScriptFile(string scriptPath, bool compileOnly)
        {
            bool mustCloseConnection = !Connected;
            try
            {
                if (mustCloseConnection)
                {
                    ClearErrors();
                    Connect();
                }

                m_executedLine = 1;

                using (var reader = File.OpenText(scriptPath))
                {
                    // Exposing the stream lets parser_BatchParsed report progress from its
                    // position.
                    m_stream = reader.BaseStream;

                    if (compileOnly)
                        Execute("SET PARSEONLY ON");

                    var parser = new MsSQLBatchParser();
                    // Batches run from this handler while the file is still being parsed.
                    parser.BatchParsed += parser_BatchParsed;

                    try
                    {
                        parser.Parse(reader);
                    }
                    catch (SqlBatchParsingException ex)
                    {
                        var message = new SqlServerMessage(ex.Message, 0, 15, ex.LineNumber);
                        SQLServerMessages.Add(message);
                    }

                    if (compileOnly)
                        Execute("SET PARSEONLY OFF");

                    return GetSqlErrors();
                }
            }
            finally
            {
                m_stream = null;
                if (mustCloseConnection)
                    CloseConnection();
            }
        }

        public override List<string> GetDatabasesList(bool showSystemDatabases)
        {
            string commandText;

            // On Azure every database is listed; on other servers only databases the login can
            // access are listed, unless the login is sysadmin. Both variants can leave out master,
            // msdb, tempdb and model.
            if (IsSQLAzure)
            {
                commandText = showSystemDatabases
                    ? "select [name] from master.dbo.sysdatabases order by [name]"
                    : "select [name] from master.dbo.sysdatabases where [name] not in ('master', 'msdb', 'tempdb', 'model') order by [name]";
            }
            else
            {
                commandText = showSystemDatabases
                    ? "select [name] from master.dbo.sysdatabases where (is_srvrolemember('sysadmin')=1 or has_dbaccess([name])=1) order by [name]"
                    : "select [name] from master.dbo.sysdatabases where (is_srvrolemember('sysadmin')=1 or has_dbaccess([name])=1) and [name] not in ('master', 'msdb', 'tempdb', 'model') order by [name]";
            }

            var databases = new List<string>();

            DbDataReader reader = null;
            try
            {
                reader = ExecuteReader(commandText);
                while (reader.Read())
                {
                    databases.Add(reader.GetString(0));
                }
            }
            finally
            {
                // The reader is closed even when reading a row throws.
                if (reader != null)
                    reader.Close();
            }
            return databases;
        }

        public static SqlStatement[] SplitScriptByGo(string script)
        {
            return MsSQLBatchParser.SplitScriptByGo(script);
        }

        protected override void CheckSupportedServerVersion() => CheckSupportedSqlServer();

        protected override void ConnectTelemetry()
        {
            ReactiveTelemetry.Telemetry.Instance.LogTargetSystem("Database", "Microsoft SQL Server", $"{ServerVersion}",
            new Dictionary<string, string>
            {
                {"DatabaseVersion" , $"{DBVersion}" },
                {"IsSqlAzure" , $"{IsSQLAzure}" },
                {"IsSqlOnLinux" , $"{IsSQLOnLinux}" },
            });
        }

        protected override DbDataAdapter CreateDataAdapter(DbCommand command) => new SqlDataAdapter((SqlCommand)command);

        protected override DbDataAdapter CreateDataAdapter(string commandText, string connectString) => new SqlDataAdapter(commandText, connectString);

        protected override void HandleException(Exception ex)
        {
            // Same mapping as Execute: one message per SqlError, or a severity-15 message for any
            // other exception.
            var sqlex = ex as SqlException;
            if (sqlex != null)
            {
                foreach (SqlError error in sqlex.Errors)
                    SQLServerMessages.Add(new SqlServerMessage(error, m_executedLine));
            }
            else
            {
                SQLServerMessages.Add(new SqlServerMessage(ex.Message, 0, 15, m_executedLine));
            }
        }

        protected override void SetSqlServerVersionAndDatabaseVersion()
        {
            // An EngineEdition of 5 is what marks the server as Azure, and the Azure path skips
            // the master catalog queries.
            IsSQLAzure = (int)ExecuteScalar("SELECT SERVERPROPERTY('EngineEdition')") == 5;
            if (!IsSQLAzure)
            {
                // The compatibility level of master is only a fallback and is overwritten below
                // when Connection.ServerVersion parses; for example, "15.00.2000" gives 15 × 10 =
                // 150.
                ServerVersion = Convert.ToInt32(ExecuteScalar(@"SELECT cmptlevel FROM master.dbo.sysdatabases WHERE name='master'"));
                var versionInfoString = (string)ExecuteScalar("SELECT @@VERSION v");

                IsSQLOnLinux = versionInfoString?.Contains("on Linux") ?? false;
            }

            try
            {
                // A version string that Version cannot parse throws a SystemException subtype and
                // leaves ServerVersion as it was; on Azure that is whatever value it already held.
                Version v = new Version(Connection.ServerVersion);
                ServerVersion = v.Major * 10;
            }
            catch (SystemException)
            {
            }

            if (!IsSQLAzure)
            {
                // DBVersion is the compatibility level of the current database, read from
                // sysdatabases on SQL Server and from sys.databases on Azure.
                DBVersion = Convert.ToInt32(ExecuteScalar(@"SELECT cmptlevel FROM master.dbo.sysdatabases WHERE name=DB_NAME()"));
            }
            else
            {
                DBVersion = Convert.ToInt32(ExecuteScalar(@"SELECT compatibility_level FROM sys.databases WHERE name=DB_NAME()"));
            }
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
            if (ServerVersion <= MAX_SUPPORTED_SQL_SERVER_VERSION)
            {
                return;
            }
            throw new UnsupportedSqlServerException(ServerVersionName);
        }

        private void CheckSupportedSqlServerVersionAzure()
        {
            if (DBVersion <= MAX_SUPPORTED_AZURE_DB_VERSION)
                return;

            throw new UnsupportedSqlServerException($"Database compatibility level {DBVersion}");
        }

        private void parser_BatchParsed(object sender, BaseBatchParsedEventArgs e)
        {
            // Runs each batch as soon as the parser emits it, then records its line for the next
            // batch's messages. Progress is stream position over length: 512 of 2048 bytes gives
            // 25.
            if (!string.IsNullOrEmpty(e.BatchText))
            {
                Execute(e.BatchText);
            }

            m_executedLine = e.Line;
            if (m_stream != null)
            {
                try
                {
                    long pos = m_stream.Position;
                    long len = m_stream.Length;
                    int percentage = (int)(pos * 100.0 / len);

                    OnProgressChanged(percentage);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }
        }

        private void SqlInfoMessagesHandler(object sender, SqlInfoMessageEventArgs args)
        {
            foreach (SqlError err in args.Errors)
                SQLServerMessages.Add(new SqlServerMessage(err, m_executedLine));
        }
    }
}
