/*
 * Builds a snapshot of AlwaysOn topology for a dashboard: failover clusters, their nodes,
 * availability groups, and each group's listeners, replicas and replica databases. The constructor
 * fetches each collection through Communication.Invoke and maps each record into a data object,
 * using enum casts and fallbacks for absent live values. It then links listeners and replicas to
 * groups by GroupId, and databases to replicas by ReplicaId. A group id narrows the groups,
 * clusters and nodes to that group's cluster, while null keeps all groups but no clusters or
 * nodes. UpdateMembersStatus later refreshes node and group status in place on the filled lists.
 */
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Monitor.Wpf.ViewModels.Dashboard.AlwaysOnData
{
    using Communication = SelsaRen.Monitor.Communication.Communication;

    /// <summary>
    /// Base class for AlwaysOn Dashboard View display.
    /// Contains all relevant clusters, nodes and availability groups data.
    /// </summary>
    public class AlwaysOnView : NotifyPropertyChanged
    {
        /// <summary>
        /// All data is loaded synchronously here: one fetch per collection plus one config fetch
        /// per replica.
        /// </summary>
        public AlwaysOnView(Guid? agId)
        {
            InitAlwaysOnView(agId);
        }

        /// <summary>
        /// Initializes the dashboard view.
        /// </summary>
        private void InitAlwaysOnView(Guid? agId)
        {
            // Groups are built first because they yield the cluster id that InitClustersData and
            // InitClusterNodes filter by. Listeners and replicas are fetched unfiltered and reach
            // the view only through a group with a matching GroupId.
            Guid? wsfcCluster;
            List<AvailabilityGroupsData> groups = InitiAvailabilityGroupsData(agId, out wsfcCluster);
            List<WsfcClustersData> clusters = InitClustersData(wsfcCluster);
            List<WsfcNodesData> nodes = InitClusterNodes(wsfcCluster);
            List<AvailabilityListenersData> listeners = InitiAvailabilityListenersData();
            List<AvailabilityReplicasData> replicas = InitiAvailabilityReplicasData();
            List<AvailabilityDatabasesData> databases = InitiAvailabilityDatabasesData();

            foreach (var group in groups)
            {
                group.Listeners = listeners.Where(x => x.AvailabilityGroupId == group.GroupId).ToList();
                group.Replicas = replicas.Where(x => x.AvailabilityGroupId == group.GroupId).ToList();
            }

            // Replica objects are classes shared by reference, so databases attached here also
            // appear under the group.Replicas lists set above. The loop covers every replica,
            // including ones no shown group holds.
            foreach (var replica in replicas)
            {
                replica.Databases = databases.Where(x => x.ReplicaId == replica.ReplicaId).ToList();
            }

            // ToList copies each list, so the public properties hold lists separate from the
            // locals.
            WsfcClusters = clusters.ToList();
            WsfcNodes = nodes.ToList();
            AvailabilityGroups = groups.ToList();
        }

        /// <summary>
        /// Helper method, returns a list of WsfcClustersData
        /// </summary>
        private List<WsfcClustersData> InitClustersData(Guid? wsfcCluster)
        {
            List<WsfcClustersData> data = new List<WsfcClustersData>();
            // A null cluster id matches nothing, so with no agId the cluster list stays empty; a
            // non-null id keeps only the matching cluster.
            foreach (MonitorWsfcCluster c in Communication.Invoke.GetAllWsfcClusters().Where(x => wsfcCluster != null && x.Id == wsfcCluster))
            {
                data.Add(new WsfcClustersData()
                {
                    Id = c.Id,
                    Name = c.Name,
                    QuorumType = (QuorumType)c.QuorumType,
                    QuorumState = (QuorumState)c.QuorumState
                });
            }
            return data;
        }

        /// <summary>
        /// Helper method, returns a list of WsfcNodesData
        /// </summary>
        private List<WsfcNodesData> InitClusterNodes(Guid? wsfcCluster)
        {
            List<WsfcNodesData> data = new List<WsfcNodesData>();
            // Keeps the nodes whose WsfcClusterParent equals the chosen cluster; with no cluster
            // id the list is empty.
            foreach (MonitorWsfcNode n in Communication.Invoke.GetAllWsfcNodes().Where(x => wsfcCluster != null && x.WsfcClusterParent == wsfcCluster))
            {
                data.Add(new WsfcNodesData()
                {
                    Id = n.Id,
                    ParentId = n.ParentId,
                    WsfcClusterParent = n.WsfcClusterParent,
                    ClusterName = n.ClusterName,
                    Name = n.Name,
                    Type = (ClusterMemberType)n.Type,
                    State = (ServerAvailability)n.State
                });
            }
            return data;
        }

        /// <summary>
        /// Helper method, returns a list of AvailabilityGroupData
        /// </summary>
        private List<AvailabilityGroupsData> InitiAvailabilityGroupsData(Guid? agId, out Guid? wsfcCluster)
        {
            List<AvailabilityGroupsData> data = new List<AvailabilityGroupsData>();

            IEnumerable<MonitorAvailabilityGroup> groups = Communication.Invoke.GetAllAvailabilityGroups();
            // Without agId the cluster stays null and every group is kept.
            wsfcCluster = null;
            if (agId != null)
            {
                // Finds the cluster owning the first group with agId, then keeps every group in
                // that cluster, so sibling groups are shown too. For example, with groups A and B
                // in cluster C and D in cluster E, agId A yields A and B with wsfcCluster C.
                Guid clusterId = groups.Where(x => x.GroupId == agId).Select(x => x.WsfcClusterParent).FirstOrDefault();
                wsfcCluster = clusterId;
                groups = wsfcCluster != null ? groups.Where(x => x.WsfcClusterParent == clusterId) : groups;
            }

            foreach (MonitorAvailabilityGroup g in groups)
            {
                data.Add(new AvailabilityGroupsData()
                {
                    Id = g.Id,
                    GroupId = g.GroupId,
                    WsfcClusterParent = g.WsfcClusterParent,
                    Enabled = g.Enabled,
                    Name = g.Name,
                    BackupPreference = (BackupPreference)g.BackupPreference
                });
            }
            return data;
        }

        /// <summary>
        /// Helper method, returns a list of AvailabilityListenerData
        /// </summary>
        private List<AvailabilityListenersData> InitiAvailabilityListenersData()
        {
            List<AvailabilityListenersData> data = new List<AvailabilityListenersData>();
            var listeners = Communication.Invoke.GetAllAvailabilityListeners();
            foreach (MonitorAvailabilityListener l in listeners)
            {
                data.Add(new AvailabilityListenersData()
                {
                    Id = l.Id,
                    ListenerId = l.ListenerId,
                    AvailabilityGroupId = l.AvailabilityGroupId,
                    DnsName = l.DnsName,
                    IpAddress = l.IpAddress,
                    Port = l.Port
                });
            }
            return data;
        }

        /// <summary>
        /// Helper method, returns a list of AvailabilityReplicasData
        /// </summary>
        private List<AvailabilityReplicasData> InitiAvailabilityReplicasData()
        {
            List<AvailabilityReplicasData> data = new List<AvailabilityReplicasData>();
            // Each replica below triggers its own GetReplicaConfigs call, which costs one extra
            // fetch per replica.
            var replicas = Communication.Invoke.GetAvailabilityReplicasEx();
            foreach (AvailabilityReplicaEx r in replicas)
            {
                // The live state fields may be null. A present value is converted to int and cast
                // to its enum, while an absent one is replaced by a cast of the fixed value 1000.
                // A missing SendsToReplica becomes 0.
                data.Add(new AvailabilityReplicasData()
                {
                    Id = r.Replica.Id,
                    ParentId = r.Replica.ParentId,
                    ReplicaId = r.Replica.ReplicaId,
                    ParentNodeId = r.Replica.ParentNodeId,
                    AvailabilityGroupId = r.Replica.AvailabilityGroupId,
                    Instance = r.Replica.Instance,
                    Enabled = r.Replica.Enabled,
                    Configs = GetReplicaConfigs(r.Replica.Id),
                    Role = r.Role != null ? (ReplicaRole)Convert.ToInt32(r.Role.Value) : (ReplicaRole)1000,
                    OperationalState = r.OpsState != null ? (ReplicaOperationalState)Convert.ToInt32(r.OpsState.Value) : (ReplicaOperationalState)1000,
                    ConnectedState = r.Connected != null ? (ReplicaConnectedState)Convert.ToInt32(r.Connected.Value) : (ReplicaConnectedState)1000,
                    RecoveryHealth = r.RecoveryHealth != null ? (ReplicaRecoveryHealth)Convert.ToInt32(r.RecoveryHealth.Value) : (ReplicaRecoveryHealth)1000,
                    SynchronizationHealth = r.SyncHealth != null ? (ReplicaSynchronizationHealth)Convert.ToInt32(r.SyncHealth.Value) : (ReplicaSynchronizationHealth)1000,
                    SendsToReplica = r.SendsToReplica != null ? r.SendsToReplica.Value.Value : 0
                });
            }
            return data;
        }

        /// <summary>
        /// Helper method, returns a list of AvailabilityDatabasesData
        /// </summary>
        private List<AvailabilityDatabasesData> InitiAvailabilityDatabasesData()
        {
            List<AvailabilityDatabasesData> data = new List<AvailabilityDatabasesData>();
            var databases = Communication.Invoke.GetAvailabilityDatabasesEx();
            foreach (AvailabilityDatabaseEx d in databases)
            {
                // State falls back to 0, the sync fields fall back to 1000, and absent queue sizes
                // become 0. Each alert level is High if any High alert exists, else Medium if any
                // Medium alert exists, else None. For example, alerts [Medium, Low] give Medium
                // and [Low] gives None. The alert collections are read with Any, so they must not
                // be null.
                data.Add(new AvailabilityDatabasesData()
                {
                    Id = d.Database.Id,
                    ParentId = d.Database.ParentId,
                    DatabaseId = d.Database.DatabaseId,
                    DatabaseGroupId = d.Database.DatabaseGroupId,
                    AvailabilityGroupId = d.Database.AvailabilityGroupId,
                    ReplicaId = d.Database.ReplicaId,
                    DatabaseName = d.Database.DatabaseName,
                    State = d.State != null ? (DatabaseStatus)Convert.ToInt32(d.State.Value) : 0,
                    SynchronizationState = d.SyncState != null ? (DatabaseSynchronizationState)Convert.ToInt32(d.SyncState.Value) : (DatabaseSynchronizationState)1000,
                    SynchronizationHealth = d.SyncHealth != null ? (DatabaseSynchronizationHealth)Convert.ToInt32(d.SyncHealth.Value) : (DatabaseSynchronizationHealth)1000,
                    RecoveryQueue = d.RecoveryQueue != null ? d.RecoveryQueue.Value : 0,
                    LogSendQueue = d.LogSendQueue != null ? d.LogSendQueue.Value : 0,
                    RecoveryQueueAlert = d.RecoveryQueueAlerts.Any(x => x.Severity == AlertSeverity.High) ? AlertSeverity.High: d.RecoveryQueueAlerts.Any(x => x.Severity == AlertSeverity.Medium) ? AlertSeverity.Medium: AlertSeverity.None,
                    LogSendQueueAlert = d.LogSendQueueAlerts.Any(x => x.Severity == AlertSeverity.High) ? AlertSeverity.High: d.LogSendQueueAlerts.Any(x => x.Severity == AlertSeverity.Medium) ? AlertSeverity.Medium: AlertSeverity.None,
                });
            }
            return data;
        }

        /// <summary>
        /// Updates quorum votes and state property for WsfcNodes, failure condition and health check timeout for availability groups
        /// </summary>
        /// <param name="servers"></param>
        public void UpdateMembersStatus(List<MonitorServer> servers)
        {
            // Requires WsfcNodes and AvailabilityGroups to be filled, which the constructor does.
            // Fresh info is fetched once for the given servers and written onto the existing
            // objects rather than rebuilding the lists.
            IEnumerable<MonitorWsfcNode> wsfcNodes = Communication.Invoke.GetWsfcNodesInfo(servers);
            IEnumerable<MonitorAvailabilityGroup> groups = Communication.Invoke.GetAvailabilityGroupsInfo(servers);
            IEnumerable<MonitorAvailabilityListener> listeners = Communication.Invoke.GetAgListeners(servers);

            WsfcNodes.ForEach(x => 
            {
                // Nodes match on both Name and ClusterName. With no match, QuorumVotes drops to 0
                // while State keeps its old value. State is replaced only when a match exists and
                // its Type is greater than 0.
                var newState = wsfcNodes.FirstOrDefault(y => y.Name == x.Name && y.ClusterName == x.ClusterName);
                x.QuorumVotes = newState?.QuorumVotes ?? 0;
                if (newState != null && newState.Type > 0)
                {
                    x.State = (ServerAvailability)newState.State;
                }
            });

            AvailabilityGroups.ForEach(x => 
            {
                // A group with no fresh match gets 0 for both its failure condition level and its
                // health check timeout.
                var group = groups.FirstOrDefault(y => y.GroupId == x.GroupId);
                x.FailureConditionLevel = group?.FailureConditionLevel ?? 0;
                x.HealthCheckTimeout = group?.HealthCheckTimeout ?? 0;
                // listeners is re-enumerated by ToList for each group, and each group receives the
                // full listener list, not only its own.
                x.UpdateListenersStatus(listeners.ToList());
            });
        }

        /// <summary>
        /// Groups a replica's panel config entries by MeasurementId and returns one list of entry
        /// Ids per measurement, in order of first appearance. For example, entries (1, m1), (2,
        /// m2), (3, m1) give [[1, 3], [2]]. On any exception the error is logged and the configs
        /// collected so far are returned, which is an empty list when the fetch itself fails.
        /// </summary>
        private List<List<Guid>> GetReplicaConfigs(Guid replicaId)
        {
            List<List<Guid>> configs = new List<List<Guid>>();
            try
            {
                foreach (var list in Communication.Invoke.GetAlwaysOnPanelConfigs(replicaId).ToList().GroupBy(x => x.MeasurementId))
                {
                    configs.Add(new List<Guid>(list.Select(x => x.Id)));
                }
                return configs;
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error("Error while getting config ids for panel charts: {0}", ex.Message);
                return configs;
            }
        }

        /// <summary>
        /// Set by the constructor; UpdateMembersStatus changes the nodes and groups inside these
        /// lists in place.
        /// </summary>
        public List<WsfcClustersData> WsfcClusters { get; set; }
        public List<WsfcNodesData> WsfcNodes { get; set; }
        public List<AvailabilityGroupsData> AvailabilityGroups { get; set; }
    }
}
