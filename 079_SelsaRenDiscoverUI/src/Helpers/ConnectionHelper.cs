using System;
using System.Data;
using System.Data.SqlClient;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.Logging;
using SelsaRen.Discover.UI.Classes;
using SelsaRen.Discover.UI.Enums;
using SelsaRen.Discover.UI.Extensions;

namespace SelsaRen.Discover.UI.Helpers
{
    /// <summary>
    /// Connections to the registered SQL Server instances: the connection string, the connection test and the statistics
    /// queries. Other kinds of instance are not connected to.
    /// </summary>
    public static class ConnectionHelper
    {
        /// <summary>
        /// Opens and closes a connection to a SQL Server instance; a failure is a ServerInstanceException carrying the
        /// server's error number (53 unreachable, 18456 login rejected).
        /// </summary>
        public static void Connect(ServerInstance server)
        {
            if (server.Type != InstanceType.SqlServer)
                return;
            try
            {
                server.CanConnect = true;
                using (var connection = new SqlConnection(GetSqlConnectionString(server)))
                {
                    connection.Open();
                }
            }
            catch (SqlException ex)
            {
                server.CanConnect = false;
                int number = ex.Number == ExceptionCodes.LoginRejected ? ExceptionCodes.LoginRejected : ex.Number == -1 || ex.Number == ExceptionCodes.UnableToConnect || ex.Number == 1225 ? ExceptionCodes.UnableToConnect : ex.Number;
                throw new ServerInstanceException(ex.Message, number, ex);
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is ArgumentException)
            {
                server.CanConnect = false;
                throw new ServerInstanceException(ex.Message, ExceptionCodes.UnableToConnect, ex);
            }
        }

        /// <summary>
        /// Connects (Connect) and marks the instance online.
        /// </summary>
        public static ServerInstance TryConnect(ServerInstance server)
        {
            server.Status = ServerStatus.Connecting;
            server.CanConnect = true;
            Connect(server);
            server.Status = ServerStatus.Online;
            return server;
        }

        /// <summary>
        /// The query's reader on a connection it closes with the reader; null when the query fails.
        /// </summary>
        public static SqlDataReader ExecuteReader(ServerInstance server, string script)
        {
            try
            {
                var connection = new SqlConnection(GetSqlConnectionString(server));
                connection.Open();
                var command = new SqlCommand(script, connection) { CommandTimeout = server.ExecutionTimeout };
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Turns on OLE Automation Procedures, which the SQL Server 2005/2008 resource query needs.
        /// </summary>
        public static bool EnableAutomationShell(ServerInstance server)
        {
            return ExecuteNonQuery(server, "EXEC sp_configure 'show advanced options', 1; RECONFIGURE WITH OVERRIDE; EXEC sp_configure 'Ole Automation Procedures', 1; RECONFIGURE WITH OVERRIDE;");
        }

        public static bool DisableAutomationShell(ServerInstance server)
        {
            return ExecuteNonQuery(server, "EXEC sp_configure 'show advanced options', 1; RECONFIGURE WITH OVERRIDE; EXEC sp_configure 'Ole Automation Procedures', 0; RECONFIGURE WITH OVERRIDE;");
        }

        private static bool ExecuteNonQuery(ServerInstance server, string script)
        {
            try
            {
                using (var connection = new SqlConnection(GetSqlConnectionString(server)))
                {
                    connection.Open();
                    new SqlCommand(script, connection) { CommandTimeout = server.ExecutionTimeout }.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// The connection string to master on the instance (name or IP, instance name, port), with Windows or SQL Server
        /// authentication and the instance's advanced connection properties.
        /// </summary>
        public static string GetSqlConnectionString(ServerInstance server)
        {
            string host = string.IsNullOrEmpty(server.Server) ? (string.IsNullOrEmpty(server.Computer) ? server.IP : server.Computer) : server.Server;
            string dataSource = string.IsNullOrEmpty(server.Instance) ? host : host + "\\" + server.Instance;
            if (server.Port != 0)
                dataSource += "," + server.Port;
            var builder = new SqlConnectionStringBuilder
            {
                ApplicationName = Program.AppName,
                DataSource = dataSource,
                InitialCatalog = "master",
                Pooling = server.Pooling,
                Encrypt = server.EncryptConnection,
                IntegratedSecurity = server.Authentication == AuthenticationType.Windows
            };
            if (server.ConnectionTimeout > 0)
                builder.ConnectTimeout = server.ConnectionTimeout;
            if (!builder.IntegratedSecurity)
            {
                builder.UserID = server.Login;
                builder.Password = server.Password;
            }
            return builder.ToString();
        }
    }
}
