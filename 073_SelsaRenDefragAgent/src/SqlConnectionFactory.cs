/*
 * Opens SQL Server connections to a named database on a configured server. The server's connection
 * string is copied through a builder that sets the catalog, a minimum pool size of 2 and a
 * 10-second connect timeout. Interactive Active Directory sign-in gets an authentication provider
 * registered first. Connection failures are logged and rethrown as AgentConnectionException, and
 * disposing the factory clears all SqlClient connection pools.
 */
using System;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Exceptions;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Agent.Properties;
using SelsaRen.Common.Db;
using Database = SelsaRen.Defrag.Shared.Data.Database;

namespace SelsaRen.Defrag.Agent
{
    public class SqlConnectionFactory : ISqlConnectionFactory
    {
        public async Task<SqlConnection> OpenAsync(Database database, CancellationToken cancellationToken)
        {
            // Both the database and its server are required, because the server supplies the base
            // connection string.
            if (database == null)
            {
                throw new ArgumentNullException("database");
            }

            if (database.Server == null)
            {
                throw new ArgumentNullException("database.Server");
            }

            try
            {
                SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(database.Server.ConnectionString);
                // Replaces any catalog in the server's string, so the connection opens in the
                // requested database.
                b.InitialCatalog = database.Name;
                b.MinPoolSize = 2;
                b.ConnectTimeout = 10;

                string connectionString = b.ToString();
                // Only when the built string names interactive Active Directory authentication is
                // the provider registered process-wide for that method and the Authentication
                // property set; the string is then rebuilt.
                if (connectionString.Contains("Active Directory Interactive")) //.NET Framework 4.7.2
                {
                    var provider = new ActiveDirectoryAuthProvider("00000000-0000-0000-0000-000000000000", new Uri("https://redirect.example"));
                    SqlAuthenticationProvider.SetProvider(SqlAuthenticationMethod.ActiveDirectoryInteractive, provider);
                    b.Authentication = SqlAuthenticationMethod.ActiveDirectoryInteractive;
                    connectionString = b.ToString();
                }

                SqlConnection connection = new SqlConnection(connectionString);
                connection.Open();

                return connection;
            }
            catch (SqlException ex)
            {
                // The message depends on the target: a failure on master is reported as a server
                // connection failure, and any other name as a database failure. For example, a
                // database named Sales logs "Connection to database 'Sales' failed".
                if (String.Equals(database.Name, "master", StringComparison.OrdinalIgnoreCase))
                {
                    Logger.Error("Connection to server {0} failed \r\n {1}", database.Server.Name, ex.Message);
                    throw new AgentConnectionException(String.Format(Resources.ConnectionToServerFailed, database.Server.Name), ex);
                }
                else
                {
                    Logger.Error("Connection to database '{0}' failed \r\n {1}", database.Name, ex.Message);
                    throw new AgentConnectionException(String.Format(Resources.ConnectionToDatabaseFailed, database.Name), ex);
                }
            }
            catch (ArgumentException ex)
            {
                Logger.Error(ex.Message);
                throw new AgentConnectionException(ex.Message, ex.InnerException);
            }
            catch (InvalidOperationException ex)
            {
                Logger.Error(ex.Message);
                throw new AgentConnectionException(ex.Message, ex.InnerException);
            }
        }

        public void Dispose()
        {
            SqlConnection.ClearAllPools();
        }
    }
}
