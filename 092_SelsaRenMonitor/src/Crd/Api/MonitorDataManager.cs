/*
 * Holds the SQL text for reading cluster, availability group, listener and replica layout, and for
 * purging, counting and sizing measurement data. It also queues measurement, alert and query
 * entities in shared static collections, bulk-writes such collections to a table, and decides when
 * automatic purging runs. Alert readers run against open alerts (State 0) for the chosen sources.
 * Each reader opens its own connection through SharedHelpers and disposes it when done. All but
 * GetAllUncheckedAlerts log a failure and return an empty list instead of throwing. Static events
 * report purge outcomes and new alert or data payloads, always with a null sender.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using SelsaRen.Monitoring.Dapper;

namespace SelsaRen.Monitor.Crd.Api
{
    public static partial class MonitorDataManager
    {
        #region "Properties"

        /// <summary>
        /// Takes two format arguments, the server ({0}) and the database ({1}), and signs in with
        /// Windows integrated authentication rather than a user name and password.
        /// </summary>
        public const string CONNECTION_STRING_0 =
            "Server={0};Database={1};Application Name=SelsaRen_Monitor;Trusted_Connection=True;";

        #endregion

        #region "Historical measurements"

        /// <summary>
        ///     Maximum supported SQL Server version
        /// </summary>
        private const int MAX_SUPPORTED_SQL_SERVER_VERSION = 140;

        /// <summary>
        ///     The maximum supported sq server version CTP
        /// </summary>
        private const int MAX_SUPPORTED_SQL_SERVER_VERSION_CTP = 150;

        /// <summary>
        ///     Each `Activation refresh time` milliseconds
        ///     we send request of activation.
        /// </summary>
        private const int ACTIVATION_REFRESH_TIME = 1000 * 3600 * 6; // 6h

        #endregion

        #region "Setup queries"

        #region "Cluster nodes"

        /// <summary>
        /// Reads the cluster name plus its quorum type and quorum state from the cluster DMV.
        /// </summary>
        private const string Wsfcs =
            @"SELECT HCL.cluster_name AS Name,
								HCL.quorum_type AS QuorumType,
								HCL.quorum_state AS QuorumState
								FROM sys.dm_hadr_cluster AS HCL";

        /// <summary>
        /// The two sources are listed with no join condition, so every member row is paired with
        /// each cluster row to carry the cluster name.
        /// </summary>
        private const string WsfcMembers =
            @"SELECT	HCM.member_name AS Name,
								HCL.cluster_name AS ClusterName,
								HCM.member_type AS Type,
								HCM.member_state as State,
								HCM.number_of_quorum_votes as QuorumVotes
								FROM sys.dm_hadr_cluster_members AS HCM, sys.dm_hadr_cluster AS HCL";

        /// <summary>
        /// The inner join yields one row per listener IP address, so a listener with two addresses
        /// appears twice with the same ListenerId.
        /// </summary>
        private const string AgListeners =
            @"SELECT	AGL.listener_id AS ListenerId,
								AGL.group_id AS AvailabilityGroupId,
								AGL.dns_name AS DnsName,
								AIP.ip_address AS IpAddress,
								AGL.port AS Port,
								AIP.state AS State
								FROM sys.availability_group_listeners as AGL
								INNER JOIN sys.availability_group_listener_ip_addresses AS AIP ON AIP.listener_id = AGL.listener_id";

        #endregion

        #region "Availability groups"

        /// <summary>
        /// Cross-joined with the cluster DMV only to attach the cluster name to every availability
        /// group row.
        /// </summary>
        private const string AvailabilityGroups = @"SELECT AGC.group_id AS GroupId,
								HCL.cluster_name AS ClusterName,
								AGC.name AS Name,
								AGC.automated_backup_preference AS BackupPreference,
								AGC.failure_condition_level AS FailureConditionLevel,
								AGC.health_check_timeout AS HealthCheckTimeout
								FROM sys.availability_groups_cluster AGC, sys.dm_hadr_cluster AS HCL";

        /// <summary>
        /// Maps each replica's server name to the cluster node hosting it; DISTINCT drops duplicate
        /// rows the node map join can produce.
        /// </summary>
        private const string Replicas = @"SELECT DISTINCT ARL.replica_id AS ReplicaId,							
								ARL.group_id AS AvailabilityGroupId,
								ARL.replica_server_name AS Instance,
								INM.node_name AS NodeName,
								ARL.replica_metadata_id AS ReplicaMetadataId
								FROM sys.availability_replicas ARL
								INNER JOIN sys.dm_hadr_instance_node_map AS INM on ARL.replica_server_name = INM.instance_name";

        /// <summary>
        /// {0} must be an availability group id, quoted inside the WHERE clause; rows pair each
        /// availability database with its replica and local database id.
        /// </summary>
        private const string Databases = @"SELECT SDB.database_id AS DatabaseId,
								AGL.group_database_id AS DatabaseGroupId,
								AGL.group_id AS AvailabilityGroupId,
								ADS.replica_id AS ReplicaId,
								AGL.database_name as DatabaseName
								FROM sys.availability_databases_cluster AS AGL
								INNER JOIN sys.dm_hadr_database_replica_states as ADS ON 
								AGL.group_database_id = ADS.group_database_id AND AGL.group_id = ADS.group_id
								INNER JOIN sys.databases AS SDB ON  SDB.replica_id = ADS.replica_id AND SDB.group_database_id = AGL.group_database_id
								WHERE AGL.group_id = '{0}'";

        #endregion

        #region "Cluster nodes"

        /// <summary>
        /// {0} is matched either as a LIKE pattern against the listener DNS name or as a substring
        /// of the listener's cluster IP configuration string.
        /// </summary>
        private const string AG_ID =
            @"SELECT AG.group_id FROM sys.availability_groups AS AG 
								INNER JOIN sys.availability_group_listeners AS AGL ON AG.group_id = AGL.group_id
								WHERE AGL.dns_name LIKE '{0}' OR AGL.ip_configuration_string_from_cluster LIKE '%{0}%'";

        private const string ClusterNodes =
            @"SELECT NodeName FROM sys.dm_os_cluster_nodes ORDER BY NodeName ASC";

        /// <summary>
        /// Returns a single text value: 'No' for a non-clustered instance, otherwise 'Yes (Active
        /// node: ' followed by the physical NetBIOS name and ')'.
        /// </summary>
        private const string IsClustered =
            @"SELECT CASE WHEN SERVERPROPERTY ('IsClustered') = 0 THEN 'No' ELSE 'Yes (Active node: '  + CONVERT(sysname , (Select ServerProperty('ComputerNamePhysicalNetBIOS'))) + ')' END";

        #endregion

        #region

        /// <summary>
        /// Lists the instance names on every node that is a cluster member, each once.
        /// </summary>
        private const string AG_NODES = @"SELECT DISTINCT INM.instance_name
								FROM sys.dm_hadr_cluster_members AS HCM
								INNER JOIN sys.dm_hadr_instance_node_map AS INM on HCM.member_name = INM.node_name";

        /// <summary>
        /// Finds the replica server names in the availability group whose listener has IP address
        /// {0} or a DNS name matching {0}, sorted by name.
        /// </summary>
        private const string LISTENER_NODES = @"SELECT DISTINCT RCS.replica_server_name
                                FROM sys.availability_groups_cluster AS AGC
                                INNER JOIN sys.dm_hadr_availability_replica_cluster_states AS RCS
                                ON RCS.group_id = AGC.group_id
                                INNER JOIN sys.dm_hadr_availability_replica_states AS ARS
                                ON  ARS.replica_id = RCS.replica_id
                                INNER JOIN sys.availability_group_listeners AS AGL
                                ON AGL.group_id = ARS.group_id
								INNER JOIN sys.availability_group_listener_ip_addresses AS AGIP
								ON AGL.listener_id = AGIP.listener_id
								WHERE AGIP.ip_address = '{0}' OR AGL.dns_name LIKE '{0}'
								ORDER BY RCS.replica_server_name";

        /// <summary>
        /// Reads instance names from the Availability Replica performance counter object and drops
        /// the '_Total' aggregate row.
        /// </summary>
        private const string AG_INSTANCES = @"SELECT DISTINCT instance_name 
                                    FROM sys.dm_os_performance_counters 
                                    WHERE LTRIM(RTRIM(OBJECT_NAME)) LIKE '%:Availability Replica' 
                                    AND instance_name != '_Total'";

        #endregion

        #region "Settings"

        /// <summary>
        /// Gives the highest fragmentation percent, rounded to two decimals, over every index of
        /// the measured values table in the current database.
        /// </summary>
        private const string QUERY_MEASURED_VALS_INDEX_FRAGMENT =
            "SELECT ROUND(MAX(avg_fragmentation_in_percent), 2) FROM sys.dm_db_index_physical_stats(DB_ID(), null, null, null, null) WHERE object_id = OBJECT_ID(N'SelsaRen.MonitorMeasuredValues')";

        #endregion

        #region "Remote circular history queries"

        private const string DELETE_BATCH = @"DELETE TOP(50000) FROM [SelsaRen].[{0}] WHERE (([{1}] < DATEADD(day, -{2}, @PurgeStartDate)) AND SourceId = '{3}'); 
											SELECT CASE WHEN @@ROWCOUNT = 0 THEN 0 ELSE 1 END";

        #endregion

        #region "Size and availability queries"

        /// <summary>
        /// {0} is the table and {1} the source id; it returns that source's row count.
        /// </summary>
        private const string SELECT_BATCH = "SELECT COUNT(*) FROM {0} WHERE SourceId = '{1}'";

        #endregion

        #region "Size of data file"

        /// <summary>
        /// {0} is the table name; WITH TABLERESULTS returns the SHOWCONTIG statistics as a result
        /// set instead of messages.
        /// </summary>
        private const string AVGSIZE_BATCH = "dbcc showcontig('{0}') with tableresults";

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Occurs when [on data purged].
        /// </summary>
        public static event EventHandler<EventArgs<bool>> OnDataPurged;

        /// <summary>
        /// Occurs when [on new alerts].
        /// </summary>
        public static event EventHandler<EventArgs<byte[]>> OnNewAlerts;

        /// <summary>
        /// Occurs when [on new data].
        /// </summary>
        public static event EventHandler<EventArgs<byte[]>> OnNewData;

        #endregion

        #region "SQL CLR methods"

        #region "Measurements"

        /// <summary>
        /// Adds the entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        [Obsolete]
        public static void AddEntity(MonitorMeasuredValue entity)
        {
            // Queues the value in the shared measured-value collection.
            s_measuredValueEntities.Add(entity);
        }

        /// <summary>
        /// Adds the entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public static void AddEntity(MonitorAlert entity)
        {
            // Queues the alert in the shared alert collection.
            s_alertEntities.Add(entity);
        }

        /// <summary>
        /// Adds the entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public static void AddEntity(MonitorQueryPlan entity)
        {
            // Queues the plan in the shared query plan collection.
            s_measuredQueryPlans.Add(entity);
        }

        /// <summary>
        /// Adds the entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public static void AddEntity(MonitorQueryText entity)
        {
            // Queues the text in the shared query text collection.
            s_measuredQueryTexts.Add(entity);
        }

        /// <summary>
        ///    Add entity
        /// </summary>
        /// <param name="entity"></param>
        public static void AddEntity(MonitorQueryWaits entity)
        {
            // Queues the waits in the shared query waits collection.
            s_measuredQueryWaits.Add(entity);
        }

        /// <summary>
        ///     Bulks the copy dto.
        /// </summary>
        /// <typeparam name="ValueType">The type of the value type.</typeparam>
        /// <param name="conn">The connection.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="dtoToSave">The dto to save.</param>
        public static void BulkCopyDto<ValueType>(SqlConnection conn, string tableName, ConcurrentBag<ValueType> dtoToSave)
        {
            // A null or empty bag returns before any SqlBulkCopy is created, so no round trip is
            // made.
            if (dtoToSave == null || dtoToSave.Count == 0) return;
            // With UseInternalTransaction each batch runs in its own transaction. If a later batch
            // fails, earlier committed batches stay in the table.
            using (var bc = new SqlBulkCopy(conn, SqlBulkCopyOptions.UseInternalTransaction, null))
            {
                bc.DestinationTableName = tableName;
                // Rows are sent in batches of 1000, so with the internal transaction option, 2,500
                // rows become three separate transactions of 1000, 1000 and 500.
                bc.BatchSize = 1000;
                // Streaming lets rows flow from the reader adapter without the whole bag being
                // buffered first.
                bc.EnableStreaming = true;
                try
                {
                    // The property list comes from a per-type map, and the same property names are
                    // used as source and destination column names.
                    var dtoProperties = PocoTableNameResolver.s_typeProperties[typeof(ValueType)];

                    #region "Create Columns mapping"

                    foreach (var item in dtoProperties)
                    {
                        // The SingleWaits property is excluded from the mapping, so it is never
                        // written to the table.
                        if (item.Name == "SingleWaits") continue;
                        bc.ColumnMappings.Add(item.Name, item.Name);
                    }

                    #endregion

                    // The adapter exposes the bag as a data reader, which is what WriteToServer
                    // consumes.
                    using (var reader = new PocoToDataReaderAdapter<ValueType>(dtoToSave))
                    {
                        bc.WriteToServer(reader);
                    }
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged and the error is swallowed, so callers
                    // get no signal that the write failed.
                    Logger.Error("Exception while trying to save measurements to database. Message: {0}", ex.Message);
                }
            }
        }

        /// <summary>
        ///     Sends the data notification about purged data.
        /// </summary>
        /// <param name="isSuccessful">if set to <c>true</c> [is successful].</param>
        public static void NotifyDataIsPurged(bool isSuccessful)
        {
            // Static event, so handlers receive a null sender; the flag tells them whether the
            // purge succeeded.
            if (OnDataPurged != null) OnDataPurged(null, new EventArgs<bool>(isSuccessful));
        }

        /// <summary>
        /// Notifies the new alerts.
        /// </summary>
        /// <param name="data">The data.</param>
        public static void NotifyNewAlerts(byte[] data)

        {
            // Raised with a null sender; the alert payload is passed through as given.
            if (OnNewAlerts != null) OnNewAlerts(null, new EventArgs<byte[]>(data));
        }

        /// <summary>
        /// Notifies the new data.
        /// </summary>
        /// <param name="data">The data.</param>
        public static void NotifyNewData(byte[] data)

        {
            // Raised with a null sender; the data payload is passed through as given.
            if (OnNewData != null) OnNewData(null, new EventArgs<byte[]>(data));
        }

        /// <summary>
        ///     Check if it is time to do purging
        /// </summary>
        public static void ProcessAutomaticDataPurging()
        {
            // The last purge time is read from the persisted service options.
            DateTime lastPurgingDate = ServiceOptions.Instance.DateOfLastPurging;
            // Purging is skipped when the stored date equals that fixed sentinel value. Otherwise
            // it runs once at least two hours have passed: a last purge at 10:00 is skipped at
            // 11:59 and runs at 12:00.
            if (lastPurgingDate != new DateTime(1, 1, 1, 1, 0, 0) && DateTime.Now - lastPurgingDate >= new TimeSpan(2, 0, 0))
            {
                // The last-purge date is written and saved only on success. After a failure the
                // old date stays, so the next call tries again.
                if (QueryPurgeDataForAllDatabases())
                {
                    ServiceOptions.Instance.DateOfLastPurging = DateTime.Now;
                    ServiceOptions.Instance.Save();
                    SelsaRen.Common.Logging.Logger.Info("Automatic data purging executed successfully at " + DateTime.Now.ToString("t") + ". Data will be purged again in 2 hours.");
                    NotifyDataIsPurged(true);
                }
                else
                {
                    NotifyDataIsPurged(false);
                }
            }
        }


        #endregion

        #region "Alerts"

        #region "Monitor Alerts"

        /// <summary>
        /// Builds the source and measurement id lists in memory from MonitorCache and splices both
        /// into the IN clauses as ('id1', 'id2') text.
        /// </summary>
        public static IEnumerable<MonitorAlert> GetServerAlertsByType(Guid serverId, MeasurementType type)
        {
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    var sourcesIdList = new List<Guid>();
                    string sourcesIds = null;
                    string measurementIds = null;
                    // Widens the type filter: AGStatus also picks AGReplicaStatus measurements,
                    // and Database also picks AvailabilityDatabase measurements.
                    var measurementIdList = MonitorCache.Cache.Measurments.Values.Where(p => p.Type == type || (type == MeasurementType.AGStatus && p.Type == MeasurementType.AGReplicaStatus) || (type == MeasurementType.Database && p.Type == MeasurementType.AvailabilityDatabase)).Select(t => t.Id).ToList();
                    measurementIds = "('" + string.Join("', '", measurementIdList.ToArray()) + "')";

                    switch (type)
                    {
                            case MeasurementType.SqlServer:
                            var server = MonitorCache.Cache.Servers.Values.FirstOrDefault(p => p.Id == serverId);
                            var machineIds = new List<Guid>();
                            // For a failover cluster the sources are all cluster nodes of the
                            // server; otherwise they are the server's parent machine alone.
                            if (SharedHelpers.IsFailoverCluster(server.IsClustered))
                            {
                                machineIds.AddRange(SharedHelpers.GetAllClusterNodesByServer(server.Id).Select(i => i.Id).ToList());
                            }
                            else
                            {
                                machineIds.Add(server.ParentId);
                            }

                            // Devices on those machines are added first, then the machines
                            // themselves, so alerts for either are returned.
                            sourcesIdList = MonitorCache.Cache.Devices.Values.Where(p => machineIds.Contains(p.ParentId)).Select(i => i.Id).ToList();
                            sourcesIdList.AddRange(machineIds);
                            break;
                            case MeasurementType.Database:
                            // Takes the server's databases, then adds its availability databases.
                            sourcesIdList = MonitorCache.Cache.Databases.Values.Where(p => p.ParentId == serverId).Select(t => t.Id).ToList();

                            sourcesIdList.AddRange(MonitorCache.Cache.AvailabilityDatabases.Values.Where(p => p.ParentId == serverId).Select(t => t.Id).ToList());
                            break;
                            case MeasurementType.DatabaseSize:
                            // For size alerts the sources are the indexes whose parent is one of
                            // the server's databases, not the databases themselves.
                            var dbsIds = MonitorCache.Cache.Databases.Values.Where(p => p.ParentId == serverId).Select(t => t.Id).ToList();
                            sourcesIdList = MonitorCache.Cache.Indexes.Values.Where(p => dbsIds.Contains(p.ParentId)).Select(t => t.Id).ToList();
                            break;
                            case MeasurementType.AGStatus:
                        case MeasurementType.AGNodeStatus:
                        case MeasurementType.AGSize:
                            // The three AG types share one source set: the server id plus the ids
                            // of its availability replicas.
                            sourcesIdList = new List<Guid>() { serverId };
                            var listAGRep = MonitorCache.Cache.AvailabilityReplicas.Values.Where(p => p.ParentId == serverId).Select(t => t.Id).ToList();
                            sourcesIdList.AddRange(listAGRep);
                            break;
                    }

                    // Measurement types not listed in the switch leave the source list empty.
                    sourcesIds = "('" + string.Join("', '", sourcesIdList.ToArray()) + "')";
                    // Only open alerts (State 0) are returned, and NOLOCK reads them without
                    // waiting on writers' locks.
                    return conn.Query<MonitorAlert>($@"SELECT * FROM SelsaRen.MonitorAlerts WITH (NOLOCK) WHERE State = 0 AND SourceId IN {sourcesIds} AND MeasurementId IN {measurementIds}");

                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<MonitorAlert>();
                }
            }
        }
        
        /// <summary>
        /// Unlike GetServerAlertsByType, the caller supplies both id lists; both are formatted into
        /// ('id1', 'id2') text and spliced into the query.
        /// </summary>
        public static IEnumerable<MonitorAlert> GetAlertsForSourcesAndMeasurements(List<Guid> sourcesIdList, List<Guid> measurementIdList)
        {
            var sourcesIds = "('" + string.Join("', '", sourcesIdList.ToArray()) + "')";
            var measurementIds = "('" + string.Join("', '", measurementIdList.ToArray()) + "')";
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    return conn.Query<MonitorAlert>($@"SELECT * FROM SelsaRen.MonitorAlerts WITH (NOLOCK) WHERE State = 0 AND SourceId IN {sourcesIds} AND MeasurementId IN {measurementIds}");
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<MonitorAlert>();
                }
            }
        }

        public static IEnumerable<MonitorAlertSummary> GetAllAlertsSummary(MonitorServer server)
        {
            var query = "SELECT * FROM SelsaRen.[fnGetAlertSummaryAll]()";
            if (server != null)
            {
                query = "SELECT * FROM SelsaRen.[fnGetAlertSummaryServer](@Id)";
            }

            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    return conn.Query<MonitorAlertSummary>(query, server);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<MonitorAlertSummary>();
                }
            }
        }

        /// <summary>
        /// Same choice as GetAllAlertsSummary, but the summary functions group alerts by type.
        /// </summary>
        public static IEnumerable<MonitorAlertSummary> GetAllAlertsSummaryByCategory(MonitorServer server)
        {
            var query = "SELECT * FROM SelsaRen.[fnGetAlertsSummaryByTypeAll]()";
            if (server != null)
            {
                query = "SELECT * FROM SelsaRen.[fnGetAlertsSummaryByTypeServer](@Id)";
            }

            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    return conn.Query<MonitorAlertSummary>(query, server);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<MonitorAlertSummary>();
                }
            }
        }

        /// <summary>
        /// Takes no filter; the table function returns the availability alert summary for all
        /// servers.
        /// </summary>
        public static IEnumerable<MonitorAlertSummary> GetStatusAlertsSummary()
        {
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    return conn.Query<MonitorAlertSummary>($"SELECT * FROM SelsaRen.[fnGetAvailabilityAlertsSummaryAll]()");
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<MonitorAlertSummary>();
                }
            }
        }

        /// <summary>
        /// The id text is parsed into GUIDs and passed as the SourceIds parameter. The view is read
        /// with no State filter, so checked alerts are returned too.
        /// </summary>
        public static IEnumerable<MonitorAlertView> GetAllAlertsForSources(string serverIds)
        {

            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    return conn.Query<MonitorAlertView>("SELECT * FROM SelsaRen.vMonitorAlertsGroups WITH (NOLOCK) WHERE SourceId IN @SourceIds", new { SourceIds = ParseGuidList(serverIds) });
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<MonitorAlertView>();
                }
            }
        }

        /// <summary>
        /// Takes the same ('id1', 'id2') text as the other readers, parses it into GUIDs, and keeps
        /// only alerts with State 0.
        /// </summary>
        public static IEnumerable<MonitorAlert> GetAllServerAlertsSingle(string sourcesIds)
        {
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    return conn.Query<MonitorAlert>("SELECT * FROM SelsaRen.MonitorAlerts WITH (NOLOCK) WHERE State = 0 AND SourceId IN @SourceIds", new { SourceIds = ParseGuidList(sourcesIds) });
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<MonitorAlert>();
                }
            }
        }

        /// <summary>
        /// Has no try/catch, so a connection or query failure reaches the caller instead of
        /// yielding an empty list.
        /// </summary>
        public static IEnumerable<MonitorAlert> GetAllUncheckedAlerts()
        {
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                return conn.Query<MonitorAlert>($"SELECT * FROM SelsaRen.MonitorAlerts WITH (NOLOCK) WHERE State LIKE 0");
            }
        }

        /// <summary>
        /// The GUID list goes in as the SourceId parameter; only alerts whose State matches 0 are
        /// returned.
        /// </summary>
        public static IEnumerable<MonitorAlert> GetAllSingleAlertsForSources(List<Guid> sourceIds)
        {
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    return conn.Query<MonitorAlert>("SELECT * FROM  SelsaRen.MonitorAlerts WITH (NOLOCK) WHERE SourceId IN @SourceId AND State LIKE 0", new { SourceId = sourceIds });
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<MonitorAlert>();
                }
            }
        }

        /// <summary>
        ///     Reads the identifiers from a list written as ('id1', 'id2', ...).
        /// </summary>
        /// <param name="ids">The identifier list.</param>
        private static List<Guid> ParseGuidList(string ids)
        {
            var result = new List<Guid>();
            // Null or empty input returns an empty list rather than throwing.
            if (string.IsNullOrEmpty(ids)) return result;
            // Splitting on parentheses, commas, quotes and whitespace turns ('x', 'y') into the
            // pieces x and y, and RemoveEmptyEntries drops the gaps between separators.
            foreach (var part in ids.Split(new[] { '(', ')', ',', '\'', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Guid id;
                // Pieces that are not valid GUIDs are dropped silently, and duplicates are kept in
                // input order.
                if (Guid.TryParse(part, out id)) result.Add(id);
            }
            return result;
        }
        #endregion
        
        #endregion

        #endregion
    }
}
