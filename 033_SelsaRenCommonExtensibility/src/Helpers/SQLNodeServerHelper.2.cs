using SelsaRen.Common.Extensibility.Utils;
using System;
using System.Data.SqlClient;

namespace SelsaRen.Common.Extensibility.Helpers
{
    /// <summary>
    ///     Helper class with static methods, which minimize code in Wrapper.cs
    /// </summary>
    public static class SQLNodeServerHelper
    {
        /// <summary>
        ///     Return false if non SQL Server node has been click or started
        /// </summary>
        /// <param name="nodeInfo">NodeInfo object retrieved from each addin instance</param>
        /// <returns>True or false</returns>
        internal static bool CheckIfNotSqlDbServer(object nodeInfo)
        {
            try
            {
                // A missing Connection or ServerType throws, which is caught and reported as a SQL
                // Server node.
                string connectionProperty = ReflectionHelper.GetProperty(
                    ReflectionHelper.GetProperty(nodeInfo, "Connection"), "ServerType").ToString();

                // Analysis, Reporting and Integration Services nodes return true; any other server
                // type returns false.
                if (connectionProperty.Equals("Olap"))
                {
                    ExtensibilityLogger.Instance.Info("SQL Server Analysis Services has been started");
                    return true;
                }

                if (connectionProperty.Equals("ReportServer"))
                {
                    ExtensibilityLogger.Instance.Info("SQL Server Reporting Services has been started");
                    return true;
                }

                if (connectionProperty.Equals("IntegrationServer"))
                {
                    ExtensibilityLogger.Instance.Info("SQL Server Integration Services has been started");
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        ///     Format servername when multiple same query instance is started: a) localhost, b) .\, c) (local)
        /// </summary>
        /// <param name="nodeInfo">NodeInfo object retrieved from each addin instance</param>
        /// <returns>Formated server</returns>
        internal static SqlConnectionStringBuilder FormatSrvName(object nodeInfo)
        {
            try
            {
                var node_server =
                    ReflectionHelper.GetProperty(
                            ReflectionHelper.GetProperty(nodeInfo, @"Connection"), @"ConnectionString") as
                        string;

                // Only the data source is rewritten; every other connection string part is kept as
                // given.
                var connection_string = new SqlConnectionStringBuilder(node_server);
                var server = connection_string.DataSource;

                connection_string.DataSource = FormatServerName(server);

                return connection_string;
            }
            catch (Exception e)
            {
                // A missing connection string or one that cannot be parsed is logged and yields
                // null.
                ExtensibilityLogger.Instance.Exception(e);
                return null;
            }
        }

        /// <summary>
        ///     Format servername when multiple same query instance is started: a) localhost, b) .\, c) (local)
        /// </summary>
        /// <param name="server">Server string</param>
        /// <returns>Formated server</returns>
        private static string FormatServerName(string server)
        {
            // update server name for different variants that occur
            if (server.StartsWith("."))
            {
                // A leading dot is replaced by the machine name, keeping any instance suffix, e.g.
                // ".\SQLEXPRESS" on PC1 becomes "PC1\SQLEXPRESS".
                var substring = server.Remove(0, 1);
                server = $"{Environment.MachineName}{substring}";
            }
            else if (server.StartsWith("localhost"))
            {
                // The match is case-sensitive, so "LocalHost" is left unchanged.
                var substring = server.Remove(0, "localhost".Length);
                server = $"{Environment.MachineName}{substring}";
            }
            else if (server.StartsWith("(local)"))
            {
                var substring = server.Remove(0, "(local)".Length);
                server = $"{Environment.MachineName}{substring}";
            }

            return server;
        }
    }
}
