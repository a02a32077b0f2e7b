/*
 * Gathers inventory facts from monitored SQL Server instances and from the monitor's own
 * repository: availability-group and failover-cluster membership, engine version and edition,
 * databases, indexes, wait types and stored measured values. Some methods run on a connection the
 * caller passes in; others open a short-lived connection through SharedHelpers for one server or
 * one database and dispose it when the query returns. The AlwaysOn and index readers catch query
 * failures and return an empty list, null or Guid.Empty instead, so callers see missing data
 * rather than exceptions. Discovered databases are diffed by name against stored MonitorDatabase
 * records. Discovered indexes come back with an empty ParentId, and QueryIndexParentDatabases then
 * links each one to a stored database by name.
 */
using SelsaRen.Common;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitoring.Dapper;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace SelsaRen.Monitor.Crd.Api
{
    [Serializable]
    public static partial class MonitorDataManager
    {
        #region AG

        /// <summary>
        /// Returns null, not a zero tuple, when the query fails, so callers must tell "could not
        /// ask" apart from "no listeners".
        /// </summary>
        public static Tuple<int, int> GetAlwaysOnTuple(ServerConnection conn, string serverName)
        {
            var groupsCount = 0;
            var listenersCount = 0;

            try
            {
                // Only the host part before the first comma is used, so "sqlhost,1433" is matched
                // as "sqlhost".
                Logger.Info("Executing tuple query for " + serverName.Split(',').First());
                // The view check keeps the batch valid on instances without AlwaysOn catalog
                // views, where it returns a 0/0 row. GroupsCount counts joined listener-to-IP
                // rows, so a listener with two addresses adds two. ListenersCount counts rows
                // whose DNS name or IP matches the host through LIKE.
                var results = conn.Query<dynamic>(@"IF EXISTS(SELECT 1 FROM sys.all_views WHERE Name = 'availability_group_listener_ip_addresses')
                                                    BEGIN
                                                     SELECT COUNT(*) as GroupsCount, 
	                                                    SUM(CASE WHEN (AGL.dns_name LIKE @ServerName OR AIP.ip_address LIKE @ServerName) THEN 1 ELSE 0 END) AS ListenersCount 
	                                                    FROM sys.availability_group_listeners AS AGL
	                                                    INNER JOIN sys.availability_group_listener_ip_addresses AS AIP ON AIP.listener_id = AGL.listener_id
                                                    END
                                                    ELSE BEGIN
                                                      SELECT 0 AS GroupsCount ,0 AS ListenersCount 
                                                    END", new { ServerName = serverName.Split(',').First() }).ToList().First();

                groupsCount = results["GroupsCount"];
                // SUM yields NULL when the join has no rows, so the dynamic value is checked
                // before assignment; COUNT(*) is never NULL.
                listenersCount = results["ListenersCount"] != null ? results["ListenersCount"] : 0;            

                Logger.Info("Groups count in tuple: " + groupsCount);
                Logger.Info("Listeners count in tuple: " + listenersCount);
            }
            catch (Exception ex)
            {
                Logger.Error("Could not query availability group and listeners count: {0}", ex.Message);
                return null;
            }

            return new Tuple<int, int>(groupsCount, listenersCount);
        }

        /// <summary>
        /// Returns true if the server is cluster or alwaysOn
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static bool IsFailoverCluster(ServerConnection conn)
        {
            // Starts at zero so a failed query reports the server as not clustered.
            int count = 0;
            try
            {
                // sys.dm_os_cluster_nodes has a row per node only on a clustered instance, so any
                // nonzero count returns true.
                count = conn.Query<int>("SELECT COUNT(*) FROM sys.dm_os_cluster_nodes").FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Error("Could not query server cluster type: {0}", ex.Message);
            }
            return count != 0;
        }
        #endregion

        #region Fetch databases

        /// <summary>
        /// Gets the server engine version
        /// SQLServer 2000 - 8.x
        /// SQLServer 2005 - 9.x
        /// SQLServer 2008 - 10.x
        /// SQLServer 2012 - 11.x
        /// SQLServer 2014 - 12.x
        /// SQLServer 2016 - 13.x
        /// </summary>
        /// <returns></returns>
        public static string QueryServerVersion(ServerConnection conn)
        {
            // Keeps the first four characters of the product version, e.g. "13.0.5026.0" becomes
            // "13.0" and "9.00.5000.00" becomes "9.00". The major part is therefore not padded to
            // a fixed width.
            return conn.Query<string>(@"SELECT SUBSTRING(CONVERT(VARCHAR(50), SERVERPROPERTY('productversion')),1,4)").FirstOrDefault();
        }

        /// <summary>
        /// Gets the server engine edition
        /// Database Engine edition of the instance of SQL Server installed on the server.
        /// 1 = Personal or Desktop Engine (Not available in SQL Server 2005 (9.x) and later versions.)
        /// 2 = Standard (This is returned for Standard, Web, and Business Intelligence.)
        /// 3 = Enterprise (This is returned for Evaluation, Developer, and Enterprise editions.)
        /// 4 = Express (This is returned for Express, Express with Tools, and Express with Advanced Services)
        /// 5 = SQL Database
        /// 6 = Microsoft Azure SQL Data Warehouse
        /// 7 = Azure SQL Data Warehouse
        /// 8 = Azure SQL Managed Instance
        /// </summary>
        /// <returns></returns>
        public static int QueryEngineEdition(ServerConnection conn)
        {
            // FirstOrDefault gives 0 if no row comes back, a value outside the edition codes
            // listed above.
            return conn.Query<int>(@"SELECT SERVERPROPERTY('EngineEdition')").FirstOrDefault();
        }

        /// <summary>
        /// Returns true if the instance is hosted by Amazon
        /// </summary>
        /// <returns></returns>
        public static bool QueryIsAmazonRdsInstance(ServerConnection conn)
        {
            // SERVERPROPERTY returns sql_variant, so each value is cast to VARCHAR before LEFT.
            // All three names must start with the eight-character prefix 'EC2AMAZ-' for the result
            // to be 1.
            const string query =
                @"IF LEFT(CAST(SERVERPROPERTY('ComputerNamePhysicalNetBIOS') AS VARCHAR(8000)), 8) = 'EC2AMAZ-'
									AND LEFT(CAST(SERVERPROPERTY('MachineName') AS VARCHAR(8000)), 8) = 'EC2AMAZ-'
									AND LEFT(CAST(SERVERPROPERTY('ServerName') AS VARCHAR(8000)), 8) = 'EC2AMAZ-'
										SELECT CAST(1 AS [bit])
									ELSE 
										SELECT CAST(0 AS [bit])";

            return conn.Query<bool>(query).FirstOrDefault();
        }

        /// <summary>
        /// With added true, returns the source databases missing from existingDatabases as new
        /// records for this server. With added false, returns the existing records whose names no
        /// longer appear in sourceDatabases. Names are compared with string.Compare, which is
        /// case-sensitive.
        /// </summary>
        public static IEnumerable<MonitorDatabase> QueryDatabasesDifference(MonitorServer server, IEnumerable<MonitorDatabase> existingDatabases, IEnumerable<MonitorDatabase> sourceDatabases, bool added)
        {
            Logger.Info($"Query databases for Server:{server.ServerName}");
        
            if (added)
            {
                IEnumerable<MonitorDatabase> inList = sourceDatabases;

                // When nothing is stored yet, every source database counts as added.
                if (!existingDatabases.IsNullOrEmpty())
                {
                    // ToList materialises the filtered set, so the logging loop and the projection
                    // below do not run the nested name search twice.
                    inList = inList.Where(p => !existingDatabases.Any(x => string.Compare(x.DatabaseName, p.DatabaseName) == 0)).ToList();
                }

                foreach (var monitorDatabase in inList)
                {
                    Logger.Info($"Difference {monitorDatabase}");
                }

                // Each added database gets a fresh Id, is parented to server.Id and starts
                // disabled. Only DatabaseId, DatabaseName and Synchronized are copied from the
                // source record.
                return inList.Select(x => new MonitorDatabase()
                {
                    Id = Guid.NewGuid(),
                    ParentId = server.Id,
                    DatabaseId = x.DatabaseId,
                    DatabaseName = x.DatabaseName,
                    Synchronized = x.Synchronized,
					Enabled = false
                }).ToList();
            }

            // An empty or null source list makes every stored database count as removed, and the
            // same existingDatabases instance is returned.
            if (sourceDatabases.IsNullOrEmpty())
            {
                return existingDatabases;
            }

            return existingDatabases.Where(x => !sourceDatabases.Any(p => string.Compare(p.DatabaseName, x.DatabaseName) == 0)).ToList();
        }

        /// <summary>
        /// Opens a separate connection per database, because the index query reads catalog views of
        /// the current database through DB_ID() and DB_NAME().
        /// </summary>
        public static IEnumerable<MonitorIndex> QueryDatabaseIndexes(MonitorServer server, IEnumerable<MonitorDatabase> dbNames)
        {
            var result = new List<MonitorIndex>();

            foreach (var monitoringDatabase in dbNames)
            {
                using (var conn = SharedHelpers.GetOpenServerConnection(server, monitoringDatabase))
                {
                    // A database that cannot be connected to is skipped and contributes no
                    // indexes.
                    if (conn == null)
                    {
                        continue;
                    }

                    // The joins to index_columns and partitions yield one row per column and per
                    // partition, and DISTINCT collapses them back to one row per index. For a
                    // partitioned index, DataSpaceType comes from the partition scheme; otherwise
                    // it comes from the filegroup. Index types above 6 get a NULL IndexType
                    // because the CASE has no ELSE.
                    const string queryIndex = @"SELECT DISTINCT
									DB_ID() AS [DatabaseId]
								   , DB_NAME() AS [DatabaseName]
								   , [TableId]
								   , [TableName]
								   , [IndexID]
								   , [IndexName]
								   , [IndexType]
								   , [IsUnique]
								   , [IsPrimaryKey]
								   , [DataSpaceId]
								   , COALESCE(psc.[type], fg.[type]) AS DataSpaceType
								FROM (
								   SELECT
									  [sIdx].[object_id] AS [TableId]
									  , [sObj].[name] AS [TableName]
									  , [sIdx].[index_id] AS [IndexID]  -- 0: Heap; 1: Clustered Idx; > 1: Nonclustered Idx;
									  , ISNULL([sIdx].[name], CASE
											WHEN [sIdx].[type] = 0 THEN 'Heap data'
											WHEN [sIdx].[type] = 3 THEN 'XML data'
											ELSE 'N/A' 
										END) AS [IndexName]
									  , CASE
										 WHEN [sIdx].[type] = 0 THEN 'Heap'
										 WHEN [sIdx].[type] = 1 THEN 'Clustered'
										 WHEN [sIdx].[type] = 2 THEN 'Nonclustered'
										 WHEN [sIdx].[type] = 3 THEN 'XML'
										 WHEN [sIdx].[type] = 4 THEN 'Spatial'
										 WHEN [sIdx].[type] = 5 THEN 'Reserved for future use'
										 WHEN [sIdx].[type] = 6 THEN 'Nonclustered columnstore index'
										END AS [IndexType]
									  , [sIdx].[is_unique] AS [IsUnique]
									  , [sIdx].[is_primary_key] AS [IsPrimaryKey]
									  , [sIdx].[data_space_id] AS [DataSpaceId]
								   FROM 
									  [sys].[indexes] AS [sIdx]
									  INNER JOIN [sys].[objects] AS [sObj]
										 ON [sIdx].[object_id] = [sObj].[object_id]
									  LEFT JOIN [sys].[index_columns] AS [sIdxCol]
										 ON [sIdx].[object_id] = [sIdxCol].[object_id]
										 AND [sIdx].[index_id] = [sIdxCol].[index_id]
									  LEFT JOIN [sys].[columns] AS [sCol]
										 ON [sIdxCol].[object_id] = [sCol].[object_id]
										 AND [sIdxCol].[column_id] = [sCol].[column_id]
								   WHERE
									  [sObj].[type] IN ('U','V')      -- Look in Tables & Views
									  AND [sObj].[is_ms_shipped] = 0x0  -- Exclude System Generated Objects
								) AS [UnpivotedData]
								INNER JOIN sys.partitions AS p ON p.[object_id] = TableId AND p.index_id = IndexID 
								LEFT OUTER JOIN sys.partition_schemes AS psc ON DataSpaceId = psc.data_space_id 
								LEFT OUTER JOIN sys.destination_data_spaces AS dds ON psc.data_space_id = dds.partition_scheme_id 
								AND dds.destination_id = p.partition_number 
								INNER JOIN sys.filegroups AS fg ON fg.data_space_id = COALESCE(dds.data_space_id, DataSpaceId)";

                    try
                    {
                        var databaseIndexes = conn.Query<MonitorIndex>(queryIndex);
                        result.AddRange(databaseIndexes);
                    }
                    catch (Exception ex)
                    {
                            // A failing database is logged and skipped; indexes already collected
                            // from other databases are kept.
                            Logger.Error("Error while querying indexes for server {0}, database {1}: {2}", server.UserEnteredServerFullName, monitoringDatabase.DatabaseName, ex);
                    }
                }
            }

            // Every index gets a new Id, and ParentId is reset to Guid.Empty because the parent
            // stored database is not known here. QueryIndexParentDatabases fills it in afterwards.
            result
                .Foreach(i => i.Id = Guid.NewGuid())
                .Foreach(i => i.ParentId = Guid.Empty);

            return result;
        }

        /// <summary>
        /// Query database indexes and replace ParentId with already existing monitor databases
        /// </summary>
        public static IEnumerable<MonitorIndex> QueryIndexParentDatabases(
            IEnumerable<MonitorDatabase> databases,
            IEnumerable<MonitorIndex> indexes)
        {
            // Changes the passed index objects in place and returns the same sequence. Indexes
            // whose DatabaseName matches no database keep their current ParentId.
            foreach (var index in indexes)
            {
                // Matching uses ==, so names must agree exactly including case. When several
                // databases share a name, the first one wins.
                if (databases.Where(d => d.DatabaseName == index.DatabaseName).FirstOrDefault() != null)
                {
                    index.ParentId = databases.Where(d => d.DatabaseName == index.DatabaseName).FirstOrDefault().Id;
                }
            }

            return indexes;
        }

        /// <summary>
        /// Query indexes count in the databases that match minimum size criterion
        /// </summary>
        /// <param name="server"></param>
        /// <param name="dbNames"></param>
        /// <param name="minimumSize"></param>
        /// <returns></returns>
        public static int QueryIndexCountThatMatchCriteria(MonitorServer server, IEnumerable<MonitorDatabase> dbNames, double minimumSize)
        {
            // Counts are summed across all databases, e.g. 3 matching allocation units in one
            // database and 5 in another give 8.
            var allocationCount = 0;
            foreach (var monitoringDatabase in dbNames)
            {
                using (var conn = SharedHelpers.GetOpenServerConnection(server, monitoringDatabase))
                {
                    if (conn == null)
                    {
                        continue;
                    }

                    // Pages are 8 KB, so used_pages*8.0/1024.0 is megabytes and MinimumSize is in
                    // MB. For example, 256 used pages is 2.0 MB, which counts only when
                    // MinimumSize is below 2.0.
                    const string queryAllocation = @"SELECT count(*) FROM sys.allocation_units
WHERE (used_pages*8.0)/1024.0 > @MinimumSize";

                    try
                    {
                        // FirstOrDefault turns a missing row into 0. Any query error is swallowed,
                        // so that database adds nothing to the total.
                        allocationCount += conn.Query<int>(queryAllocation, new {MinimumSize = minimumSize}).FirstOrDefault();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return allocationCount;
        }

        /// <summary>
        /// Reads the monitor's own repository rather than a monitored server, and selects stored
        /// indexes under the given database Ids. An index is kept if any of its UsedSpace measured
        /// values exceeds minimumIndexSize.
        /// </summary>
        public static IEnumerable<MonitorIndex> GetIndexesWithSpecifiedUsedSpace(IEnumerable<Guid> databaseIds, double minimumIndexSize)
        {
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                // GROUP BY collapses an index's many measured values into one row. ORDER BY
                // MAX(MeasuredAt) DESC lists the most recently measured indexes first.
                var query = @"SELECT i.[Id], 
                             i.[ParentId], 
                             i.[DatabaseId], 
                             i.[DatabaseName], 
                             i.[TableId], 
                             i.[TableName], 
                             i.[IndexId], 
                             i.[IndexName], 
                             i.[IndexType], 
                             i.[IsUnique], 
                             i.[IsPrimaryKey], 
                             i.[Enabled], 
                             i.[DataSpaceType] 
                      FROM [SelsaRen].[MonitorIndexes] AS i 
                      INNER JOIN [SelsaRen].[fnMeasuredValuesMultiParam](NULL, NULL, NULL, CAST(@MeasurementId AS nvarchar(MAX))) AS mmv ON 
                          i.[Id] = mmv.[SourceId]
                      WHERE i.[ParentId] IN @SourceIds
                        AND mmv.[Value] > @MinimumSize
                      GROUP BY i.[Id], 
                               i.[ParentId], 
                               i.[DatabaseId], 
                               i.[DatabaseName], 
                               i.[TableId], 
                               i.[TableName], 
                               i.[IndexId], 
                               i.[IndexName], 
                               i.[IndexType], 
                               i.[IsUnique], 
                               i.[IsPrimaryKey], 
                               i.[Enabled], 
                               i.[DataSpaceType] 
                      ORDER BY MAX(mmv.[MeasuredAt]) DESC";

                // The Id sequence is bound to IN @SourceIds, which Dapper expands into one
                // parameter per element.
                return conn.Query<MonitorIndex>(query, new
                    {
                        SourceIds = databaseIds,
                        MeasurementId = MeasurementGuid.UsedSpace,                        
                        MinimumSize = minimumIndexSize
                    });
            }
        }
        #endregion

        #region Fetch Server metrics info

        /// <summary>
        /// Queries the server wait types
        /// </summary>
        public static IEnumerable<string> QueryServerWaitTypes(ServerConnection conn)
        {
            // Has no try block, so connection or permission errors reach the caller. Each wait
            // type is listed once per row of sys.dm_os_wait_stats.
            return conn.Query<string>("SELECT wait_type FROM sys.dm_os_wait_stats;");
        }
        #endregion

        #region AlwaysOn

        /// <summary>
        /// Gets the cluster info
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        public static IEnumerable<MonitorWsfcCluster> GetWsfcClusterInfo(MonitorServer server)
        {
            // Unlike the readers below, this one does not test conn for null before querying; any
            // failure inside the try is logged and gives an empty list.
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                try
                {
                    return conn.Query<MonitorWsfcCluster>(Wsfcs);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<MonitorWsfcCluster>();
                }
            }
        }

        /// <summary>
        /// Gets the cluster nodes info
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        public static IEnumerable<MonitorWsfcNode> GetWsfcNodesInfo(MonitorServer server)
        {
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                if (conn == null)
                {
                    return new List<MonitorWsfcNode>();
                }

                try
                {
                    // Runs the query held in WsfcMembers and maps each row to a MonitorWsfcNode by
                    // column name.
                    return conn.Query<MonitorWsfcNode>(WsfcMembers);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<MonitorWsfcNode>();
                }
            }
        }

        public static IEnumerable<MonitorAvailabilityListener> GetAgListeners(MonitorServer server)
        {
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                if (conn == null)
                {
                    return new List<MonitorAvailabilityListener>();
                }

                try
                {
                    return conn.Query<MonitorAvailabilityListener>(AgListeners);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<MonitorAvailabilityListener>();
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the other AlwaysOn readers: a null connection or a failed
        /// query both give an empty list, and only the failure is logged.
        /// </summary>
        public static IEnumerable<MonitorAvailabilityGroup> GetAvailabilityGroupsInfo(MonitorServer server)
        {
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                if (conn == null)
                {
                    return new List<MonitorAvailabilityGroup>();
                }

                try
                {
                    return conn.Query<MonitorAvailabilityGroup>(AvailabilityGroups);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<MonitorAvailabilityGroup>();
                }
            }
        }

        public static IEnumerable<MonitorAvailabilityReplica> GetAgReplicasInfo(MonitorServer server)
        {
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                if (conn == null)
                {
                    return new List<MonitorAvailabilityReplica>();
                }

                try
                {
                    return conn.Query<MonitorAvailabilityReplica>(Replicas);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<MonitorAvailabilityReplica>();
                }
            }
        }

        /// <summary>
        /// The availability group Id is formatted into the Databases query text, so agId is
        /// normally the value returned by GetAgId.
        /// </summary>
        public static IEnumerable<MonitorAvailabilityDatabase> GetClusterDatabases(MonitorServer server, Guid agId)
        {
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                try
                {
                    return conn.Query<MonitorAvailabilityDatabase>(string.Format(Databases, agId));
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<MonitorAvailabilityDatabase>();
                }
            }
        }

        public static Guid GetAgId(MonitorServer server)
        {
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                try
                {
                    // Formats the AG_ID query with the host part of MachineName. First() throws
                    // when no row comes back, and the catch then returns Guid.Empty, the value
                    // callers get for "no group".
                    return conn.Query<Guid>(string.Format(AG_ID, server.MachineName.Split(',').First())).First();
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return Guid.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the failover cluster nodes.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <returns></returns>
        public static IEnumerable<string> GetFailoverNodeInfo(MonitorServer server)
        {
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                try
                {
                    // The bare catch discards the error without logging and returns an empty list.
                    return conn.Query<string>(ClusterNodes);
                }
                catch
                {
                    return new List<string>();
                }
            }
        }

        /// <summary>
        /// Gets the AG/listeners nodes.
        /// </summary>
        /// <param name="isListener"></param>
        /// <param name="server">The server.</param>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public static IEnumerable<string> GetAgNodeInfo(MonitorServer server, bool isListener, string ipAddress = null)
        {
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                try
                {
                    // An explicit ipAddress takes priority. Otherwise the host part of MachineName
                    // is used, e.g. "node1,1433" gives "node1".
                    var ip = ipAddress ?? server.MachineName.Split(',').First();
                    // Only the listener query takes the address; AG_NODES runs unformatted, so ip
                    // has no effect when isListener is false.
                    return isListener ? conn.Query<string>(string.Format(LISTENER_NODES, ip)) : conn.Query<string>(AG_NODES);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return new List<string>();
                }
            }
        }
#endregion

        #region Fetch measured values        

        /// <summary>
        /// Query the value of the measured value by id
        /// </summary>
        /// <param name="time"></param>
        /// <param name="sourceId"></param>
        /// <param name="measurementId"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static MonitorMeasuredValue QueryMeasuredValueById(DateTimeOffset time, Guid sourceId, Guid measurementId, Guid id)
        {
            // Searches stored values in a window from two days before to one day after the given
            // time. It returns the newest value in the group identified by id at or before that
            // time, or null when none exists.
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                // Milliseconds are dropped from MeasuredAt before the comparison, so a value
                // stamped 12:00:00.750 still counts as at or before 12:00:00.
                return conn.Query<MonitorMeasuredValue>(
                    @"SELECT TOP 1 [Id], [SourceId], [MeasurementId], [WaitTypeId], [Value], [MeasuredAt]
                      FROM [SelsaRen].[fnMeasuredValues](DATEADD(DAY, -2, @MeasuredAt), DATEADD(DAY,  1, @MeasuredAt), @SourceId, @MeasurementId) 
                      WHERE [GroupId] = @MeasuredValueId 
                        AND DATEADD(MILLISECOND, -DATEPART(MILLISECOND, [MeasuredAt]), [MeasuredAt]) <= @MeasuredAt
                      ORDER BY [MeasuredAt] DESC", new
                    {
                        MeasuredAt = time,
                        SourceId = sourceId,
                        MeasurementId = measurementId,
                        MeasuredValueId = id
                    }).FirstOrDefault();
            }
        }
#endregion
    }
}
