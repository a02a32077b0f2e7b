/*
 * Removes monitored objects (databases, groups, maintenance periods, alerts, Always On items and
 * whole servers with their machines) from the monitor cache and store, and adds monitoring configs
 * for Always On replicas and databases. It also reports which cloud platform a server runs on and
 * whether the repository is available. Most public methods catch every exception and turn it into
 * a HubActionResult code and message instead of throwing. Deletions are followed by RefreshCache
 * with Dirty flags for the object kinds that may have changed. DeleteServerSingle and
 * DeleteAlwaysOn also return the ids of the sources they removed.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using static SelsaRen.Monitor.Crd.Api.MonitorCache;

namespace SelsaRen.Monitor.Communication
{
    public partial class Communication
    {
        /// <summary>
        /// Creates configs only for replicas that have an id, are enabled and are linked to a
        /// parent, and for every availability database that has an id. All new configs get the same
        /// enabled flag. Any exception is logged with its stack trace and first inner exception,
        /// and is returned as an Exception result.
        /// </summary>
        private HubActionResult AddAlwaysOnConfigs(List<
            MonitorAvailabilityReplica> availabilityReplicas,
            List<MonitorAvailabilityDatabase> availabilityDatabases, bool enabled)
        {
            try
            {
                Logger.Info("Adding availability replicas configuration");

                // The filtered replicas are copied with ToList before the loop inserts configs
                // into the cache.
                foreach (MonitorAvailabilityReplica replica in availabilityReplicas.Where(x => x.Id != Guid.Empty && x.Enabled).ToList())
                {
                    Guid parentId = replica.ParentId;

                    // A replica whose parent link was cleared, for example by DeleteServerSingle,
                    // gets no config.
                    if (parentId != Guid.Empty)
                    {
                        Cache.Configs.InsertInto(Cache.GetMissingConfigForSource(replica.Id,
                                                                      MeasurementType.AvailabilityReplica,
                                                                      enabled));
                    }
                }

                Logger.Info("Adding availability database configuration");

                foreach (MonitorAvailabilityDatabase database in availabilityDatabases.Where(x => x.Id != Guid.Empty).ToList())
                {
                    Cache.Configs.InsertInto(Cache.GetMissingConfigForSource(database.Id,
                                                                  MeasurementType.AvailabilityDatabase,
                                                                  enabled));
                }

                return new HubActionResult(HubActionResultCode.Success);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                Logger.Error(ex.StackTrace);

                if (ex.InnerException != null)
                {
                    Logger.Exception(ex.InnerException);
                }

                return new HubActionResult(HubActionResultCode.Exception,
                    $"There was an unexpected error when trying to {"add always on configs"}. Please consult application log for details.");
            }
        }

        /// <summary>
        /// Opens a connection and maps the engine edition number to a cloud type. Edition 5 maps to
        /// AzureSqlDatabase, 6 to AzureSqlDataWarehouse and 8 to AzureManagedInstance. For any
        /// other edition the server is checked for Amazon RDS. A connection failure or query
        /// failure is logged and reported as Unknown, the same result as an unrecognised server.
        /// </summary>
        public ServerCloudType GetCloudType(MonitorServer server)
        {
            try
            {
                using (var connection = SharedHelpers.GetOpenServerConnection(server, null, false, 0, true))
                {
                    switch (MonitorDataManager.QueryEngineEdition(connection))
                    {
                        case 5: return ServerCloudType.AzureSqlDatabase;
                        case 6: return ServerCloudType.AzureSqlDataWarehouse;
                        case 8: return ServerCloudType.AzureManagedInstance;
                        default:
                            if (MonitorDataManager.QueryIsAmazonRdsInstance(connection))
                            {
                                return ServerCloudType.AmazonRds;
                            }
                            return ServerCloudType.Unknown;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting server cloud type: {0}", ex.Message);
                return ServerCloudType.Unknown;
            }

        }

        public bool CheckRepositoryState() => SharedHelpers.RepositoryAvaiable;

        /// <summary>
        /// Checks for the database in the cache before deleting, so an unknown id returns NotFound
        /// without touching anything. Unlike the other handlers, the catch block here returns a
        /// message that points to the log but writes nothing to the log.
        /// </summary>
        public HubActionResult DeleteDatabase(Guid databaseId)
        {
            try
            {
                if (Cache.Databases.GetById(databaseId) == null)
                {
                    return new HubActionResult(HubActionResultCode.NotFound, $"Database {databaseId} doesn't exists in the system.");
                }

                DeleteSource(databaseId);

                // Table, index, device, statistics and space data is refreshed along with
                // databases, because deleting the database source can affect those cached views.
                RefreshCache(Dirty.Databases
                    | Dirty.Tables
                    | Dirty.Indexes
                    | Dirty.Devices
                    | Dirty.Statistics
                    | Dirty.SpaceInfo);

                return new HubActionResult(HubActionResultCode.Success);
            }
            catch (Exception)
            {
                return new HubActionResult(HubActionResultCode.Exception,
                    $"There was an unexpected error when trying to {"delete a database"}. Please consult application log for details.");
            }
        }

        /// <summary>
        /// Delete group
        /// </summary>
        /// <param name="groups">Groups to delete</param>
        public HubActionResult DeleteGroups(IEnumerable<MonitorGroup> groups)
        {
            // The config deletions and the group deletion share one TransactionScope. If any step
            // throws before Complete, the scope is disposed without committing, so resources
            // enlisted in it roll back together.
            try
            {
                using (var ts = new TransactionScope())
                {
                    // groups is enumerated twice, here and again by Groups.Delete, so it should be
                    // a collection that yields the same items each time.
                    foreach (MonitorGroup group in groups)
                    {
                        Cache.Configs.Delete(Cache.Configs.GetAllBySourceId(group.Id));
                    }

                    Cache.Groups.Delete(groups);
                    ts.Complete();
                }

                // The refresh runs after the scope is disposed, so it is outside the transaction.
                RefreshCache(Dirty.Databases
                    | Dirty.Tables
                    | Dirty.Indexes
                    | Dirty.Devices
                    | Dirty.Statistics
                    | Dirty.SpaceInfo);

                return new HubActionResult(HubActionResultCode.Success);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem when trying to remove group: {0}", ex.Message);
                return new HubActionResult(HubActionResultCode.Exception,
                    $"There was an unexpected error when trying to {"remove group"}. Please consult application log for details.");
            }
        }

        /// <summary>
        /// Delete Maintenance Period
        /// </summary>
        /// <param name="maintenancePeriodId">Id of the maintenance period to delete</param>
        public HubActionResult DeleteMaintenancePeriod(Guid maintenancePeriodId)
        {
            try
            {
                // The period is loaded first so that a missing id gives NotFound and its name and
                // source can still be logged after the delete.
                MonitorMaintenancePeriod maintanancePeriod = Cache.Maintanance.GetById(maintenancePeriodId);

                if (maintanancePeriod == null)
                {
                    return new HubActionResult(HubActionResultCode.NotFound,
                        $"Maintenance period doesn't exist in the database.");
                }

                Cache.Maintanance.Delete(maintanancePeriod.Id);

                Logger.Info("Maintenance period {0} with id ({1}) for server {2} is removed.",
                    maintanancePeriod.MaintenancePeriodName,
                    maintanancePeriod.Id,
                    maintanancePeriod.SourceId);

                RefreshCache(Dirty.MaintenancePeriods);

                return new HubActionResult(HubActionResultCode.Success);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem deleting maintenance period in MaintenancePeriod hub: {0}", ex.Message);
                Logger.Exception(ex);
                return new HubActionResult(HubActionResultCode.Exception,
                    $"There was an unexpected error when trying to delete a maintenance period {maintenancePeriodId}. Please consult application log for details.");
            }
        }

        /// <summary>
        /// Returns whatever the data manager reports. Any exception is swallowed and turned into
        /// false, with nothing logged.
        /// </summary>
        public bool DeleteSelectedAlerts(List<MonitorAlertView> alerts)
        {
            try
            {
                return MonitorDataManager.DeleteSelectedAlerts(alerts);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the Always On sources that belong to the group's availability group and returns
        /// the ids of the sources it touched. isEmpty is true when no cached replica carries the
        /// group's availability group id. In that case replicas are deleted outright, every replica
        /// outside the group is deleted too, and the whole cached Always On topology is disabled.
        /// When isEmpty is false, replicas in the group lose their alerts and configs but are only
        /// disabled.
        /// </summary>
        private IEnumerable<Guid> DeleteAlwaysOn(MonitorGroup group)
        {
            var guids = new List<Guid>();

            ICollection<MonitorAvailabilityReplica> replicas = Cache.AvailabilityReplicas.Values;

            var isEmpty = replicas.Count(x => x.AvailabilityGroupId == group?.AvailabilityGroupId) == 0;

            // A null group is matched as Guid.Empty from here on, and Guid.Empty skips the
            // availability group disable step below.
            Guid? groupId = group != null ? group.AvailabilityGroupId : Guid.Empty;

            if (groupId != Guid.Empty)
            {
                // Only the first availability group whose parent id matches is disabled, and it is
                // kept rather than deleted.
                MonitorAvailabilityGroup availabilitygroup = Cache.AvailabilityGroups.Values
                                                      .FirstOrDefault(x => x.ParentAvailabilityGroupId == groupId);

                if (availabilitygroup != null)
                {
                    availabilitygroup.Enabled = false;
                    Cache.AvailabilityGroups.Update(availabilitygroup);
                }
            }

            // Delete availability databases
            foreach (MonitorAvailabilityDatabase availabilityDatabase in Cache.AvailabilityDatabases.Values.Where(x => x.AvailabilityGroupId == groupId).ToList())
            {
                MonitorDataManager.DeleteAlertsBySource(availabilityDatabase.Id);
                Cache.Configs.Delete(Cache.Configs.GetAllBySourceId(availabilityDatabase.Id));
                Cache.AvailabilityDatabases.Delete(availabilityDatabase);
                guids.Add(availabilityDatabase.Id);
            }

            // Delete availability replicas
            foreach (MonitorAvailabilityReplica replica in replicas)
            {
                if (replica.AvailabilityGroupId == groupId)
                {
                    MonitorDataManager.DeleteAlertsBySource(replica.Id);
                    Cache.Configs.Delete(Cache.Configs.GetAllBySourceId(replica.Id));
                    guids.Add(replica.Id);

                    if (!isEmpty)
                    {
                        replica.Enabled = false;
                        Cache.AvailabilityReplicas.Update(replica);
                    }
                    else
                    {
                        Cache.AvailabilityReplicas.Delete(replica);
                    }
                }
                else
                {
                    if(isEmpty)
                    {
                        Cache.AvailabilityReplicas.Delete(replica);
                        guids.Add(replica.Id);
                    }
                }
            }

            if (isEmpty)
            {
                // Handle availability listenrs, groups, wsfc nodes & clusters if there are no more dependent availability replicas
                ICollection<MonitorAvailabilityListener> listeners = Cache.AvailabilityListeners.Values;
                ICollection<MonitorAvailabilityGroup> availabilityGroups = Cache.AvailabilityGroups.Values;
                ICollection<MonitorWsfcNode> nodes = Cache.WsfcNodes.Values;
                ICollection<MonitorWsfcCluster> clusters = Cache.WsfcClusters.Values;
                // Every cached listener, availability group, WSFC node and cluster is set to
                // disabled, not just those tied to this group.
                listeners.Foreach(x => x.Enabled = false);
                availabilityGroups.Foreach(x => x.Enabled = false);
                nodes.Foreach(n => n.Enabled = false);
                clusters.Foreach(c => c.Enabled = false);
            }

            // WSFC nodes and clusters are not among the refreshed flags.
            RefreshCache(Dirty.AvailabilityDatabase |
                         Dirty.AvailabilityListeners |
                         Dirty.AvailabilityGroup |
                         Dirty.AvailabilityReplica);

            return guids;
        }

        /// <summary>
        /// Removes a server and everything below it, and returns the ids of every source passed to
        /// DeleteSource. Child objects are handled before their parents, in this order: replicas
        /// are detached, then indexes, databases, baseline configs, index settings and the server
        /// are removed. If the parent machine has no other server, or the server is a failover
        /// cluster member, the machine side is cleared too.
        /// </summary>
        public IEnumerable<Guid> DeleteServerSingle(MonitorServer server)
        {
            var guids = new List<Guid>();
            // Unlink relations in availability replicas
            foreach (MonitorAvailabilityReplica replica in Cache.AvailabilityReplicas.GetAllByParent(server.Id).ToList())
            {
                // Replicas are detached rather than deleted, so Always On data outlives the
                // server.
                replica.ParentId = Guid.Empty;
                Cache.AvailabilityReplicas.Update(replica);
            }

            // Delete databases and indexes
            foreach(MonitorDatabase database in Cache.Databases.GetAllByParent(server.Id).ToList())
            {
                // Each index is deleted before the database that contains it.
                foreach(MonitorIndex index in Cache.Indexes.GetAllByParent(database.Id).ToList())
                {
                    DeleteSource(index.Id);
                    guids.Add(index.Id);
                }
                DeleteSource(database.Id);
                guids.Add(database.Id);
            }

            // Delete baseline configs for server and it's parent machine
            List<MonitorBaselineConfig> baselineConfigs = GetBaselineConfigsForServer(server.Id).ToList();

            // if last server on machine, add machine baseline config for removal
            if (Cache.Servers
                .GetAllByParent(server.ParentId).Count() == 1)
            {
                baselineConfigs.AddRange(GetBaselineConfigsForServer(server.ParentId));
            }

            foreach(MonitorBaselineConfig baselineConfig in baselineConfigs)
            {
                Cache.BaselineConfigs.Delete(baselineConfig.Id);
            }

            // Delete index settings
            MonitorIndexSettings indexSettings = GetIndexSettingsForServer(server.Id);
            if(indexSettings != null)
            {
                Cache.IndexSettings.Delete(indexSettings.Id);
            }

            // Delete Server
            DeleteSource(server.Id);
            guids.Add(server.Id);

            // If it's last server in the cluster node, then cascade delete all the machine child nodes
            if (Cache.Servers.GetAllByParent(server.ParentId).Count() == 1 || SharedHelpers.IsFailoverCluster(server.IsClustered))
            {
                var wsfcNodes = new List<MonitorWsfcNode>();
                var devices = new List<MonitorDevices>();
                MonitorMachine parentMachine = Cache.Machines.GetById(server.ParentId);


                // The parent machine always heads the list, so its WSFC nodes and devices are
                // gathered along with those of any cluster nodes.
                var nodes = new List<MonitorMachine>() { parentMachine };
                // If the machine is member of failover cluster (Layer 3), then first find all cluster nodes and delete them after the instance.
                if (SharedHelpers.IsFailoverCluster(server.IsClustered))
                {
                    List<MonitorMachine> clusterNodes =
                        SharedHelpers.GetAllClusterNodesByServer(server.Id).ToList();

                    // Only the links between this server and its own cluster nodes are removed.
                    // Links held by other servers stay.
                    IEnumerable<MonitorServerClusterNodes> toDelete = Cache.ServerClusterNodes.Values.Where(i =>
                        i.ServerId == server.Id &&
                        clusterNodes.Select(n => n.Id)
                            .Contains(i.MachineId));

                    Cache.ServerClusterNodes.Delete(toDelete);
                    nodes.AddRange(clusterNodes);
                }

                foreach (MonitorMachine machine in nodes)
                {
                    wsfcNodes.AddRange(Cache.WsfcNodes.GetAllByParent(machine.Id).ToList());
                    devices.AddRange(Cache.Devices.GetAllByParent(machine.Id).ToList());
                }

                // Unlink cluster nodes
                foreach(MonitorWsfcNode wsfcNode in wsfcNodes)
                {
                    // WSFC nodes are detached, not deleted, before their machines go away.
                    wsfcNode.ParentId = Guid.Empty;
                    Cache.WsfcNodes.Update(wsfcNode);
                }

                // Delete devices
                foreach (MonitorDevices device in devices)
                {
                    // Devices are deleted before the machines that own them.
                    DeleteSource(device.Id);
                    guids.Add(device.Id);
                }

                // Delete machine, then cluster nodes
                DeleteSource(server.ParentId);
                guids.Add(server.ParentId);

                foreach (MonitorMachine node in nodes)
                {
                    DeleteSource(node.Id);
                    guids.Add(node.Id);
                }
            }

            return guids;
        }
    }
}
