/*
 * These helpers sit on the static MonitorDataManager partial class and read from two places: the
 * monitor's own repository database, through GetOpenSelsaRenMonitorConnection, and monitored SQL
 * Server instances, through GetOpenServerConnection. Most calls go through Dapper.
 * ResolveWaitResource parses a wait resource string into database and object ids, asks the
 * monitored server for any id it cannot read directly, then looks up a schema-qualified name.
 * FetchData and FetchDataAsDictionaries both call HandleDirectQuery first, which decides which
 * database a report query runs against. Every method opens and disposes its own connection; the
 * only state they share is the read-only lookups in MonitorCache.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using SelsaRen.Monitor.Shared;
using SelsaRen.Common.Logging;
using SelsaRen.Monitoring.Dapper;
using System.Collections;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;

namespace SelsaRen.Monitor.Crd.Api
{
    public static partial class MonitorDataManager
    {
        /// <summary>
        /// Resolves wait resource. 
        /// </summary>
        /// <param name="server"></param>
        /// <param name="waitResource"></param>
        /// <returns></returns>
        public static string ResolveWaitResource(MonitorServer server, string waitResource)
        {
            // Null or empty input returns null. Any other input that cannot be resolved returns
            // the empty string set below, so callers can get two different "no result" values.
            if (string.IsNullOrEmpty(waitResource))
                return null;

            // Stays empty unless both ids are found and the name lookup returns a non-empty name.
            string resolved = string.Empty;
            // A value of zero means "not found". The name lookup at the end runs only when both
            // this and databaseId are non-zero.
            int objectId = 0;
            int databaseId = 0;
            // Splitting on colon and parentheses puts the type prefix at index 0 and the numeric
            // ids from index 1. For example, "TAB: 7:245575913:0" gives ["TAB", " 7", "245575913",
            // "0"]. int.Parse accepts the leading space, so the result is database 7 and object
            // 245575913.
            string[] ids = waitResource.Split(':', '(', ')');

            //Wait resource could be TAB or PAGE or RID or KEY documented on
            //https://docs.microsoft.com/en-us/sql/t-sql/database-console-commands/dbcc-traceon-trace-flags-transact-sql. 
            if (waitResource.Contains("TAB:") || waitResource.Contains("OBJECT:"))
            {
                //TAB: <Database_id> : <ObjectId> : <LockPartition id>
                //OBJECT: <Database_id> : <ObjectId> : <LockPartition id>
                if (ids != null && ids.Length > 2)
                {
                    try
                    {
                        // If databaseId parses but objectId does not, databaseId is non-zero while
                        // objectId stays zero, so the final name lookup is still skipped.
                        databaseId = int.Parse(ids[1]);
                        objectId = int.Parse(ids[2]);
                    }
                    catch (Exception ex)
                    {
                        // The parse error is logged and swallowed, and the method goes on to
                        // return the empty string.
                        Logger.Exception(ex);
                    }
                }
            }
            else if (waitResource.Contains("PAGE:") || waitResource.Contains("RID:"))
            {
                //PAGE: <Database_id>:<File_id>:<Page_id>
                //RID: <Database_id>:<File_id>:<Page_id>:<Row>
                if (ids != null && ids.Length > 3)
                {
                    try
                    {
                        // PAGE and RID strings carry no object id, so the page is read on the
                        // monitored server to find the object that owns it. That is why this
                        // branch needs at least four parts.
                        databaseId = int.Parse(ids[1]);
                        int fileId = int.Parse(ids[2]);
                        int pageId = int.Parse(ids[3]);
                        // The cached database matching both this server and the parsed database id
                        // chooses where the connection points. FirstOrDefault yields null when
                        // nothing in the cache matches.
                        MonitorDatabase database = MonitorCache.Cache.Databases.Values
                            .FirstOrDefault(db => db.ParentId == server.Id && db.DatabaseId == databaseId);

                        // With TABLERESULTS, DBCC PAGE returns its header as field/value rows, and
                        // one of those rows names the owning object. The page coordinates are sent
                        // as Dapper parameters rather than built into the text.
                        string queryToTakeObjectId = $"DBCC page (@DatabaseId, @FileId, @PageId) WITH TABLERESULTS";

                        using (var conn = SharedHelpers.GetOpenServerConnection(server, database, false, 7))
                        {
                            // Querying as object yields Dapper's dynamic rows, which implement
                            // IDictionary<string, object>. This lets the loop below read columns
                            // by name. ToList buffers every row before the connection is disposed.
                            var pageinfo = conn.Query<object>(queryToTakeObjectId, new { DatabaseId = databaseId, FileId = fileId, PageId = pageId }).ToList();
                            
                            foreach(object row in pageinfo)
                            {                                
                                // The as cast gives null for any row that is not a dictionary, and
                                // such rows are skipped.
                                IDictionary<string, object> rowDict = row as IDictionary<string, object>;
                                if (rowDict != null && (rowDict["Field"] as string).Contains("ObjectId"))
                                {
                                    // The first row whose field name contains "ObjectId" wins, and
                                    // break stops the scan. If the value does not parse, control
                                    // drops to the catch and objectId stays zero.
                                    objectId = int.Parse(rowDict["VALUE"] as string);
                                    break;
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // The failure is logged and swallowed, leaving objectId at zero so the
                        // name lookup is skipped.
                        Logger.Exception(ex);
                    }

                }
            }
            else if (waitResource.Contains("KEY:"))
            {
                //KEY: <Database_id>:<Hobt_id>
                //needs to query database for hobt_id
                if (ids != null && ids.Length > 2)
                {
                    try
                    {
                        databaseId = int.Parse(ids[1]);
                        // HoBT ids exceed the int range, for example 72057594043236352, so they
                        // are parsed as long.
                        long hobtid = long.Parse(ids[2]);
                        MonitorDatabase database = MonitorCache.Cache.Databases.Values.FirstOrDefault(db => db.ParentId == server.Id && db.DatabaseId == databaseId);
                        // sys.partitions is scoped to the current database. The connection
                        // therefore has to target the database found by the cache lookup on the
                        // previous line.
                        string query = "select object_id from sys.partitions where hobt_id = @HobtId;";

                        // FirstOrDefault gives 0 when no partition matches, which skips the name
                        // lookup below.
                        using (var conn = SharedHelpers.GetOpenServerConnection(server, database, false, 7))
                            objectId = conn.Query<int>(query, new { HobtId = hobtid }).
                                        FirstOrDefault();
                    }
                    catch(Exception ex)
                    {
                        Logger.Exception(ex);
                    }
                }
            }

            // For TAB and OBJECT strings this is the first round trip to the server. The other
            // branches reach this point only after their own query has filled in objectId.
            if (objectId != 0 && databaseId != 0)
            {
                try
                {
                    MonitorDatabase database = MonitorCache.Cache.Databases.Values
                        .FirstOrDefault(db => db.ParentId == server.Id && db.DatabaseId == databaseId);

                    // Both functions take the database id, so the name resolves even if the
                    // connection sits in another database. If either function returns NULL, the
                    // concatenation is NULL under default settings, objectName comes back null,
                    // and resolved stays empty.
                    string query = "SELECT '[' + OBJECT_SCHEMA_NAME (@ObjectId, @DatabaseId) + '].'" +
                        " + '[' + OBJECT_NAME( @ObjectId, @DatabaseId) + ']'";

                    string objectName = string.Empty;
                    using (var conn = SharedHelpers.GetOpenServerConnection(server, database, false, 7))
                        objectName = conn.Query<string>(query, new { ObjectId = objectId, DatabaseId = databaseId }).
                                    FirstOrDefault();

                    // The resolved form keeps the raw resource for reference, for example
                    // "[dbo].[Orders] [TAB: 7:245575913:0]".
                    if (!string.IsNullOrEmpty(objectName))
                        resolved = $"{objectName} [{waitResource}]";
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }

            return resolved;
        }

        #region Query waits troubleshooting
        /// <summary>
        /// Get query wait for group.
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        internal static IEnumerable<MonitorQueryWaits> GetTop10QueriesDataForGroup(Guid groupId)
        {
            using (SqlConnection conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    // The time window is the last five days up to the moment of the call, on the
                    // local clock. The aliases map the function's columns onto MonitorQueryWaits
                    // properties, with QueryName landing in LocalId. Dapper buffers by default, so
                    // the rows are read before the connection closes.
                    return SqlMapper.Query<MonitorQueryWaits>(conn, @"SELECT SourceId, Id, TotalWaitTime as [WaitTime], [ExecCount] as [ExecutionCount], SqlHandle, QueryName as LocalId, SqlText
                          FROM  SelsaRen.[fnGetTop10QueriesForAllServerInGroup](@GroupId, @StartDate, @EndDate)",
                    new { GroupId = groupId, StartDate = DateTimeOffset.Now.AddDays(-5), EndDate = DateTimeOffset.Now });
                }
                catch (Exception ex)
                {
                    // Query failures give an empty list instead of throwing. A failure while
                    // opening the connection happens outside the try, so it still propagates.
                    Logger.Exception(ex);
                    return new List<MonitorQueryWaits>();
                }
            }
        }
        #endregion

        #region Query texts - excluded and until removed
        /// <summary>
        /// Start and end are byte offsets into NVARCHAR text, which uses two bytes per character.
        /// Dividing by two converts them to characters, and +1 makes the start 1-based for
        /// SUBSTRING. An end of -1 means "to the end" and uses the doubled text length. Example:
        /// start 10, end 29 gives SUBSTRING(text, 6, (31 - 10) / 2 = 10), which is characters 6
        /// through 15. Returns null when no row has the id.
        /// </summary>
        public static MonitorQueryText GetQueryText(Guid id, int start, int end)
        {
            using (SqlConnection conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                string query = @"SELECT [Id], [SourceId],
	                                                 SUBSTRING( [SqlText], @Start/2 +1, 
                                                    (CASE WHEN @End = -1  THEN LEN(CONVERT(NVARCHAR(MAX), [SqlText])) * 2 ELSE @End + 2 END - @Start )/2 ) AS [SqlText],
                                                    [SqlHandle]
                                                    FROM [SelsaRen].[MonitorQueryTexts] WITH(NOLOCK) WHERE Id  = @Id";
                return
                SqlMapper.Query<MonitorQueryText>(conn, query, new
                {
                    Id = id,
                    Start = start,
                    End = end
                }
                ).FirstOrDefault();
            }
        }

        /// <summary>
        /// Reads the stored plan from the repository. Returns null when the id is unknown.
        /// </summary>
        public static string GetQueryPlanXML(Guid id)
        {
            string query = @"SELECT [PlanXml] 
                            FROM [SelsaRen].[MonitorQueryPlans]  WITH(NOLOCK)
                            WHERE [Id] = @Id ";

            using (SqlConnection conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                return SqlMapper.Query<string>(conn, query, new { Id = id }).FirstOrDefault();
            }
        }

        /// <summary>
        /// Rows with Enabled = 0 are the excluded queries for that source. Dapper's default
        /// buffering fills the sequence before the connection is disposed.
        /// </summary>
        public static IEnumerable<MonitorQueryText> GetExcludedQueries(Guid m_serverId)
        {
            string query = @"SELECT [Id], [SourceId], [SqlHandle], [SqlText], [QueryName], [Enabled]
                            FROM [SelsaRen].[MonitorQueryTexts]  WITH(NOLOCK)
                            WHERE [SourceId] = @SourceId AND [Enabled] = 0";

            using (SqlConnection conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                return conn.Query<MonitorQueryText>(query, new
                {
                    SourceId = m_serverId,
                });
            }
        }

        public static string GetQueryPlanXML(MonitorServer server, string planhandle)
        {
            // The plan handle arrives as a hex string. CONVERT style 2 turns hex without a "0x"
            // prefix into binary. The plan is read live from the monitored server, not from the
            // repository.
            string query = "SELECT query_plan FROM sys.dm_exec_query_plan(CONVERT(VARBINARY(128), @PlanHandle, 2))";
            using (ServerConnection conn = SharedHelpers.GetOpenServerConnection(server))
            {
                return conn.Query<string>(query, new { PlanHandle = planhandle })
                     .FirstOrDefault();
            }
        }

        /// <summary>
        /// Only an update of exactly one row returns a default-constructed result. Zero rows, as
        /// with an unknown id, returns a result carrying HubActionResultCode.Error.
        /// </summary>
        public static HubActionResult UpdateQueryName(Guid queryTextId, string queryName)
        {
            using (SqlConnection conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                string query = @"UPDATE SelsaRen.MonitorQueryTexts SET QueryName = @QueryName WHERE Id=@Id";
                int res = conn.Execute(query, new { QueryName = queryName , Id = queryTextId});
                if (res == 1)
                    return new HubActionResult();
                return new HubActionResult(HubActionResultCode.Error);
            }
        }
        #endregion

        #region Blocking chains
        /// <summary>
        /// Get list of blocking chains 
        /// </summary>
        /// <param name="server"></param>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <returns></returns>
        public static IEnumerable<MonitorQueryWaits> GetBlockingChains(MonitorServer server, DateTimeOffset dateFrom, DateTimeOffset dateTo)
        {
            // The repository's table-valued function does the chaining. This method only passes
            // the server id and the time range, and returns the buffered rows.
            string query = @"SELECT * FROM [SelsaRen].[fnBlockingChains](@ServerId, @FromTime, @ToTime)";

            using (SqlConnection conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                return conn.Query<MonitorQueryWaits>(query, new { ServerId = server.Id, FromTime = dateFrom, ToTime = dateTo});
            }
        }

        /// <summary>
        /// Get blocking chains by query
        /// </summary>
        /// <param name="serverId"></param>
        /// <param name="queryWaitId"></param>
        /// <returns></returns>
        public static IEnumerable<MonitorQueryWaits> GetBlockingChainsByQuery(Guid serverId, Guid queryWaitId)
        {
            // Same as GetBlockingChains, but the chains are selected by one query wait id instead
            // of a time range.
            string query = @"SELECT * FROM [SelsaRen].[fnBlockingChainsByQuery](@ServerId, @QueryWaitsId)";

            using (SqlConnection conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                return conn.Query<MonitorQueryWaits>(query, new { ServerId = serverId, QueryWaitsId = queryWaitId });
            }
        }
        #endregion

        #region Baselines
        /// <summary>
        /// Deletes baselines by source and measurement id
        /// </summary>
        /// <param name="sourceId"></param>
        /// <param name="measurementId"></param>
        public static void DeleteBaselinesBySourceAndMeasurementId(Guid sourceId, Guid measurementId)
        {
            using (SqlConnection conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                // Removes every baseline value for the source and measurement pair. If none exist,
                // nothing happens.
                string qry = @"DELETE FROM SelsaRen.MonitorBaselineValues WHERE MeasurementId=@MeasurementId AND SourceId = @SourceId";
                conn.Execute(qry, new { SourceId = sourceId, MeasurementId = measurementId });
            }
        }

        /// <summary>
        /// Deletes baselines by server and measurements
        /// </summary>
        /// <param name="server"></param>
        /// <param name="measurementIds"></param>
        public static void DeleteBaselinesByServerAndMeasurements(MonitorServer server, IEnumerable<Guid> measurementIds)
        {
            using (SqlConnection conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                // Dapper expands IN @MeasurementIds into one parameter per element. The sources
                // are the server's monitored objects, plus objects with no server that belong to
                // its parent machine. Index-level objects are excluded.
                string qry = @"DELETE FROM SelsaRen.MonitorBaselineValues WHERE MeasurementId IN @MeasurementIds AND 
								SourceId IN (SELECT Id FROM [SelsaRen].[vMonitoredObjects] WHERE (ServerId = @ServerId OR (ServerId IS NULL AND MachineId = @ParentId)) AND IndexId IS NULL)";
                conn.Execute(qry, new { ServerId = server.Id, ParentId = server.ParentId, MeasurementIds = measurementIds });
            }
        }
        #endregion


        #region Data fetchers for SQL reports, find box outliers in dashboard, etc
        /// <summary>
        /// Builds an ADO.NET command with no connection attached; the caller attaches one.
        /// AddWithValue infers each SQL type from the CLR value, and each dictionary key is used as
        /// the parameter name as given.
        /// </summary>
        private static SqlCommand MakeCommand(string sqlQuery, Dictionary<string, object> sqlParameters)
        {
            var command = new SqlCommand(sqlQuery);
            foreach (var param in sqlParameters)
            {
                command.Parameters.AddWithValue(param.Key, param.Value);
            }

            return command;
        }

        /// <summary>
        /// A query that starts with "[DIRECT]" (leading whitespace ignored) is meant to run on a
        /// monitored server rather than the repository. The server's id comes from the
        /// "DirectServerId" parameter. Because sqlQuery is passed by ref, the marker is removed for
        /// the caller even when no server id is supplied. In that case null is returned and the
        /// stripped query runs on the repository.
        /// </summary>
        private static MonitorServer HandleDirectQuery(ref string sqlQuery, Dictionary<string, object> sqlParameters)
        {
            if (!sqlQuery.TrimStart().StartsWith("[DIRECT]"))
                return null;

            // Replace removes every occurrence of the marker, not only the leading one.
            sqlQuery = sqlQuery.Replace("[DIRECT]", String.Empty);

            object serverIdObj;
            if (sqlParameters.TryGetValue("DirectServerId", out serverIdObj))
            {
                Guid serverId;
                // A value that is not a GUID leaves serverId as Guid.Empty, and that is what gets
                // looked up.
                Guid.TryParse(serverIdObj.ToString(), out serverId);
                return MonitorCache.Cache.Servers.GetById(serverId);
            }

            return null;
        }

        /// <summary>
        /// Returns each row as a column-name-to-value dictionary, which suits callers that address
        /// columns by name. FetchData returns positional arrays instead.
        /// </summary>
        public static List<Dictionary<string, object>> FetchDataAsDictionaries(string sqlQuery, Dictionary<string, object> sqlParameters, bool addRowNumber)
        {
            var monitorInstance = HandleDirectQuery(ref sqlQuery, sqlParameters);

            SqlConnection sqlConnection;
            if (monitorInstance != null)
            {
                // A direct query uses the monitored server's underlying SqlConnection. Otherwise
                // the repository connection is used. Either way the using below disposes it.
                sqlConnection = SharedHelpers.GetOpenServerConnection(monitorInstance, null, true).Conn as SqlConnection;
            }
            else
            {
                sqlConnection = SharedHelpers.GetOpenSelsaRenMonitorConnection();
            }

            
            using (var connection = sqlConnection)
            {

                // Each dictionary key becomes a Dapper parameter with that name and value.
                var parameters = new DynamicParameters(sqlParameters);

                // returns old school object, because it was allowed to return duplicate columns in query
                // instead we use IDictionary since it does not have this problem
                var result = SqlMapper.Query(connection, sqlQuery, parameters, commandTimeout: ServiceOptions.Instance.ReportCommandTimeout) as IEnumerable<IDictionary<string, object>>;

                // Copies each dynamic row into a standalone Dictionary, so callers receive plain
                // objects that do not depend on Dapper's row type.
                return result.Select(r => r.ToDictionary(d => d.Key, d => d.Value)).ToList();

            }
        }

        /// <summary>
        /// Returns rows as object arrays in column order, with doubles and decimals rounded. When
        /// addHeaderRow is set, the first array holds the column names. The command runs with
        /// SqlCommand's default timeout, unlike FetchDataAsDictionaries, which applies
        /// ReportCommandTimeout.
        /// </summary>
        public static List<object[]> FetchData(string sqlQuery, Dictionary<string, object> sqlParameters, bool addHeaderRow)
        {
            var monitorInstance = HandleDirectQuery(ref sqlQuery, sqlParameters);

            SqlConnection sqlConnection;
            if (monitorInstance != null)
            {
                sqlConnection = SharedHelpers.GetOpenServerConnection(monitorInstance, null, true).Conn as SqlConnection;
            }
            else
            {
                sqlConnection = SharedHelpers.GetOpenSelsaRenMonitorConnection();
            }

            // The stacked usings dispose the command first and then the connection.
            using (SqlConnection connection = sqlConnection)
            using (var command = MakeCommand(sqlQuery, sqlParameters))
            {
                command.Connection = connection;
                // ExecuteReader needs the open connection attached on the line above.
                SqlDataReader reader = command.ExecuteReader();
                using (reader)
                {
                    List<object[]> result = new List<object[]>();

                    if (addHeaderRow)
                    {
                        // The names come from the reader's first result set, the only one this
                        // method reads.
                        object[] header = new object[reader.FieldCount];

                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            header[i] = reader.GetName(i);
                        }

                        result.Add(header);
                    }

                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // SQL NULLs arrive as DBNull.Value and pass through unchanged.
                            row[i] = LimitNumberOfDigits(reader[i]);
                        }

                        result.Add(row);
                    }

                    return result;
                }

            }
        }

        /// <summary>
        /// Rounds doubles and decimals to four decimal places with Math.Round's default
        /// midpoint-to-even rule, so 3.14159265 becomes 3.1416 and 0.12345m becomes 0.1234. Every
        /// other type, float (Single) included, is returned as is.
        /// </summary>
        private static object LimitNumberOfDigits(object v)
        {
            if (v is double)
            {
                return Math.Round((double)v, 4);
            }
            if (v is decimal)
            {
                return Math.Round((decimal)v, 4);
            }

            return v;
        }
        #endregion

        #region Measurement config - get by type
        /// <summary>
        /// Gets System monitor MonitorMeasurementConfigs for SQL server
        /// </summary>
        /// <param name="serverId">SQL Server</param>
        /// <returns>List of MonitorMeasurementConfigs</returns>
        public static IEnumerable<MonitorMeasurementConfig> GetSystemMonitorMeasurementConfigs(Guid serverId)
        {
            // Starts as an empty list so that a failed query still returns an empty sequence.
            IEnumerable<MonitorMeasurementConfig> systemMeasurements = new List<MonitorMeasurementConfig>();

            // The source ids cover four groups: devices of the server's parent machine, devices of
            // each cluster node machine, the parent machine itself, and each cluster node machine.
            // The LEFT JOINs can produce NULL ids, and IN never matches those. Only enabled
            // configs with Config = 0 and measurement Type 1 or 15 are kept.
            string query = @"SELECT mc.* FROM [SelsaRen].[MonitorMeasurementConfigs] mc

                            JOIN [SelsaRen].[MonitorMeasurements] mm
                            ON mc.MeasurementId = mm.Id

                            WHERE SourceId IN ((
                                SELECT d.Id FROM [SelsaRen].[MonitorServers] s 
                                    LEFT JOIN [SelsaRen].[MonitorMachines] m ON s.ParentId = m.Id 
                                    LEFT JOIN [SelsaRen].[MonitorDevices] d ON d.ParentId = m.Id 
                                    WHERE s.Id = @serverId  
                                UNION ALL

                                SELECT d.Id FROM [SelsaRen].[MonitorServers] s 
                                    LEFT JOIN [SelsaRen].[MonitorServerClusterNodes] cn on s.Id = cn.ServerId 
                                    LEFT JOIN [SelsaRen].[MonitorDevices] d ON d.ParentId = cn.MachineId 
                                    WHERE s.Id = @serverId  
                                UNION ALL

                                SELECT m.id FROM [SelsaRen].[MonitorServers] s 
                                    LEFT JOIN [SelsaRen].[MonitorMachines] m ON s.ParentId = m.Id 
                                    WHERE s.Id = @serverId  
                                UNION ALL

                                SELECT c.id FROM [SelsaRen].[MonitorServers] s 
									LEFT JOIN [SelsaRen].[MonitorServerClusterNodes] cn on s.Id = cn.ServerId
                                    LEFT JOIN [SelsaRen].[MonitorMachines] c ON cn.MachineId = c.Id 
                                    WHERE s.Id = @serverId))

                            AND mc.Enabled = 1 AND mc.Config = 0 AND (mm.Type = 1 OR mm.Type = 15)";

            using (SqlConnection connection = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    // Sorts by each measurement's position in MeasurementGuid.SysPerfMeasurements.
                    // OrderBy is stable, so configs with equal positions keep the order the query
                    // returned.
                    systemMeasurements = connection.Query<MonitorMeasurementConfig>(query, new { serverId = serverId }).
                        OrderBy(x => MeasurementGuid.SysPerfMeasurements.IndexOf(x.MeasurementId)).ToList();
                }
                catch (Exception ex)
                {
                    // Only the message is logged, and the empty list from above is returned.
                    Logger.Error($"An error ocurred while collecting MonitorMeasurementConfigs for system.\r\n{ex.Message}");
                }
            }
            return systemMeasurements;
        }

        /// <summary>
        /// Gets SQL server MonitorMeasurementConfigs for SQL server
        /// </summary>
        /// <param name="serverId">SQL Server</param>
        /// <returns>List of MonitorMeasurementConfigs</returns>
        public static IEnumerable<MonitorMeasurementConfig> GetSQLServerMonitorMeasurementConfigs(Guid serverId)
        {
            IEnumerable<MonitorMeasurementConfig> sqlMeasurements = new List<MonitorMeasurementConfig>();

            // Unlike the system list, this one is keyed directly on the server as the source. It
            // keeps measurement types 2 and 16 and is ordered by caption in SQL.
            string query = @"SELECT mc.* from [SelsaRen].[MonitorMeasurementConfigs] mc
                            join [SelsaRen].[MonitorMeasurements] mm
                            on mc.MeasurementId = mm.Id
                            WHERE SourceId = @serverId 
                            and mc.Enabled = 1 
                            and mc.Config = 0 
                            and mm.Type in (2, 16)
                            order by mm.Caption";
            using (SqlConnection connection = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    sqlMeasurements = connection.Query<MonitorMeasurementConfig>(query, new { serverId = serverId }).ToList();
                }
                catch (Exception ex)
                {
                    Logger.Error($"An error ocurred while collecting MonitorMeasurementConfigs for SQL server.\r\n{ex.Message}");
                }
            }

            return sqlMeasurements;
        }

        /// <summary>
        /// Gets AlwaysOn Availability Group MonitorMeasurementConfigs for SQL server
        /// </summary>
        /// <param name="serverId">SQL Server</param>
        /// <returns>List of MonitorMeasurementConfigs</returns>
        public static IEnumerable<MonitorMeasurementConfig> GetAlwaysOnMonitorMeasurementConfigs(Guid serverId)
        {
            IEnumerable<MonitorMeasurementConfig> alwaysOnMeasurements = new List<MonitorMeasurementConfig>();

            // The configs belong to availability replicas whose parent is this server, not to the
            // server itself. Type 10 and Settings = 1 narrow the measurements.
            string query = @"SELECT mc.* from [SelsaRen].[MonitorMeasurementConfigs] mc
                          join [SelsaRen].[MonitorMeasurements] mm
                          on mc.MeasurementId = mm.Id
                          join[SelsaRen].MonitorAvailabilityReplicas ar
                          on mc.SourceId = ar.Id
                          join[SelsaRen].MonitorServers sr
                          on ar.ParentId = sr.Id
                          WHERE sr.Id = @serverId
                          and mc.Enabled = 1 and mc.Config = 0 and mm.Type = 10 and mm.Settings = 1";
            using (SqlConnection connection = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    // Any error leaves the empty list assigned above.
                    alwaysOnMeasurements = connection.Query<MonitorMeasurementConfig>(query, new { serverId = serverId }).ToList();
                }
                catch (Exception ex)
                {
                    Logger.Error($"An error ocurred while collecting MonitorMeasurementConfigs for SQL server.\r\n{ex.Message}");
                }
            }

            return alwaysOnMeasurements;
        }

        /// <summary>
        /// Gets Database MonitorMeasurementConfigs for a monitored source
        /// </summary>
        /// <param name="sourceId">Database</param>
        /// <returns>List of MonitorMeasurementConfigs</returns>
        public static IEnumerable<MonitorMeasurementConfig> GetDatabaseMonitorMeasurementConfigs(Guid sourceId)
        {
            IEnumerable<MonitorMeasurementConfig> dbMeasurements = new List<MonitorMeasurementConfig>();


            // Unlike the other getters, this query does not filter on Enabled, Config or
            // measurement type, so every config for the source is returned.
            string query = @"SELECT mc.* from [SelsaRen].[MonitorMeasurementConfigs] mc
                            join [SelsaRen].[MonitorMeasurements] mm
                            on mc.MeasurementId = mm.Id
                            WHERE SourceId = @sourceId";
            using (SqlConnection connection = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    // Sorts by position in MeasurementGuid.DatabaseMeasurements. The stable
                    // OrderBy keeps query order for equal positions.
                    dbMeasurements = connection.Query<MonitorMeasurementConfig>(query, new { sourceId = sourceId }).
                        OrderBy(x => MeasurementGuid.DatabaseMeasurements.IndexOf(x.MeasurementId)).ToList();
                }
                catch (Exception ex)
                {
                    Logger.Error($"An error ocurred while collecting MonitorMeasurementConfigs for database.\r\n{ex.Message}");
                }
            }
            return dbMeasurements;
        }
        #endregion

        #region Generic sql query exec

        /// <summary>
        /// Exec generic query on SQL with params
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query"></param>
        /// <param name="qparame"></param>
        /// <returns></returns>
        public static IEnumerable<T> DirectQuery<T>(string query, object qparame)
        {
            using (SqlConnection connection = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    // The query and parameters go to the repository exactly as given. Dapper's
                    // default buffering materializes the results before the connection is
                    // disposed. A failure while opening the connection is outside the try and
                    // propagates.
                    return connection.Query<T>(query, qparame);
                }
                catch (Exception ex)
                {
                    Logger.Error($"An error occured while exec query \r\n{ex.Message}");
                    // A failed query logs its message and returns an empty list, so an error looks
                    // the same to callers as no rows.
                    return new List<T>();
                }
            }
        }
        #endregion
    }
}
