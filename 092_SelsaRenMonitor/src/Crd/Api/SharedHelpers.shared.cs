/*
 * Static helpers for the monitor. They open SQL Server connections to the monitor's repository and
 * to monitored servers, and read cluster topology from the in-memory MonitorCache. They also check
 * Windows group membership and service state through WMI or the directory, list
 * performance-counter devices, and format server names and measurement values for display.
 * GetFormattedConnectionString builds each connection string from the server's authentication
 * type. GetOpenServerConnection keeps those strings in two process-wide caches keyed by database
 * id or server id, reading, filling and evicting them under one lock, while
 * CheckIfServerIsAvailable and OpenNewServerConnection bypass the caches. The static ErrorMessage
 * and RepositoryAvaiable fields report the outcome of the last connection attempt to callers.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Management;
using System.Security.Principal;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Core.Sql;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Crd.Api
{
    /// <summary>
    /// Holds only static state, so the caches and status fields are shared by every caller on every
    /// thread.
    /// </summary>
    [Serializable]
    public static class SharedHelpers
    {
        #region constants and global variables

        /// <summary>
        /// Seconds, as the SqlClient Connection Timeout keyword expects.
        /// </summary>
        public const int DEFAULT_SQL_SERVER_CONNECTION_TIMEOUT = 15;

        /// <summary>
        /// Windows integrated login; the placeholders are server, database, timeout and encrypt
        /// flag, filled in GetFormattedConnectionString.
        /// </summary>
        private const string CONNECTION_STRING_DATABASE_FORMAT = "Server={0};Database={1};Application Name=SelsaRen_Monitor;Trusted_Connection=True;Connection Timeout={2};Encrypt={3}";
        /// <summary>
        /// SQL login; the password slot receives the decrypted password after it has passed through
        /// SqlConnectionParams.QuoteConnectionStringValue.
        /// </summary>
        private const string CONNECTION_STRING_SQL_AUTHENTICATION_DATABASE_FORMAT = "Server={0};Database={1};Trusted_Connection=False;Application Name=SelsaRen_Monitor;User ID={2};Password={3};Connection Timeout={4};Encrypt={5}";
        /// <summary>
        /// Same layout as the SQL login format, plus the Authentication keyword for an Azure AD
        /// user name and password.
        /// </summary>
        private const string CONNECTION_STRING_AZURE_AD_PASS_AUTHENTICATION_DATABASE_FORMAT = "Server={0};Database={1};Trusted_Connection=False;Application Name=SelsaRen_Monitor;User ID={2};Password={3};Connection Timeout={4};Encrypt={5};Authentication=\"Active Directory Password\"";
        /// <summary>
        /// Azure AD integrated login carries no credentials, so its placeholders match the Windows
        /// integrated format.
        /// </summary>
        private const string CONNECTION_STRING_AZURE_AD_INTEGRATED_AUTHENTICATION_DATABASE_FORMAT = "Server={0};Database={1};Application Name=SelsaRen_Monitor;Connection Timeout={2};Encrypt={3};Authentication=\"Active Directory Integrated\"";

        /// <summary>
        /// The connection database when no database is given and the server is not an Azure SQL
        /// Database.
        /// </summary>
        public const string MASTER_DATABASE_NAME = "master";

        private const uint CONNECTION_STRINGS_CACHE_SIZE = 5000;

        private const string QUERY_SERVER_FULL_NAME =
            @"SELECT
    CASE RTRIM(LTRIM(MachineName))
        WHEN NULL THEN '.'
        WHEN '' THEN '.'
        ELSE RTRIM(LTRIM(MachineName))
    END + '\' + RTRIM(LTRIM(ServerName))
FROM SelsaRen.MonitorServers
WHERE
    Id = @Id";

        private const string QUERY_SERVER_NAME =
            @"SELECT RTRIM(LTRIM(ServerName))
FROM SelsaRen.MonitorServers
WHERE
    Id = @Id";

        private const string QUERY_DATABASE_NAME = "SELECT DatabaseName FROM SelsaRen.MonitorDatabases WHERE Id = @Id";

        private const string QUERY_NT_AUTHENTICATION = "SELECT AuthenticationType FROM SelsaRen.MonitorServers WHERE Id = @Id";
        private const string QUERY_MACHINE_ID = "SELECT ParentId FROM SelsaRen.MonitorServers WHERE Id = @Id";

        private const string QUERY_MACHINE_IP = "SELECT IP FROM SelsaRen.MonitorMachines WHERE Id = @Id";

        private const string QUERY_USERNAME = "SELECT Username FROM SelsaRen.MonitorServers WHERE Id = @Id";
        private const string QUERY_PASSWORD = "SELECT Password FROM SelsaRen.MonitorServers WHERE Id = @Id";

        /// <summary>
        /// Records whether the last attempt to open the repository connection succeeded;
        /// GetOpenSelsaRenMonitorConnection uses it to log only the first failure in a run of
        /// failures.
        /// </summary>
        public static bool RepositoryAvaiable = true;
        /// <summary>
        /// Text of the latest failure in GetOpenServerConnection, cleared at the start of every
        /// call, so a caller must read it right after a null return and before another call on any
        /// thread.
        /// </summary>
        public static string ErrorMessage = string.Empty;

        /// <summary>
        /// The single lock taken by every cache helper, so the two dictionaries are read, added to,
        /// removed from and cleared as one unit.
        /// </summary>
        private static object s_monitor = new object();

        //cache connection string for entire selsaren monitor - cache is constructed as dictionary with server or database id being the key
        //database if is prefered because servers can have different userrnames/passwords for different databases
        private static ConcurrentDictionary<Guid, string> s_connectionStringsPerServerIdCache = new ConcurrentDictionary<Guid, string>();
        /// <summary>
        /// An entry is added only after a connection has opened with it, and TryAdd never
        /// overwrites, so the first working string for a key stays until
        /// RemoveCachedConnectionString or ClearConnectionStringCache drops it. The key leaves out
        /// the timeout, so a cached string keeps the timeout it was built with.
        /// </summary>
        private static ConcurrentDictionary<Guid, string> s_connectionStringsPerDatabaseIdCache = new ConcurrentDictionary<Guid, string>();
        #endregion

        /// <summary>
        /// Combined counts as both AlwaysOn and failover, so it gives true here and in
        /// IsFailoverCluster.
        /// </summary>
        public static bool IsAlwaysOnClustered(this ClusterType clusterType)
        {
            return clusterType == ClusterType.AlwaysOn || clusterType == ClusterType.Combined;
        }

        public static bool IsFailoverCluster(this ClusterType clusterType)
        {
            return clusterType == ClusterType.Failover || clusterType == ClusterType.Combined;
        }

        /// <summary>
        /// Looks first in the cached ServerClusterNodes for any entry with this machine id. Only
        /// when none is found does it ask GetAllClusterNodesByMachine, which needs a
        /// failover-clustered server under the machine. A null or empty result from that fallback
        /// gives false; anything else gives true.
        /// </summary>
        public static bool IsClusterNode(this Guid machineId)
        {
            var exists = MonitorCache.Cache.ServerClusterNodes.Values.FirstOrDefault(x => x.MachineId == machineId);
            if (exists == null)
            {
                var nodes = GetAllClusterNodesByMachine(machineId);
                if (nodes.IsNullOrEmpty())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ToList fixes the id list at call time instead of rereading the cache on each
        /// enumeration.
        /// </summary>
        public static IEnumerable<Guid> GetClusterNodeServerIds(Guid machineId)
        {
            return MonitorCache.Cache.ServerClusterNodes.Values.Where(x => x.MachineId == machineId).Select(i => i.ServerId).ToList();
        }

        /// <summary>
        /// Returns an empty list, not null, when no node entry references the machine.
        /// </summary>
        public static IEnumerable<MonitorServer> GetClusterNodeServers(Guid machineId)
        {
            var ids = GetClusterNodeServerIds(machineId);
            return !ids.IsNullOrEmpty() ? MonitorCache.Cache.Servers.Values.Where(s => ids.Contains(s.Id)).ToList() : new List<MonitorServer>();
        }

        /// <summary>
        /// Collects the machine ids of every node entry whose ServerId is clusterParent, then
        /// returns the cached machines with those ids. The machine filter is returned unevaluated,
        /// so it runs when the caller enumerates, outside this try. Only failures while building
        /// the id list are logged and turned into null.
        /// </summary>
        public static IEnumerable<MonitorMachine> GetAllClusterNodesByServer(this Guid clusterParent)
        {
            try
            {
                var serverNodeMachineIds = MonitorCache.Cache.ServerClusterNodes.Values.Where(x => x.ServerId == clusterParent)
                    .Select(i=>i.MachineId).ToList();
                return MonitorCache.Cache.Machines.Values.Where(i=> serverNodeMachineIds.Contains(i.Id));
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                return null;
            }
        }

        /// <summary>
        /// Takes the first server under the machine whose cluster type is Failover or Combined and
        /// returns that server's node machines. It returns null when no such server exists or a
        /// lookup throws, so callers must test for null as well as empty.
        /// </summary>
        public static IEnumerable<MonitorMachine> GetAllClusterNodesByMachine(this Guid machineId)
        {
            try
            {
                var machineServer = MonitorCache.Cache.Servers.GetAllByParent(machineId).FirstOrDefault(i=>IsFailoverCluster(i.IsClustered));
                return machineServer != null ? GetAllClusterNodesByServer(machineServer.Id) : null;
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                return null;
            }
        }

        /// <summary>
        /// Opens a new connection from ExternalInfo.Instance.ConnectionString, and the caller owns
        /// and disposes it. On failure RepositoryAvaiable is set false and the exception is
        /// rethrown. Logging happens only while the flag was still true, so repeated failures log
        /// once until a successful open resets it.
        /// </summary>
        public static SqlConnection GetOpenSelsaRenMonitorConnection()
        {
            try
            {
                var con = new SqlConnection(ExternalInfo.Instance.ConnectionString);
                con.Open();
                RepositoryAvaiable = true;
                return con;
            }
            catch(Exception ex)
            {
                if (RepositoryAvaiable)
                {
                    Logger.Error("Exception throw when trying to open connection to SelsaRenMonitor database. Message:{0}", ex.Message);
                    Logger.Exception(ex);
                }
                RepositoryAvaiable = false;
                throw;
            }
        }

        /// <summary>
        /// Opens a connection to a monitored server, preferring a cached string keyed by database
        /// id when a database is given, else by server id. A cached string that fails is evicted
        /// and null is returned, so the next call rebuilds it. Failures return null and fill
        /// ErrorMessage, logged unless silent. The open flag is honoured only on the cached path; a
        /// freshly built string is always opened, because it must succeed before it is cached.
        /// </summary>
        public static ServerConnection GetOpenServerConnection(MonitorServer server, MonitorDatabase database, bool silent = false, int timeout = 0, bool open = true)
        {
            ErrorMessage = string.Empty;

            string connectionString = GetCachedConnectionString(server.Id, database?.Id);
            // Azure SQL Database servers always use their DefaultDatabase, even when a database is
            // passed; otherwise the database's name is used, or master when none is given.
            // Example: a non-Azure server with database null connects to master and caches under
            // its server id.
            string dbName = (server.IsAzureSqlDatabase) ? server.DefaultDatabase : database != null ? database.Name : MASTER_DATABASE_NAME;


            //found connection string in cache, open connection and open it. if incorrect, remove it from the cache
            if (connectionString != null)
            {
                try
                {
                    // The connection is created even when open is false and is then returned
                    // unopened; eviction happens only if creating or opening throws.
                    var connection = ConnectionFactory.CreateServerConnection(connectionString, server);
                    if (open)
                    {
                        connection.Open();
                    }
                    return connection;
                }
                catch (Exception ex)
                {
                    ErrorMessage = $"Exception has been thrown when trying to open connection to {dbName} database on server {server.ServerName}: {ex.Message}";
                    if (!silent)
                    {
                        Logger.Error(ErrorMessage);
                        Logger.Exception(ex);
                    }

                    RemoveCachedConnectionString(server.Id, database?.Id);

                    return null;
                }
            }
            //there is not any cached connection string for specific server, try to connect
            else
            {
                try
                {
                    // Zero means no override. With timeout 0 and a server ConnectionTimeout of 30,
                    // the string is built with 30; a nonzero argument is used as given.
                    timeout = timeout != 0 ? timeout : server.ConnectionTimeout;
                    connectionString = GetFormattedConnectionString(dbName, server, timeout);
                    try
                    {
                        var connection = ConnectionFactory.CreateServerConnection(connectionString, server);
                        connection.Open();
                        // Cached only after Open succeeds, so a string that fails to open is never
                        // stored.
                        CacheConnectionString(server.Id, database?.Id, connectionString);
                        return connection;
                    }
                    catch (Exception ex)
                    {
                        ErrorMessage = $"Exception has been thrown when trying to open connection to {dbName} database on server {server.Name}: {ex.Message}";
                        if (!silent)
                        {
                            Logger.Error(ErrorMessage);
                            Logger.Exception(ex);
                        }

                        return null;
                    }
                }
                catch (Exception ex)
                {
                    // Reached when building the string fails, for example through the
                    // InvalidOperationException that GetFormattedConnectionString throws for an
                    // unhandled authentication type.
                    ErrorMessage = $"Exception has been thrown when trying to open connection to {dbName} database on server {server.Name}: {ex.Message}";
                    if (!silent)
                    {
                        Logger.Error(ErrorMessage);
                        Logger.Exception(ex);
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Extension form. With refresh true, the cached string for the database, or for the server
        /// when no database is given, is dropped first, forcing a rebuild and a fresh open. The
        /// call is forwarded with the default silent, timeout and open values.
        /// </summary>
        public static ServerConnection GetOpenServerConnection(this MonitorServer server, bool refresh = false, bool dataOnly = false, MonitorDatabase database = null)
        {
            if (refresh)
            {
                RemoveCachedConnectionString(server.Id, database?.Id);
            }
            return GetOpenServerConnection(server, database);
        }

        /// <summary>
        /// Builds a connection string directly, bypassing the cache, then opens and disposes a
        /// connection and returns true if that worked. Nothing is cached, and nothing is logged on
        /// failure.
        /// </summary>
        public static bool CheckIfServerIsAvailable(this MonitorServer server, bool checkCredentials = true)
        {
            try
            {
                Logger.Info("Checking availability for {0}. Cluster type is {1}", server.UserEnteredServerFullName, server.IsClustered);

                using (var connection = ConnectionFactory.CreateServerConnection(GetFormattedConnectionString(server.IsAzureSqlDatabase ? server.DefaultDatabase : MASTER_DATABASE_NAME, server, server.ConnectionTimeout), server))
                {
                    connection.Open();
                }

                return true;
            }
            catch (Exception ex)
            {
                // With checkCredentials false, a failure whose inner exception reports a wrong
                // user name or password still counts as available, since the server answered the
                // login. Any other failure, and every failure when checkCredentials is true, gives
                // false. The test matches English message text.
                return (!checkCredentials && ex.InnerException != null && ex.InnerException.Message.Contains("The user name or password is incorrect"))
                    ? true : false;
            }
        }

        /// <summary>
        /// Always builds a fresh string and neither reads nor fills the connection cache; the
        /// caller owns the returned open connection.
        /// </summary>
        public static ServerConnection OpenNewServerConnection(MonitorServer server, bool silent = false)
        {
            var serverName = server.UserEnteredServerFullName;
            // Returns null for failover cluster nodes (machines, which the callers don't connect
            // to); every other server gets a new connection here.
            if (server.IsClustered == ClusterType.FailoverNode)
            {
                return null;
            }

            try
            {
                var connection = ConnectionFactory.CreateServerConnection(GetFormattedConnectionString(server.IsAzureSqlDatabase ? server.DefaultDatabase : MASTER_DATABASE_NAME, server, server.ConnectionTimeout), server);
                connection.Open();
                return connection;
            }
            catch (Exception ex)
            {
                if (!silent)
                {
                    Logger.Error("Exception throw when trying to open connection on server {0}: {1}", serverName, ex.Message);
                    Logger.Exception(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// An empty server id is ignored even when a database id is given, so nothing is cached for
        /// it.
        /// </summary>
        private static void CacheConnectionString(Guid serverId, Guid? databaseId, string connectionString)
        {
            if (serverId == Guid.Empty)
            {
                return;
            }
            
            lock (s_monitor)
            {
                if (databaseId != null)
                {
                    s_connectionStringsPerDatabaseIdCache.TryAdd(databaseId.Value, connectionString);
                }
                else
                {
                    s_connectionStringsPerServerIdCache.TryAdd(serverId, connectionString);
                }
            }
        }
        /// <summary>
        /// Returns null when the key is absent, which GetOpenServerConnection takes as the signal
        /// to build a new string.
        /// </summary>
        private static string GetCachedConnectionString(Guid serverId, Guid? databaseId)
        {
            string connectionString;

            lock (s_monitor)
            {
                if (databaseId != null)
                {
                    s_connectionStringsPerDatabaseIdCache.TryGetValue(databaseId.Value, out connectionString);
                }
                else
                {
                    s_connectionStringsPerServerIdCache.TryGetValue(serverId, out connectionString);
                }
            }

            return connectionString;
        }
        /// <summary>
        /// Removes from one dictionary only: the database cache when databaseId is set, else the
        /// server cache, matching the key used when caching. The removed value is discarded.
        /// </summary>
        private static void RemoveCachedConnectionString(Guid serverId, Guid? databaseId)
        {
            lock (s_monitor)
            {
                var connectionString = "";

                if (databaseId != null)
                {
                    s_connectionStringsPerDatabaseIdCache.TryRemove(databaseId.Value, out connectionString);
                }
                else
                {
                    s_connectionStringsPerServerIdCache.TryRemove(serverId, out connectionString);
                }
            }
        }

        /// <summary>
        /// Empties both caches under the lock, so each later GetOpenServerConnection call rebuilds
        /// its string.
        /// </summary>
        internal static void ClearConnectionStringCache()
        {
            lock (s_monitor)
            {
                s_connectionStringsPerServerIdCache.Clear();
                s_connectionStringsPerDatabaseIdCache.Clear();
            }
        }

        /// <summary>
        /// Local mode ignores queryString and returns the names of the groups the user fails to
        /// belong to. Remote mode runs queryString through WMI on server.MachineName and returns
        /// one property per result object, chosen by the two flags. queryString must be non-null in
        /// remote mode.
        /// </summary>
        public static List<string> GetWqlQueryResult(MonitorServer server, bool isRegistry, bool isComputerNameNecessary, bool isLocal, StringBuilder queryString = null)
        {
            var queryResult = new List<string>();

            if (isLocal)
            {
                var managementClass = new ManagementClass("win32_operatingsystem");
                var managementObject = managementClass.GetInstances();
                var OSCaption = string.Empty;

                foreach (ManagementObject strInstanceofMSFT_FTDisk in managementObject)
                {
                    // Only the first operating-system instance's Caption is read; the loop breaks
                    // after it.
                    OSCaption = strInstanceofMSFT_FTDisk.Properties["Caption"].Value.ToString();
                    break;
                }
                // create a PrincipalContext that will access the domain
                PrincipalContext domainContext = null;
                // A caption containing "server" selects a domain context, otherwise a local
                // machine context; both are named by server.GetDomain().
                if (OSCaption.ToLower().Contains("server"))
                {
                    domainContext = new PrincipalContext(ContextType.Domain, server.GetDomain());
                }
                else
                {
                    domainContext = new PrincipalContext(ContextType.Machine, server.GetDomain());
                }
                var user = server.Username;

                if (String.IsNullOrEmpty(user))
                {
                    // An empty Username falls back to the Windows identity running this process.
                    user = WindowsIdentity.GetCurrent().Name;
                }
                // find the user in AD
                var userClass =UserPrincipal.FindByIdentity(domainContext, user);
                var groupsExcludedFromInformationMessage = new List<string>();
                //members of built-in groups are excluded from an information message
                foreach (GroupsMembership groups in Enum.GetValues(typeof(GroupsMembership)))
                {
                    //adds space before capital letter - the one that is excluded from description
                    string result = System.Text.RegularExpressions.Regex.Replace(groups.ToString(), @"([a-z](?=[A-Z])|[A-Z](?=[A-Z][a-z]))", "$1 ");
                    // For example, the regex turns a member named RemoteDesktopUsers into Remote
                    // Desktop Users and DCOMUsers into DCOM Users.
                    groupsExcludedFromInformationMessage.Add(result);
                }
                foreach (var groups in groupsExcludedFromInformationMessage)
                {
                    var group = GroupPrincipal.FindByIdentity(domainContext, groups);
                    //if user is not member of a group, add an error message to queryResult list
                    if (userClass == null || group == null || !(userClass.IsMemberOf(group)))
                    {
                        // A group is also reported when the user or the group cannot be found, so
                        // an unknown user fails every check.
                        queryResult.Add(groups);
                        Logger.Info("User {0} is not a member of {1} group", userClass, groups);
                    }
                }
        }
            else
            {
                // Remote WMI with NTLM authority ntlmdomain:<domain>, the server's user and
                // decrypted password, impersonation and privileges enabled, against root\CIMV2 on
                // the server's machine.
                var options = new ConnectionOptions();
                options.Username = server.GetUser();
                options.Authority = "ntlmdomain:" + server.GetDomain();
                options.Password = server.Password.DecryptPassword();
                options.EnablePrivileges = true;
                options.Authentication = AuthenticationLevel.Default;
                options.Impersonation = ImpersonationLevel.Impersonate;
                var scope = new ManagementScope("\\\\" + server.MachineName + "\\root\\CIMV2", options);

                scope.Connect();
                var query = new ObjectQuery(queryString.ToString());
                var searcher = new ManagementObjectSearcher(scope, query);

                foreach (ManagementObject wmiObject in searcher.Get())
                {
                    // Flag mapping: with neither flag, PartComponent is read; with only
                    // isComputerNameNecessary, Name is read; with isRegistry set in any
                    // combination, State is read.
                    if (!isRegistry && !isComputerNameNecessary)
                    {
                        queryResult.Add(wmiObject["PartComponent"].ToString());
                    }
                    else if (!isRegistry & isComputerNameNecessary)

                    {
                        queryResult.Add(wmiObject["Name"].ToString());
                    }
                    else
                    {
                        queryResult.Add(wmiObject["State"].ToString());
                    }
                }
            }

            return queryResult;
        }

        /// <summary>
        /// With IsRegistry, returns the State of the RemoteRegistry service. Otherwise it returns
        /// the names of the groups on the remote computer whose member list lacks server.GetUser().
        /// Both paths use the remote WMI branch of GetWqlQueryResult.
        /// </summary>
        public static IEnumerable<string> GetWinDataFromWqlQueryResult(MonitorServer server, bool IsRegistry)
        {
            var queryResult = new List<string>();
            if (IsRegistry)
            {
                var queryString = new StringBuilder();
                queryString.Append("SELECT * FROM ");
                queryString.Append("Win32_Service");
                queryString.Append(" WHERE ");

                queryString.Append("Name = 'RemoteRegistry'");
                queryString.Append("");

                queryResult = SharedHelpers.GetWqlQueryResult(server, true, false, false, queryString);
            }
            else
            {
                var groupsForDescriptions = new List<string>();
                //members of built-in groups are excluded from an information message
                foreach (GroupsMembership groups in Enum.GetValues(typeof(GroupsMembership)))
                {
                    //adds space before capital letter - the one that is excluded from description
                    string result = System.Text.RegularExpressions.Regex.Replace(groups.ToString(), @"([a-z](?=[A-Z])|[A-Z](?=[A-Z][a-z]))", "$1 ");
                    groupsForDescriptions.Add(result);
                }
                var computerNameString = new StringBuilder();
                computerNameString.Append("SELECT * FROM Win32_ComputerSystem");
                // The Name of the first Win32_ComputerSystem object serves as the group domain in
                // each query; when none is returned the value is null and Append adds nothing.
                var cn = SharedHelpers.GetWqlQueryResult(server, false, true, false, computerNameString).FirstOrDefault();
                foreach (var groups in groupsForDescriptions)
                {
                    var queryString = new StringBuilder();
                    queryString.Append("SELECT * FROM ");
                    queryString.Append("Win32_GroupUser");
                    queryString.Append(" WHERE ");

                    // Builds a query such as SELECT * FROM Win32_GroupUser WHERE GroupComponent =
                    // "Win32_Group.Domain='HOST',Name='Remote Desktop Users'", followed by a line
                    // break.
                    queryString.Append("GroupComponent = \"Win32_Group.Domain='");
                    queryString.Append(cn);
                    queryString.Append("',Name='");
                    queryString.Append(groups);
                    queryString.AppendLine("'\"");

                    //PartComponent is a user in a Windows OS
                    var result = SharedHelpers.GetWqlQueryResult(server, false, false, false, queryString);

                    // Only the WMI text is lowercased before the match; the user value is used
                    // exactly as GetUser returns it. An empty result falls through and reports the
                    // group.
                    if (result.Count() != 0)
                    {
                        if (result.Any(x => x.ToLower().Contains(server.GetUser()))) continue;
                    }

                    Logger.Info("User {0} is not a member of {1} group", server.GetUser(), groups);
                    queryResult.Add(groups);
                }
               
            }

            return queryResult;
        }

        /// <summary>
        /// Returns the devices of the network interface, physical disk and logical disk categories
        /// for one machine, joined with Union; the processor, memory and paging file categories are
        /// not queried.
        /// </summary>
        public static IEnumerable<MonitorDevices> QueryMachineDevice(MonitorMachine machine)
        {
            return GetDeviceInstances(machine, NETWORK_INTERFACE_CATEGORY_NAME)
                .Union(GetDeviceInstances(machine, PHYSICAL_DISK_CATEGORY_NAME))
                .Union(GetDeviceInstances(machine, LOGICAL_DISK_CATEGORY_NAME));
        }

        public const string NETWORK_INTERFACE_CATEGORY_NAME = "Network Interface";
        public const string PHYSICAL_DISK_CATEGORY_NAME = "PhysicalDisk";
        public const string LOGICAL_DISK_CATEGORY_NAME = "LogicalDisk";
        public const string PROCESSOR_CATEGORY_NAME = "Processor";
        public const string MEMORY_CATEGORY_NAME = "Memory";
        public const string PAGING_FILE_CATEGORY_NAME = "Paging File";

        /// <summary>
        /// Finds the performance counter category by case-insensitive name and turns each instance
        /// into an enabled MonitorDevices with a new random Id, so repeated calls give different
        /// ids for the same device. _Total and names containing braces are dropped. A missing
        /// category or any exception is logged and yields an empty list, and nothing is thrown.
        /// </summary>
        public static IEnumerable<MonitorDevices> GetDeviceInstances(MonitorMachine machine, string category)
        {
            var deviceCollection = new List<MonitorDevices>();
            var deviceType = GetDeviceType(category);
            try
            {
                var performanceCounterCategory =
                    MachineConnection.GetCategories(machine).FirstOrDefault(o => o.CategoryName.Equals(category,
                        StringComparison.InvariantCultureIgnoreCase));
                if (performanceCounterCategory == null)
                {
                    Logger.Error("Performance counter category {0} is not present on the machine {1}.", category, machine.MachineName);
                }
                else
                {
                    deviceCollection.AddRange(from p in performanceCounterCategory.GetInstanceNames()
                                       where p != "_Total" && !p.Contains("{") && !p.Contains("}")
                                       select new MonitorDevices
                                       {
                                           Id = Guid.NewGuid(),
                                           ParentId = machine.Id,
                                           Enabled = true,
                                           DeviceType = deviceType,
                                           DeviceName = p
                                       });
                }
            }
            catch (Exception exception)
            {
                Logger.Error("Exception while scheduling devices category {0} for machine {1}: {2}", category, machine.MachineName, exception.Message);
            }

            return deviceCollection;
        }

        /// <summary>
        /// Matches the three device category constants with exact case; any other text, including
        /// the processor, memory and paging file categories, gives None.
        /// </summary>
        public static MonitorDeviceType GetDeviceType(this string category)
        {
            switch (category)
            {
                case NETWORK_INTERFACE_CATEGORY_NAME:
                    return MonitorDeviceType.NetworkInterface;

                case PHYSICAL_DISK_CATEGORY_NAME:
                    return MonitorDeviceType.PhysicalDisk;

                case LOGICAL_DISK_CATEGORY_NAME:
                    return MonitorDeviceType.LogicalDisk;
            }
            return MonitorDeviceType.None;
        }

        /// <summary>
        /// Builds a display name from the parent machine and the instance name. Machine HOST with
        /// ServerName SQL1 gives HOST\SQL1, and an empty or "." ServerName gives just HOST. For an
        /// Azure SQL Database the default database leads and the rest goes in parentheses, e.g.
        /// Sales (HOST\SQL1). A null server gives null.
        /// </summary>
        public static string GetServerFullName(this MonitorServer server)
        {
            if (server == null)
            {
                return null;
            }

            var isAzure = string.Empty;

            if (server.IsAzureSqlDatabase)
            {
                isAzure = server.DefaultDatabase + " (";
            }

            var machine = MonitorCache.Cache.Machines.GetById(server.ParentId);
            if (machine == null)
            {
                // Without a cached parent machine, the user-entered name is returned with the
                // Azure prefix text appended after it.
                return server.UserEnteredServerFullName + isAzure;
            }

            var serverName = (string.IsNullOrEmpty(server.ServerName) || server.ServerName.Equals(".")) ? string.Empty : server.ServerName;

            return $"{isAzure}{machine.MachineName}{(string.IsNullOrEmpty(serverName) ? "" : @"\")}{serverName}{(isAzure.IsNullOrEmpty() ? string.Empty : ")")}";
        }

        /// <summary>
        /// Turns a raw measurement value into text. Null gives N/A, status measurements are cast to
        /// their enum and shown by description, and all other measurements are rounded through
        /// RoundValue. For the failover measurement the value is a position among the cluster's
        /// node machines sorted by name; e.g. value 1 with nodes B and A returns B.
        /// </summary>
        public static string GetDisplayedValue(Guid measurementId, double? value, Guid sourceId)
        {
            if (value == null)
            {
                return "N/A";
            }

            string displayValue;
            int n;
            if (measurementId == MeasurementGuid.Failover)
            {
                // When no index equals the value, for example 2.5 or a position past the end, the
                // failover measurement falls through to the rounded number, because it matches
                // none of the enum branches.
                var machines = GetAllClusterNodesByServer(sourceId).OrderBy(x=>x.MachineName).ToList();
                for (int index = 0; index < machines.Count(); index++)
                {
                    if (index == value)
                    {
                        return machines[index].MachineName;
                    }
                }
            }

            if (measurementId == MeasurementGuid.PcAvailability)
            {
                displayValue = ((SystemAvailability)value).GetEnumDescription();
            }
            else if (measurementId == MeasurementGuid.SqlServerAvailability)
            {
                displayValue = ((ServerAvailability)value).GetEnumDescription();
            }
            else if (measurementId == MeasurementGuid.SqlServerAgentStatus)
            {
                displayValue = ((ServerAgentStatus)value).GetEnumDescription();
            }
            else if (measurementId == MeasurementGuid.DbDatabaseStatus || measurementId == MeasurementGuid.AvailabilityDatabaseState)
            {
                displayValue = ((DatabaseStatus)value).GetEnumDescription();
            }
            else if (measurementId == MeasurementGuid.AlwaysOnNodeRoleChange)
            {
                displayValue = ((AlwaysOnStatusChange)value).GetEnumDescription();
            }
            else if (measurementId == MeasurementGuid.AvailabilityDatabaseSynchronizationHealth)
            {
                displayValue = ((DatabaseSynchronizationHealth)value).GetEnumDescription();
            }
            else if (measurementId == MeasurementGuid.AvailabilityDatabaseSynchronizationState)
            {
                displayValue = ((DatabaseSynchronizationState)value).GetEnumDescription();
            }
            else if (measurementId == MeasurementGuid.AvailabilityReplicaAvailabilityMode)
            {
                displayValue = ((AvailabilityMode)value).GetEnumDescription();
            }
            else if (measurementId == MeasurementGuid.AvailabilityReplicaConnectedState)
            {
                displayValue = ((ReplicaConnectedState)value).GetEnumDescription();
            }
            else if (measurementId == MeasurementGuid.AvailabilityReplicaFailoverMode)
            {
                displayValue = ((FailoverMode)value).GetEnumDescription();
            }
            else if (measurementId == MeasurementGuid.AvailabilityReplicaOperationalState)
            {
                displayValue = ((ReplicaOperationalState)value).GetEnumDescription();
            }
            else if (measurementId == MeasurementGuid.AvailabilityReplicaRecoveryHealth)
            {
                displayValue = ((ReplicaRecoveryHealth)value).GetEnumDescription();
            }
            else if (measurementId == MeasurementGuid.AvailabilityReplicaRole)
            {
                displayValue = ((ReplicaRole)value).GetEnumDescription();
            }
            else if (measurementId == MeasurementGuid.AvailabilityReplicaSynchronizationHealth)
            {
                displayValue = ((ReplicaSynchronizationHealth)value).GetEnumDescription();
            }
            else
            {
                return value.RoundValue()?.ToString();
            }
            // A description that parses as an integer becomes an empty string instead of the
            // number; any other description gets spaces added by AddSpacesToSentence.
            if (int.TryParse(displayValue, out n))
            {
                return string.Empty;
            }
            return displayValue.AddSpacesToSentence();

        }
 /// <summary>
 /// Deep equality by reflection. Same reference or both null is equal; different runtime types are
 /// not. Value types use Equals, and enumerables compare element by element in order. Any other
 /// object compares every instance property and field, public or not, recursing through
 /// MemberCompare.
 /// </summary>
 public static bool MemberCompare(object left, object right)
        {
            //if same reference to the same object
            if (ReferenceEquals(left, right))
                return true;

            // if null
            if (left == null || right == null)
                return left == null && right == null;

            // if not same types
            var type = left.GetType();
            if (type != right.GetType())
                return false;

            // compare value types (includes string, decimal)
            if (left is ValueType)
                return left.Equals(right);

            // compare collections
            if (left is IEnumerable)
            {
                // step through each enumerator, check for changes
                var enuR = (right as IEnumerable).GetEnumerator();
                enuR.Reset();
                // Strings are not value types, so they arrive here and are compared character by
                // character; "ab" against "abc" fails at the check after the loop.
                foreach (var valueL in left as IEnumerable)
                {
                    // Checks that the right side has at least as many items as the left.
                    // Extra items on the right are checked after the loop.
                    if (!enuR.MoveNext()) return false; // if right does not have more items
                    if (!MemberCompare(valueL, enuR.Current)) return false; // see if items are the same
                }
                if (enuR.MoveNext()) return false; // if right has more items
            }
            else
            {
                // compare property values
                var properties = type
                    .GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance |
                                   System.Reflection.BindingFlags.GetProperty);
                // Both properties and fields are walked, so an auto-property is compared once
                // through its getter and again through its backing field.
                foreach (var p in properties)
                {
                    // see if properties are the same
                    var valueL = p.GetValue(left, null);
                    var valueR = p.GetValue(right, null);
                    if (!MemberCompare(valueL, valueR)) return false;
                }

                // compare field values
                var fields = type
                    .GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance |
                               System.Reflection.BindingFlags.GetField);
                foreach (var f in fields)
                {
                    // see if fields are the same
                    var valueL = f.GetValue(left);
                    var valueR = f.GetValue(right);
                    if (!MemberCompare(valueL, valueR)) return false;
                }
            }

            // if get to here, all items compared ok
            return true;

        }

        /// <summary>
        /// Format connection string based on server's authentication type.
        /// </summary>
        /// <param name="dbName">Database name</param>
        /// <param name="server">Server</param>
        /// <param name="timeout">Timeout</param>
        /// <returns>Formatted connection string</returns>
        private static string GetFormattedConnectionString(string dbName, MonitorServer server, int timeout)
        {
            // Examples: HOST\default and HOST\ both become HOST, so the default instance is used.
            // A bare "." passes the test but has no backslash, so Split leaves it as ".".
            var serverName = server.UserEnteredServerFullName;
            //if server name ends with '.' (dot), '\' or 'default' string, leave out instance name to try to connect on default server
            if (serverName.EndsWith(".") || serverName.EndsWith("default") || serverName.EndsWith("\\"))
            {
                serverName = serverName.Split('\\')[0];
            }

            // Each authentication type picks its own format, and credentials appear only for
            // SqlAuth and AzureADWithPassword. Any other type throws InvalidOperationException,
            // which every caller in this class catches.
            switch (server.AuthenticationType)
            {
                case ServerAuthenticationType.NtAuth:
                    return string.Format(CONNECTION_STRING_DATABASE_FORMAT, serverName, dbName, timeout, server.Encrypted);
                case ServerAuthenticationType.SqlAuth:
                    return string.Format(CONNECTION_STRING_SQL_AUTHENTICATION_DATABASE_FORMAT, serverName, dbName, server.Username, SqlConnectionParams.QuoteConnectionStringValue(server.Password.DecryptPassword()), timeout, server.Encrypted);
                case ServerAuthenticationType.AzureADWithPassword:
                    return string.Format(CONNECTION_STRING_AZURE_AD_PASS_AUTHENTICATION_DATABASE_FORMAT, serverName, dbName, server.Username, SqlConnectionParams.QuoteConnectionStringValue(server.Password.DecryptPassword()), timeout, server.Encrypted);
                case ServerAuthenticationType.AzureADIntegrated:
                    return string.Format(CONNECTION_STRING_AZURE_AD_INTEGRATED_AUTHENTICATION_DATABASE_FORMAT, serverName, dbName , timeout, server.Encrypted);
                default:
                    throw new InvalidOperationException();
            }
        }
    }
}
