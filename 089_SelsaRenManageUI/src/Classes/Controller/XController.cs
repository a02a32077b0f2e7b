/*
 * Lazily created singleton that connects the management UI to two back ends: the central
 * repository database (CRD), reached through a connection read from an encrypted file, and the
 * agent service, reached through agent clients. The constructor loads that connection once and
 * builds the repository, which instance methods reach through the static Repository property. If
 * loading fails, the repository stays null. Static helpers read, create and raise a version value
 * in the versionSQLs table and run schema scripts; each one re-reads the connection file and
 * returns false or 0 on failure. Most agent calls ping first and throw ArgumentException when the
 * agent doesn't answer, while job sync and run requests go to the local agent on background tasks
 * that swallow errors.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Manage.CRD;
using SelsaRen.Manage.UI.Classes.Helpers;
using SelsaRen.Manage.Communications;
using SelsaRen.Manage.Shared.Activities;
using SelsaRen.Manage.Shared.Alerts;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Filters;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Commands;
using SelsaRen.Manage.Shared.Scripter;
using SelsaRen.Manage.Shared.ViewModels;
using SelsaRen.Manage.UI.Properties;
using Activity = SelsaRen.Manage.Shared.Activities.Activity;
using AgentClient = SelsaRen.Manage.Communications.AgentServiceReference.AgentClient;
using JobInfo = SelsaRen.Manage.Shared.Info.JobInfo;

namespace SelsaRen.Manage.UI.Classes.Controller
{
    /// <summary>
    ///Controller for requests for agent
    /// </summary>
    public class XController
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode runs the factory once, even when threads race on the
        /// first access to Instance.
        /// </summary>
        private static readonly Lazy<XController> m_instance = new Lazy<XController>(() => new XController());

        /// <summary>
        /// Set only by LoadCrdConnection and null until a load succeeds, so every member that goes
        /// through Repository fails while the connection file can't be read.
        /// </summary>
        private CentralRepository m_repository;

        private XController()
        {
            // Failures are logged, not thrown, so constructing the singleton always succeeds.
            LoadCrdConnection();
        }

        /// <summary>
        /// Replaced on each successful deserialization in LoadCrdConnection, including calls made
        /// through UpdateCrdConnection.
        /// </summary>
        public SqlConnectionInfo CrdConnection { get; private set; }

        public static XController Instance => m_instance.Value;

        /// <summary>
        /// Reading this creates the singleton on first use, which triggers the connection load.
        /// </summary>
        public static CentralRepository Repository => Instance.m_repository;

        /// <summary>
        /// resources is a key into the Resources resource manager, and the string form of that
        /// object is run as a script against the CRD. Returns true only when both the connection
        /// and the script complete.
        /// </summary>
        public static bool AddCRDColumn(string resources)
        {
            try
            {
                var conn = GenericDataContractSerializer
                    .DeserializeEncryptedSingle<SqlConnectionInfo>(Utils.CrdConnectionFile);

                using (var dbConn = new DatabaseConnection(conn))
                {
                    dbConn.Connect();
                    // A key that isn't found makes GetObject return null, so ToString throws and
                    // the catch returns false.
                    dbConn.ExecuteScript(Resources.ResourceManager.GetObject(resources).ToString());
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true when the versionSQLs table has a column named crd_version. It returns false
        /// when the table lacks that column, when the table doesn't exist (the query then yields no
        /// rows), or on any error.
        /// </summary>
        public static bool CheckCRDVersion()
        {
            try
            {
                var conn = GenericDataContractSerializer
                    .DeserializeEncryptedSingle<SqlConnectionInfo>(Utils.CrdConnectionFile);

                using (var dbConn = new DatabaseConnection(conn))
                {
                    var queryString = "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'versionSQLs'";

                    dbConn.Connect();
                    using (var result = dbConn.ExecuteReader(queryString))
                    {
                        // Column names are compared with an exact, case-sensitive match, and the
                        // first match ends the scan.
                        while (result.Read())
                        {
                            var x = result[0];
                            // return true if updated 
                            if (result[0].ToString().Equals("crd_version")) return true;                                  
                        }
                    }  
                }

                return false;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Passes an empty machine name to the repository's connection check, unlike
        /// CheckConnectionCRD, which passes the local one.
        /// </summary>
        public void ClearConsoleAddress() => Repository.CheckConnectionToCRD(string.Empty);

        /// <summary>
        /// The drop script comes from the login scripter; errors from connecting or executing reach
        /// the caller.
        /// </summary>
        public void DropServerLogin(SqlServerInfo instance, string login)
        {
            using (var dbConn = new DatabaseConnection(instance.ConnectionInfo))
            {
                var dropLoginScript = ScripterController.LoginScripts.DropLoginScript(login);
                dbConn.Connect();
                dbConn.ExecuteNonQuery(dropLoginScript);
            }
        }

        /// <summary>
        /// The job always goes to the agent on the local machine, but the error message names the
        /// job's instance machine address.
        /// </summary>
        public void ExecuteCommand(Guid jobId, JobInfo job)
        {
            // The client is created before the ping, so an error while creating it is thrown
            // before the availability check.
            var agentClient = ServiceUtils.GetAgentClient(Environment.MachineName);

            if (!Instance.Ping(Environment.MachineName))
            {
                throw new ArgumentException(string.Format(Resources.VerifyAgentRunning,
                    job.InstanceAddress.MachineAddress));
            }

            agentClient.ExecuteCommand(jobId, job);
        }

        public List<Alert> GetAlerts(AlertFilter filter)
        {
            // Values above 100000 mean no limit; for example, 200000 becomes null. This changes
            // the caller's filter object, not a copy.
            if (filter.LastNDays > 100000)
            {
                //get all records
                filter.LastNDays = null;
            }

            return Repository.GetAlerts(filter);
        }

        public List<Activity> GetActivities(ActivityFilter filter)
        {
            return Repository.GetActivities(filter);
        }
        public void RemoveActivities(List<Activity> listToRemove)
        {
            Repository.RemoveActivities(listToRemove);
        }

        /// <summary>
        /// For each row the login script returns, reads the name from column 0 and the
        /// authentication mode from column 1. It then looks up that login's roles over a separate
        /// connection. Any failure is logged and gives null, not an empty list.
        /// </summary>
        public List<LoginInfo> GetAllLogins(SqlServerInfo instance)
        {
            var logins = new List<LoginInfo>();

            try
            {
                // Builds the connection info from the discovery parameters and stores it on the
                // instance, so the role lookups below and later calls reuse it.
                if (instance.ConnectionInfo == null)
                {
                    instance.ConnectionInfo = ObjectConverterHelper.instanceToInfo(instance.DiscoveryParams.ServerInstance);
                    instance.ConnectionInfo.ConnectionString = ConnectionHelper.GetSqlConnectionString(instance.DiscoveryParams.ServerInstance);
                }
                using (var dbConn = new DatabaseConnection(instance.ConnectionInfo))
                {
                    var queryString = ScripterController.LoginScripts.GetAllLoginsScript();

                    dbConn.Connect();
                    using (var result = dbConn.ExecuteReader(queryString))
                    {
                        while (result.Read())
                        {
                            var login = new LoginInfo()
                            {
                                Login = result.GetString(0)
                            };
                            login.SetAuthenticationMode(result.GetString(1));
                            // Opens a second connection while this reader is still open, which
                            // costs one extra query for each login.
                            login.Roles = GetServerRolesForLogin(instance, login);

                            logins.Add(login);
                        }
                    }
                }

                return logins;
            }
            catch (Exception ex)
            {
                Telemetry.Instance.Exception(ex);
                Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Unlike GetAllLogins, this expects ConnectionInfo to be set already and lets every
        /// exception reach the caller. Column 0 holds the role name.
        /// </summary>
        public List<ServerRoleInfo> GetAllServerRoles(SqlServerInfo instance)
        {
            var roles = new List<ServerRoleInfo>();

            using (var dbConn = new DatabaseConnection(instance.ConnectionInfo))
            {
                var queryString = ScripterController.LoginScripts.GetAllServerRolesScript();

                dbConn.Connect();
                using (var result = dbConn.ExecuteReader(queryString))
                {
                    while (result.Read())
                    {
                        roles.Add(new ServerRoleInfo() { ServerRoleName = result.GetString(0) });
                    }
                }
            }

            return roles;
        }

        public EmailConfiguration GetEmailConfiguration() => Repository.GetEmailConfiguration();

        public JobInfo GetJob(int jobId) => Repository.GetJob(jobId);

        public List<JobInfo> GetJobsByFromSingleCrd() => Repository.GetJobsByFromSingleCrd();
        public List<ServerRoleInfo> GetServerRolesForLogin(SqlServerInfo instance, LoginInfo login)
        {
            var roles = new List<ServerRoleInfo>();

            using (var dbConn = new DatabaseConnection(instance.ConnectionInfo))
            {
                // The login name from login.Login is handed to the scripter to build the role
                // query for that login.
                var queryString = ScripterController.LoginScripts.GetLoginServerRolesScript(login.Login);

                dbConn.Connect();
                using (var result = dbConn.ExecuteReader(queryString))
                {
                    while (result.Read())
                    {
                        roles.Add(new ServerRoleInfo() { ServerRoleName = result.GetString(0) });
                    }
                }
            }

            return roles;
        }

        /// <summary>
        /// Throws ArgumentException when the agent at machineAddress doesn't answer a ping;
        /// otherwise returns the version the agent reports.
        /// </summary>
        public Version GetVersion(string machineAddress)
        {

            var agentClient = ServiceUtils.GetAgentClient(machineAddress);

            if (!Instance.Ping(machineAddress))
            {
                throw new ArgumentException(string.Format(Resources.AgentIsntRunningVerifyInstallation, machineAddress));
            }

            return agentClient.GetVersion();
        }

        /// <summary>
        /// Returns the server start time from sys.dm_os_sys_info. A failed query gives the current
        /// local time, and a query with no rows gives default(DateTime), which is
        /// DateTime.MinValue.
        /// </summary>
        public DateTime GetWhenSqlServerStarted(SqlServerInfo instance)
        {
            var when = new DateTime();

            // Fills in missing connection info from the discovery parameters, in the same way as
            // GetAllLogins.
            if (instance.ConnectionInfo == null)
            {
                instance.ConnectionInfo = ObjectConverterHelper.instanceToInfo(instance.DiscoveryParams.ServerInstance);
                instance.ConnectionInfo.ConnectionString = ConnectionHelper.GetSqlConnectionString(instance.DiscoveryParams.ServerInstance);
            }
            using (var dbConn = new DatabaseConnection(instance.ConnectionInfo))
            {
                var queryString = "SELECT sqlserver_start_time FROM sys.dm_os_sys_info";

                try
                {
                    dbConn.Connect();
                    using (var result = dbConn.ExecuteReader(queryString))
                    {
                        while (result.Read())
                        {
                            // When there are several rows, the value from the last one is kept.
                            when = Convert.ToDateTime(result[0]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Telemetry.Instance.Exception(ex);
                    Logger.Exception(ex);
                    when = DateTime.Now;
                }
            }

            return when;
        }

        /// <summary>
        /// Sets crd_version on the row with id 1; for example, ver 3 builds "update dbo.versionSQLs
        /// set crd_version = 3 where id = 1". The affected-row count isn't checked, so true only
        /// means no exception was thrown.
        /// </summary>
        public static bool IncreseCRDVersion(int ver)
        {

            try
            {
                var conn = GenericDataContractSerializer.DeserializeEncryptedSingle<SqlConnectionInfo>(Utils.CrdConnectionFile);

                using (var dbConn = new DatabaseConnection(conn))
                {
                    var queryString = "update dbo.versionSQLs set crd_version = " + ver + " where id = 1";

                    dbConn.Connect();
                    dbConn.ExecuteQuery(queryString);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// True means the connection file was read and a CentralRepository was built without
        /// throwing; the new repository is then discarded.
        /// </summary>
        public static bool IsCrdExist()
        {
            try
            {
                var conn = GenericDataContractSerializer.
                    DeserializeEncryptedSingle<SqlConnectionInfo>(Utils.CrdConnectionFile);

                var crId = new CentralRepository(conn);

                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        public bool Ping(string machineAddress)
        {
            // Created outside the try, so errors while creating the client reach the caller
            // instead of becoming false.
            var agentClient = ServiceUtils.GetAgentClient(machineAddress);

            try
            {
                // Any exception from the call itself, such as an unreachable service, is logged
                // and reported as false.
                return agentClient.Ping();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes the job from the repository, then asks the local agent to resync jobs on a
        /// background task without waiting. Always returns true, and errors from the sync are
        /// discarded.
        /// </summary>
        public bool RemoveJob(JobInfo job)
        {
            Repository.RemoveJob(job.Id);

            Task.Run(() =>
            {
                try
                {
                    var agentClient = ServiceUtils.GetAgentClient(Environment.MachineName);

                    agentClient.Sync(SyncFlagsEnum.Jobs);
                }
                catch
                {
                    // ignored
                }
            });
            return true;
        }

        /// <summary>
        /// Reads crd_version and returns the value from the last row read. No rows or any error
        /// gives 0.
        /// </summary>
        public static int ReturnVersion()
        {
            try
            {
                int ver = 0;
                var conn = GenericDataContractSerializer.DeserializeEncryptedSingle<SqlConnectionInfo>(Utils.CrdConnectionFile);

                using (var dbConn = new DatabaseConnection(conn))
                {
                    var queryString = "SELECT crd_version FROM dbo.versionSQLs";

                    dbConn.Connect();
                    using (var result = dbConn.ExecuteReader(queryString))
                    {
                        while (result.Read())
                        {
                            // Convert.ToInt16 throws OverflowException for values outside the
                            // short range, for example 40000, so those also end up as 0.
                            ver = Convert.ToInt16(result[0]);
                        }
                    }
                }
                return ver;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return 0;
            }
        }

        /// <summary>
        /// Fire-and-forget: returns before the agent gets the request, so the caller never sees
        /// whether the agent was reachable.
        /// </summary>
        public void RunJobNow(JobInfo job)
        {
            Task.Run(() =>
            {
                try
                {
                    var agentClient = ServiceUtils.GetAgentClient(Environment.MachineName);
                
                    agentClient.RunJobNow(job.Id);
                }
                catch (Exception)
                {
                    // ignored
                }
            });
        }

        /// <summary>
        /// Pings the local agent and throws ArgumentException if it doesn't answer.
        /// </summary>
        public void SaveAgentCrdConnection()
        {
            var agentClient = ServiceUtils.GetAgentClient(Environment.MachineName);
            if (!Instance.Ping(Environment.MachineName))
            {
                throw new ArgumentException(string.Format(Resources.AgentIsntRunningVerifyInstallation,
                    Environment.MachineName));
            }
        }

        /// <summary>
        /// Checks the CRD connection on behalf of the local machine name.
        /// </summary>
        public void CheckConnectionCRD() => Repository.CheckConnectionToCRD(Environment.MachineName);


        /// <summary>
        /// Schedule job to run immediately or later
        /// </summary>
        public OperationStatus ScheduleJob(JobInfo job, List<string> auditServes = null)
        {
            // The saved job returned by the repository supplies the Id under which audit results
            // are stored.
            JobInfo newJob = Repository.AddOrUpdateJobInfo(job);

            //Save result of audit
            if (newJob.IsAudit)
            {
                // Audit jobs must carry a DiscoveryCommand; any other command makes the as-cast
                // null, and the next line throws. auditServes is passed on as given, even when it
                // is null.
                var discoveryCommand = job.Command as DiscoveryCommand;
                discoveryCommand.SaveDiscoveryAuditResultsToXML(auditServes, newJob.Id);
            }

            // A failed sync doesn't change the result, so Success is returned whenever the save
            // itself succeeds.
            try
            {
                var agentClient = ServiceUtils.GetAgentClient(Environment.MachineName);

                agentClient.Sync(SyncFlagsEnum.Jobs);
            }
            catch (Exception)
            {
                // ignored
            }

            return new OperationStatus
            {
                Result = JobResultEnum.Success
            };
        }

        /// <summary>
        /// Inserts a row of two zeros into versionSQLs. The values are positional, so they follow
        /// the table's column order.
        /// </summary>
        public static bool SetDefaultCRDVersion()
        {
            try
            {
                var conn = GenericDataContractSerializer.DeserializeEncryptedSingle<SqlConnectionInfo>(Utils.CrdConnectionFile);

                using (var dbConn = new DatabaseConnection(conn))
                {
                    var queryString = "insert into dbo.versionSQLs VALUES (0, 0)";

                    dbConn.Connect();
                    dbConn.ExecuteQuery(queryString);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }
        /// <summary>
        /// Start agent update manually if agent is not updating automatically
        /// </summary>
        public bool StartAgentUpdater(string machineAddress)
        {
            var agentClient = ServiceUtils.GetAgentClient(machineAddress);

            if (!Instance.Ping(machineAddress))
            {
                throw new ArgumentException(string.Format(Resources.AgentIsntRunningVerifyInstallation,
                    machineAddress));
            }

            // Returns whatever the agent reports for starting its updater.
            return agentClient.StartAgentUpdater();
        }
        /// <summary>
        /// Test connection to SQL Server instance
        /// </summary>
        public bool TestConnection(SqlConnectionInfo connection)
        {
            // The agent on the machine named in the connection runs the connection test, so the
            // result shows reachability from that machine.
            var agentClient = ServiceUtils.GetAgentClient(connection.InstanceAddress.MachineAddress);

            if (!Instance.Ping(connection.InstanceAddress.MachineAddress))
            {
                throw new ArgumentException(string.Format(Resources.AgentIsntRunningVerifyInstallation,
                    connection.InstanceAddress.MachineAddress));
            }

            return agentClient.TestConnection(connection);
        }

        /// <summary>
        /// Loads the server's stored health check, finds the rule by RuleIDView, sets or toggles
        /// its IsIgnored flag, then saves the whole health check back. A missing rule throws
        /// ArgumentNullException.
        /// </summary>
        public void ToggleHealthCheckIgnoredState(int serverId, int ruleId, bool? enabled = null)
        {
            var healthCheck = Repository.GetHealthChecks(serverId);
            // When several results share the id, only the first one is changed.
            var rule = healthCheck.ResultSet.FirstOrDefault(x => x.RuleIDView == ruleId) ??
                       throw new ArgumentNullException("ruleId does not exist");

            // With enabled null the flag flips, so true becomes false. An explicit value is
            // assigned directly.
            rule.IsIgnored = enabled ?? !rule.IsIgnored;
            Repository.AddHealthCheck(healthCheck);
        }

        /// <summary>
        /// Update connection to CRD
        /// </summary>
        public void UpdateCrdConnection() => LoadCrdConnection();

        public void UpdateEmailConfiguration(EmailConfiguration configuration)
        {
            Repository.AddOrUpdateEmailConfiguration(configuration);
        }

        /// <summary>
        /// Load CRD connection from file
        /// </summary>
        private void LoadCrdConnection()
        {
            try
            {
                // If deserialization throws, both CrdConnection and the repository keep their
                // previous values. If only the CentralRepository constructor throws, CrdConnection
                // is already updated and the old repository stays.
                CrdConnection = GenericDataContractSerializer
                    .DeserializeEncryptedSingle<SqlConnectionInfo>(Utils.CrdConnectionFile);

                m_repository = new CentralRepository(CrdConnection);
            }
            catch (Exception ex)
            {
                Telemetry.Instance.Exception(ex);
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// async void, so callers can't await completion. The repository write runs on a
        /// thread-pool task and logs its own exceptions, so none escape.
        /// </summary>
        public async void LogActivity(Activity activity)
        {
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    Repository.AddActivity(activity);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            });
        }
    }
}
