using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply
{
	public class SqlHelper
	{
		public const int COMMAND_TIMEOUT = 120;

		/// <summary>
		/// Gets an <see cref="IEnumerable{T}"/> that represents the query result returned from the server.
		/// </summary>
		/// <param name="connectionString">The connection string to the server.</param>
		/// <param name="query">The query to execute.</param>
		/// <param name="mapping">A <see cref="Func{T,TResult}"/> that converts <see cref="SqlDataReader"/> to <see cref="T"/>.</param>
		/// <returns>An <see cref="IEnumerable{T}"/> that represents the query result returned from the server.</returns>
		/// <exception cref="ArgumentException">The <paramref name="connectionString"/> or <paramref name="query"/> or <paramref name="mapping"/> is null</exception>
		public static IEnumerable<T> GetData<T>(string connectionString, string query, Func<SqlDataReader, T> mapping)
		{
			// This is a lazy iterator, so the connection is opened only on enumeration and stays
			// open until enumeration ends or the enumerator is disposed.
			using (var connection = new SqlConnection(connectionString))
			{
				connection.Open();
				var command = new SqlCommand(query, connection);
				using (SqlDataReader dataReader = command.ExecuteReader())
				{
					while (dataReader.Read())
					{
						yield return mapping(dataReader);
					}
				}
			}
		}

		/// <summary>
		/// Gets an <see cref="IEnumerable{T}"/> that represents the query result returned from the server.
		/// </summary>
		/// <param name="connection">The <see cref="SqlConnection"/> used to execute the query.</param>
		/// <param name="query">The query to execute.</param>
		/// <param name="mapping">A <see cref="Func{T,TResult}"/> that converts <see cref="SqlDataReader"/> to <see cref="T"/>.</param>
		/// <returns>An <see cref="IEnumerable{T}"/> that represents the query result returned from the server.</returns>
		/// <exception cref="ArgumentException">The <paramref name="connection"/> or <paramref name="query"/> or <paramref name="mapping"/> is null</exception>
		public static IEnumerable<T> GetData<T>(SqlConnection connection, string query, Func<SqlDataReader, T> mapping)
		{
			// The caller owns the connection, which must be open when enumeration starts; the
			// reader closes after the last row.
			var command = new SqlCommand(query, connection);
			using (SqlDataReader dataReader = command.ExecuteReader())
			{
				while (dataReader.Read())
				{
					yield return mapping(dataReader);
				}
			}
		}

		/// <summary>
		/// Executes a query that does not return a resultset.
		/// </summary>
		/// <param name="connectionString">The connection string to the server.</param>
		/// <param name="query">The query to execute.</param>
		/// <param name="commandTimeOut">Specifies the time in seconds after which the command will time out if not completed.</param>
		/// <exception cref="ArgumentException">The <paramref name="connectionString"/> or <paramref name="query"/> is null</exception>
		/// <exception cref="InvalidOperationException">The connection is closed or in the executing state.</exception>
		/// <exception cref="InvalidOperationException">The command times out.</exception>
		/// <exception cref="SqlException"><see cref="ExecuteNonQuery"/> returns an error from SQL Server.</exception>
		public static void ExecuteQuery(string connectionString, string query, int commandTimeOut = COMMAND_TIMEOUT)
		{
			ExecuteQueries(connectionString, new[] {query}, commandTimeOut);
		}

		/// <summary>
		/// Executes a number of queries that does not return a resultset.
		/// </summary>
		/// <param name="connectionString">The connection string to the server.</param>
		/// <param name="queries">The ordered queries to execute.</param>
		/// <param name="commandTimeOut">Specifies the time in seconds after which the command will time out if not completed.</param>
		/// <exception cref="ArgumentException">The <paramref name="connectionString"/> or <paramref name="queries"/> is null</exception>
		public static void ExecuteQueries(string connectionString, IEnumerable<string> queries, int commandTimeOut = COMMAND_TIMEOUT)
		{
			using (var sqlConnection = new SqlConnection(connectionString))
			{
				sqlConnection.Open();

				ExecuteQueries(sqlConnection, queries, commandTimeOut);
			}
		}

		/// <summary>
		/// Executes a number of queries that does not return a resultset.
		/// </summary>
		/// <param name="connection">The <see cref="SqlConnection"/> used to execute the query.</param>
		/// <param name="queries">The ordered queries to execute.</param>
		/// <param name="commandTimeOut">Specifies the time in seconds after which the command will time out if not completed.</param>
		/// <exception cref="ArgumentException">The <paramref name="connection"/> or <paramref name="queries"/> is null</exception>
		public static void ExecuteQueries(SqlConnection connection, IEnumerable<string> queries, int commandTimeOut = COMMAND_TIMEOUT)
		{
			// Queries run in order without a transaction, so a failure leaves the earlier ones
			// applied.
			foreach (string query in queries)
			{
			    ExecuteQuery(connection, query, commandTimeOut);
			}
		}

		/// <summary>
		/// Executes a query that does not return a resultset.
		/// </summary>
		/// <param name="connection">The <see cref="SqlConnection"/> used to execute the query.</param>
		/// <param name="query">The query to execute.</param>
		/// <param name="commandTimeOut">Specifies the time in seconds after which the command will time out if not completed.</param>
		/// <exception cref="ArgumentException">The <paramref name="connection"/> or <paramref name="query"/> is null</exception>
		/// <exception cref="InvalidOperationException">The connection is closed or in the executing state.</exception>
		/// <exception cref="InvalidOperationException">The command time outs.</exception>
		/// <exception cref="SqlException"><see cref="ExecuteNonQuery"/> returns an error from SQL Server.</exception>
		public static void ExecuteQuery(SqlConnection connection, string query, int commandTimeOut = COMMAND_TIMEOUT)
		{
			using (var command = connection.CreateCommand())
			{
				command.CommandText = query;
				command.CommandTimeout = commandTimeOut;
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Executes a query on an open connection and returns the first column of its first row.
		/// </summary>
		public static object ExecuteScalar(SqlConnection connection, string query, int commandTimeOut = COMMAND_TIMEOUT)
		{
			using (var command = connection.CreateCommand())
			{
				command.CommandText = query;
				command.CommandTimeout = commandTimeOut;
				return command.ExecuteScalar();
			}
		}

		/// <summary>
		/// Reads the rows of a query on an open connection, with a command timeout in seconds.
		/// </summary>
		public static IEnumerable<T> GetData<T>(SqlConnection connection, string query, Func<SqlDataReader, T> mapping, int commandTimeOut)
		{
			using (var command = new SqlCommand(query, connection))
			{
				command.CommandTimeout = commandTimeOut;
				using (SqlDataReader dataReader = command.ExecuteReader())
				{
					while (dataReader.Read())
					{
						yield return mapping(dataReader);
					}
				}
			}
		}

		/// <summary>
		/// All queries share one transaction, so any failure rolls back every earlier query before
		/// the exception is logged and rethrown.
		/// </summary>
		public static void ExecuteTranasaction(string connectionString, IEnumerable<string> queries, int commandTimeOut = COMMAND_TIMEOUT)
		{
			try
			{
				using (var connection = new SqlConnection(connectionString))
				{
					connection.Open();
					using (SqlCommand command = connection.CreateCommand())
					{
						// Start a local transaction.
						SqlTransaction transaction = connection.BeginTransaction();
						// Must assign both transaction object and connection
						// to Command object for a pending local transaction
						command.Transaction = transaction;

						try
						{
							foreach (string query in queries)
							{
								command.CommandText = query;
								// The timeout applies to each query, not to the batch as a whole.
								command.CommandTimeout = commandTimeOut;
								command.ExecuteNonQuery();
							}
							// Attempt to commit the transaction.
							transaction.Commit();
							connection.Close();
						}
						catch (Exception)
						{
							// Attempt to roll back the transaction.
							transaction.Rollback();
							throw;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				throw;
			}
		}

		/// <summary>
		/// Gets the SQL query from an embedded string resource.
		/// </summary>
		/// <param name="resourceName">The name of the resource.</param>
		/// <param name="source">
		/// The source assembly where the embedded resouce reside.
		/// If source parameter is null <see cref="Assembly.GetCallingAssembly"/> will be used.
		/// </param>
		/// <returns>The SQL query.</returns>
		public static string GetSqlQuery(string resourceName, Assembly source)
		{
			return GetSqlQueries(resourceName, source ?? Assembly.GetCallingAssembly()).FirstOrDefault();
		}

		/// <summary>
		/// Gets the SQL query from an embedded string resource a divided string based on the GO statements.
		/// </summary>
		/// <param name="resourceName">The name of the resource.</param>
		/// <param name="source">
		/// The source assembly where the embedded resouce reside.
		/// If source parameter is null <see cref="Assembly.GetCallingAssembly"/> will be used.
		/// </param>
		/// <returns>List of queries.</returns>
		public static IEnumerable<string> GetSqlQueries(string resourceName, Assembly source = null)
		{
			try
			{
				// GetCallingAssembly sees the direct caller of this method, so a wrapper method
				// changes which assembly is searched.
				Assembly queryResourceAssembly = source ?? Assembly.GetCallingAssembly();
				string query = Misc.GetResourceString(queryResourceAssembly, resourceName);
				var dividedQuery = new List<string>();

				var builder = new StringBuilder();
				var reader = new StringReader(query);
				while (true)
				{
					string line = reader.ReadLine();
					if (line == null)
						break;

					// A line holding only GO, in any case, ends a batch because GO is a
					// client-side separator that the server does not accept. Empty batches are
					// dropped, and the separator lines are not kept.
					if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
					{
						if (builder.Length > 0)
						{
							dividedQuery.Add(builder.ToString());
							builder = new StringBuilder();
						}
					}
					else
					{
						builder.AppendLine(line);
					}
				}
				if (builder.Length > 0)
					dividedQuery.Add(builder.ToString());

				return dividedQuery;
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				throw;
			}
		}

		public static string SetInitialCatalog(string connectionString, string databaseName)
		{
			var builder = new SqlConnectionStringBuilder(connectionString)
			{
				InitialCatalog = databaseName
			};

			return builder.ToString();
		}

		public static string SetInitialCatalogMaster(string connectionString)
		{
			var builder = new SqlConnectionStringBuilder(connectionString)
			{
				InitialCatalog = "master"
			};

			return builder.ToString();
		}

		public static string CreateDefaultConnectionString(string serverName)
		{
			var builder = new SqlConnectionStringBuilder
			{
				DataSource = serverName,
				InitialCatalog = "master",
				IntegratedSecurity = true
			};

			return builder.ToString();
		}

		public static void ExecuteSqlBatchesAndClearAllPools(string connectionString, IEnumerable<string> sqlBatches)
		{
			try
			{
				ExecuteQueries(connectionString, sqlBatches);
			}
			finally
			{
				// Pools are cleared even when a batch fails, so later connections are opened
				// fresh.
				SqlConnection.ClearAllPools();
			}
		}

		public static string GetCurrentDateFormated()
		{
			// The result is a sortable yyyyMMdd_HHmmss stamp from local time, e.g.
			// 20240105_093007; DateTime.Now is read separately for each part.
			return String.Format("{0}{1}{2}_{3}{4}{5}",
				DateTime.Now.Year.ToString("D4"), DateTime.Now.Month.ToString("D2"), DateTime.Now.Day.ToString("D2"),
				DateTime.Now.Hour.ToString("D2"), DateTime.Now.Minute.ToString("D2"), DateTime.Now.Second.ToString("D2"));
		}

		public static SqlVersion ServerVersion(string connectionString)
		{
			using (var connection = new SqlConnection(connectionString))
			{
				try
				{
					connection.Open();
					return ServerVersion(connection);
				}
				catch (Exception)
				{
					return SqlVersion.Unknown;
				}
				finally
				{
					connection.Close();
				}
			}
		}

		public static SqlVersion ServerVersion(SqlConnection connection)
		{
			string serverVersion = connection.ServerVersion;
			if (serverVersion == null)
			{
				return SqlVersion.Unknown;
			}

			// ServerVersion has the form major.minor.build, and the major part is matched with its
			// leading zero, e.g. "10.50.1600".
			string[] values = serverVersion.Split(new[] {"."}, StringSplitOptions.None);

			switch (values[0])
			{
				case "07":
					return SqlVersion.Sql7;
				case "08":
					return SqlVersion.Sql2000;
				case "09":
					return SqlVersion.Sql2005;
				case "10":
					// Major 10 with a minor number above 5, e.g. 10.50, maps to Sql2008R2, and
					// 10.0 maps to Sql2008.
					return Int32.Parse(values[1]) > 5 ? SqlVersion.Sql2008R2 : SqlVersion.Sql2008;
				case "11":
					return SqlVersion.Sql2012;
				case "12":
					return SqlVersion.Sql2014;
				default:
					return SqlVersion.Unknown;
			}
		}

		public static bool Connectable(string connectionString)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				try
				{
					connection.Open();
					bool status = (connection.State == ConnectionState.Open);
					connection.Close();
					return status;
				}
				catch
				{
					return false;
				}
			}
		}
		
		public static SelsaRen.Comply.Shared.SystemStatus.SqlServerInfoResult GetSqlServerInfo(string connectionString)
		{
			var result = new SelsaRen.Comply.Shared.SystemStatus.SqlServerInfoResult(connectionString);
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				try
				{
					connection.Open();
					result.VersionString = new SqlCommand("SELECT @@VERSION", connection).ExecuteScalar().ToString();
					result.IsClustered = new SqlCommand("SELECT SERVERPROPERTY('IsClustered')", connection).ExecuteScalar().ToString() == "1";
					if (result.IsClustered)
					{
						result.ClusterName = new SqlCommand("SELECT SERVERPROPERTY('MachineName')", connection).ExecuteScalar().ToString();
					}
					result.IsConnectable = true;
				}
				catch (Exception ex)
				{
					result.IsConnectable = false;
					result.ExceptionMessage = ex.Message;
				}
			}
			return result;
		}

        public static string GetDatabaseSize(string databaseName, string connectionString)
		{
			try
			{
				string result;
				
				using (var l_oConnection = new SqlConnection(connectionString))
				{
					l_oConnection.Open();

					var l_oCommand = new SqlCommand("sp_helpdb", l_oConnection)
									 {
										 CommandType = CommandType.StoredProcedure
									 };
					// sp_helpdb with @DBNAME returns a first result set whose db_size column is
					// text; any failure is logged and an empty string is returned.
					l_oCommand.Parameters.Add("@DBNAME", SqlDbType.NVarChar).Value = databaseName;
					SqlDataReader l_oDataReader = l_oCommand.ExecuteReader();

					l_oDataReader.Read();
					result = l_oDataReader.GetString(l_oDataReader.GetOrdinal("db_size"));

					l_oConnection.Close();
				}

				return result;
			}
			catch (Exception ex)
			{
				LogHelper.Log(ex);

				return String.Empty;
			}
		}

		/// <summary>
		/// The caller owns the returned open connection and must dispose it.
		/// </summary>
		public static SqlConnection OpenConnection(string connectionString)
		{
			var connection = new SqlConnection(connectionString);

			connection.Open();

			return connection;
		}

		public static int GetInt(string connectionString, string query)
		{
			return GetData(connectionString, query, reader => reader.GetInt32(0)).FirstOrDefault();
		}

		/// <summary>
		/// Gets <see cref="bool"/> value indicating whether <see cref="SqlConnection.Open()"/> call succeeded.
		/// Connection string that needs to be tested.
		/// </summary>
		/// <param name="connectionString"></param>
		/// <returns><see cref="bool"/> value indicating whether <see cref="SqlConnection.Open()"/> call succeeded.</returns>
		public static bool TestConnection(string connectionString)
		{
			try
			{
				var sqlConnection = new SqlConnection(connectionString);
				sqlConnection.Open();
				sqlConnection.Close();

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// On success the caller owns the connection, and Item2 is null; on failure Item2 is the
		/// exception message and Item3 is null.
		/// </summary>
		public static Tuple<bool, string, SqlConnection> TryOpenConnection(string connectonString)
		{
			try
			{
				var connection = new SqlConnection(connectonString);
				connection.Open();
				return Tuple.Create(true, (string)null, connection);
			}
			catch (Exception ex)
			{
				return Tuple.Create(false, ex.Message, (SqlConnection)null);
			}
		}

		/// <summary>
		/// Un-quotes a T-SQL object name.
		/// </summary>
		/// <param name="objectName">An object name to un-quote.</param>
		/// <returns>Un-quoted name of an object.</returns>
		public static string UnquoteSqlName(string objectName)
		{
			if (StringHelper.IsNullOrWhiteSpace(objectName))
			{
				return objectName;
			}

			// Names shorter than 3 characters cannot hold both quotes and a character between
			// them, so they are returned unchanged.
			if (objectName.Length < 3)
			{
				return objectName;
			}

			char leftCharacter = objectName[0];
			char rightCharacter = ']';

			// we need to do this because we can quote things in different ways
			if (leftCharacter == '[')
			{
				rightCharacter = ']';		// T-SQL style quoting
			}
			else if (leftCharacter == '\'')
			{
				rightCharacter = '\'';
			}
			else if (leftCharacter == '"')
			{
				rightCharacter = '"';		// T-SQL style quoting (when quoted_identifier is on)
			}
			else
			{
				return objectName;
			}

			var builder = new StringBuilder(objectName.Length);

			// There are few things we need to be aware of:
			//  - . within [] (e.g. [john.doe])
			//  - ] is escaped by doubling it [jo]]hn]

			//we need to start at 1 because [ or " can be at position 0
			int length = objectName.Length - 1;
			// Only the characters between the outer quotes are scanned; a doubled closing quote is
			// collapsed to one by dropping the first of the pair, e.g. [jo]]hn] becomes jo]hn.
			for (int i = 1; i < length; i++)
			{
				char currentCharacter = objectName[i];
				if (currentCharacter == rightCharacter)
				{
					if ((i + 1 >= length) || (objectName[i + 1] != rightCharacter))
					{
						builder.Append(currentCharacter);
					}
				}
				else
				{
					builder.Append(currentCharacter);
				}
			}

			return builder.ToString();
		}
	}
}
