using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Db
{
	/// <summary>
	/// Wraps one SqlConnection; server messages pile up in m_sqlerrors until ClearErrors or
	/// CloseConnection clears them.
	/// </summary>
	public class Database
	{
		#region Fields

		private readonly SqlConnection m_connection = new SqlConnection();
		private readonly List<SQLServerMessage> m_sqlerrors = new List<SQLServerMessage>();
		private IDatabaseInfo m_currentSession = new CurrentSession();
		/// <summary>
		/// Script line of the last finished batch; messages are tagged with it, so they point to
		/// where the failing batch begins.
		/// </summary>
		private int m_executedline;
		private Stream m_stream;
		private SqlTransaction m_transaction;

		#endregion

		#region Events


		/// <summary>
		/// Occurs when progress has been changed.
		/// </summary>
		public event ProgressChangedEventHandler ProgressChanged;

		#endregion

		#region SqlStatement class
		/// <summary>
		/// Represent sql Statement
		/// </summary>
		public class SqlStatement
		{
			/// <summary>
			/// Blank constructor
			/// </summary>
			public SqlStatement()
			{
				Line = 0;
				Statement = string.Empty;
			}

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="line"></param>
			/// <param name="statement"></param>
			public SqlStatement(int line, string statement)
			{
				Line = line;
				Statement = statement;
			}

			/// <summary>
			/// Number of the line
			/// </summary>
			public int Line { get; set; }

			/// <summary>
			/// Body of the statement
			/// </summary>
			public string Statement { get; set; }
		} 
		#endregion

		#region Properties

		/// <summary>
		/// Returns true if the server connection is open.
		/// </summary>
		public bool Connected
		{
			get
			{
				// Open is tested as a flag, so states that combine Open with others still count as
				// connected.
				return (m_connection.State & ConnectionState.Open) == ConnectionState.Open;
			}
		}

		/// <summary>
		/// Returns the connection underneath this database object.
		/// </summary>
		public SqlConnection Connection
		{
			get { return m_connection; }
		}

		/// <summary>
		/// Gets database info object
		/// </summary>
		public IDatabaseInfo DatabaseInfo
		{
			get { return m_currentSession; }
			set
			{
				if (value == null)
				{
					throw new ArgumentException("Value cannot be null.");
				}
				m_currentSession = value;
			}
		}

		/// <summary>
		/// Gets the version of the database.
		/// </summary>
		/// <value>SQL Server database version.</value>
		public int DBVersion { get; private set; }

		/// <summary>
		/// Gets the database display name.
		/// </summary>
		public string DisplayName
		{
			get
			{
				if (m_currentSession == null)
				{
					return string.Empty;
				}
				// DBVersion is the compatibility level, for example "Sales (110)".
				return string.Format("{0} ({1})", m_currentSession.DatabaseName, DBVersion);
			}
		}

		/// <summary>
		/// Gets server display name.
		/// </summary>
		public string DisplayServerName
		{
			get
			{
			    // ServerVersion is the major version times 10, for example 11 gives 110 and
			    // "(11.0)"; anything below 70, including an unset 0, shows as "(6.5)".
			    int svrVersion = ServerVersion;
				var version = "(6.5)";

				if (svrVersion >= 120)
					version = "(12.0)";
				else if (svrVersion >= 110)
					version = "(11.0)";
				else if (svrVersion >= 100)
					version = "(10.0)";
				else if (svrVersion >= 90)
					version = "(9.0)";
				else if (svrVersion >= 80)
					version = "(8.0)";
				else if (svrVersion >= 70)
					version = "(7.0)";

				return string.Format("{0} {1}", m_currentSession.ServerName, version);
			}
		}

		/// <summary>
		/// Gets SQL Server info
		/// </summary>
		public string FormatedSQLServerVersion
		{
			get
			{
			    string serverInfo = "";
				try
				{
					if(Connected)
					{
						// Line endings are normalized to CRLF and tabs become four spaces, and the
						// whole string is indented four spaces. Any failure, including a null
						// result, gives an empty string.
						serverInfo = (string)ExecuteScalar("SELECT @@VERSION v");
						serverInfo = serverInfo.Replace("\r", "\n");
						serverInfo = serverInfo.Replace("\n\n", "\n");
						serverInfo = serverInfo.Replace("\n", "\r\n");
						serverInfo = " ".PadRight(4) + serverInfo.Replace("\t", " ".PadRight(4));
					}
				}
				catch
				{
				}
				return serverInfo;
			}
		}

		/// <summary>
		/// Determines whether current database is contained.
		/// </summary>
		/// <value>
		///	<c>true</c> if current database is contained; otherwise, <c>false</c>.
		/// </value>
		public bool IsContained
		{
            get
            {
                // The column is tinyint, so the unboxing cast must be byte. The containment column
                // is only there from SQL Server 2012 on; on older servers this throws.
                var isContained = (byte)ExecuteScalar("SELECT containment FROM sys.databases WHERE name = DB_NAME()");
                return isContained == 1;
            }
		}

		/// <summary>
		/// Gets a value indicating whether the current user is a member of db_owner.
		/// </summary>
		/// <value>
		/// <c>true</c> if the current user is a member of db_owner; otherwise, <c>false</c>.
		/// </value>
		public bool IsDbo
		{
			get
			{
				// IS_MEMBER returns NULL when the role cannot be found; unboxing that to int
				// throws.
				int result = (int) ExecuteScalar("SELECT IS_MEMBER('db_owner')");
				return result == 1;
			}
		}

        /// <summary>
        /// Determines is current database is SQL Azure database.
        /// </summary>
        public bool IsSQLAzure { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this instance is sysadmin.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is sysadmin; otherwise, <c>false</c>.
		/// </value>
		public bool IsSysadmin
		{
			get
			{
				int result = (int) ExecuteScalar("SELECT IS_SRVROLEMEMBER('sysadmin')");
				return result == 1;
			}
		}

		/// <summary>
		/// Gets the server version.
		/// </summary>
		/// <value>SQL Server version.</value>
		public int ServerVersion { get; private set; }

		/// <summary>
		/// Returns array of SQL Server messages.
		/// </summary>
		public SQLServerMessage[] SQLServerMessages
		{
			get
			{
				return m_sqlerrors.ToArray();
			}
		}

		#endregion

		#region Initialization
		/// <summary>
		/// Initializes a new instance of the <see cref="Database"/> class.
		/// </summary>
		public Database()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Database"/> class.
		/// </summary>
		/// <param name="databaseInfo">The current connection to the server.</param>
		public Database(IDatabaseInfo databaseInfo)
		{
			DatabaseInfo = databaseInfo;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Compares database info objects.
		/// </summary>
		/// <param name="db1">The first object.</param>
		/// <param name="db2">The second object.</param>
		/// <returns>Returns <b>true</b> if db1 is equal db2, otherwise false.</returns>
		public static bool DbInfoAreEqual(IDatabaseInfo db1, IDatabaseInfo db2)
		{
			// Two null infos are not equal, even though both are null.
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
                if (db1.BackupFiles == null || db2.BackupFiles == null)
				{
					return db1.BackupFiles == db2.BackupFiles;
				}

				if (db1.BackupFiles.Length != db2.BackupFiles.Length)
			    {
			        return false;
			    }

				for (int i = 0; i < db1.BackupFiles.Length; i++)
			    {
			        // Order matters and case is ignored, so the same files in another order are
			        // not equal.
			        if (string.Compare(db1.BackupFiles[i], db2.BackupFiles[i], StringComparison.OrdinalIgnoreCase) != 0)
			        {
			            return false;
			        }
			    }

			    return true;
		    }

			// Connection fields are compared exactly, including case. Two infos with the same
			// non-empty snapshot file are equal even when the servers differ.
			return ((db1.ServerName == db2.ServerName) && 
					(db1.DatabaseName == db2.DatabaseName) &&
					(db1.Login == db2.Login) &&
					(db1.Password == db2.Password) &&
					(db1.TrustedConnection == db2.TrustedConnection))
					|| (!string.IsNullOrEmpty(db1.SnapshotFilename) && !string.IsNullOrEmpty(db2.SnapshotFilename) && db1.SnapshotFilename == db2.SnapshotFilename);
		}

		/// <summary>
		/// Splits script to array of SqlStatement structures
		/// </summary>
		/// <param name="script"></param>
		/// <returns></returns>
		public static SqlStatement[] SplitScriptByGo(string script)
		{
			return SqlBatchParser.SplitScriptByGo(script);
		}

		/// <summary>
		/// Clear database errors
		/// </summary>
		public void ClearErrors()
		{
			m_sqlerrors.Clear();
		}

		/// <summary>
		/// Closes the server connection.
		/// </summary>
		public void CloseConnection()
		{
			if (Connected)
			{
				m_connection.Close();
			}
			// Errors are cleared even when the connection was already closed.
			ClearErrors();
		}

		/// <summary>
		/// Verifies the syntax of a SQL script.
		/// </summary>
		/// <param name="scriptText">Script text.</param>
		/// <returns>SQL Server error message(s) if any.</returns>
		public string CompileScript(string scriptText)
		{
			return ExecuteScript(scriptText, true);
		}

		/// <summary>
		/// Creates or opens a server connection.
		/// </summary>
		public void Connect()
		{
			try
			{
				// Closing first also clears stored errors, so messages from before a reconnect are
				// lost.
				CloseConnection();
				m_connection.ConnectionString = m_currentSession.ConnectionString;
				m_connection.Open();
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				if (m_currentSession != null && m_currentSession is CurrentSession)
				{
					Logger.Error("Connection string: {0}", ((CurrentSession)m_currentSession).GetConnectionStringLog());
				}
				throw;
			}
			// Server version
			SetSqlServerVersionAndDatabaseVersion();
		}

		/// <summary>
		/// Opens a server connection asynchronously.
		/// </summary>
		public async System.Threading.Tasks.Task ConnectAsync(System.Threading.CancellationToken cancellationToken)
		{
			try
			{
				CloseConnection();
				m_connection.ConnectionString = m_currentSession.ConnectionString;
				await m_connection.OpenAsync(cancellationToken);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				if (m_currentSession != null && m_currentSession is CurrentSession)
				{
					Logger.Error("Connection string: {0}", ((CurrentSession)m_currentSession).GetConnectionStringLog());
				}
				throw;
			}
			// Server version
			SetSqlServerVersionAndDatabaseVersion();
		}

		#region SQL Server versions
		/// <summary>
		/// Sets the SQL server and database versions.
		/// </summary>
		private void SetSqlServerVersionAndDatabaseVersion()
		{
            // EngineEdition 5 means Azure SQL Database, which has no master.dbo.sysdatabases
            // cmptlevel to query.
            IsSQLAzure = (int)ExecuteScalar("SELECT SERVERPROPERTY('EngineEdition')") == 5;
			// Server version (from master)
		    if (!IsSQLAzure)
		    {
		       ServerVersion = Convert.ToInt32(ExecuteScalar("SELECT cmptlevel FROM master.dbo.sysdatabases WHERE name='master'"));
		    }

			// Server version (check for 2005 server,convert major number to patch # style)

			try
			{
				// When the connection's ServerVersion string parses, this overrides the
				// compatibility level read above, as major version times 10 (for example
				// "11.0.2100" gives 110).
				Version ver = new Version(m_connection.ServerVersion);
				ServerVersion = ver.Major * 10;
			}
			catch (SystemException)
			{
			}

            // Database Version
		    if (!IsSQLAzure)
		    {
		        DBVersion =
		            Convert.ToInt32(ExecuteScalar("SELECT cmptlevel FROM master.dbo.sysdatabases WHERE name=DB_NAME()"));
		    }
		    else
		    {
                // Azure databases get a fixed compatibility level because sysdatabases is not
                // queried there.
                DBVersion = 100;
		    }

		}
		#endregion

		/// <summary>
		/// Ends the transaction.
		/// </summary>
		/// <param name="commit">if set to <c>true</c> [commit].</param>
		/// <returns>True if operation completed successfully.</returns>
		public bool EndTransaction(bool commit)
		{
			if (m_transaction == null)
			{
				return true;
			}
			try
			{
				// The field is reset in finally, so a failed commit or rollback also drops the
				// transaction; false only reports the failure.
				if (commit == true)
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
		/// Runs a "SELECT/INSERT/UPDATE/DELETE" command that does not return a result.
		/// </summary>
		/// <param name="sql">"SELECT/INSERT/UPDATE/DELETE" statement.</param>
		public void Execute(string sql)
		{
			Execute(Command(sql));
		}

		/// <summary>
		/// Runs a "SELECT/INSERT/UPDATE/DELETE" command using a SQL command object that does not return a result.
		/// </summary>
		/// <param name="command">SQL command.</param>
		public void Execute(SqlCommand command)
		{
			try
			{
				// The handler is added only for this call and removed in finally, so info messages
				// from other commands are not recorded here.
				Connection.InfoMessage += SqlInfoMessagesHandler;
				command.ExecuteNonQuery();
			}
			catch (SqlException sqlException)
			{
				// Errors are stored, not thrown; callers must read SQLServerMessages or
				// GetSqlErrors to find failures.
				foreach (SqlError err in sqlException.Errors)
				{
					m_sqlerrors.Add( new SQLServerMessage(err, m_executedline));
				}
			}
			catch (Exception exception)
			{
				// Errors that are not SqlException are stored as severity 15 at the current script
				// line.
				m_sqlerrors.Add(new SQLServerMessage(exception.Message, 0, 15, m_executedline));
			}
			finally
			{
				Connection.InfoMessage -= SqlInfoMessagesHandler;
			}
		}

		/// <summary>
		/// Runs a "SELECT" command that returns a result set.
		/// </summary>
		/// <param name="commandText">SQL Command Text statement</param>
		/// <returns>DataTable object.</returns>
		public DataTable ExecuteQuery(string commandText)
		{
			// Runs on its own pooled connection made from the session, outside m_connection and
			// any open transaction.
			return ExecuteQuery(m_currentSession.ConnectionString, commandText);
		}

		/// <summary>
		/// Runs a "SELECT" command that returns a result set.
		/// </summary>
		/// <param name="command">SQL Command.</param>
		/// <returns>DataTable object.</returns>
		public DataTable ExecuteQuery(SqlCommand command)
		{
			try
			{
			    DataTable dt = new DataTable();
				SqlDataAdapter da = new SqlDataAdapter(command);
				da.Fill(dt);
				return dt;
			}
			catch (SqlException sqlException)
			{
				foreach (SqlError err in sqlException.Errors)
				{
					m_sqlerrors.Add(new SQLServerMessage(err));
				}
				// Unlike Execute, query failures are recorded and then rethrown.
				throw;
			}
		}

		/// <summary>
		/// Runs a "SELECT" command that returns a result set using connection string and command text.
		/// </summary>
		/// <param name="connectString">Connection string.</param>
		/// <param name="commandText">SQL Command Text statement.</param>
		/// <returns>DataTable object.</returns>
		public DataTable ExecuteQuery(string connectString, string commandText)
		{
			try
			{
			    DataTable dt = new DataTable();
				SqlDataAdapter da = new SqlDataAdapter(commandText, connectString);
				da.Fill(dt);
				return dt;
			}
			catch (SqlException sqlException)
			{
				foreach (SqlError err in sqlException.Errors)
				{
					m_sqlerrors.Add(new SQLServerMessage(err));
				}
				throw;
			}
		}

		/// <summary>
		/// Runs a "SELECT" command that returns a result set.
		/// </summary>
		/// <param name="sql">"SELECT" statement.</param>
		/// <returns>SQLDataReader object.</returns>
		public SqlDataReader ExecuteReader(string sql)
		{
			return ExecuteReader(Command(sql));
		}

		/// <summary>
		/// Runs a "SELECT" command that returns a result set using a SQL command object.
		/// </summary>
		/// <param name="command">SQL Command.</param>
		/// <returns>SQLDataReader object.</returns>
		public SqlDataReader ExecuteReader(SqlCommand command)
		{
			try
			{
				return command.ExecuteReader();
			}
			catch (SqlException sqlException)
			{
				foreach (SqlError err in sqlException.Errors)
				{
					m_sqlerrors.Add(new SQLServerMessage( err, m_executedline));
				}
				throw;
			}
		}

		/// <summary>
		/// Executes query that returns a single value.
		/// </summary>
		/// <param name="sql">"SELECT" statement.</param>
		/// <returns>The first column of the first row in the result set.</returns>
		public object ExecuteScalar(string sql)
		{
			return ExecuteScalar(Command(sql));
		}

		/// <summary>
		/// Executes query that returns a single value using a SQL command.
		/// </summary>
		/// <param name="command">SQL Command.</param>
		/// <returns>The first column of the first row in the result set.</returns>
		public object ExecuteScalar(SqlCommand command)
		{
			try
			{
				return command.ExecuteScalar();
			}
			catch (SqlException sqlException)
			{
				foreach (SqlError err in sqlException.Errors)
				{
					m_sqlerrors.Add(new SQLServerMessage( err, m_executedline));
				}
				throw;
			}
		}

		/// <summary>
		/// Executes query that returns a single value.
		/// </summary>
		/// <param name="sql">"SELECT" statement.</param>
		/// <param name="fieldName">Name of the column.</param>
		/// <returns>Value for column with by specified field name, in the first row in the result set.</returns>
		public object ExecuteScalar(string sql, string fieldName)
		{
			SqlDataReader reader = ExecuteReader(sql);
			try
			{
				// Skips to the first result set that has rows. If none has rows, Read returns
				// false and GetValue throws.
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
				// Always call Close when done reading.
				reader.Close();
			}
		}

		/// <summary>
		/// Executes script.
		/// </summary>
		/// <param name="script">SQL Server object creation script text.</param>
		/// <param name="compileOnly">If switch is set to <c>true</c> script will be only compiled.</param>
		/// <returns>The SQL Server error messages if any.</returns>
		public string ExecuteScript(string script, bool compileOnly)
		{
			// Opens and closes the connection only when it was closed on entry; an open connection
			// and its errors stay with the caller.
			bool autoClose = !Connected;
			try
			{
				//Look does it need to connect
				if (autoClose)
				{
					ClearErrors();
					Connect();
				}

				m_executedline = 1;
				if (compileOnly)
				{
					// PARSEONLY stays set for the session until the OFF below runs; if a batch
					// throws first, an open connection is left in parse-only mode.
					Execute("SET PARSEONLY ON");
				}
				Database.SqlStatement[] sqlStatements = SplitScriptByGo(script);
				int stmtsSize = sqlStatements.Length;
				int stmtPosition = 0;
				foreach (Database.SqlStatement stmt in sqlStatements)
				{
					if (string.IsNullOrEmpty(stmt.Statement) == false)
					{
						Execute(stmt.Statement);
					}
					// The line is updated after the batch runs, so messages from a batch carry the
					// line before it.
					m_executedline = stmt.Line;

					//Raise progress change event
					try
					{
						stmtPosition++;
						// Percentage of batches done. Example: the 3rd of 4 gives 75. An empty
						// statement list never gets here, so there is no division by zero.
						int progressPosition = (int)((double)(stmtPosition) * 100 / stmtsSize);

						// A failing progress handler is logged and does not stop the script.
						OnProgessChanged(progressPosition);
					}
					catch (Exception ex)
					{
						Logger.Exception(ex);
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
				if (autoClose)
				{
					CloseConnection();
				}
			}
		}

		/// <summary>
		/// Executes script from the specified file.
		/// </summary>
		/// <param name="scriptPath">Full path to the script file.</param>
		/// <param name="compileOnly">If switch is set to <c>true</c> script will be only compiled.</param>
		/// <returns>List of SQL Server error messages</returns>
		public string ExecuteScriptFile(string scriptPath, bool compileOnly)
		{
			bool autoClose = !Connected;
			try
			{
				//Look does it need to connect
				if (autoClose)
				{
					ClearErrors();
					Connect();
				}

				m_executedline = 1;

				using (StreamReader script = File.OpenText(scriptPath))
				{
					// The stream is kept so parser_BatchParsed can report progress as a byte
					// position; it is cleared in finally.
					m_stream = script.BaseStream;

					if (compileOnly)
					{
						Execute("SET PARSEONLY ON");
					}

					SqlBatchParser parser = new SqlBatchParser();

					parser.BatchParsed += parser_BatchParsed;

					try
					{
						parser.Parse(script);
					}
					catch (SqlBatchParsingException ex)
					{
						// Parser errors are added as severity 15 messages, and batches already run
						// stay applied.
						var error = new SQLServerMessage(ex.Message, 0, 15, ex.LineNumber);
						m_sqlerrors.Add(error);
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
				if (autoClose)
				{
					CloseConnection();
				}
			}
		}

		/// <summary>
		/// Gets an array of database names as basic object DBName that consists of server name and database compatibility level.
		/// </summary>
		/// <param name="showSystemDatabases">If <b>true</b> includes system databases.</param>
		/// <returns>Array of DBName</returns>
		public DBName[] GetDatabasesList(bool showSystemDatabases)
		{
			string sqlCmd;
		    // Azure has no has_dbaccess filter, so every listed database is returned.
		    if (IsSQLAzure)
		    {
		        if (showSystemDatabases)
		        {
		            sqlCmd = "select [name], [cmptlevel] from master.dbo.sysdatabases order by [name]";
		        }
		        else
		        {
		            sqlCmd = "select [name], [cmptlevel] from master.dbo.sysdatabases where [name] not in ('master', 'msdb', 'tempdb', 'model') order by [name]";
		        }
		    }
		    else
		    {
		        if (showSystemDatabases)
		        {
		            sqlCmd =
		                "select [name], [cmptlevel] from master.dbo.sysdatabases where (is_srvrolemember('sysadmin')=1 or has_dbaccess([name])=1) order by [name]";
		        }
		        else
		        {
		            sqlCmd =
		                "select [name], [cmptlevel] from master.dbo.sysdatabases where (is_srvrolemember('sysadmin')=1 or has_dbaccess([name])=1) and [name] not in ('master', 'msdb', 'tempdb', 'model') order by [name]";
		        }
		    }
		    var results = new ArrayList();
			SqlDataReader dbNames = null;
			try
			{
				dbNames = ExecuteReader(sqlCmd);
				while (dbNames.Read())
				{
					// cmptlevel is a tinyint, so it is read with GetByte.
					DBName db = new DBName(dbNames.GetString(0), dbNames.GetByte(1));
					results.Add(db);
				}
			}
			finally
			{
				if (dbNames != null)
				{
					dbNames.Close();
				}
			}
			return (DBName[])results.ToArray(typeof(DBName));
		}

		/// <summary>
		/// Gets SQL Server errors.
		/// </summary>
		public string GetSqlErrors()
		{
			StringBuilder errorsBuilder = new StringBuilder();
			foreach (SQLServerMessage error in m_sqlerrors)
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
		/// Verifies and executes object creation script.
		/// </summary>
		/// <param name="scriptText">SQL Server script text.</param>
		/// <param name="scriptName">SQL script name.</param>
		/// <param name="errorHandling">If set to <c>true</c> script will be executed within a transaction.</param>
		/// <returns>List of SQL Server error messages</returns>
		public ArrayList ProcessScript(string scriptText, string scriptName, bool errorHandling)
		{
			ArrayList messageStrings = new ArrayList();
			messageStrings.Clear();
			ClearErrors();

			messageStrings.Add("Running '" + scriptName + "' script...");
			bool scriptStatus = false;
			bool autoClose = false;
			if (scriptText.Length > 0)
			{
				autoClose = !Connected;
				if (autoClose)
				{
					Connect();
				}
				if (errorHandling)
				{
					// The transaction has to start before ExecuteScript so Command attaches it.
					// The connection is opened above when needed, so BeginTransaction has an open
					// connection.
					StartTransaction(false);
				}
				ExecuteScript(scriptText, false);
				foreach (SQLServerMessage error in SQLServerMessages)
				{
					messageStrings.Add(error.Message);
					// Only messages of severity 15 or more count as a failed script and cause a
					// rollback.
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
			if (autoClose)
			{
				CloseConnection();
			}
			return messageStrings;
		}

		/// <summary>
		/// Starts the transaction.
		/// </summary>
		/// <param name="commit">if set to <c>true</c> [commit].</param>
		/// <returns>True if operation completed successfully.</returns>
		public bool StartTransaction(bool commit)
		{
			// An existing transaction is ended first, and the commit argument decides whether it
			// commits or rolls back.
			if (m_transaction != null)
			{
				EndTransaction(commit);
			}
			try
			{
				m_transaction = m_connection.BeginTransaction(IsolationLevel.Serializable);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// On Progress changed.
		/// </summary>
		/// <param name="progressPercentage">The progress percentage.</param>
		protected void OnProgessChanged(int progressPercentage)
		{
			if (ProgressChanged != null)
			{
				ProgressChanged(this, new ProgressChangedEventArgs(progressPercentage, null));
			}
		}

		private SqlCommand Command(string sql)
		{
			SqlCommand command = Connection.CreateCommand();

			// Every command gets the session's execution timeout and joins the open transaction,
			// if there is one.
			command.CommandTimeout = m_currentSession.ExecutionTimeout;
			command.CommandText = sql;
			command.CommandType = CommandType.Text;
			if (m_transaction != null)
			{
				command.Transaction = m_transaction;
			}
			return command;
		}
		#endregion

		#region Private methods
		private void parser_BatchParsed(object sender, SqlBatchParsedEventArgs e)
		{
			if (!string.IsNullOrEmpty(e.BatchText))
			{
				Execute(e.BatchText);
			}
			m_executedline = e.Line;

			//Raise progress change event
			if (ProgressChanged != null && m_stream != null)
			{
				try
				{
					long actuallPosition = m_stream.Position;
					long streamLength = m_stream.Length;
					// Progress comes from the byte position in the file, which may be ahead of the
					// batch just run because the reader buffers; a zero-length file makes this
					// infinity, which then becomes an undefined int.
					int progressPosition = (int)((double)(actuallPosition) * 100 / streamLength);

					OnProgessChanged(progressPosition);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
				}
			}
		}

		private void SqlInfoMessagesHandler(object sender,
			SqlInfoMessageEventArgs args)
		{
			foreach (SqlError message in args.Errors)
			{
				// Info messages, such as PRINT output and warnings, go into the same list as
				// errors and are told apart only by severity.
				m_sqlerrors.Add(new SQLServerMessage(message, m_executedline));
			}
		}
		#endregion
	}
	/// <summary>
	/// Represends database name with compatibility level information.
	/// </summary>
	public struct DBName
	{
		private int m_cmptlevel;
		private string m_name;

		/// <summary>
		/// Initializes a new instance of the <see cref="DBName"/> struct.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="cmptlevel">The compatibility level.</param>
		public DBName(string name, int cmptlevel)
		{
			m_name = name;
			m_cmptlevel = cmptlevel;
		}

		/// <summary>
		/// Gets or sets the database compatibility level.
		/// </summary>
		/// <value>The compatibility level.</value>
		public int CmptLevel
		{
			get { return m_cmptlevel; }
			set { m_cmptlevel = value; }
		}

		/// <summary>
		/// Gets or sets the database name.
		/// </summary>
		/// <value>The name of the database.</value>
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		/// <summary>
		/// Converts value to string.
		/// </summary>
		/// <returns>Database name as string.</returns>
		public override string ToString()
		{
			return m_name;
		}
	}
}
