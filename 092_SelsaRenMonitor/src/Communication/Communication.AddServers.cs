/*
 * Adds monitored SQL servers with their machines, groups, devices, databases and measurement
 * configurations to the monitor cache. `AddServers` is the entry point. It calls `PrepareServers`
 * (and `PrepareAlwaysOn` for an AlwaysOn listener set) to build parallel per-server lists. Inside
 * one 15-minute `TransactionScope` it then calls `AddServerToRepository` for each server, inserts
 * missing wait types, calls `AddAlwaysOnConfiguration` and `AddAlwaysOnConfigs`, and finally
 * refreshes the cache. Each public method catches every exception, logs it and returns an Error
 * `HubActionResult` instead of throwing, so callers must check `ResultCode`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Communication
{
    public partial class Communication
    {
        /// <summary>
        /// Writes one prepared server into the cache. The machine is handled first because the
        /// server's `ParentId` comes from `machine.Id`. Failover cluster nodes insert only a
        /// cluster node row, with no server, database or server-level configs. Server, database and
        /// Azure machine configs are inserted as they are built. Device, query waits, AlwaysOn and
        /// deadlock configs are collected and bulk inserted at the end.
        /// </summary>
        public HubActionResult AddServerToRepository(MonitorServer server, MonitorMachine machine, MonitorGroup newGroup, MonitorServerClusterNodes serverNode,
            IEnumerable<MonitorDatabase> databases, IEnumerable<MonitorDevices> devices, bool isNewMachine, bool addAllApplicableMeasurements,
            bool addAllDatabases, List<MonitorAvailabilityDatabase> agDatabases)
        {
            try
            {
                // Only an exact `ClusterType.Failover` takes the cluster-node path; every other
                // `IsClustered` value is added as a standalone server.
                var isCluster = server.IsClustered == ClusterType.Failover;

                Logger.Info("Adding machine", machine.IP, machine.MachineName);
                // An existing machine keeps its stored machine, group and device rows; only a new
                // machine gets them inserted, and devices are skipped for failover clusters.
                if (isNewMachine)
                {
                    MonitorCache.Cache.Machines.InsertInto(machine);
                    AddGroups(new List<MonitorGroup> {newGroup});
                    if (!server.IsClustered.IsFailoverCluster())
                        MonitorCache.Cache.Devices.InsertInto(devices);
                }

                server.ParentId = machine.Id;
                server.ServerName = server.ServerName.ToUpper();
                server.Enabled = true;

                if (server.AuthenticationType != ServerAuthenticationType.NtAuth)
                    Logger.Info("Using {0} user:{1}", server.AuthenticationType.GetEnumDescription(), server.Username);

                // Stays empty on the cluster path, so the database config loop further down adds
                // nothing for cluster nodes.
                var enabledDbList = new List<MonitorDatabase>();
                if (isCluster)
                {
                    Logger.Info($"Adding server cluster node");
                    MonitorCache.Cache.ServerClusterNodes.InsertInto(serverNode);
                }
                else
                {
                    Logger.Info("Adding server {0}", server.ServerName);
                    MonitorCache.Cache.Servers.InsertInto(server);

                    Logger.Info($"Adding databases");
                    enabledDbList = MonitorDataManager.QueryDatabasesDifference(server, null, databases, true).ToList();
                    if (server.IsAzureSqlDatabase)
                    {                        
                        // For Azure SQL Database only the entry named like `DefaultDatabase` is
                        // kept; if none matches, no databases are inserted or configured.
                        enabledDbList = enabledDbList.Where(d => d.DatabaseName == server.DefaultDatabase).ToList();
                    }

                    // Set only when the entered server name equals `ExternalInfo`'s
                    // `MonitorServerName`; the database named `MonitorDatabaseName` on that server
                    // is then forced disabled.
                    var monitorDbName = ExternalInfo.Instance.MonitorServerName == server.UserEnteredServerFullName ? ExternalInfo.Instance.MonitorDatabaseName : null;

                    enabledDbList.ForEach(p =>
                    {
                        // Rules apply in order: monitor database disabled, then `addAllDatabases`
                        // enables all, then system databases or synchronized ones listed in
                        // `agDatabases` by name are enabled (`&&` binds before `||`). Databases
                        // matching no rule keep their current `Enabled` value. Example with
                        // `addAllDatabases` false: a synchronized "Sales" present in `agDatabases`
                        // is enabled, an unsynchronized "Sales" is left unchanged.
                        if (monitorDbName != null && p.DatabaseName == monitorDbName)
                            p.Enabled = false;
                        else if (addAllDatabases)
                            p.Enabled = true;
                        else if (p.IsSystemDatabase || p.Synchronized && agDatabases.Any(x => x.DatabaseName == p.DatabaseName))
                            p.Enabled = true;
                    });
                    MonitorCache.Cache.Databases.BulkInsert(enabledDbList);
                }

                var all = addAllApplicableMeasurements;
                // Collects configs that are bulk inserted together after all branches below have
                // run.
                var missingConfigs = new List<MonitorMeasurementConfig>();
                // Device configs are built for `machine.Id`; the failover cluster type is passed
                // only for failover clusters, otherwise the default `ClusterType`.
                if (!server.IsAzure)
                {
                    Logger.Info($"Adding device configuration");
                    missingConfigs.AddRange(
                        MonitorCache.Cache.GetMissingConfigForSource(
                            machine.Id,
                            MeasurementType.Device,
                            all,
                            false,
                            server.IsClustered.IsFailoverCluster() ? server.IsClustered : default(ClusterType),
                            devices));
                }

                // Server, query waits, AlwaysOn, deadlock, database and Azure machine configs all
                // belong to the server row, which a failover cluster node does not get.
                if (!isCluster)
                {
                    Logger.Info($"Adding server configuration");
                    MonitorCache.Cache.Configs.InsertInto(MonitorCache.Cache.GetMissingConfigForSource(
                        server.Id,
                        MeasurementType.SqlServer,
                        all,
                        false,
                        server.IsClustered
                        , default, false, server.IsAzureSqlDatabase));

                    Logger.Info($"Adding query waits configuration");
                    missingConfigs.AddRange(
                        MonitorCache.Cache.GetMissingConfigForSource(
                                    server.Id,
                                    MeasurementType.QueryWaits,
                                    all,
                                    false));
                    missingConfigs.AddRange(
                        MonitorCache.Cache.GetMissingConfigForSource(
                                    server.Id,
                                    MeasurementType.AlwaysOn,
                                    all,
                                    false));

                    Logger.Info($"Adding deadlocks configuration");
                    // Deadlock configs are added only when `CloudType` is None or AmazonRds.
                    if (server.CloudType == ServerCloudType.None 
                        || server.CloudType == ServerCloudType.AmazonRds)
                             missingConfigs.AddRange(MonitorCache.Cache.GetMissingConfigForSource(
                                                                      server.Id,
                                                                      MeasurementType.Deadlocks,
                                                                      all, false));

                    Logger.Info($"Adding server database configuration");
                    // Only databases enabled by the rules above get Database measurement configs.
                    foreach (var monitorDatabase in enabledDbList.Where(x => x.Enabled))
                    {
                        MonitorCache.Cache.Configs.InsertInto(MonitorCache.Cache.GetMissingConfigForSource(monitorDatabase.Id,
                            MeasurementType.Database,
                            all, false, server.IsClustered));
                    }

                    // Azure servers skip device configs above and get an `AzureMachine` config for
                    // the machine here instead.
                    if (server.IsAzure)
                    {
                        Logger.Info($"Adding Azure Machine configuration");
                        MonitorCache.Cache.Configs.InsertInto(MonitorCache.Cache.GetMissingConfigForSource(
                            machine.Id,
                            MeasurementType.AzureMachine,
                            all, false, server.IsClustered, null, false, true));
                    }
                }

                // For a cluster node this holds at most the device configs, and nothing at all
                // when the server is Azure.
                MonitorCache.Cache.Configs.BulkInsert(missingConfigs);

                Logger.Info($"Adding server succeed");
                return new HubActionResult(HubActionResultCode.OK);
            }
            catch (Exception ex)
            {
                // The exception, its stack trace and any inner exception are logged; the caller
                // receives only a generic Error result.
                Logger.Exception(ex);
                Logger.Error(ex.StackTrace);

                if (ex.InnerException != null)
                    Logger.Exception(ex.InnerException);

                return new HubActionResult(HubActionResultCode.Error, string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", "add new server to repository"));
            }
        }

        /// <summary>
        /// Inserts new AlwaysOn topology rows in this fixed order: WSFC clusters, nodes,
        /// availability groups, listeners, replicas, databases. Items whose Id is `Guid.Empty` are
        /// left out of every insert. The three update lists are applied unfiltered, each between
        /// the insert of its own kind and the next kind.
        /// </summary>
        public HubActionResult AddAlwaysOnConfiguration(List<MonitorWsfcNode> nodesForUpdate, List<MonitorAvailabilityReplica> replicasForUpdate,
            IEnumerable<MonitorAvailabilityGroup> groupsForUpdate, IEnumerable<MonitorWsfcCluster> clusters, IEnumerable<MonitorWsfcNode> clusterNodes,
            IEnumerable<MonitorAvailabilityGroup> availabilityGroups, IEnumerable<MonitorAvailabilityListener> listeners,
            List<MonitorAvailabilityReplica> replicas, List<MonitorAvailabilityDatabase> databases)
        {
            try
            {
                Logger.Info("Adding wsfc cluster");
                var newClusters = clusters.Where(x => x.Id != Guid.Empty);
                MonitorCache.Cache.WsfcClusters.InsertInto(newClusters);

                Logger.Info("Adding wsfc nodes");
                MonitorCache.Cache.WsfcNodes.InsertInto(clusterNodes.Where(x => x.Id != Guid.Empty));
                Logger.Info("Updating wsfc nodes");
                foreach (var node in nodesForUpdate)
                {
                    MonitorCache.Cache.WsfcNodes.Update(node);
                }

                Logger.Info("Adding availability groups");
                MonitorCache.Cache.AvailabilityGroups.InsertInto(availabilityGroups.Where(x => x.Id != Guid.Empty));
                Logger.Info("Updating availability groups");
                foreach (var group in groupsForUpdate)
                {
                    MonitorCache.Cache.AvailabilityGroups.Update(group);
                }

                Logger.Info("Adding availability listeners");
                MonitorCache.Cache.AvailabilityListeners.InsertInto(listeners.Where(x => x.Id != Guid.Empty));
                Logger.Info("Adding availability replicas");
                MonitorCache.Cache.AvailabilityReplicas.InsertInto(replicas.Where(x => x.Id != Guid.Empty));
                Logger.Info("Updating availability replicas");
                foreach (var replica in replicasForUpdate)
                {
                    MonitorCache.Cache.AvailabilityReplicas.Update(replica);
                }

                Logger.Info("Adding adding availability databases");
                MonitorCache.Cache.AvailabilityDatabases.InsertInto(databases.Where(x => x.Id != Guid.Empty));

                return new HubActionResult(HubActionResultCode.OK);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                Logger.Error(ex.StackTrace);

                if (ex.InnerException != null)
                    Logger.Exception(ex.InnerException);

                return new HubActionResult(HubActionResultCode.Error, string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", "add always on configuration to repository"));
            }
        }

        /// <summary>
        /// Adds a batch of servers as one unit. `isListener` together with AlwaysOn-clustered
        /// servers turns on AlwaysOn handling, and `agId` is passed on to `PrepareAlwaysOn`.
        /// </summary>
        public HubActionResult AddServers(List<MonitorServer> servers, bool addAllApplicableMeasurements,bool addAllDatabases = true,
            Guid? agId = null, bool isListener = false)
        {
            try
            {
                // Filled by `PrepareServers` through `ref` and later used to find missing wait
                // types.
                var localMachines = new List<string>();
                // These start empty so that, without AlwaysOn handling, the AlwaysOn steps below
                // receive empty collections.
                List<MonitorWsfcNode> nodesForUpdate = new List<MonitorWsfcNode>();
                List<MonitorAvailabilityReplica> replicasForUpdate = new List<MonitorAvailabilityReplica>();
                List<MonitorAvailabilityGroup> groupsForUpdate = new List<MonitorAvailabilityGroup>();
                IEnumerable<MonitorWsfcCluster> clusters = new List<MonitorWsfcCluster>();
                IEnumerable<MonitorWsfcNode> clustersNodes = new List<MonitorWsfcNode>();
                IEnumerable<MonitorAvailabilityGroup> availabilityGroups = new List<MonitorAvailabilityGroup>();
                IEnumerable<MonitorAvailabilityListener> listeners = new List<MonitorAvailabilityListener>();
                List<MonitorAvailabilityReplica> replicas = new List<MonitorAvailabilityReplica>();
                List<MonitorAvailabilityDatabase> databases = new List<MonitorAvailabilityDatabase>();
                // Requires both the listener flag and at least one server whose clustering is
                // AlwaysOn.
                var isAlwaysOnSet = isListener && servers.Any(x => x.IsClustered.IsAlwaysOnClustered());

                // The out lists are parallel to `monitorServers` and are read by position in the
                // loop below.
                var hubResult = PrepareServers(servers, isAlwaysOnSet, out var monitorServers, out var monitorDatabases, out var monitorIndexes, out var machines, out var groups, out var clusterNodes, out var monitorDevices, ref localMachines, out var newMachines);
                if (hubResult.ResultCode == HubActionResultCode.OK && isAlwaysOnSet)
                {
                    // Failover cluster servers are excluded from AlwaysOn preparation.
                    hubResult = PrepareAlwaysOn(agId, servers.Where(x => x.IsClustered != ClusterType.Failover).ToList(), machines, out nodesForUpdate, out replicasForUpdate,
                        out groupsForUpdate, out clusters, out clustersNodes, out availabilityGroups, out listeners, out replicas, out databases);
                }
                // A failed preparation returns before the transaction opens, so nothing has been
                // written.
                if (hubResult.ResultCode != HubActionResultCode.OK)
                {
                    return hubResult;
                }

                // Writes that enlist in this ambient transaction roll back unless `Complete` is
                // reached; the scope times out after 15 minutes.
                using (var transactionScope = new TransactionScope(TransactionScopeOption.Required, new TimeSpan(0, 15, 0)))
                {
                    Logger.Info($"Adding servers in transaction scope");
                    foreach (var monitorServer in monitorServers)
                    {
                        // Position selects the matching machine, group, cluster node, databases,
                        // devices and new-machine flag from the parallel lists.
                        var position = monitorServers.IndexOf(monitorServer);
                        // Failover clusters outside an AlwaysOn set always use true; other servers
                        // use the caller's `addAllDatabases`.
                        var allDb = !isAlwaysOnSet && monitorServer.IsClustered == ClusterType.Failover ? true : addAllDatabases;

                        hubResult = AddServerToRepository(monitorServer, machines[position], groups[position], clusterNodes[position],
                            monitorDatabases[position], monitorDevices[position], newMachines[position], addAllApplicableMeasurements,
                            allDb, databases);
                        if (hubResult.ResultCode != HubActionResultCode.OK)
                        {
                            // Disposing without `Complete` rolls back everything written so far in
                            // this scope.
                            transactionScope.Dispose();
                            return hubResult;
                        }
                    }
                    Logger.Info($"Adding missing wait types");
                    // Each distinct local machine is checked once.
                    var missingWaitTypes = GetMissingWaitTypes(localMachines.Distinct());
                    MonitorCache.Cache.WaitTypes.BulkInsert(missingWaitTypes);

                    if (isAlwaysOnSet)
                    {
                        hubResult = AddAlwaysOnConfiguration(nodesForUpdate, replicasForUpdate, groupsForUpdate, clusters, clustersNodes,
                            availabilityGroups, listeners, replicas, databases);
                    }
                    // After the loop `hubResult` is OK, so this check only reacts to
                    // `AddAlwaysOnConfiguration`.
                    if (hubResult.ResultCode != HubActionResultCode.OK)
                    {
                        transactionScope.Dispose();
                        return hubResult;
                    }

                    // New and updated replicas are merged so `AddAlwaysOnConfigs` covers both;
                    // without AlwaysOn handling both lists are empty.
                    replicas.AddRange(replicasForUpdate);
                    hubResult = AddAlwaysOnConfigs(replicas, databases, addAllApplicableMeasurements);
                    if (hubResult.ResultCode != HubActionResultCode.OK)
                    {
                        transactionScope.Dispose();
                        return hubResult;
                    }
                    // Commits when the using block disposes the scope.
                    transactionScope.Complete();
                    Logger.Info($"Transaction scope complete");
                }
                // Runs only after a committed transaction; early returns skip the refresh.
                RefreshCache(Dirty.All);
                hubResult = new HubActionResult(HubActionResultCode.OK);

                return hubResult;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                Logger.Error(ex.StackTrace);

                if (ex.InnerException != null)
                    Logger.Exception(ex.InnerException);

                return new HubActionResult(HubActionResultCode.Error, string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", "add new server"));
            }
        }
    }
}
