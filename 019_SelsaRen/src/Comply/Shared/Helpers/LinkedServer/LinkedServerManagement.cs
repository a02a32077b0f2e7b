/*
 * Manages SQL Server linked servers on the repository instance whose connection string the object
 * holds. Each T-SQL template is filled through With after its arguments are quote-escaped, and is
 * run with SqlHelper. The static CreateLinkedServerIfNeeded ties the calls together for one data
 * source: it compares the data source's server with the central instance. Only when they differ
 * does it check for an existing linked server, create one, and map a login for SQL authentication.
 * CreateLinkedServersWhereNeeded repeats this for many data sources and gathers failures instead
 * of stopping.
 */
using System;
using System.Collections.Generic;

using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Shared.Helpers.LinkedServer
{
    public class LinkedServerManagement
    {
        public const string AddLinkedServerCommand = "EXEC master.dbo.sp_addlinkedserver @server = N'{0}', @srvproduct=N'SQL Server';";
        public const string DropLinkedServerCommand = "EXEC master.dbo.sp_dropserver '{0}', 'droplogins'";
        public const string AddLinkedServerLoginCommand = "EXEC master.dbo.sp_addlinkedsrvlogin @rmtsrvname=N'{0}', @useself=N'{1}', @locallogin=NULL, @rmtuser={2}, @rmtpassword={3}";
        public const string LinkedServerExistsCommand = "SELECT COUNT(*) FROM sys.servers WHERE is_linked = 1 AND name = N'{0}'";

        public string RepositoryConnectionString { get; set; }

        public LinkedServerManagement(string repositoryConnectionString)
        {
            this.RepositoryConnectionString = repositoryConnectionString;
        }

        public void AddLinkedServer(string serverName)
        {
            LogHelper.Debug("Adding linked server {0}", serverName);
            this.Execute(LinkedServerManagement.AddLinkedServerCommand.With(EscapeLiteral(serverName)));
        }

        public void DropLinkedServer(string serverName)
        {
            LogHelper.Debug("Droping linked server {0}", serverName);
            this.Execute(LinkedServerManagement.DropLinkedServerCommand.With(EscapeLiteral(serverName)));
        }

        public void AddLinkedServerLogin(string serverName, string login, string password)
        {
            LogHelper.Debug("Adding linked server {0} login {1}", serverName, login);
            this.Execute(LinkedServerManagement.AddLinkedServerLoginCommand.With(EscapeLiteral(serverName), "False", ToUnicodeLiteral(login), ToUnicodeLiteral(password)));
        }

        public bool LinkedServerExists(string serverName)
        {
            LogHelper.Debug("Checking if linked server {0} exists", serverName);
            // Existence is decided by COUNT(*) over linked entries in sys.servers with that name;
            // any value above zero means the linked server exists.
            var result = SqlHelper.GetInt(RepositoryConnectionString, LinkedServerManagement.LinkedServerExistsCommand.With(EscapeLiteral(serverName))) > 0;
            LogHelper.Debug("Linked server {0}", result ? "exists" : "does not exist");
            return result;
        }

        protected void Execute(string query)
        {
            SqlHelper.ExecuteQuery(this.RepositoryConnectionString, query, SqlHelper.COMMAND_TIMEOUT);
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside the surrounding N'...' literal; for
        /// example, O'Brien becomes O''Brien. A null value passes through as null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Adds its own N'...' quotes, so a null login or password becomes the unquoted SQL NULL
        /// rather than the text 'NULL'.
        /// </summary>
        private static string ToUnicodeLiteral(string value)
        {
            return value == null ? "NULL" : "N'" + value.Replace("'", "''") + "'";
        }

        public static void CreateLinkedServerIfNeeded(DataSource dataSource, string crdConnectionString, InstanceName centralInstance)
        {
            var sqlParams = new SqlConnectionParameters(dataSource.ConnectionString);
            var dataSourceInstanceName = new InstanceName(sqlParams.Server, false);

            // This relies on InstanceName's comparison; when the names are equal, the data source
            // is on the central instance and nothing is created.
            if (dataSourceInstanceName != centralInstance)
            {
                var impl = new Shared.Helpers.LinkedServer.LinkedServerManagement(crdConnectionString);
                LogHelper.Log("Data source server \"{0}\" is different than central instance server \"{1}\"", dataSourceInstanceName.AccessName, centralInstance);

                if (!impl.LinkedServerExists(dataSourceInstanceName.AccessName))
                {
                    LogHelper.Log("Linked server for data source server \"{0}\" doesn't exist. Creating linked server...", dataSourceInstanceName.AccessName);
                    impl.AddLinkedServer(dataSourceInstanceName.AccessName);
                    LogHelper.Log("Linked server for \"{0}\" created successfully", dataSourceInstanceName.AccessName);

                    // The login is only mapped when the linked server is created in this call; an
                    // existing linked server is left as it is, including its logins.
                    if (sqlParams.WindowsAuthentication == false)
                    {
                        LogHelper.Log("Using SQL Authentication, creating login for linked server...");
                        impl.AddLinkedServerLogin(dataSourceInstanceName.AccessName, sqlParams.Username, sqlParams.Password);
                        LogHelper.Log("Linked server login created for login", sqlParams.Username);
                    }
                    else
                    {
                        LogHelper.Log("Using Windows Authentication - no linked server login will be created. The same security context of the central service will be used for accessing this linked server.");
                    }
                }
                else
                {
                    LogHelper.Log("Linked server already exists for data source SQL Server instance", dataSourceInstanceName.AccessName);
                }
            }
            else
            {
                LogHelper.Log("Data source is on the same SQL Server instance as central instance", dataSourceInstanceName.AccessName);
            }
        }

        public static IEnumerable<string> CreateLinkedServersWhereNeeded(IEnumerable<DataSource> dataSources, InstanceName centralInstanceFullName, string connectionStringCrd)
        {
            var result = new List<string>();

            // Each data source is handled in its own try block so one failure does not stop the
            // rest. The returned list holds one "server:message" entry per failure and is empty
            // when all succeed.
            foreach (DataSource dataSource in dataSources)
            {
                try
                {
                    CreateLinkedServerIfNeeded(dataSource, connectionStringCrd, centralInstanceFullName);
                }
                catch (Exception ex)
                {
                    LogHelper.Log(ex, "Error occurred while creating linked server for data source", dataSource.Name);
                    result.Add("{0}:{1}".With(new SqlConnectionParameters(dataSource.ConnectionString).Server, ex.Message));
                }
            }

            return result;
        }
    }
}
