/*
 * Hub-facing operations on monitored servers and the in-memory monitor cache. The first part
 * deletes servers, together with an optional group and their dependent sources, inside one
 * transaction, and edits node and server credentials after checking connectivity. The rest are
 * read accessors over MonitorCache.Cache; most log any exception and return null, and a few return
 * an empty list or a zero counter instead. Write paths change the cache first and then call
 * RefreshCache with the Dirty flags for the kind of data that changed. Measured values of deleted
 * sources are purged on a background task only after the transaction commits.
 */
namespace SelsaRen.Monitor.Communication
{
    using SelsaRen.Monitor.Crd.Api;
    using SelsaRen.Monitor.Shared;
    using SelsaRen.Monitor.Shared.DotNet;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Transactions;
    using SelsaRen.Monitor.Shared.CRD.Types;
    using SelsaRen.Common.Logging;
    using SelsaRen.Monitor.Core.Sql;

    public partial class Communication
    {

        /// <summary>
        /// Delete ServerHubAction
        /// </summary>
        /// <param name="serverIds">List of server being deleted</param>
        /// <param name="groupId">Group id, deleted with the servers 
        /// all the associations before deleting</param>
        /// <returns>MonitorHubActionResult</returns>
        public HubActionResult DeleteServer(List<Guid> serverIds, Guid? groupId = null)
        {
            // Fail is the starting result, and every path below replaces it, so "Unknown error" is
            // never returned as it stands.
            var result = new HubActionResult(HubActionResultCode.Fail, "Unknown error");
            try
            {
                var serversFromDb = new List<MonitorServer>();
                var sourceIds = new List<Guid>();

                // check if all specified servers exist in cache
                foreach (var serverId in serverIds)
                {
                    // This validation pass runs before any transaction is opened. The first id
                    // missing from the cache ends the whole call with a Warning, and nothing is
                    // removed inside the transaction.
                    var server = MonitorCache.Cache.Servers.GetById(serverId);

                    if (server == null)
                    {
                        result = new HubActionResult(HubActionResultCode.Warning, $"Server doesn't exist in the database.");
                        return result;
                    }
                    serversFromDb.Add(server);
                    // This runs per server during validation, before the TransactionScope exists,
                    // so it is not enlisted in the transaction below. With ids [A, B] where B is
                    // missing, A's deadlock event has already been deleted when the Warning is
                    // returned.
                    DeleteSelsaRenDeadlockEvent(server);
                }

                // ReadCommitted isolation with a 15-minute timeout. The timeout covers the group
                // removal, the AlwaysOn cleanup and every per-server delete, since they all share
                // one scope.
                var transactionOpt = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadCommitted,
                    Timeout = new TimeSpan(0, 15, 0)
                };

                // With Required, the scope joins an ambient transaction if the caller already has
                // one, and creates a new one otherwise.
                using (var scope = new TransactionScope(TransactionScopeOption.Required, transactionOpt))
                {
                    // The group is removed before its servers. DeleteAlwaysOn returns the source
                    // ids it deleted, which are kept for the measured-value purge after commit.
                    if (groupId != null)
                    {
                        var group = GetGroupById(groupId.Value);
                        DeleteGroups(new List<MonitorGroup> { group });
                        var deleteResult = DeleteAlwaysOn(group);
                        sourceIds.AddRange(deleteResult);
                    }

                    foreach (var server in serversFromDb)
                    {
                        // A server that is the parent of an enabled availability replica is
                        // silently skipped rather than deleted. For example, with servers [A, B]
                        // where A owns an enabled replica, only B is deleted and the call still
                        // ends with OK.
                        if (MonitorCache.Cache.AvailabilityReplicas.Values.Any(x => x.Enabled && x.ParentId == server.Id))
                        {
                            continue;
                        }
                        var deleteResult = DeleteServerSingle(server);
                        sourceIds.AddRange(deleteResult);
                        // The server cache is refreshed after each single deletion, while the
                        // transaction is still open.
                        RefreshCache(Dirty.Servers);
                    }

                    // Without Complete, disposing the scope rolls everything back. Any exception
                    // thrown before this point lands in the catch below, and the caller gets Fail.
                    scope.Complete();
                }

                // The full cache refresh happens only after the scope has been disposed, that is,
                // after commit.
                RefreshCache(Dirty.All);
                // This is fire-and-forget: the purge runs after OK has been returned. An exception
                // thrown inside it is not seen by this method's catch and does not change the
                // result.
                Task.Run(() =>
                {
                    MonitorDataManager.DeleteMeasuredValuesBySource(sourceIds);
                });
                result = new HubActionResult(HubActionResultCode.OK);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // Only the first id appears in the message. If serverIds is empty, the loops do
                // nothing, the optional group deletion still runs, and OK is returned.
                result = new HubActionResult(HubActionResultCode.Fail, $"There was an unexpected error when trying to {$"delete a server {serverIds.FirstOrDefault()}"}. Please consult application log for details.");
            }

