using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// Wraps one ADO.NET connection of a server kind; server messages pile up in SQLServerMessages
    /// until ClearErrors or CloseConnection clears them.
    /// </summary>
    public abstract class BaseDatabase
    {
        #region Fields

        protected IBaseDatabaseInfo m_session;
        /// <summary>
        /// Script line of the last finished batch; messages are tagged with it.
        /// </summary>
        protected int m_executedLine;
        protected Stream m_stream;
        private DbTransaction m_transaction;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when progress has been changed.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        #endregion

        #region Initialization

        protected BaseDatabase(IBaseDatabaseInfo databaseInfo)
        {
            if (databaseInfo == null)
            {
                throw new ArgumentException("Value cannot be null.");
            }
            m_session = databaseInfo;
        }

        #endregion

        #region Properties

        /// <summary>
        /// When false, no connection checks whether the server version is supported.
        /// </summary>
        public static bool MvoGlobalCheck { get; set; } = true;

        /// <summary>
        /// Returns true if the server connection is open.
        /// </summary>
        public bool Connected => (Connection.State & ConnectionState.Open) == ConnectionState.Open;

        public DbConnection Connection { get; set; }

        public IBaseDatabaseInfo DatabaseInfo => m_session;

        /// <summary>
        /// Compatibility level of the current database.
        /// </summary>
        public int DBVersion { get; protected set; }

        public abstract bool IsDbo { get; }

        public bool IsSQLAzure { get; protected set; }

        public bool IsSQLOnLinux { get; protected set; }

        public abstract bool IsSysadmin { get; }

        /// <summary>
        /// When false, this connection does not check whether the server version is supported.
        /// </summary>
        public bool MvoCheck { get; set; } = true;

        /// <summary>
        /// Major server version times 10, for example 150.
        /// </summary>
        public int ServerVersion { get; protected set; }

        public abstract string ServerVersionName { get; }

        public List<BaseServerMessage> SQLServerMessages { get; } = new List<BaseServerMessage>();

        #endregion

        #region Methods

        /// <summary>
        /// Clear database errors
        /// </summary>
        public void ClearErrors()
        {
            SQLServerMessages.Clear();
        }

        /// <summary>
        /// Closes the server connection; errors are cleared even when it was already closed.
        /// </summary>
        public void CloseConnection()
        {
            if (Connected)
            {
                Connection.Close();
            }
            ClearErrors();
        }

        /// <summary>
        /// Verifies the syntax of a SQL script.
        /// </summary>
        /// <returns>Server error message(s) if any.</returns>
        public string CompileScript(string scriptText)
        {
            return ExecuteScript(scriptText, true);
        }

        /// <summary>
        /// Creates or opens a server connection.
        /// </summary>
        public abstract void Connect();

        /// <summary>
        /// Opens a server connection asynchronously.
        /// </summary>
        public async Task ConnectAsync(CancellationToken cancellationToken)
        {
            try
            {
                CloseConnection();
                Connection.ConnectionString = m_session.ConnectionString;
                await Connection.OpenAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                LogConnectionFailure(ex);
                throw;
            }
            OnConnected();
        }

        /// <summary>
        /// Ends the transaction; a failed commit or rollback also drops it.
        /// </summary>
        /// <returns>True if operation completed successfully.</returns>
        public bool EndTransaction(bool commit)
        {
            if (m_transaction == null)
            {
                return true;
            }
            try
            {
                if (commit)
                {
                    m_transaction.Commit();
                }
                else
                {
                    m_transaction.Rollback();
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                m_transaction = null;
            }
        }

        /// <summary>
        /// Runs a command that does not return a result.
        /// </summary>
        public void Execute(string sql)
        {
            Execute(Command(sql));
        }

        /// <summary>
        /// Runs a command that does not return a result; errors are stored in SQLServerMessages,
        /// not thrown.
        /// </summary>
        public abstract void Execute(DbCommand command);

        /// <summary>
        /// Runs a query on its own pooled connection made from the session, outside Connection and
        /// any open transaction.
        /// </summary>
        public DataTable ExecuteQuery(string commandText)
        {
            return ExecuteQuery(m_session.ConnectionString, commandText);
        }

        /// <summary>
        /// Runs a query and returns its result set; server errors are recorded and rethrown.
        /// </summary>
        public DataTable ExecuteQuery(DbCommand command)
        {
            try
            {
                DataTable dt = new DataTable();
                DbDataAdapter da = CreateDataAdapter(command);
                da.Fill(dt);
                return dt;
            }
            catch (DbException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Runs a query with a connection string and command text and returns its result set.
        /// </summary>
        public DataTable ExecuteQuery(string connectString, string commandText)
        {
            try
            {
                DataTable dt = new DataTable();
                DbDataAdapter da = CreateDataAdapter(commandText, connectString);
                da.Fill(dt);
                return dt;
            }
            catch (DbException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        public DbDataReader ExecuteReader(string sql)
        {
            return ExecuteReader(Command(sql));
        }

        public DbDataReader ExecuteReader(DbCommand command)
        {
            try
            {
                return command.ExecuteReader();
            }
            catch (DbException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Executes query that returns a single value.
        /// </summary>
        /// <returns>The first column of the first row in the result set.</returns>
        public object ExecuteScalar(string sql)
        {
            return ExecuteScalar(Command(sql));
        }

        public object ExecuteScalar(DbCommand command)
        {
            try
            {
                return command.ExecuteScalar();
            }
            catch (DbException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the named column of the first row of the first result set that has rows.
        /// </summary>
        public object ExecuteScalar(string sql, string fieldName)
        {
            DbDataReader reader = ExecuteReader(sql);
            try
            {
                while (!reader.HasRows)
                {
                    if (!reader.NextResult())
                    {
                        break;
                    }
                }
                reader.Read();
                return reader.GetValue(reader.GetOrdinal(fieldName));
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Executes a script, split into batches.
        /// </summary>
        /// <returns>The server error messages if any.</returns>
        public abstract string ExecuteScript(string script, bool compileOnly);

        /// <summary>
        /// Executes the script in the specified file.
        /// </summary>
        /// <returns>The server error messages if any.</returns>
        public abstract string ExecuteScriptFile(string scriptPath, bool compileOnly);

        public abstract List<string> GetDatabasesList(bool showSystemDatabases);

        /// <summary>
        /// Gets every stored server message with its script line.
        /// </summary>
        public string GetSqlErrors()
        {
            StringBuilder errorsBuilder = new StringBuilder();
            foreach (BaseServerMessage error in SQLServerMessages)
            {
                errorsBuilder.Append("Line: ");
                errorsBuilder.Append(error.ScriptLine);
                errorsBuilder.Append(Environment.NewLine);
                errorsBuilder.Append(error.Message);
                errorsBuilder.Append(Environment.NewLine);
            }
            return errorsBuilder.ToString();
        }

        /// <summary>
        /// Runs a script, within a transaction when errorHandling is set; a message of severity 15
        /// or more rolls it back.
        /// </summary>
        /// <returns>Progress lines and server messages.</returns>
        public ArrayList ProcessScript(string scriptText, string scriptName, bool errorHandling)
        {
            ArrayList messageStrings = new ArrayList();
            ClearErrors();

            messageStrings.Add("Running '" + scriptName + "' script...");
            bool scriptStatus = false;
            if (scriptText.Length > 0)
            {
                if (errorHandling)
                {
                    StartTransaction(false);
                }
                ExecuteScript(scriptText, false);
                foreach (BaseServerMessage error in SQLServerMessages)
                {
                    messageStrings.Add(error.Message);
                    if (error.Severity >= 15)
                    {
                        scriptStatus = true;
                    }
                }
            }
            else
            {
                messageStrings.Add("'" + scriptName + "' script is missing");
            }
            messageStrings.Add(string.Empty);

            if (scriptStatus)
            {
                messageStrings.Add("Script Operation With Errors.");
                if (errorHandling)
                {
                    EndTransaction(false);
                    messageStrings.Add("\r\nAll actions have been canceled.");
                }
            }
            else
            {
                if (errorHandling)
                {
                    EndTransaction(true);
                }
                messageStrings.Add("Script operation completed");
            }
            return messageStrings;
        }

        /// <summary>
        /// Starts a serializable transaction; an open one is ended first, committed or rolled back
        /// as commit says.
        /// </summary>
        /// <returns>True if operation completed successfully.</returns>
        public bool StartTransaction(bool commit)
        {
            if (m_transaction != null)
            {
                EndTransaction(commit);
            }
            try
            {
                m_transaction = Connection.BeginTransaction(IsolationLevel.Serializable);
                return true;
            }
            catch
            {
                return false;
            }
        }

        protected abstract void CheckSupportedServerVersion();

        protected abstract void ConnectTelemetry();

        protected abstract DbDataAdapter CreateDataAdapter(DbCommand command);

        protected abstract DbDataAdapter CreateDataAdapter(string commandText, string connectString);

        /// <summary>
        /// Records the messages of a failed command in SQLServerMessages.
        /// </summary>
        protected abstract void HandleException(Exception ex);

        protected void OnProgressChanged(int progressPercentage)
        {
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(progressPercentage, null));
        }

        /// <summary>
        /// Opens the connection with the session's connection string, then reads the server and
        /// database versions.
        /// </summary>
        protected void OpenConnection()
        {
            try
            {
                Connection.ConnectionString = m_session.ConnectionString;
                Connection.Open();
            }
            catch (Exception ex)
            {
                LogConnectionFailure(ex);
                throw;
            }
            OnConnected();
        }

        protected abstract void SetSqlServerVersionAndDatabaseVersion();

        private DbCommand Command(string sql)
        {
            DbCommand command = Connection.CreateCommand();

            // Every command gets the session's execution timeout and joins the open transaction,
            // if there is one.
            command.CommandTimeout = m_session.ExecutionTimeout;
            command.CommandText = sql;
            command.CommandType = CommandType.Text;
            if (m_transaction != null)
            {
                command.Transaction = m_transaction;
            }
            return command;
        }

        private void LogConnectionFailure(Exception ex)
        {
            Logger.Exception(ex);
            if (m_session is CurrentSession currentSession)
            {
                Logger.Error("Connection string: {0}", currentSession.BuildConnectionString(true));
            }
        }

        private void OnConnected()
        {
            SetSqlServerVersionAndDatabaseVersion();
            if (MvoGlobalCheck && MvoCheck)
            {
                CheckSupportedServerVersion();
            }
            ConnectTelemetry();
        }

        #endregion
    }
}
