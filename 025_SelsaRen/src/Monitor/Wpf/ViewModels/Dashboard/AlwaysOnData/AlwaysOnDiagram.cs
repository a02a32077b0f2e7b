using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Wpf.ViewModels.Dashboard.AlwaysOnData
{
    using Communication = SelsaRen.Monitor.Communication.Communication;

    /// <summary>
    /// All data is loaded once in the constructor. A later refresh needs a new instance.
    /// </summary>
    public class AlwaysOnDiagram
    {
        #region Constructor
        /// <summary>
        /// Constructor that builds the AlwaysOn diagram data for the given availability group
        /// </summary>
        /// <param name="agId">Id from the selected availability group</param>
        public AlwaysOnDiagram(Guid? agId)
        {
            // Passing null loads every availability group but no cluster or nodes, because the
            // cluster id stays unset.
            InitAlwaysOnDiagramData(agId);
        }

        #endregion

        #region Public Members

        public List<MonitorWsfcCluster> WsfcClusters { get; set; }

        public List<MonitorWsfcNode> WsfcNodes { get; set; }

        /// <summary>
        /// Replica config of AG and SQL Server instance
        /// </summary>
        public List<AvailabilityGroupsData> AvailabilityGroups { get; set; }

        #endregion

        #region Private Methods

        private void InitAlwaysOnDiagramData(Guid? agId)
        {
            Guid? wsfcCluster;

            // This must run first, since it sets the cluster id that the two calls below filter
            // on.
            var availabilityGroupsList = InitiAvailabilityGroupsData(agId, out wsfcCluster);
            WsfcClusters = InitClustersData(wsfcCluster);
            WsfcNodes = InitClusterNodes(wsfcCluster);
            // Every listener and replica is loaded and then matched to groups in memory; rows that
            // belong to no loaded group are dropped.
            var availabilityListenersList = InitiAvailabilityListenersData();
            var availabilityReplicasList = InitiAvailabilityReplicasData();

            foreach (var group in availabilityGroupsList)
            {
                group.Listeners = availabilityListenersList.Where(x => x.AvailabilityGroupId == group.GroupId).ToList();
                group.Replicas = availabilityReplicasList.Where(x => x.AvailabilityGroupId == group.GroupId).ToList();
            }

            AvailabilityGroups = availabilityGroupsList.ToList();
        }

        /// <summary>
        /// Gets the WSFC cluster matching <paramref name="wsfcCluster"/>
        /// </summary>
        /// <returns>List of <see cref="MonitorWsfcCluster"/> containing the matching WSFC cluster</returns>
        private List<MonitorWsfcCluster> InitClustersData(Guid? wsfcCluster)
        {
            // With no cluster id, the filter matches nothing and the result is empty rather than
            // all clusters.
            return
                Communication.Invoke.GetAllWsfcClusters()
                    .Where(x => wsfcCluster.HasValue && x.Id == wsfcCluster.Value)
                    .ToList();
        }

        /// <summary>
        /// Get all, WSFC cluster nodes that are relative to the wsfcCluster
        /// </summary>
        /// <param name="wsfcCluster">WSFC Cluster</param>
        /// <returns></returns>
        private List<MonitorWsfcNode> InitClusterNodes(Guid? wsfcCluster)
        {
            return
                Communication.Invoke.GetAllWsfcNodes()
                    .Where(x => wsfcCluster.HasValue && x.WsfcClusterParent == wsfcCluster.Value)
                    .ToList();
        }

        /// <summary>
        /// Get all the availability group relative to server
        /// </summary>
        /// <param name="agId">Availability Group id</param>
        /// <param name="wsfcCluster">WSFC Cluster id from the availability group</param>
        /// <returns></returns>
        private List<AvailabilityGroupsData> InitiAvailabilityGroupsData(Guid? agId, out Guid? wsfcCluster)
        {
            var availabilityGroupsList = new List<AvailabilityGroupsData>();
            var availabilityGroups = Communication.Invoke.GetAllAvailabilityGroups();
            wsfcCluster = default(Guid?);

            //if the user clicked on one availability group we just need the wsfc cluster 
            //that the availability group belongs to
            if (agId != null)
            {
                // If the id matches no group, this yields null and every group stays in the list.
                var id =
                   availabilityGroups
                   .Where(x => x.GroupId == agId)
                   .Select(x => x.WsfcClusterParent).FirstOrDefault();
                wsfcCluster = id;

                // A selected group expands to all groups sharing its cluster, so sibling groups
                // appear in the diagram too.
                availabilityGroups =
                    wsfcCluster != null ? availabilityGroups.Where(x => x.WsfcClusterParent == id) : availabilityGroups;
            }

            foreach (var group in availabilityGroups)
            {
                availabilityGroupsList.Add(
                 new AvailabilityGroupsData()
                 {
                     Id = group.Id,
                     GroupId = group.GroupId,
                     WsfcClusterParent = group.WsfcClusterParent,
                     Enabled = group.Enabled,
                     Name = group.Name,
                     BackupPreference = (BackupPreference)group.BackupPreference
                 });
            }

            return availabilityGroupsList;
        }

        /// <summary>
        /// Get all the availability listeners for availability group
        /// </summary>
        /// <returns></returns>
        private List<MonitorAvailabilityListener> InitiAvailabilityListenersData()
        {
            var availabilityListenersList = Communication.Invoke.GetAllAvailabilityListeners().ToList();

            return availabilityListenersList;
        }

        /// <summary>
        /// Get all the availability replicas for availability group
        /// </summary>
        /// <returns></returns>
        private List<AvailabilityReplicasData> InitiAvailabilityReplicasData()
        {
            var availabilityReplicasList = new List<AvailabilityReplicasData>();

            // A null filter is passed here so that replicas are fetched for every group.
            foreach (var replica in Communication.Invoke.GetAvailabilityReplicasEx(null))
            {
                availabilityReplicasList.Add(
                     new AvailabilityReplicasData()
                     {
                         Id = replica.Replica.Id,
                         ParentId = replica.Replica.ParentId,
                         ReplicaId = replica.Replica.ReplicaId,
                         ParentNodeId = replica.Replica.ParentNodeId,
                         AvailabilityGroupId = replica.Replica.AvailabilityGroupId,
                         Instance = replica.Replica.Instance,
                         Enabled = replica.Replica.Enabled,
                         Configs = GetReplicaConfigs(replica.Replica.Id),
                         Role = replica.Role != null ? (ReplicaRole)Convert.ToInt32(replica.Role.Value) : ReplicaRole.Unknown,
                         OperationalState = replica.OpsState != null ? (ReplicaOperationalState)Convert.ToInt32(replica.OpsState.Value) : ReplicaOperationalState.Unknown,
                         ConnectedState = replica.Connected != null ? (ReplicaConnectedState)Convert.ToInt32(replica.Connected.Value) : ReplicaConnectedState.Unknown,
                         RecoveryHealth = replica.RecoveryHealth != null ? (ReplicaRecoveryHealth)Convert.ToInt32(replica.RecoveryHealth.Value) : ReplicaRecoveryHealth.Unknown,
                         SynchronizationHealth = replica.SyncHealth != null ? (ReplicaSynchronizationHealth)Convert.ToInt32(replica.SyncHealth.Value) : ReplicaSynchronizationHealth.Unknown
                     });
            }

            return availabilityReplicasList;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Method that will fetch the AlwaysOn panel config ids of a replica, grouped by measurement
        /// </summary>
        /// <param name="replicaId">Monitor Availability Replica id</param>
        /// <returns></returns>
        private List<List<Guid>> GetReplicaConfigs(Guid replicaId)
        {
            var configList = new List<List<Guid>>();
            try
            {
                var availabilityGroupPanels = Communication.Invoke.GetAlwaysOnPanelConfigs(replicaId).ToList();

                // Each inner list holds the config ids for one measurement, in the order in which
                // the groups first appear.
                foreach (var measurement in availabilityGroupPanels.GroupBy(x=>x.MeasurementId))
                {
                    configList.Add(measurement.Select(x => x.Id).ToList());
                }

                return configList;
            }
            catch (Exception ex)
            {
                // On failure the ids collected before the error are still returned, so the replica
                // may show only some of its panels.
                Logger.Error("Error while getting config ids for panel charts: {0}", ex.Message);
                return configList;
            }
        }

        #endregion
    }
}
