/*
 * StringUtility wraps String compare, format and search with fixed rules: invariant culture, or
 * ordinal comparison that ignores case. Utility rewrites a server name that starts with "." or
 * "localhost" so that it starts with the local machine name. It does this either for a bare name
 * or for the data source inside an Object Explorer node's connection string.
 */
using System;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using static System.Environment;
using System.Data.SqlClient;
using SelsaRen.UnitTest.Utility;
using EnvDTE;

namespace SelsaRen.UnitTest.Ssms
{
    public static class StringUtility
    {
        public static int Compare(string firstValue, string secondValue, bool ignoreCase)
        {
            return String.Compare(firstValue, secondValue, ignoreCase, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string Format(string formatValue, params object[] args)
        {
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, formatValue, args);
        }

        public static int IndexOf(string containingValue, string value)
        {
            // Returns -1 when value is absent, and throws if containingValue is null.
            return containingValue.IndexOf(value, StringComparison.OrdinalIgnoreCase);
        }
    }

    internal static class Utility
    {
        /// <summary>
        /// Only the DataSource is rewritten; every other connection string setting is kept.
        /// </summary>
        internal static SqlConnectionStringBuilder FormatSrvName(INodeInformation nodeInfo)
        {
            SqlConnectionStringBuilder builder =
                new SqlConnectionStringBuilder(nodeInfo.Connection.ConnectionString);
            builder.DataSource = FormatServerName(builder.DataSource);

            return builder;
        }
        
        /// <summary>
        /// Matches by prefix and case-sensitively: with machine name MYPC, ".\SQLEXPRESS" becomes
        /// "MYPC\SQLEXPRESS" and "localhost,1433" becomes "MYPC,1433", but "LOCALHOST" is left
        /// unchanged. A null server throws.
        /// </summary>
        internal static string FormatServerName(string server)
        {
            if (server.StartsWith("."))
            {
                var remainingPart = server.Remove(0, 1);
                server = String.Format("{0}{1}", MachineName, remainingPart);
            }
            else if (server.StartsWith("localhost"))
            {
                var remainingPart = server.Remove(0, "localhost".Length);
                server = String.Format("{0}{1}", MachineName, remainingPart);
            }

            return server;
        }

        /// <summary>
        /// Only logs the exception through LogHelper; no dialog is shown here.
        /// </summary>
        public static void DisplayExceptionReporter(Exception ex)
        {
            LogHelper.LogException("Reported Exception;", ex);
        }
    }

}
