/*
 * Holds SQL Server login settings and builds the connection string from them. The constructor
 * normalises the server name and database, then builds ConnectionString once for the
 * authentication type; every property has a private setter, so the string stays in step with them.
 * GetConnectionStringWithTimeout builds the same string with a timeout chosen by the caller and
 * leaves the stored one unchanged.
 */
using System;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitoring.Dapper;

namespace SelsaRen.Monitor.Core.Sql
{
    public class SqlConnectionParams : LoginInfo
    {
        /// <summary>
        /// Templates by authentication type, filled positionally, so the argument order in both
        /// builder methods must match each template.
        /// </summary>
        private const string CONNECTION_STRING_NTAUTH = "Server={0};Database={1};Application Name=SelsaRen_Monitor;Trusted_Connection=True;Connection Timeout={2}";
        private const string CONNECTION_STRING_SQL_AUTH = "Server={0};Database={1};Application Name=SelsaRen_Monitor;Trusted_Connection=False;User ID={2};Password={3};Connection Timeout={4}";
        private const string CONNECTION_STRING_AZURE_AD_PASS_AUTH = "Server={0};Database={1};Application Name=SelsaRen_Monitor;Trusted_Connection=False;User ID={2};Password={3};Connection Timeout={4};Authentication=\"Active Directory Password\"";
        private const string CONNECTION_STRING_AZURE_AD_INTEGRATED_AUTH = "Server={0};Database={1};Application Name=SelsaRen_Monitor;Connection Timeout={2};Authentication=\"Active Directory Integrated\"";

        /// <summary>
        /// Connection timeouts in seconds: 15 for the SQL and Azure AD types, 30 for NtAuth and any
        /// unlisted type.
        /// </summary>
        private const int DEFAULT_CONNECTION_TIMEOUT = 15;
        private const int LONG_SQL_SERVER_CONNECTION_TIMEOUT = 30;

        public SqlConnectionParams(string serverName, string username, string password, ServerAuthenticationType authenticationType, string databaseName = "master")
            :base(username, password)
        {
            // A name ending in ".", "default" or a backslash keeps only the part before the first
            // backslash, so HOST\default and HOST\ both become HOST. HOST\INST passes unchanged,
            // and a plain "." has no backslash and stays ".".
            if (serverName.EndsWith(".") || serverName.EndsWith("default") || serverName.EndsWith("\\"))
            {
                ServerName = serverName.Split('\\')[0];
            }
            else
            {
                ServerName = serverName;
            }
            // A null or empty database falls back to master, the same as the default argument.
            DatabaseName = string.IsNullOrEmpty(databaseName) ? "master" : databaseName;
            AuthenticationType = authenticationType;

            // Must run after the properties above are set, since the string is built from them.
            UpdateConnectionString();
        }
        public string ConnectionString { get; private set; }
        public ServerAuthenticationType AuthenticationType { get; private set; }
        public string ServerName { get; private set; }
        public string DatabaseName { get; private set; }
        /// <summary>
        /// The username is inserted as given, while the password goes through
        /// QuoteConnectionStringValue; the Azure AD integrated and NtAuth forms carry no
        /// credentials.
        /// </summary>
        private void UpdateConnectionString()
        {
            switch(AuthenticationType)
            {
                case ServerAuthenticationType.SqlAuth:
                    ConnectionString = string.Format(
                        CONNECTION_STRING_SQL_AUTH, 
                        ServerName, 
                        DatabaseName,
                        Username,
                        QuoteConnectionStringValue(Password),
                        DEFAULT_CONNECTION_TIMEOUT) ;
                    break;
                case ServerAuthenticationType.AzureADWithPassword:
                    ConnectionString = string.Format(
                        CONNECTION_STRING_AZURE_AD_PASS_AUTH,
                        ServerName,
                        DatabaseName,
                        Username,
                        QuoteConnectionStringValue(Password),
                        DEFAULT_CONNECTION_TIMEOUT);
                    break;
                case ServerAuthenticationType.AzureADIntegrated:
                    ConnectionString = string.Format(
                        CONNECTION_STRING_AZURE_AD_INTEGRATED_AUTH,
                        ServerName,
                        DatabaseName,
                        DEFAULT_CONNECTION_TIMEOUT);
                    break;
                case ServerAuthenticationType.NtAuth:
                // Any authentication type not listed is treated as NtAuth.
                default:
                    ConnectionString = string.Format(
                        CONNECTION_STRING_NTAUTH, 
                        ServerName,
                        DatabaseName,
                        LONG_SQL_SERVER_CONNECTION_TIMEOUT);
                    break;
            }
        }

        /// <summary>
        /// Mirrors UpdateConnectionString except for the timeout, so a template change must be made
        /// in both methods.
        /// </summary>
        public string GetConnectionStringWithTimeout(int timeout)
        {
            switch (AuthenticationType)
            {
                case ServerAuthenticationType.SqlAuth:
                    return string.Format(
                        CONNECTION_STRING_SQL_AUTH,
                        ServerName,
                        DatabaseName,
                        Username,
                        QuoteConnectionStringValue(Password),
                        timeout);
                case ServerAuthenticationType.AzureADWithPassword:
                    return string.Format(
                        CONNECTION_STRING_AZURE_AD_PASS_AUTH,
                        ServerName,
                        DatabaseName,
                        Username,
                        QuoteConnectionStringValue(Password),
                        timeout);
                case ServerAuthenticationType.AzureADIntegrated:
                    return string.Format(
                        CONNECTION_STRING_AZURE_AD_INTEGRATED_AUTH,
                        ServerName,
                        DatabaseName,
                        timeout);
                case ServerAuthenticationType.NtAuth:
                default:
                    return string.Format(
                        CONNECTION_STRING_NTAUTH,
                        ServerName,
                        DatabaseName,
                        timeout);
            }
        }

        /// <summary>
        /// Wraps the value in double quotes and doubles any quote inside, so a value holding ";" or
        /// quotes stays one value: a"b;c becomes "a""b;c". A null value is returned as null.
        /// </summary>
        public static string QuoteConnectionStringValue(string value)
        {
            return value == null ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
