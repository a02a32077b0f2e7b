/*
 * Builds the view models for an AlwaysOn monitoring page from stored monitoring data. The Get
 * methods read the stored clusters, nodes, availability groups, replicas, listeners and databases
 * through Invoke and map them into view models. The Update and private helper methods then ask the
 * monitored servers for live details and overwrite fields in those same objects. The update
 * methods are meant to take the lists the Get methods returned, since they match entries by ids
 * and names set there. Most public methods catch every exception and log it, returning null, an
 * empty list or the input list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.Properties;
using SelsaRen.Monitor.Wpf.ViewModels.Dashboard.AlwaysOnData;
using AvailabilityGroupViewModel = SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn.AvailabilityGroupViewModel;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Crd.Api;
using static SelsaRen.Monitor.Communication.Communication;

namespace SelsaRen.BusinessLayer.Managers
{
    /// <summary>
    /// This class represents the manager for the AlwaysOn page and it's controller methods
    /// </summary>
    public class AlwaysOnManager : IAlwaysOnManager
    {
        /// <summary>
        /// Returns one entry per replica of every availability group in the diagram, with groups
        /// sorted by name and replicas kept in their stored order. It returns null when the group
        /// is unknown, when any diagram collection is null, or when anything throws.
        /// </summary>
        public List<AlwaysOnTopologyViewModel> GetAlwaysOnTopologyModel(Guid groupId)
        {
            try
            {
                var alwaysOnTopologyList = new List<AlwaysOnTopologyViewModel>();

                var group = Invoke.GetGroupById(groupId);
                if (group == null)
                {
                    Logger.Error("Error while getting AlwaysOn topology model - group model for group id {0} is not found", groupId);
                    return null;
                }

                // The diagram is keyed by the group's AvailabilityGroupId, not by the groupId
                // argument. Its WsfcClusters, WsfcNodes and AvailabilityGroups collections supply
                // all the data used below.
                var diagram = new AlwaysOnDiagram(group.AvailabilityGroupId);

                if (diagram.WsfcClusters == null ||
                    diagram.WsfcNodes == null ||
                    diagram.AvailabilityGroups == null)
                {
                    // Only null collections fail the check above, and empty ones pass. The log
                    // writes the text "null" for a missing collection so that it can be told apart
                    // from a count of 0.
                    Logger.Error("Error while getting AlwaysOn topology model - WsfcClusters count: {0}; WsfcNodes count: {1}; AvailabilityGroupsCount: {2} for group {3}",
                    diagram.WsfcClusters == null ? "null" : diagram.WsfcClusters.Count.ToString(),
                    diagram.WsfcNodes == null ? "null" : diagram.WsfcNodes.Count.ToString(),
                    diagram.AvailabilityGroups == null ? "null" : diagram.AvailabilityGroups.Count.ToString(),
                    group.Name);

                    return null;
                }

                // The chart window covers the 24 hours up to the current server time. For example,
                // if the server time is 12:00, the window runs from 12:00 the day before to 12:00
                // today.
                var dateTo = Invoke.GetCurrentServerDateTime();
                var dateFrom = Invoke.GetCurrentServerDateTime().AddHours(-24);

                foreach (var availabilityGroup in diagram.AvailabilityGroups.OrderBy(o => o.Name))
                {
                    foreach (var replica in availabilityGroup.Replicas)
                    {
                        // This fetches measured values once for every replica, so the number of
                        // data calls grows with the replica count.
                        var replicaCharts = GetReplicaCharts(replica, dateTo, dateFrom);

                        // The replica's ParentNodeId is matched to a WSFC node. If no node
                        // matches, WsfcNode and ClusterName stay null, and the update method then
                        // matches no live node info for that entry.
                        var clusterNode = diagram.WsfcNodes?.FirstOrDefault(x => x.Id == replica.ParentNodeId);

                        alwaysOnTopologyList.Add(new AlwaysOnTopologyViewModel
                        {
                            AlwaysOnGroup = new AlwaysOnGroup
                            {
                                AvailabilityGroup = availabilityGroup.Name,
                                IsMonitored = availabilityGroup.Enabled,
                                GroupId = availabilityGroup.GroupId
                            },
                            AlwaysOnNode = new AlwaysOnNode
                            {
                                WsfcNode = clusterNode?.Name,
                                ClusterName = clusterNode?.ClusterName
                            },
                            Node = new AlwaysOnTopologyNode
                            {
                                Id = replica.Id,
                                ReplicaId = replica.ReplicaId,
                                Name = replica.Instance,
                                IsFailover = replica.IsFailoverCluster,
                                ParentId = replica.ParentId,
                                FailoverMode = AlwaysOnHelpers.GetFailoverMode(replica.FailoverMode),
                                SynchronizationHealth = replica.SynchronizationHealth.GetEnumDescription(),
                                AvailabilityMode = AlwaysOnHelpers.GetAvailabilityMode(replica.AvailabilityMode),
                                Role = AlwaysOnHelpers.GetReplicaRoleString(replica.Role),
                                isEnabled = replica.Enabled,
                                ClientConnection = AlwaysOnHelpers.GetClientConnection(replica.Role, replica.PrimaryRoleAllowConnections, replica.SecondaryRoleAllowConnections),
                                Charts = replicaCharts
                            }
                        });
                    }
                }

                return alwaysOnTopologyList;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting AlwaysOn topology model: {0}", ex.Message);
                Logger.Exception(ex);

                return null;
            }
        }

        /// <summary>
        /// Gets updated alwaysOnView model
        /// </summary>
        public List<AlwaysOnTopologyViewModel> GetAlwaysOnViewStatesUpdated(List<AlwaysOnTopologyViewModel> alwaysOnView)
        {
            try
            {
                // Servers are looked up once for the distinct availability group ids. Every entry
                // below then works from this list and from a single batch of live WSFC node info.
                var servers = AlwaysOnHelpers.GetServers(alwaysOnView.Select(i => i.AlwaysOnGroup.GroupId).Distinct().ToList());
                var wsfcNodes = Invoke.GetWsfcNodesInfo(servers);

                foreach (var view in alwaysOnView)
                {
                    // A node is identified by its name together with its cluster name, so nodes
                    // with the same name in different clusters stay apart. An entry with no match
                    // gets 0 quorum votes.
                    var wsfcNodeInfo = wsfcNodes.FirstOrDefault(y => y.Name == view.AlwaysOnNode.WsfcNode && y.ClusterName == view.AlwaysOnNode.ClusterName);

                    view.AlwaysOnNode.QuorumVotes = wsfcNodeInfo?.QuorumVotes ?? 0;

                    // Only entries whose availability group is monitored get live replica details.
                    // Unmonitored entries keep the values set when the topology was built.
                    if (view.AlwaysOnGroup.IsMonitored)
                    {
                        // These stay Unknown when the server returns no details or no row for this
                        // replica. The client connection text is then computed from Unknown
                        // settings.
                        PrimaryRoleAllowConnections primaryAllowConnection = PrimaryRoleAllowConnections.Unknown;
                        SecondaryRoleAllowConnections secondaryAllowConnection = SecondaryRoleAllowConnections.Unknown;

                        // The replica's ParentId names the server that hosts it, and that server
                        // is the one asked for live replica details.
                        var clusterNode = servers.FirstOrDefault(i => i.Id == view.Node.ParentId);
                        var allAvailabilityReplicaDetails = Invoke.GetAvailabilityReplicasAllDetails(clusterNode);
                        if (allAvailabilityReplicaDetails != null)
                        {
                            var availabilityMode = allAvailabilityReplicaDetails.AvailabilityMode.FirstOrDefault(x => x.ReplicaId == view.Node.ReplicaId);
                            var failoverMode = allAvailabilityReplicaDetails.FailoverMode.FirstOrDefault(x => x.ReplicaId == view.Node.ReplicaId);
                            var primaryAllowConnections = allAvailabilityReplicaDetails.PrimaryAllowConnections.FirstOrDefault(x => x.ReplicaId == view.Node.ReplicaId);
                            var secondaryAllowConnections = allAvailabilityReplicaDetails.SecondaryAllowConnections.FirstOrDefault(x => x.ReplicaId == view.Node.ReplicaId);
                            if (availabilityMode != null)
                            {
                                // Enum.Parse takes either a member name or a numeric string. A
                                // value that matches neither throws, which ends the whole update
                                // in the catch block.
                                view.Node.AvailabilityMode = AlwaysOnHelpers.GetAvailabilityMode((AvailabilityMode)Enum.Parse(typeof(AvailabilityMode), availabilityMode.Value));
                            }
                            if (failoverMode != null)
                            {
                                view.Node.FailoverMode = AlwaysOnHelpers.GetFailoverMode((FailoverMode)Enum.Parse(typeof(FailoverMode), failoverMode.Value));
                            }
                            if (primaryAllowConnections != null)
                            {
                                primaryAllowConnection = (PrimaryRoleAllowConnections)Enum.Parse(typeof(PrimaryRoleAllowConnections), primaryAllowConnections.Value);
                            }
                            if (secondaryAllowConnections != null)
                            {
                                secondaryAllowConnection = (SecondaryRoleAllowConnections)Enum.Parse(typeof(SecondaryRoleAllowConnections), secondaryAllowConnections.Value);
                            }
                        }

                        // The failover flag is recomputed from the hosting server's IsClustered
                        // value.
                        view.Node.IsFailover = clusterNode.IsClustered.IsFailoverCluster();

                        // The Role string is turned back into a role through GetReplicaRole, so
                        // the client connection text follows the role label stored in the view.
                        view.Node.ClientConnection = AlwaysOnHelpers.GetClientConnection(AlwaysOnHelpers.GetReplicaRole(view.Node.Role), primaryAllowConnection, secondaryAllowConnection);
                    }
                }

                return alwaysOnView;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating AlwaysOn topology model states: {0}", ex.Message);
                Logger.Exception(ex);

                return alwaysOnView;
            }
        }

        /// <summary>
        /// Gets all wsfc clusters
        /// </summary>
        public IEnumerable<WsfcClusterViewModel> GetAllWsfcClusters(Guid groupId)
        {
            try
            {
                var group = Invoke.GetGroupById(groupId);
                var availabilityGroups = Invoke.GetAllAvailabilityGroups();
                Guid? wsfcCluster = null;

                if (group.AvailabilityGroupId.HasValue)
                {
                    // The group's AvailabilityGroupId is compared with each availability group's
                    // GroupId, and the first match gives the cluster id.
                    var clusterId = availabilityGroups.Where(x => x.GroupId == group.AvailabilityGroupId).Select(x => x.WsfcClusterParent).FirstOrDefault();
                    wsfcCluster = clusterId;
                }
                
                // The query is returned without being evaluated. The clusters are read and
                // converted only when the caller enumerates the result.
                var result = Invoke.GetAllWsfcClusters().Where(x => wsfcCluster.HasValue && x.Id == wsfcCluster.Value)
                    .Select(x => new WsfcClusterViewModel
                {
                    Id = x.Id,
                    Name = x.Name,
                    QuorumState = ((QuorumState)x.QuorumState).GetEnumDescription(),
                    QuorumType = ((QuorumType)x.QuorumType).GetEnumDescription()
                });
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all wsfc clusters: {0}", ex.Message);
                return new List<WsfcClusterViewModel>();
            }
        }

        /// <summary>
        /// Gets all wsfc cluster members
        /// </summary>
        public IEnumerable<WsfcClusterMemberViewModel> GetAllWsfcClusterMembers(Guid groupId)
        {
            try
            {
                var group = Invoke.GetGroupById(groupId);
                var availabilityGroups = Invoke.GetAllAvailabilityGroups();
                Guid? wsfcCluster = null;

                if(group.AvailabilityGroupId.HasValue)
                {
                    var clusterId = availabilityGroups.Where(x => x.GroupId == group.AvailabilityGroupId).Select(x => x.WsfcClusterParent).FirstOrDefault();
                    wsfcCluster = clusterId;
                }
            
                // A row passes this filter only when wsfcCluster has a value, and wsfcCluster gets
                // one only when AvailabilityGroupId has one. So AvailabilityGroupId.Value below
                // always has a value when it is read.
                var result = Invoke.GetAllWsfcNodes().Where(x => wsfcCluster.HasValue && x.WsfcClusterParent == wsfcCluster.Value).ToList()
                    .Select(x => new WsfcClusterMemberViewModel
                    {
                        Id = x.Id,
                        Name = x.Name,
                        ClusterName = x.ClusterName,
                        State = (ServerAvailability)x.State,
                        Type = (ClusterMemberType)x.Type,
                        ParentId = x.ParentId,
                        AgId = group.AvailabilityGroupId.Value,
                        WsfcClusterParent = x.WsfcClusterParent
                    }).ToList();
            
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all wsfc cluster members: {0}", ex.Message);
                return new List<WsfcClusterMemberViewModel>();
            }
        }

        /// <summary>
        /// Gets and updates the quorum vote status
        /// </summary>
        public List<WsfcClusterMemberViewModel> UpdateWsfcClusterMembersStatus(List<WsfcClusterMemberViewModel> wsfcNodes)
        {
            try
            {
                var servers = AlwaysOnHelpers.GetServers(wsfcNodes.Select(i => i.AgId).Distinct().ToList());
                var wsfcNodesInfo = Invoke.GetWsfcNodesInfo(servers);

                wsfcNodes.ForEach(x =>
                {
                    // Nodes are matched by name plus cluster name, as in
                    // GetAlwaysOnViewStatesUpdated. Without a match the votes fall to 0.
                    var wsfcNodeInfo = wsfcNodesInfo.FirstOrDefault(y => y.Name == x.Name && y.ClusterName == x.ClusterName);

                    x.QuorumVotes = wsfcNodeInfo?.QuorumVotes ?? 0;

                    // The live state replaces the stored one only when a match exists and its Type
                    // is above 0. Otherwise the state read from storage is kept.
                    if (wsfcNodeInfo != null && wsfcNodeInfo.Type > 0)
                    {
                        x.State = (ServerAvailability)wsfcNodeInfo.State;
                    }
                });

                return wsfcNodes;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating WSFC cluster nodes states: {0}", ex.Message);
                Logger.Exception(ex);

                return wsfcNodes;
            }
        }

        /// <summary>
        /// Gets all availability groups
        /// </summary>
        public IEnumerable<AvailabilityGroupViewModel> GetAvaliabilityGroups(Guid groupId)
        {
            try
            {
                var group = Invoke.GetGroupById(groupId);
                var availabilityGroups = Invoke.GetAllAvailabilityGroups();

                if(group.AvailabilityGroupId.HasValue)
                {
                    var clusterId = availabilityGroups.Where(x => x.GroupId == group.AvailabilityGroupId).Select(x => x.WsfcClusterParent).FirstOrDefault();
                    // The filter keeps every availability group that shares the cluster parent. It
                    // does not keep only the group's own availability group.
                    availabilityGroups = availabilityGroups.Where(x => x.WsfcClusterParent == clusterId);
                }
                
                var agList = availabilityGroups.Select(x => new
                    AvailabilityGroupViewModel
                    {
                        Id = x.Id,
                        Name = x.Name,
                        BackupPreference = ((BackupPreference) x.BackupPreference).GetEnumDescription(),
                        Enabled = x.Enabled,
                        FailureConditionLevel = x.FailureConditionLevel,
                        GroupId = x.GroupId,
                        HealthCheckTimeout = x.HealthCheckTimeout,
                        WsfcClusterParent = x.WsfcClusterParent
                    }).ToList();

                foreach (var ag in agList)
                {
                    // Replicas are loaded with one data call per availability group, and they hold
                    // stored states only, because UpdateReplicaStates is not called here.
                    var replicasData = GetAvailabilityReplicasData(ag.GroupId);
                    ag.Replicas = replicasData;
                }

                return agList;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting availability groups: {0}", ex.Message);
                return new List<AvailabilityGroupViewModel>();
            }
        }

        /// <summary>
        /// Gets and updates the availability group states - failure condition level and health check timeout
        /// </summary>
        public List<AvailabilityGroupViewModel> UpdateAvailabilityGroupsStatus(List<AvailabilityGroupViewModel> availabilityGroups)
        {
            try
            {
                var servers = AlwaysOnHelpers.GetServers(availabilityGroups.Select(i => i.GroupId).Distinct().ToList());
                var groupsInfo = Invoke.GetAvailabilityGroupsInfo(servers);

                // A null reply leaves every group unchanged. A non-null reply that lacks a group
                // sets both of that group's values to 0.
                if (groupsInfo == null) return availabilityGroups;

                availabilityGroups.ForEach(x =>
                {
                    var groupInfo = groupsInfo.FirstOrDefault(y => y.GroupId == x.GroupId);

                    x.FailureConditionLevel = groupInfo?.FailureConditionLevel ?? 0;
                    x.HealthCheckTimeout = groupInfo?.HealthCheckTimeout ?? 0;
                });

                return availabilityGroups;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating availability group states: {0}", ex.Message);
                Logger.Exception(ex);

                return availabilityGroups;
            }
        }

        /// <summary>
        /// Gets available listeners by availability group groupId 
        /// </summary>
        public IEnumerable<AvailabilityListenerViewModel> GetListenersByAvaliabilityGroupGroupId(Guid agGroupId)
        {
            try
            {
                var listeners = Invoke.GetAllAvailabilityListeners().Where(x => x.AvailabilityGroupId == agGroupId)
                    .Select(x => new AvailabilityListenerViewModel
                    {
                        Id = x.Id,
                        AvailabilityGroupId = x.AvailabilityGroupId,
                        DnsName = x.DnsName,
                        IpAddress = x.IpAddress,
                        ListenerId = x.ListenerId,
                        Port = x.Port,
                        State = ((ListenerState)x.State).GetEnumDescription()
                    }).ToList();

                // This mutates the listener objects already in the list, so the stored State
                // mapped above is always overwritten, either with a live value or with NA. An
                // exception from it is caught by this method's catch block.
                UpdateListenersStatus(agGroupId, listeners);

                return listeners;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting listeners by availability group: {0}", ex.Message);
                return new List<AvailabilityListenerViewModel>();
            }
        }

        /// <summary>
        /// Gets and updates the availability listener status - state
        /// </summary>
        private void UpdateListenersStatus(Guid agGroupId, List<AvailabilityListenerViewModel> listeners)
        {
            // The servers are materialised once so that GetAgListeners receives a concrete list.
            var servers = Invoke.GetServersByAvailabilityGroupId(agGroupId).ToList();
            var listenersInfo = Invoke.GetAgListeners(servers);

            listeners.ForEach(x =>
            {
                // A listener needs both its ListenerId and its availability group id to match a
                // live entry.
                var listenerInfo = listenersInfo.FirstOrDefault(y => y.ListenerId == x.ListenerId && y.AvailabilityGroupId == x.AvailabilityGroupId);

                x.State = listenerInfo != null ? ((ListenerState)listenerInfo.State).GetEnumDescription() : GuiStrings.NA;
            });
        }

        /// <summary>
        /// Gets available replicas by availability group groupId 
        /// </summary>
        public IEnumerable<AvailabilityReplicaViewModel> GetReplicasByAvaliabilityGroupGroupId(Guid agGroupId)
        {
            try
            {
                var servers = Invoke.GetServersByAvailabilityGroupId(agGroupId);

                var replicas = GetAvailabilityReplicasData(agGroupId);
                foreach (var server in servers)
                {
                    // Each call updates only the replicas whose ParentId equals that server's Id,
                    // so the loop touches each replica at most once per hosting server.
                    UpdateReplicaStates(server, replicas);
                }

                return replicas;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting replicas by availability group: {0}", ex.Message);
                return new List<AvailabilityReplicaViewModel>();
            }
        }

        /// <summary>
        /// Gets available databases by availability replica group id
        /// </summary>
        public IEnumerable<AvailabilityDatabaseViewModel> GetDatabasesByAvaliabilityReplicaId(Guid replicaId)
        {
            try
            {
                var databases = Invoke.GetAvailabilityDatabasesEx().Where(x => x.Database.ReplicaId == replicaId)
                    .Select(d => new AvailabilityDatabaseViewModel
                    {
                        Id = d.Database.Id,
                        ParentId = d.Database.ParentId,
                        DatabaseId = d.Database.DatabaseId,
                        DatabaseGroupId =  d.Database.DatabaseGroupId,
                        AvailabilityGroupId = d.Database.AvailabilityGroupId,
                        ReplicaId = d.Database.ReplicaId,
                        DatabaseName = d.Database.DatabaseName,
                        State = d.State != null ? ((DatabaseStatus)Convert.ToInt32(d.State.Value)).GetEnumDescription() : GuiStrings.NA,
                        SynchronizationState = d.SyncState != null ? ((DatabaseSynchronizationState)Convert.ToInt32(d.SyncState.Value)).GetEnumDescription() : GuiStrings.NA,
                        SynchronizationHealth = d.SyncHealth != null ? ((DatabaseSynchronizationHealth)Convert.ToInt32(d.SyncHealth.Value)).GetEnumDescription() : GuiStrings.NA,
                        RecoveryQueue = d.RecoveryQueue != null ? d.RecoveryQueue.Value : 0,
                        LogSendQueue = d.LogSendQueue != null ? d.LogSendQueue.Value : 0
                    }).ToList();
                
                // The replica's ParentId gives the server whose live database details are merged
                // into the list below.
                var replica = Invoke.GetAllAvailabilityReplicas().FirstOrDefault(i => i.ReplicaId == replicaId);
                var server = Invoke.GetServerById(replica.ParentId);

                UpdateAvailabilityDatabaseStates(server, databases);

                return databases;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting databases by availability replica: {0}", ex.Message);
                return new List<AvailabilityDatabaseViewModel>();
            }
        }

        /// <summary>
        /// Builds one chart per config set of the replica. Each config line in a set becomes a
        /// series of values inside that chart.
        /// </summary>
        private List<Chart> GetReplicaCharts(AvailabilityReplicasData replica, DateTime dateTo, DateTime dateFrom)
        {
            var charts = new List<Chart>();
            foreach (var configSet in replica.Configs)
            {
                var configs = Invoke.GetMonitorMeasurementConfigsByIds(configSet);
                // A missing config set is only logged, and processing goes on with it.
                if (configs.IsNullOrEmpty())
                {
                    Logger.Error("The availability replica configs are not found for {0}", replica.Instance);
                }
                var values = Invoke.GetMultipleMeasuredValuesByFilter(configs, new DateFilter(dateFrom, dateTo), false).ToList();

                var chartElements = new List<ChartElement>();
                // A series is named after its measurement's caption. It takes the measured values
                // whose MeasurementId and SourceId both equal the config line's.
                foreach (var line in configs)
                {
                    var measurement = Invoke.GetMeasurmentById(line.MeasurementId);
                    var measuredValues = values.Where(i => i.MeasurementId == line.MeasurementId && i.SourceId == line.SourceId).ToList();

                    var chartElement = new ChartElement
                    {
                        Name = measurement.Caption,
                        SourceId = line.SourceId
                    };

                    foreach (var item in measuredValues)
                    {
                        var chartValue = new ChartValue
                        {
                            Value = item.Value.RoundValue(),
                            Date = item.MeasuredAt.LocalDateTime
                        };

                        chartElement.ChartValues.Add(chartValue);
                    }

                    chartElements.Add(chartElement);
                }

                var chart = new Chart { ChartElements = chartElements };
                // The chart takes the caption of the first config's measurement. With no configs
                // it is still added, but with no name and no elements.
                if (!configs.IsNullOrEmpty())
                {
                    var measurement = Invoke.GetMeasurmentById(configs.First().MeasurementId);
                    chart.Name = measurement.Caption;
                }

                charts.Add(chart);
            }

            return charts;
        }

        /// <summary>
        /// Maps each extended replica record to a view model. Every nullable live value becomes its
        /// enum description, or NA when it is absent.
        /// </summary>
        private List<AvailabilityReplicaViewModel> GetAvailabilityReplicasData(Guid? agId = null)
        {
            var replicas = new List<AvailabilityReplicaViewModel>();
            foreach (var replicaEx in Invoke.GetAvailabilityReplicasEx(agId))
            {
                replicas.Add(new AvailabilityReplicaViewModel
                {
                    Id                 = replicaEx.Replica.Id,
                    ParentId            = replicaEx.Replica.ParentId,
                    ReplicaId           = replicaEx.Replica.ReplicaId,
                    ParentNodeId        = replicaEx.Replica.ParentNodeId,
                    AvailabilityGroupId = replicaEx.Replica.AvailabilityGroupId,
                    Name                = replicaEx.Replica.Instance,
                    Enabled             = replicaEx.Replica.Enabled,
                    Role                = replicaEx.Role != null ? ((ReplicaRole)Convert.ToInt32(replicaEx.Role.Value)).GetEnumDescription() : GuiStrings.NA,
                    OperationalState    = replicaEx.OpsState != null ? ((ReplicaOperationalState)Convert.ToInt32(replicaEx.OpsState.Value)).GetEnumDescription() : GuiStrings.NA,
                    ConnectedState      = replicaEx.Connected != null ? ((ReplicaConnectedState)Convert.ToInt32(replicaEx.Connected.Value)).GetEnumDescription() : GuiStrings.NA,
                    RecoveryHealth      = replicaEx.RecoveryHealth != null ? ((ReplicaRecoveryHealth)Convert.ToInt32(replicaEx.RecoveryHealth.Value)).GetEnumDescription() : GuiStrings.NA,
                    SynchronizationHealth = replicaEx.SyncHealth != null ? ((ReplicaSynchronizationHealth)Convert.ToInt32(replicaEx.SyncHealth.Value)).GetEnumDescription() : GuiStrings.NA
                });
            }

            return replicas;
        }

        /// <summary>
        /// Adds availability mode, failover mode and backup priority from one server's live
        /// details. If the server returns no details, the replicas keep their stored values.
        /// </summary>
        private void UpdateReplicaStates(MonitorServer server, IEnumerable<AvailabilityReplicaViewModel> replicas)
        {
            var allAvailabilityReplicaDetails = Invoke.GetAvailabilityReplicasAllDetails(server);
            if (allAvailabilityReplicaDetails == null)
            {
                return;
            }

            var replicaList = replicas.Where(x => x.ParentId == server.Id).ToList();
            foreach (var replica in replicaList)
            {
                var availabilityMode = allAvailabilityReplicaDetails.AvailabilityMode.FirstOrDefault(x => x.ReplicaId == replica.ReplicaId);
                var failoverMode = allAvailabilityReplicaDetails.FailoverMode.FirstOrDefault(x => x.ReplicaId == replica.ReplicaId);
                // Rows are matched by ReplicaId. A replica with no row keeps its current value for
                // that field.
                var backupPriority = allAvailabilityReplicaDetails.BackupPriority.FirstOrDefault(x => x.ReplicaId == replica.ReplicaId);

                if (availabilityMode != null)
                {
                    replica.AvailabilityMode = ((AvailabilityMode) Enum.Parse(typeof(AvailabilityMode), availabilityMode.Value)).GetEnumDescription();
                }

                if (failoverMode != null)
                {
                    replica.FailoverMode = ((FailoverMode) Enum.Parse(typeof(FailoverMode), failoverMode.Value)).GetEnumDescription();
                }

                // Backup priority changes only when a row exists and carries a value, and the
                // value is converted to an int, for example "50" gives 50.
                if (backupPriority != null && backupPriority.Value != null)
                {
                    replica.BackupPriority = Convert.ToInt32(backupPriority.Value);
                }
            }
        }

        /// <summary>
        /// Merges one server's live suspension and log-progress details into the databases. Entries
        /// are matched by the pair of DatabaseGroupId and DatabaseId.
        /// </summary>
        private void UpdateAvailabilityDatabaseStates(MonitorServer server, List<AvailabilityDatabaseViewModel> databases)
        {
            var allAvailabilityDatabaseDetails = Invoke.GetAvailabilityDatabasesAllDetails(server);
            if (allAvailabilityDatabaseDetails == null)
            {
                return;
            }

            // The copy holds the same objects, so the changes below land in the caller's list.
            var databaseList = databases.ToList();
            foreach (var database in databaseList)
            {
                var suspendedReason = allAvailabilityDatabaseDetails.SuspendedReason.FirstOrDefault(x => x.GroupId == database.DatabaseGroupId && x.DatabaseId == database.DatabaseId);
                var lastSent = allAvailabilityDatabaseDetails.LastSent.FirstOrDefault(x => x.GroupId == database.DatabaseGroupId && x.DatabaseId == database.DatabaseId);
                var lastReceived = allAvailabilityDatabaseDetails.LastReceived.FirstOrDefault(x => x.GroupId == database.DatabaseGroupId && x.DatabaseId == database.DatabaseId);
                var lastHardened = allAvailabilityDatabaseDetails.LastHardened.FirstOrDefault(x => x.GroupId == database.DatabaseGroupId && x.DatabaseId == database.DatabaseId);
                var lastRedone = allAvailabilityDatabaseDetails.LastRedone.FirstOrDefault(x => x.GroupId == database.DatabaseGroupId && x.DatabaseId == database.DatabaseId);

                // Suspended is only ever set to true here. A database without a suspension reason
                // keeps the value it already had.
                if (suspendedReason != null && suspendedReason.Value != null)
                {
                    database.Suspended = true;
                    database.SuspendedReason = suspendedReason.Value;
                }

                // Each time is parsed only when its string is non-empty. Otherwise the field stays
                // as it was.
                if (lastSent != null && !lastSent.Value.IsNullOrEmpty())
                {
                    database.LastSentTime = AlwaysOnHelpers.ParseDateTime(lastSent.Value);
                }

                if (lastReceived != null && !lastReceived.Value.IsNullOrEmpty())
                {
                    database.LastReceivedTime = AlwaysOnHelpers.ParseDateTime(lastReceived.Value);
                }

                if (lastHardened != null && !lastHardened.Value.IsNullOrEmpty())
                {
                    database.LastHardenedTime = AlwaysOnHelpers.ParseDateTime(lastHardened.Value);
                }

                if (lastRedone != null && !lastRedone.Value.IsNullOrEmpty())
                {
                    database.LastRedoneTime = AlwaysOnHelpers.ParseDateTime(lastRedone.Value);
                }
            }
        }
    }
}
