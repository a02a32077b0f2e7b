/*
 * Wraps one SqlConnection to a SQL Server instance. Connect builds the connection string from
 * SqlConnectionInfo and opens the connection, which the query helpers then reuse. Most helpers
 * build their command through CreateCommand, so the configured execution timeout applies to them.
 * Connect and TestConnection report failure as false rather than throwing, and they log a
 * connection string with the password masked. Apart from ServerVersion, which connects on demand,
 * the helpers expect Connect to have succeeded first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;

namespace SelsaRen.Manage.Shared.Classes
{
	public class AgentDatabaseConnection : IDisposable
	{
		/// <summary>
		/// Sent as the application name, which identifies these sessions on the server.
		/// </summary>
		private const string APPLICATION_NAME = "SelsaRen Manage";
		/// <summary>
		/// One connection object for the lifetime of the instance; Connect closes and reopens it
		/// rather than creating a new one.
		/// </summary>
		private readonly SqlConnection m_connection = new SqlConnection();
		private readonly string[] SYSTEM_DATABASES = {"master", "msdb", "model", "tempdb"};
		private SqlTransaction m_transaction = null;

		public AgentDatabaseConnection(SqlConnectionInfo info)
		{
			ConnectionInfo = info;
		}

		/// <summary>
		/// Tests only the Open flag of State bitwise, so a state that combines Open with other
		/// flags still counts as connected.
		/// </summary>
		public bool Connected => (m_connection.State & ConnectionState.Open) == ConnectionState.Open;

		public string ServerVersion
		{
			get
			{
				// Connects lazily. If Connect returns false the connection stays closed, and
				// SqlConnection.ServerVersion then throws.
				if (!Connected) Connect();
				return m_connection.ServerVersion;
			}
		}

		public SqlConnectionInfo ConnectionInfo { get; private set; }

		public static string GetConnectionString(SqlConnectionInfo connectionInfo, bool noPassword = false)
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();

			builder.ApplicationName = APPLICATION_NAME;

			//get server machine name
			var machineName = connectionInfo.InstanceAddress.MachineAddress;

			// An instance name of "(local)" or empty means the default instance, so DataSource is
			// the machine address alone. Otherwise machine "srv01" with instance "SQL2" gives
			// "srv01\SQL2".
			if (connectionInfo.InstanceAddress.InstanceName == "(local)" ||
			    string.IsNullOrEmpty(connectionInfo.InstanceAddress.InstanceName))
				builder.DataSource = machineName;
			else
				builder.DataSource = machineName + "\\" + connectionInfo.InstanceAddress.InstanceName;
			//if we have instance name we add it on end of machine name as "Server\Instance"
			builder.InitialCatalog = connectionInfo.Database;
			builder.ConnectTimeout = (int)connectionInfo.SqlParameters.Timeout;
			builder.Encrypt = connectionInfo.SqlParameters.Encrypt;
			builder.Pooling = connectionInfo.SqlParameters.Pooling;
			// Windows authentication is used for every AuthenticationEnum value except SqlServer,
			// and only then are a login and password written.
			builder.IntegratedSecurity =
				!(connectionInfo.SqlParameters.AuthenticationEnum ==
				  SqlServerAuthenticationEnum.SqlServer);
			if (!builder.IntegratedSecurity)
			{
				builder.UserID = connectionInfo.SqlParameters.LoginInfo.Login;
				// With noPassword the real password is replaced by fixed text, so the result can
				// go to the log.
				if (noPassword)
					builder.Password = "REMOVED";
				else
					builder.Password = connectionInfo.SqlParameters.LoginInfo.Password;
			}

			return builder.ToString();
		}

		public static bool TestConnection(SqlConnectionInfo info)
		{
			// The catch covers exceptions that escape Connect, such as one thrown while building
			// the masked string for the log. The using block closes the test connection either
			// way.
			try
			{
				using (AgentDatabaseConnection connection = new AgentDatabaseConnection(info))
				{
					return connection.Connect();
				}
			}
			catch
			{
				return false;
			}
		}

		public void CloseConnection()
		{
			if (Connected)
			{
				m_connection.Close();
			}
		}

		public bool Connect()
		{
			try
			{
				// Closing first lets a reconnect pick up changes to ConnectionInfo, because
				// SqlConnection only accepts a new connection string while closed.
				CloseConnection();
				m_connection.ConnectionString = GetConnectionString(ConnectionInfo, noPassword : false);
				m_connection.Open();
				return true;
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				//remove password form connection string!
				Logger.Error("Connection string: {0}", GetConnectionString(ConnectionInfo, noPassword : true));

				return false;
			}
		}

		public void ExecuteScript(string script)
		{
			// GO is a client batch separator, not T-SQL, so the script is cut at CRLF-delimited GO
			// lines and each batch runs on its own. The longer separator comes first so a
			// following CRLF is consumed with it; for example "A\r\nGO\r\nB\r\nGO" runs "A" and
			// then "B".
			var splitter = new[] {"\r\nGO\r\n", "\r\nGO"};
			var parts = script.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
			foreach (string part in parts)
			{
				if (!string.IsNullOrEmpty(part))
					ExecuteNonQuery(part);
			}
		}

		public bool DatabaseExists(string databaseName)
		{
			// db_id gives NULL for an unknown name and ISNULL turns that into 0, so any nonzero id
			// means the database exists. A null name is sent as an empty string.
			var command = CreateCommand("SELECT ISNULL(db_id(@databaseName), 0)");
			command.Parameters.AddWithValue("@databaseName", databaseName ?? string.Empty);
			var id = (short)command.ExecuteScalar();
			return id != 0;
		}

		/// <summary>
		/// Only closes the connection, so Connect can reopen the same object afterwards.
		/// </summary>
		public void Dispose()
		{
			CloseConnection();
		}

		/// <summary>
		/// Executes statement only from given query
		/// String is treated as QUERY
		/// </summary>
		/// <remarks>Result could be ignored</remarks>
		public int ExecuteNonQuery(string script)
		{
			var command = CreateCommand(script);
			return command.ExecuteNonQuery();
		}

		/// <summary>
		/// Returns result set from given query
		/// </summary>
		public DataSet ExecuteQuery(string script)
		{
			// The adapter does not go through CreateCommand, so the configured execution timeout
			// and any transaction are not applied here. Fill opens and closes the connection
			// itself if it is closed.
			var command = new SqlDataAdapter(script, m_connection);
			DataSet result = new DataSet();
			command.Fill(result);
			return result;
		}

		/// <summary>
		/// Executes query and returns reader
		/// </summary>
		public SqlDataReader ExecuteReader(string query)
		{
			// The caller owns the returned reader and should dispose it. While it is open, other
			// commands on this connection fail, because the connection string does not enable
			// multiple active result sets.
			var command = CreateCommand(query);
			return command.ExecuteReader();
		}

		/// <summary>
		/// Executes query and returns first result cell
		/// </summary>
		public object ExecuteScalar(string query)
		{
			var command = CreateCommand(query);
			return command.ExecuteScalar();
		}

		/// <summary>
		/// Checks if current user is in sysadmin role
		/// </summary>
		public bool IsSysadmin()
		{
			return ((int)ExecuteScalar("SELECT IS_SRVROLEMEMBER('sysadmin')") == 1);
		}
        
        /// <summary>
        /// Checks if provided path exists on sql server
        /// </summary>
        public bool CheckFilepath(string path)
        {
            try
            {
                // Reads the first result row, and a 1 in either of its first two byte columns
                // returns true. No row, or any error (which is logged), returns false.
                var command = CreateCommand("EXEC master..xp_fileexist @path");
                command.Parameters.AddWithValue("@path", path ?? string.Empty);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        return reader.GetByte(0) == 1 || reader.GetByte(1) == 1;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            return false;
        }

		/// <summary>
		/// Each command built here takes ExecutionTimeout as its timeout, runs as plain text, and
		/// is enlisted in m_transaction when that field is set.
		/// </summary>
		private SqlCommand CreateCommand(string sql)
		{
			var command = m_connection.CreateCommand();
			command.CommandTimeout = (int)ConnectionInfo.SqlParameters.ExecutionTimeout;
			command.CommandText = sql;
			command.CommandType = CommandType.Text;

			if (m_transaction != null)
				command.Transaction = m_transaction;

			return command;
		}
	}
}