            return result;
        }

        /// <summary>
        /// EditClusterNodesAccounts
        /// </summary>
        /// <param name="nodes">Cluster nodes</param>
        /// <returns>MonitorHubActionResult</returns>
        public HubActionResult EditClusterNodesAccounts(IEnumerable<MonitorMachine> nodes)
        {
            // Disabled nodes are skipped entirely. Each node is updated and refreshed on its own,
            // so a failure on a later node does not undo the updates already applied to earlier
            // nodes.
            foreach (var node in nodes.Where(node => node.Enabled))
            {
                try
                {
                    var nodeOld = MonitorCache.Cache.Machines.GetById(node.Id);
                    // A node missing from the cache stops processing of the remaining nodes and
                    // returns a Warning that names its IP.
                    if (nodeOld == null)
                    {
                        Logger.Error("Node not found :{0}", node.IP);
                        return new HubActionResult(HubActionResultCode.Warning, $"An error occured when updating node {node.IP}.");
                    }

                    // A node equal to its cached copy needs no update or cache refresh.
                    if (nodeOld.Equals(node))
                    {
                        continue;
                    }

                    MonitorCache.Cache.Machines.Update(node);
                    // Machines and Credentials are both marked dirty, because the node edit can
                    // change account data.
                    RefreshCache(Dirty.Machines | Dirty.Credentials);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new HubActionResult(HubActionResultCode.Fail, $"There was an unexpected error when trying to {$"modify server node {node.Id}"}. Please consult application log for details.");
                }
            }
            return new HubActionResult(HubActionResultCode.OK);
        }

        /// <summary>
        /// EditServerAccount
        /// </summary>
        /// <param name="server">Server</param>
        /// <returns>MonitorHubActionResult</returns>
        public HubActionResult EditServerAccount(MonitorServer server)
        {
            // check only servers that are not clustered
            if (server.IsClustered == ClusterType.NoCluster)
            {
                // Only non-clustered servers are checked for availability and credentials.
                // Clustered servers go straight to ModifyServer without either check.
                if (!server.CheckIfServerIsAvailable(true))
                {
                    var message = $"Connection to the server {server.GetServerFullName()} could not be established." +
                                  $"\nThe server does not exist or is not accessible or entered username or password is not correct";
                    return new HubActionResult(HubActionResultCode.Fail, message);
                }

                // Credentials are tested only when the server uses a different account; the stored
                // password is decrypted for the test. A reachable server with bad credentials gets
                // a Warning rather than Fail.
                if (server.IsUsingDifferentAccount() && !Impersonator.TestCredentials(server.GetUser(), server.GetDomain(), server.Password.DecryptPassword()))
                {
                    return new HubActionResult(HubActionResultCode.Warning, "Credentials are not valid!");
                }
            }
           
            // Every path that passes the checks ends here with the second argument set to true, so
            // this method's result is ModifyServer's result.
            return ModifyServer(server, true);
        }

        /// <summary>
        /// IsServerOnline
        /// </summary>
        /// <param name="server">server</param>
        /// <returns>MonitorHubActionResult</returns>
        public HubActionResult IsServerOnline(MonitorServer server)
        {
            // The check passes false here and true in EditServerAccount. An unreachable server
            // yields a Warning, not Fail.
            if (!server.CheckIfServerIsAvailable(false))
            {
                var message = $"Cannot manage {server.GetServerFullName()} credentials. \nThe server is not accessible" ;
                return new HubActionResult(HubActionResultCode.Warning, message);
            }

            return new HubActionResult(HubActionResultCode.OK);
        }

