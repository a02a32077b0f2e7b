/*
 * Reads a tree node's Connection object by reflection, either to tell whether it points at
 * Analysis, Reporting or Integration Services (logging which one), or to return its connection
 * string as a builder whose DataSource has a local alias replaced by the machine name. Both entry
 * points swallow exceptions and return false or null instead of throwing.
 */
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Utils;

using Microsoft.Data.SqlClient;

using System;

namespace SelsaRen.Common.Extensibility.Helpers
{
    /// <summary>
    /// Class for internal use, must not be used in user code
    /// </summary>
    public static class SQLNodeServerHelper
    {
        #region Methods

        /// <summary>
        /// Checks server node
        /// </summary>
        /// <param name="nodeInfo">SQLNodeInfo object</param>
        /// <returns></returns>
        internal static bool CheckIfNotSqlDbServer(object nodeInfo)
        {
            // Any failure reading Connection or ServerType, including a null ServerType, lands in
            // the catch and yields false, the same answer given for a database engine.
            try
            {
                string serverType = ReflectionHelper.GetProperty(ReflectionHelper.GetProperty(nodeInfo, "Connection"), "ServerType").ToString();

                // Comparisons are ordinal and case-sensitive, so "olap" would not match.
                if (serverType.Equals("Olap"))
                {
                    ExtensibilityLogger.Instance.Info("SQL Server Analysis Services has been started");
                    return true;
                }
                else if (serverType.Equals("ReportServer"))
                {
                    ExtensibilityLogger.Instance.Info("SQL Server Reporting Services has been started");
                    return true;
                }
                else if (serverType.Equals("IntegrationServer"))
                {
                    ExtensibilityLogger.Instance.Info("SQL Server Integration Services has been started");
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Formats server name
        /// </summary>
        /// <param name="nodeInfo">Node info</param>
        /// <returns>Format server name</returns>
        internal static SqlConnectionStringBuilder FormatSrvName(object nodeInfo)
        {
            try
            {
                // A connection string the builder cannot parse throws, is logged below and turns
                // into a null result, so callers must expect null.
                var strPrms = new SqlConnectionStringBuilder(ReflectionHelper.GetProperty(ReflectionHelper.GetProperty(nodeInfo, "Connection"), "ConnectionString") as string);

                // Only DataSource is rewritten; every other key stays as parsed.
                strPrms.DataSource = FormatServerName(strPrms.DataSource);

                return strPrms;
            }
            catch (Exception e)
            {
                ExtensibilityLogger.Instance.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Formats server name
        /// </summary>
        /// <param name="server">Server</param>
        /// <returns>Formatted server name</returns>
        private static string FormatServerName(string server)
        {
            // Prefixes are checked in order ".", "localhost", "(local)", case-sensitively. The
            // prefix is swapped for the machine name and the rest is kept, so on machine WS01
            // ".\SQLEXPRESS" becomes "WS01\SQLEXPRESS" and "localhost,1433" becomes "WS01,1433".
            if (server.StartsWith("."))
            {
                var str = server.Remove(0, 1);
                server = string.Format("{0}{1}", Environment.MachineName, str);
            }
            else if (server.StartsWith("localhost"))
            {
                var str = server.Remove(0, "localhost".Length);
                server = string.Format("{0}{1}", Environment.MachineName, str);
            }
            else if (server.StartsWith("(local)"))
            {
                var str = server.Remove(0, "(local)".Length);
                server = string.Format("{0}{1}", Environment.MachineName, str);
            }
            return server;
        }
        #endregion
    }
}
