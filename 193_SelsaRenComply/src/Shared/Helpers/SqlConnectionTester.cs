using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Shared.Helpers
{
	/// <summary>
	/// Find a usable SQL connection string for a given server name.
	/// </summary>
	public sealed class SqlConnectionTester
	{
		/// <summary>
		/// Default time interval to wait for connection.
		/// </summary>
		public const ushort DEFAULT_CONNECT_TIMEOUT = 2;

		/// <summary>
		/// Name of the server
		/// </summary>
		private readonly string m_serverName;

		/// <summary>
		/// Name of the database
		/// </summary>
		private readonly string m_databaseName;

		/// <summary>
		/// Time interval, in seconds, to wait for connection.
		/// </summary>
		private readonly ushort m_connectTimeout;

		/// <summary>
		/// Successful connection. Null if no successes.
		/// </summary>
		private string m_succesfullConnectionString;

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlConnectionTester"/> class.
		/// Uses a default connect timeout.
		/// </summary>
		/// <param name="serverName">Name of the SQL server instance.</param>
		/// <param name="databaseName">Name of the database.</param>
		public SqlConnectionTester(string serverName, string databaseName)
		{
			// Both names are required. The timeout set here is overwritten by the three-argument
			// constructor.
			CodeContract.ArgumentNotNull(serverName, "serverName"); 
			CodeContract.ArgumentNotNull(databaseName, "databaseName"); 

			m_serverName = serverName;
			m_databaseName = databaseName;
			m_connectTimeout = DEFAULT_CONNECT_TIMEOUT;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlConnectionTester"/> class.
		/// </summary>
		/// <param name="serverName">Name of the SQL server instance.</param>
		/// <param name="databaseName">Name of the database.</param>
		/// <param name="connectTimeout">The timeout in seconds for SQL connection.</param>
		public SqlConnectionTester(string serverName, string databaseName, ushort connectTimeout)
			: this(serverName, databaseName)
		{
			// The parameter is unsigned, so this rejects only zero, which SqlClient treats as
			// waiting without limit.
			if (connectTimeout <= 0)
			{
				throw new ArgumentOutOfRangeException("connectTimeout");
			} // if (timeout <= 0)

			m_connectTimeout = connectTimeout;
		}

		/// <summary>
		/// Check all possible connection strings and return the first that succeeds.
		/// </summary>
		/// <returns>True if a connection could be established, false otherwise.</returns>
		public bool TestConnection()
		{
			// Cleared first so a failed retest does not leave an earlier success visible.
			m_succesfullConnectionString = null;
			// Formats are tried in array order and the first that opens wins. Each failed format
			// costs up to the connect timeout, 2 seconds by default.
			foreach (string connectionString in GetPossibleConnectionStrings(m_serverName, m_databaseName))
			{
				if (TestConnection(connectionString))
				{
					m_succesfullConnectionString = connectionString;
					return true;
				} // if (res)
			} // foreach

			return false;
		}

		/// <summary>
		/// For a given locator for a named SQL server instance, returns a set of connection strings.
		/// </summary>
		/// <param name="serverName">The server name (or a locator string alike, including alias, named instance, port number)</param>
		/// <param name="databaseName">The database name.</param>
		/// <returns>A set of connection strings.</returns>
		internal static IEnumerable<string> GetPossibleConnectionStrings(string serverName, string databaseName)
		{
			// Lazy: each string is built only as the caller enumerates. {0} receives the server
			// name and {1} the database name, inserted as given.
			foreach (string connectionStringFormat in s_connectionStringFormats)
			{
				string connectionString = string.Format(connectionStringFormat, serverName, databaseName);
				yield return connectionString;
			} // foreach (string connectionStringFormat in s_connectionStringFormats)
		}

		/// <summary>
		/// Attempt to connect.
		/// </summary>
		/// <param name="connectionString">The connection string to try.</param>
		/// <returns>True if connection succedess, false otherwise.</returns>
		private bool TestConnection(string connectionString)
		{
			try
			{
				SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
				// The timeout applies only to the copy opened here. The string stored on success
				// keeps the format's own settings without this timeout.
				builder.ConnectTimeout = m_connectTimeout;
				using (SqlConnection sqlConnection = new SqlConnection(builder.ConnectionString))
				{
					sqlConnection.Open();
					return true;
				} // using - try
			}
			catch (Exception ex)
			{
				// Failures are expected while probing formats, so each is logged at Info level
				// with its exception and reported as false.
				Logger.Info("Connection test for {0} failed: {1}", connectionString, ex);
				return false;
			} // try - catch
		}

		/// <summary>
		/// Gets the successful test connection string.
		/// If a test is not successful or a test was not conducted - null.
		/// </summary>
		/// <value>Testet connection string or null.</value>
		public string SuccessfulTestConnectionString
		{
			get { return m_succesfullConnectionString; }
		}

		/// <summary>
		/// Typical connection strings
		/// </summary>
		private static string[] s_connectionStringFormats =
			{
				"integrated security=SSPI;data source={0};initial catalog={1};persist security info=False",
			};
	}
}