        /// <summary>
        /// FetchData
        /// </summary>
        /// <param name="sqlQuery">Query to execute</param>
        /// <param name="reportParameters">Report parameters</param>
        /// <param name="addHeaderRow">Add header row</param>
        /// <returns>Query result</returns>
        public List<object[]> FetchData(string sqlQuery, Dictionary<string, object> reportParameters, bool addHeaderRow)
        {
            // This is a direct pass-through to the data manager, with no exception handling at
            // this level.
            return MonitorDataManager.FetchData(sqlQuery, reportParameters, addHeaderRow);
        }

        /// <summary>
        /// FetchDataAsDictionaries
        /// </summary>
        /// <param name="sqlQuery">Query to execute</param>
        /// <param name="sqlParameters">Query parameters</param>
        /// <param name="addRowNumber">add index</param>
        /// <returns>Query result</returns>
        public List<Dictionary<string, object>> FetchDataAsDictionaries(string sqlQuery, Dictionary<string, object> sqlParameters, bool addRowNumber)
        {
            // This is also a pass-through, and exceptions reach the caller unhandled.
            return MonitorDataManager.FetchDataAsDictionaries(sqlQuery, sqlParameters, addRowNumber);
        }
        /// <summary>
        /// Get availability group node info
        /// </summary>
        /// <param name="server">Server</param>
        /// <param name="isListener">true if connection string is for a listener otherwise false</param>
        /// <param name="ipAddress">IP address</param>
        public IEnumerable<string> GetAgInfo(MonitorServer server, bool isListener, string ipAddress = null)
        {
            // The data manager's sequence is copied into a new List, so it is enumerated once,
            // here, and the caller receives a concrete list.
            var result = new List<string>();
            result.AddRange(MonitorDataManager.GetAgNodeInfo(server, isListener, ipAddress));
            return result;
        }

