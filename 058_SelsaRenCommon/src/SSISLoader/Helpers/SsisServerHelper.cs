/*
 * Builds SQL Server connections to the master database and finds the server's major release by
 * opening one. GetServerConnection only builds the connection. GetSqlServerVersion opens it, reads
 * ServerVersion, closes it and maps the major version prefix to an SsisVersion value.
 */
using System;
using SelsaRen.Common.SsisLoader.Common;
using SelsaRen.Common.SSISLoader.Properties;
using System.Data.SqlClient;

namespace SelsaRen.Common.SsisLoader.Helpers
{
    public class SsisServerHelper
    {
		/// <summary>
        /// Gets SQL server connection
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static SqlConnection GetServerConnection(string serverName, string userName, string password)
        {
            // A null server name becomes an empty data source, so the failure shows up when the
            // connection is opened, not here.
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = serverName ?? string.Empty,
                InitialCatalog = "master"
            };

            // SQL login is used only when both user name and password are non-blank. If either is
            // missing, Windows integrated security is used and any given credential is ignored.
            if (String.IsNullOrWhiteSpace(userName) || String.IsNullOrWhiteSpace(password))
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = userName;
                builder.Password = password;
            }

            // The connection is returned unopened, and the caller is responsible for disposing it.
            return new SqlConnection(builder.ConnectionString);
        }
        
        /// <summary>
        /// Gets SQL server version
        /// </summary>
        /// <param name="sqlConnection">SQL server connection</param>
        /// <returns>SQL server version</returns>
        public static SsisVersion GetSqlServerVersion(SqlConnection sqlConnection)
        {
            try
            {
                var result = SsisVersion.Incorrect;
                sqlConnection.Open();
                // ServerVersion looks like "13.00.5026"; the two-digit major prefix with its dot
                // selects the release, so "13." gives MsSql2016.
                if (sqlConnection.ServerVersion != null)
                {
                    // Ordinal prefix tests cannot confuse "1." with "10." because each prefix
                    // includes the dot.
                    if (sqlConnection.ServerVersion.StartsWith("09.", StringComparison.Ordinal))
                    {
                        result = SsisVersion.MsSql2005;
                    }
                    else if (sqlConnection.ServerVersion.StartsWith("10.", StringComparison.Ordinal))
                    {
                        result = SsisVersion.MsSql2008;
                    }
                    else if (sqlConnection.ServerVersion.StartsWith("11.", StringComparison.Ordinal))
                    {
                        result = SsisVersion.MsSql2012;
                    }
                    else if (sqlConnection.ServerVersion.StartsWith("12.", StringComparison.Ordinal))
                    {
                        result = SsisVersion.MsSql2014;
                    }
                    else if (sqlConnection.ServerVersion.StartsWith("13.", StringComparison.Ordinal))
                    {
                        result = SsisVersion.MsSql2016;
                    }
                    else if (sqlConnection.ServerVersion.StartsWith("14.", StringComparison.Ordinal))
                    {
                        result = SsisVersion.MsSql2017;
                    }
                    else if (sqlConnection.ServerVersion.StartsWith("15.", StringComparison.Ordinal))
                    {
                        result = SsisVersion.MsSql2019;
                    }
                }

                // Majors not listed, such as "16.", leave the result at Incorrect without raising
                // an error.
                sqlConnection.Close();
                return result;
            }
            catch (Exception ex)
            {
                // Any failure, including a failed Open, is rethrown as a general fault carrying
                // the data source and the original message. The original exception is not attached
                // as the inner exception.
                throw new SsisPackageComparisonEngineException(ExceptionType.GeneralFault, ExceptionSeverity.Error, String.Format(Resources.SQLSERVERCONNECTERROR, sqlConnection.DataSource, ex.Message));
            }
        }
    }
}
