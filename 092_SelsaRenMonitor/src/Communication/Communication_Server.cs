using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Communication
{
    public partial class Communication
    {
        #region GET METHODS ##########################################################################
        /// <summary>
        /// Retrieves all wsfc clusters.
        /// </summary>
        /// <returns>
        /// Collection of all wsfc clusters
        /// </returns>
        public IEnumerable<MonitorWsfcCluster> GetAllWsfcClusters()
        {
            try
            {
                // The cache collection is returned directly, so an exception raised later while
                // the caller enumerates it is not caught here.
                return MonitorCache.Cache.WsfcClusters.Values;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all wsfc clusters from server hub: {0}", ex.Message);
                return new List<MonitorWsfcCluster>();
            }
        }

        /// <summary>
        /// Retrieves all wsfc nodes.
        /// </summary>
        /// <returns>
        /// Collection of all wsfc nodes
        /// </returns>
        public IEnumerable<MonitorWsfcNode> GetAllWsfcNodes()
        {
            try
            {
                var result = MonitorCache.Cache.WsfcNodes.Values.ToList();
                // The list is a copy, but the nodes are the cached objects, so State is written
                // onto the cached nodes themselves.
                result.ForEach(x => {
                    // The availability measurement is read from the node's parent, not from the
                    // node.
                    var state = GetLastMeasuredValueForMeasurement(x.ParentId, MeasurementGuid.PcAvailability);
                    // With no measurement yet, the node reports Normal; otherwise the measured
                    // value is truncated to an int.
                    x.State = state != null ? (int)state.Value.Value : (int)ComponentState.Normal;
                });

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all wsfc nodes from server hub: {0}", ex.Message);
                return new List<MonitorWsfcNode>();
            }
        }

        /// <summary>
        /// Retrieves all availability groups.
        /// </summary>
        /// <returns>
        /// Collection of all availability groups
        /// </returns>
        public IEnumerable<MonitorAvailabilityGroup> GetAllAvailabilityGroups()
        {
            try
            {
                return MonitorCache.Cache.AvailabilityGroups.Values;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all availability from server hub: {0}", ex.Message);
                return new List<MonitorAvailabilityGroup>();
            }
        }

        /// <summary>
        /// Retrieves all availability listeners.
        /// </summary>
        /// <returns>
        /// Collection of all availability listeners
        /// </returns>
        public IEnumerable<MonitorAvailabilityListener> GetAllAvailabilityListeners()
        {
            try
            {
                return MonitorCache.Cache.AvailabilityListeners.Values;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all availability listeners from server hub: {0}", ex.Message);
                return new List<MonitorAvailabilityListener>();
            }
        }

        /// <summary>
        /// Retrieves all availability replicas.
        /// </summary>
        /// <returns>
        /// Collection of all availability replicas
        /// </returns>
        public IEnumerable<MonitorAvailabilityReplica> GetAllAvailabilityReplicas()
        {
            try
            {
                return MonitorCache.Cache.AvailabilityReplicas.Values;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all availability replicas from server hub: {0}", ex.Message);
                return new List<MonitorAvailabilityReplica>();
            }
        }

        /// <summary>
        /// Retrieves all availability databases.
        /// </summary>
        /// <returns>
        /// Collection of all availability databases
        /// </returns>
        public IEnumerable<MonitorAvailabilityDatabase> GetAllAvailabilityDatabases()
        {
            try
            {
                return MonitorCache.Cache.AvailabilityDatabases.Values;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all availability databases from server hub: {0}", ex.Message);
                return new List<MonitorAvailabilityDatabase>();
            }
        }

        /// <summary>
        /// Retrieves baseline configs for given server.
        /// </summary>
        /// <param name="sourceId">The source id.</param>
        public IEnumerable<MonitorBaselineConfig> GetBaselineConfigsForServer(Guid sourceId)
        {
            try
            {
                // Deferred query; the filter runs when enumerated, outside this try block. Failure
                // returns null, not an empty list.
                return MonitorCache.Cache.BaselineConfigs.Values.Where(baselineConfig => baselineConfig.ServerId == sourceId);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// List of given server AlwaysOn Availability Group details
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="ipAddress">The ip address.</param>
        public Tuple<int, int> GetAlwaysOnTuple(MonitorServer server, string ipAddress = null)
        {
            // A null connection is logged and reported as null, so callers must tell null apart
            // from a tuple.
            using (var conn = server.GetOpenServerConnection())
            {
                if (conn == null)
                {
                    Logger.Error(string.Format("Connection to the server {0} could not be established.\nThe server does not exist or is not accessible or entered username or password is not correct", SharedHelpers.GetServerFullName(server)));
                    return null;
                }

                // A null or empty ipAddress falls back to the server's machine name.
                return MonitorDataManager.GetAlwaysOnTuple(conn, ipAddress.IsNullOrEmpty() ? server.MachineName : ipAddress);
            }
        }

        /// <summary>
        /// Determines whether the specified server is failover cluster.
        /// </summary>
        /// <param name="server">The server.</param>
        public bool? IsFailoverCluster(MonitorServer server)
        {
            // Null means the connection failed, unlike false, which means the server is not a
            // failover cluster.
            using (var conn = server.GetOpenServerConnection())
            {
                if (conn == null)
                {
                    Logger.Error(SharedHelpers.ErrorMessage);
                    return null;
                }
                return MonitorDataManager.IsFailoverCluster(conn);
            }
        }

        /// <summary>
        /// Returns information about wsfc clusters from given servers.
        /// </summary>
        /// <param name="servers">The servers.</param>
        public IEnumerable<MonitorWsfcCluster> GetWsfcClusterInfo(List<MonitorServer> servers)
        {
            var clusters = new List<MonitorWsfcCluster>();
            foreach (var server in servers)
            {
                clusters.AddRange(MonitorDataManager.GetWsfcClusterInfo(server));
            }
            // Distinct uses the type's own equality, so a cluster seen from several servers
            // appears once only if that equality matches them. Any server that throws aborts the
            // whole call, since there is no try block.
            return clusters.Distinct();
        }

        /// <summary>
        /// Returns information about wsfc nodes from given servers.
        /// </summary>
        /// <param name="servers">The servers.</param>
        public IEnumerable<MonitorWsfcNode> GetWsfcNodesInfo(List<MonitorServer> servers)
        {
            var nodes = new List<MonitorWsfcNode>();
            foreach (var server in servers)
            {
                nodes.AddRange(MonitorDataManager.GetWsfcNodesInfo(server));
            }
            // Same de-duplication as for clusters; one failing server fails the whole call.
            return nodes.Distinct();
        }

        /// <summary>
        /// Returns information about availability listeners from given servers.
        /// </summary>
        /// <param name="servers">The servers.</param>
        public IEnumerable<MonitorAvailabilityListener> GetAgListeners(List<MonitorServer> servers)
        {
            var listeners = new List<MonitorAvailabilityListener>();
            foreach (var server in servers)
            {
                listeners.AddRange(MonitorDataManager.GetAgListeners(server));
            }
            // Listeners shared by several servers are collapsed by Distinct under the type's
            // equality.
            return listeners.Distinct();
        }

        /// <summary>
        /// Returns information about availability groups from given servers.
        /// </summary>
        /// <param name="servers">The servers.</param>
        public IEnumerable<MonitorAvailabilityGroup> GetAvailabilityGroupsInfo(List<MonitorServer> servers)
        {
            var ags = new List<MonitorAvailabilityGroup>();
            foreach (var server in servers)
            {
                ags.AddRange(MonitorDataManager.GetAvailabilityGroupsInfo(server));
            }
            // An availability group reported by every replica server is collapsed by Distinct.
            return ags.Distinct();
        }

        /// <summary>
        /// Returns GUID of given server's availability group.
        /// </summary>
        /// <param name="server">The server.</param>
        public Guid GetAgId(MonitorServer server)
        {
            return MonitorDataManager.GetAgId(server);
        }

        /// <summary>
        /// Returns list of availability replicas that belong to given availability group.
        /// </summary>
        public IEnumerable<AvailabilityReplicaEx> GetAvailabilityReplicasEx(Guid? agId = null)
        {
            var result = new List<AvailabilityReplicaEx>();
            // A null agId returns replicas from every group.
            var replicas = GetAllAvailabilityReplicas().Where(r => agId == null || r.ParentId == agId).ToList();
            foreach (var replica in replicas)
            {
                var replicaEx = new AvailabilityReplicaEx();
                replicaEx.Replica = replica;
                // Each state is read separately, so the values may come from different measurement
                // times and any of them may be null when nothing was measured yet.
                replicaEx.Role = GetLastMeasuredValueForMeasurement(replica.Id, MeasurementGuid.AvailabilityReplicaRole);
                replicaEx.OpsState = GetLastMeasuredValueForMeasurement(replica.Id, MeasurementGuid.AvailabilityReplicaOperationalState);
                replicaEx.Connected = GetLastMeasuredValueForMeasurement(replica.Id, MeasurementGuid.AvailabilityReplicaConnectedState);
                replicaEx.RecoveryHealth = GetLastMeasuredValueForMeasurement(replica.Id, MeasurementGuid.AvailabilityReplicaRecoveryHealth);
                replicaEx.SyncHealth = GetLastMeasuredValueForMeasurement(replica.Id, MeasurementGuid.AvailabilityReplicaSynchronizationHealth);
                result.Add(replicaEx);
            }


            return result;
        }

        /// <summary>
        /// Returns list of availability databases.
        /// </summary>
        public IEnumerable<AvailabilityDatabaseEx> GetAvailabilityDatabasesEx()
        {
            var result = new List<AvailabilityDatabaseEx>();
            var dbs = GetAllAvailabilityDatabases();
            // The alerts are fetched once and filtered per database, rather than queried again for
            // each one.
            var dbsAlerts = GetAllAgDatabaseAlerts();
            foreach (var database in dbs)
            {
                var dbEx = new AvailabilityDatabaseEx();

                dbEx.Database = database;
                dbEx.State = GetLastMeasuredValueForMeasurement(database.Id, MeasurementGuid.AvailabilityDatabaseState);
                dbEx.SyncState = GetLastMeasuredValueForMeasurement(database.Id, MeasurementGuid.AvailabilityDatabaseSynchronizationState);
                dbEx.SyncHealth = GetLastMeasuredValueForMeasurement(database.Id, MeasurementGuid.AvailabilityDatabaseSynchronizationHealth);
                dbEx.RecoveryQueue = GetLastMeasuredValueForMeasurement(database.Id, MeasurementGuid.RecoveryQueue);
                dbEx.LogSendQueue = GetLastMeasuredValueForMeasurement(database.Id, MeasurementGuid.LogSendQueue);
                // These Where results are deferred, so they are evaluated against dbsAlerts when
                // the caller enumerates them.
                dbEx.RecoveryQueueAlerts = dbsAlerts.Where(x => x.SourceId == database.Id && x.MeasurementId == MeasurementGuid.RecoveryQueue);
                dbEx.LogSendQueueAlerts = dbsAlerts.Where(x => x.SourceId == database.Id && x.MeasurementId == MeasurementGuid.LogSendQueue);

                result.Add(dbEx);
            }


            return result;
        }

        /// <summary>
        /// Returns detailed list of AG replicas for given server.
        /// </summary>
        /// <param name="server">The server.</param>
        public AvailabilityReplicaDetails GetAvailabilityReplicasAllDetails(MonitorServer server)
        {
            try
            {
                // Any query error is logged and turned into null.
                return MonitorDataManager.QueryAvailabilityReplicaAllDetails(server);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns detailed list of AG databases for given server.
        /// </summary>
        /// <param name="server">The server.</param>
        public AvailabilityDatabaseDetails GetAvailabilityDatabasesAllDetails(MonitorServer server)
        {
            try
            {
                return MonitorDataManager.QueryAvailabilityDatabaseAllDetails(server);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns details for given database and measure.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="database">The database.</param>
        /// <param name="measurementId">The measurement guid.</param>
        public string GetDatabaseDetails(MonitorServer server, MonitorDatabase database, Guid measurementId)
        {
            try
            {
                // The measurement id is looked up in the cache first; an unknown id ends in the
                // catch and returns null.
                var monitorMeasurment = MonitorCache.Cache.Measurments.GetById(measurementId);
                return MonitorDataManager.QueryDatabaseDetails(server, database, monitorMeasurment);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }
        #endregion

    }
}