        /// <summary>
        /// Get all ActionProfiles
        /// </summary>
        /// <returns>All actionProfiles</returns>
        public IEnumerable<MonitorAlertActionProfile> GetAllActionProfiles()
        {
            try
            {
                // The cache's Values are returned without ToList, unlike GetAllReports; the try
                // only covers the property access itself.
                var result = MonitorCache.Cache.AlertActionProfiles.Values;
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all action profiles from ActionProfiles service: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Get all alertActions for specified 
        /// ActionProfileid
        /// </summary>
        /// <returns>All alertActions</returns>
        public IEnumerable<MonitorAlertAction> GetAllAlertActionsForProfile(Guid profileId)
        {
            try
            {
                // Where is deferred, so the filter runs when the caller enumerates the result.
                // Exceptions thrown at that point escape this try/catch. An unknown profileId
                // gives an empty sequence, not null.
                var result = MonitorCache.Cache.AlertActions.Values.Where(i => i.ProfileId == profileId);
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all alert actions for specified profile from AlertActions service: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Get all databases
        /// </summary>
        /// <returns>All databases</returns>
        public IEnumerable<MonitorDatabase> GetAllDatabases()
        {
            try
            {
                var result = MonitorCache.Cache.Databases.Values;

                return result;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        public IEnumerable<MonitorDatabase> GetAllDatabasesForServer(MonitorServer server)
        {
            try
            {
                // If server is null, the dereference throws, the catch logs it, and the caller
                // gets null.
                var result = MonitorCache.Cache.Databases.GetAllByParent(server.Id);
                return result;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Get all devices
        /// </summary>
        /// <returns>All devices</returns>
        public IEnumerable<MonitorDevices> GetAllDevices()
        {
            try
            {
                var result = MonitorCache.Cache.Devices.Values;

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving devices: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Get all email profiles
        /// </summary>
        /// <returns>All email profiles</returns>
        public IEnumerable<MonitorEmailProfile> GetAllEmailProfiles()
        {
            try
            {
                var result = MonitorCache.Cache.EmailProfiles.Values;
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all email profiles from EmailSettings hub: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Get all groups
        /// </summary>
        /// <returns>All groups</returns>
        public IEnumerable<MonitorGroup> GetAllGroups()
        {
            try
            {
                var result = MonitorCache.Cache.Groups.Values;
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all groups from group hub: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Get all maintenanceperiods
        /// </summary>
        /// <returns>All maintenanceperiods</returns>
        public IEnumerable<MonitorMaintenancePeriod> GetAllMaintenancePeriodsForServer(Guid serverId)
        {
            try
            {
                // Maintenance periods are looked up by source id, so the server id is matched as a
                // source rather than as a parent.
                var result = MonitorCache.Cache.Maintanance.GetAllBySourceId(serverId);

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all maintenance periods for server from MaintenancePeriod hub: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Get all MonitorMeasurementConfigs
        /// </summary>
        /// <returns>All monitormeasurementconfigs</returns>
        public IEnumerable<MonitorMeasurementConfig> GetAllMonitorMeasurementConfigs()
        {
            try
            {
                var result = MonitorCache.Cache.Configs.Values;
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving monitor measurement configs: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Get all objects
        /// </summary>
        /// <returns>All objects</returns>
        public IEnumerable<MonitorSourceDesc> GetAllObjects()
        {
            try
            {
                var result = MonitorCache.Cache.SourceDescs.Values;
                return result;
            }
            catch (Exception ex)
            {
                // Both the full exception and a short message are logged for the same failure.
                Logger.Exception(ex);
                Logger.Error("Problem retrieving all objects from server hub: {0}", ex.Message);
                return null;
            }
        }

        public IEnumerable<MonitorReportCategory> GetAllReportCategories()
        {
            try
            {
                // ToList runs inside the try, so enumeration errors are caught as well. On failure
                // the caller gets an empty list rather than null.
                return MonitorCache.Cache.ReportCategory.Values.ToList();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return new List<MonitorReportCategory>();
            }
        }

        public IEnumerable<MonitorReport> GetAllReports()
        {

            try
            {
                // The same pattern applies: the list is materialized inside the try, and failure
                // yields an empty list.
                return MonitorCache.Cache.Reports.Values.ToList();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return new List<MonitorReport>();
            }
        }

        /// <summary>
        /// GetAllServerSourceIds
        /// </summary>
        public IEnumerable<Guid> GetAllServerSourceIds(MonitorServer server)
        {
            // The ids collected are the server's host machine, its cluster nodes, devices of those
            // machines, the server itself, its databases, indexes of those databases, and its
            // availability replicas and databases. The list is not de-duplicated, so a host
            // machine that is also returned as a cluster node appears twice.
            var sourceIds = new List<Guid>();
            var nodes = new List<MonitorMachine>();

            // The host machine is found by matching machine Id against the server's ParentId,
            // which gives zero or one match.
            nodes.AddRange(MonitorCache.Cache.Machines.Values
                .Where(i => i.Id == server.ParentId));

            nodes.AddRange(server.Id.GetAllClusterNodesByServer());

            sourceIds.AddRange(nodes.Select(i => i.Id));

            // Devices are matched against sourceIds, which at this point contain only the machine
            // and node ids.
            var devices = MonitorCache.Cache.Devices.Values
                .Where(i => sourceIds.Contains(i.ParentId));
            sourceIds.AddRange(devices.Select(i => i.Id));

            sourceIds.Add(server.Id);
            var databases = MonitorCache.Cache.Databases.GetAllByParent(server.Id);
            sourceIds.AddRange(databases.Select(i => i.Id));

            // For each index, the server's database ids are re-projected and searched, so the cost
            // grows with the number of indexes times the number of databases.
            var indexes = MonitorCache.Cache.Indexes.Values.Where(i => databases.Select(j => j.Id).Contains(i.ParentId));
            sourceIds.AddRange(indexes.Select(i => i.Id));


            var avRepliceas = MonitorCache.Cache.AvailabilityReplicas.GetAllByParent(server.Id);
            sourceIds.AddRange(avRepliceas.Select(i => i.Id));

            var avDatabases = MonitorCache.Cache.AvailabilityDatabases.GetAllByParent(server.Id);
            sourceIds.AddRange(avDatabases.Select(i => i.Id));

            return sourceIds;
        }

        public IEnumerable<MonitorAlert> GetAllAgDatabaseAlerts()
        {
            // Alerts are fetched for every availability database in the cache, not just those of
            // one server. The ToList snapshots the keys before the call.
            return MonitorDataManager.GetAllSingleAlertsForSources(MonitorCache.Cache.AvailabilityDatabases.Keys.ToList());
        }


        /// <summary>
        /// Get all servers
        /// </summary>
        /// <returns>All servers</returns>
        public IEnumerable<MonitorServer> GetAllServers()
        {
            try
            {
                var result = MonitorCache.Cache.Servers.Values;

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all servers from server hub: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// GetRegularAndAzureServersCount
        /// </summary>
        /// <returns>
        /// Licence counter object with regular servers count
        /// and azure servers count
        /// </returns>
        public LicenseCounter GetNumberOfRegularAndAzureServers()
        {
            try
            {
                // The cache exceptions are caught here, and the fallback is a LicenseCounter built
                // with 0.
                var servers = MonitorCache.Cache.Servers.Values;

                // Azure servers are counted by distinct ParentId. For example, 5 servers with 3
                // Azure ones whose ParentIds are X, X and Y give Regular = 2 and AzureDatabase =
                // 2.
                var azureServers = servers.Where(i => i.CloudType == ServerCloudType.AzureSqlDatabase).ToList();
                
                // The maximum comes from the activation instance, and the two counts are filled in
                // on top of it.
                var result = new LicenseCounter(MonitorActivation.Instance.MaximumLicenseCount)
                {                    
                    Regular = servers.Count - azureServers.Count,
                    AzureDatabase = azureServers.GroupBy(i => i.ParentId).ToList().Count
                };

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving number of regular and Azure servers: {0}", ex.Message);
                return new LicenseCounter(0);
            }
        }

        /// <summary>
        /// Get sever by id
        /// </summary>
        /// <param name="serverId">Wrapped type</param>
        /// <returns>Server</returns>
        public MonitorServer GetServerById(Guid serverId)
        {
            try
            {
                // GetById returns null for an unknown id; DeleteServer relies on that, so null
                // here can mean either "not found" or "error".
                var server = MonitorCache.Cache.Servers.GetById(serverId);

                return server;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving server from server hub: {0}", ex.Message);
                return null;
            }
        }

        public MonitorDatabase GetDatabaseById(Guid databaseId)
        {
            try
            {
                var database = MonitorCache.Cache.Databases.GetById(databaseId);

                return database;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving database from server: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// GetDatabasesByServerId
        /// </summary>
        /// <param name="serverId">server id</param>
        /// <returns>List of database under specified server</returns>
        public List<MonitorDatabase> GetDatabaseByServerId(Guid serverId)
        {
            try
            {
                // ToList runs inside the try, so the caller gets a concrete list, or null on
                // failure.
                var databases = MonitorCache.Cache.Databases.GetAllByParent(serverId).ToList();

                return databases;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving database from server: {0}", ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Get all SMTP settings
        /// </summary>
        /// <returns>All SMTP settings</returns>
        public IEnumerable<MonitorSmtpSettings> GetAllSmtpSettings()
        {
            try
            {
                // The log text on failure mentions maintenance periods, but these are the SMTP
                // settings values.
                var result = MonitorCache.Cache.SMTPSettings.Values;

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all maintenance periods from EmailSettings hub: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Get all supported measurements
        /// </summary>
        /// <returns>List of measurements</returns>
        public IEnumerable<MonitorMeasurement> GetAllSupportedMeasurements()
        {
            try
            {
                // This follows the same pattern: the cached values are returned directly, and null
                // is returned after logging on failure.
                var result = MonitorCache.Cache.Measurments.Values;

                return result;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Get all available wait types
        /// </summary>
        /// <returns>List of wait types</returns>
        public IEnumerable<MonitorWaitType> GetAllWaitTypes()
        {
            // Unlike the other getters, this one has no try/catch, so a cache exception propagates
            // to the caller.
            var result = MonitorCache.Cache.WaitTypes.Values;

            return result;
        }

        /// <summary>
        /// Update collection of wait types
        /// </summary>
        /// <param name="waitTypes">List of wait types</param>
        public HubActionResult UpdateWaitTypes(IEnumerable<MonitorWaitType> waitTypes)
        {
            try
            {
                // The cache is updated first, and only then is WaitTypes marked dirty. On failure,
                // the raw exception message becomes the result text.
                MonitorCache.Cache.WaitTypes.Update(waitTypes);
                RefreshCache(Dirty.WaitTypes);
                Logger.Info("Wait types configuration is updated.");
                return new HubActionResult(HubActionResultCode.OK);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem updating wait type configuration: {0}", ex.Message);
                return new HubActionResult(HubActionResultCode.Fail, ex.Message);
            }
        }
    }
}
