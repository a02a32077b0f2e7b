/*
 * Reads monitoring data from two sources: the repository opened by
 * SharedHelpers.GetOpenSelsaRenMonitorConnection, and each monitored server opened by
 * SharedHelpers.GetOpenServerConnection. The repository supplies wait-time charts, top wait
 * statistics, deadlock rows with their XML, category names and query ids. The live server supplies
 * active sessions, expensive queries, resource waits, single-value measurements and version data.
 * A group of methods creates, starts, stops and drops an extended-event session named
 * SelsaRenDeadlock, but only on Azure SQL Database or Amazon RDS servers. Every method opens and
 * disposes its own connection, and some log errors and return empty results while others let
 * exceptions reach the caller.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using System.Transactions;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Shared.CRD;

using SelsaRen.Monitoring.Dapper;
using SelsaRen.Monitor.Core.Sql;
using SelsaRen.Monitor.Shared.CRD.PocoObjects;
using SelsaRen.Common;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Communication;



namespace SelsaRen.Monitor.Crd.Api
{
    public static partial class MonitorDataManager
    {
        /// <summary>
        /// Row shape for QuerySqlServerVersion. Its defaults are what callers get when that query
        /// throws, because the catch returns a fresh instance.
        /// </summary>
        public class SqlServerVersionInfo
        {
            public bool IsCTP { get; set; }
            /// <summary>
            /// Uses the query's scale, which is the first four characters of productversion times
            /// ten: "15.0.2000" becomes 150.
            /// </summary>
            public int Version { get; set; } = 100;
            public string Name { get; set; } = "Unknown";
        }

        public enum PurgeDataTableSizesEnum
        {
            /// <summary>
            /// All is explicitly 0, and the remaining members take 1 to 4 in declaration order.
            /// </summary>
            All = 0,
            MonitorAlerts,
            MonitorMeasuredValuesArchive,
            MonitorQueryWaits,
            MonitorDeadlocks,
        }

        /// <summary>
        /// Static, so one bag of each kind is shared by every thread and caller for the life of the
        /// process. ConcurrentBag allows concurrent adds without caller-side locking and keeps no
        /// order.
        /// </summary>
        public static ConcurrentBag<MonitorMeasurement> Measurments = new ConcurrentBag<MonitorMeasurement>();
        static ConcurrentBag<MonitorAlert> s_alertEntities = new ConcurrentBag<MonitorAlert>();
        static ConcurrentBag<MonitorQueryPlan> s_measuredQueryPlans = new ConcurrentBag<MonitorQueryPlan>();
        static ConcurrentBag<MonitorQueryText> s_measuredQueryTexts = new ConcurrentBag<MonitorQueryText>();
        static ConcurrentBag<MonitorQueryWaits> s_measuredQueryWaits = new ConcurrentBag<MonitorQueryWaits>();
        static ConcurrentBag<MonitorMeasuredValue> s_measuredValueEntities = new ConcurrentBag<MonitorMeasuredValue>();

        /// <summary>
        /// Builds a wait-time series for one server from a repository table-valued function. The
        /// bucket width widens with the length of the range, so long ranges return fewer points.
        /// </summary>
        public static IEnumerable<MonitorQueryWaits> QueryAllWaitsQueriesForSpecificServer(MonitorServer server, DateTimeOffset from, DateTimeOffset to, int option, bool cumulative)
        {
            // The length of the range in minutes. It is negative if to is earlier than from, and
            // that case falls through to the 5-minute default.
            var startime = (to - from).TotalMinutes;

            int interval = 5;

            // Thresholds: at least 10080 minutes (7 days) gives 240-minute buckets, at least 1440
            // gives 60, and at least 720 gives 30. For example, a 3-day range is 4320 minutes and
            // gets 60; a 2-hour range gets 5.
            if (startime >= 10080)
            {
                interval = 240;
            }
            else if (startime >= 1440)
            {
                interval = 60;
            }
            else if (startime >= 720)
            {
                interval = 30;
            }


            var sql = @"SELECT * FROM [SelsaRen].[{0}] (@StartDate, @EndDate, @SourceId ,@Interval,@Nonblockers) ORDER BY [MeasuredAt]";
            // Only the function name is spliced into the SQL, and it is always one of these two
            // literals; all values travel as parameters.
            sql = string.Format(sql, cumulative ? "fnGetQueryWaitsCumulative" : "fnGetQueryWaitsSingle");

            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    // Nonblockers is 0 only when option equals 2; any other option value sends 1.
                    return conn.Query<MonitorQueryWaits>(sql, new
                    {
                        StartDate = from,
                        EndDate = to,
                        SourceId = server.Id,
                        Interval = interval,
                        Nonblockers = option == 2 ? 0 : 1,
                    });
                }
                catch (Exception ex)
                {
                    // A failure is logged and turned into an empty list, so callers cannot tell an
                    // error from a range with no data.
                    Logger.Exception(ex);
                    return new List<MonitorQueryWaits>();
                }
            }
        }

        /// <summary>
        /// The window is fixed to the five days ending at the current local time; the caller only
        /// chooses the group.
        /// </summary>
        public static IEnumerable<MonitorWaitsStatsData> GetTop10WaitStatsDataForGroup(Guid groupId)
        {
            var sql = @"SELECT [SourceId], [WaitTypeName], [Value] 
                          FROM [SelsaRen].[fnGetTop10WaitStatsForAllServerInGroup](@GroupId,@StartDate,@EndDate)";

            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    return conn.Query<MonitorWaitsStatsData>(sql, new
                    {
                        GroupId = groupId, 
                        StartDate = DateTimeOffset.Now.AddDays(-5), 
                        EndDate = DateTimeOffset.Now
                    });
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged, not the stack trace, and an empty list
                    // is returned.
                    Logger.Error("An error ocurred GetTop10WaitStatsDataForGroup" + ex.Message);
                    return new List<MonitorWaitsStatsData>();
                }
            }
        }

        /// <summary>
        /// Retrieve deadlock data for a given server
        /// </summary>
        /// <param name="serverId"> Server for retrieving deadlock data </param>
        /// <returns>Returns list of deadlocks</returns>
        public static IEnumerable<MonitorDeadlock> GetAllDeadlocks(Guid serverId)
        {
            // NOLOCK allows uncommitted rows to be read. PlanXdl is left out here and is fetched
            // per deadlock through GetDeadlockPlanXML.
            var sql = @"SELECT [Id],
                                 [SourceId],
                                 [DatabaseNameId],
                                 [TimeRaised] 
                          FROM [SelsaRen].[MonitorDeadlocks] WITH (NOLOCK) 
                          WHERE SourceId = @SourceId";

            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                // There is no try/catch, so connection or query errors reach the caller.
                return conn.Query<MonitorDeadlock>(sql, new { SourceId = serverId});
            }
        }

        /// <summary>
        /// Retrieve deadlock xml data for a given deadlock ID
        /// </summary>
        /// <param name="deadlockId"> Unique deadlock ID</param>
        /// <returns>Returns deadlock xml string</returns>
        public static string GetDeadlockPlanXML(Guid deadlockId)
        {
            var sql = @"SELECT [PlanXdl] 
                          FROM [SelsaRen].[MonitorDeadlocks] WITH(NOLOCK)
                          WHERE [Id] = @Id ";
            
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                // Returns null when no deadlock has this id.
                return conn.Query<string>(sql, new { Id = deadlockId}).FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns true both on success and when nothing needs doing, so true does not mean a
        /// session was created.
        /// </summary>
        public static bool CreateSelsaRenDeadlockEvent(MonitorServer server, bool usingCustomEvent)
        {
            // Any cloud type other than Azure SQL Database or Amazon RDS returns true without
            // connecting to the server.
            if ((server.CloudType != ServerCloudType.AzureSqlDatabase) && (server.CloudType != ServerCloudType.AmazonRds))
                return true;

            if (!usingCustomEvent)
                return true;            

            // Creates the session only if it is absent, so repeated calls leave an existing
            // session untouched. The 2005 branch holds a dummy SET because a T-SQL BEGIN...END
            // block cannot be empty. The 2008 branch buffers events in a 51200 KB ring_buffer, and
            // later versions write to an .xel event file. STARTUP_STATE = ON starts the session
            // when the server service starts, but creation itself does not start it;
            // StartSelsaRenDeadlockEvent does that.
            var sqlStatement = @"IF NOT EXISTS (SELECT *
                                          FROM sys.server_event_sessions    
                                          WHERE name = 'SelsaRenDeadlock')
                           BEGIN
                               DECLARE @dump int;
                               IF @@VERSION LIKE '%Microsoft SQL Server 2005%'   
                               BEGIN
                                   SET @dump = @dump;
                               END
                               ELSE IF @@VERSION LIKE '%Microsoft SQL Server 2008%'
                               BEGIN
                                   CREATE EVENT SESSION [SelsaRenDeadlock]
                                   ON SERVER 
                                   ADD EVENT sqlserver.xml_deadlock_report
                                   (ACTION(sqlserver.database_id)) 
                                   ADD TARGET package0.ring_buffer (SET max_memory = (51200))
                                   WITH(STARTUP_STATE = ON);
                               END
                               ELSE
                               BEGIN
                                   CREATE EVENT SESSION [SelsaRenDeadlock] 
                                   ON SERVER 
                                   ADD EVENT sqlserver.xml_deadlock_report
                                   (ACTION(sqlserver.database_id)) 
                                   ADD TARGET package0.event_file (SET filename = 'SelsaRenDeadlock.xel')
                                   WITH(STARTUP_STATE = ON);
                               END
                           END";

            // The statement runs on the monitored server, not on the repository.
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                try
                {
                    conn.Execute(sqlStatement);
                    return true;
                }
                catch (Exception ex)
                {
                    // Errors, including connection failures, become false after logging.
                    Logger.Exception(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Unlike create, start and stop, this method takes no usingCustomEvent flag. It drops the
        /// session on any Azure SQL Database or Amazon RDS server.
        /// </summary>
        public static bool DeleteSelsaRenDeadlockEvent(MonitorServer server)
        {
            if ((server.CloudType != ServerCloudType.AzureSqlDatabase) && (server.CloudType != ServerCloudType.AmazonRds))
                return true;

            // The existence check makes a repeated call do nothing once the session is gone.
            var sqlStatement = @"IF EXISTS (SELECT *
                                      FROM sys.server_event_sessions   
                                      WHERE name = 'SelsaRenDeadlock')
                           BEGIN
                               DROP EVENT SESSION [SelsaRenDeadlock]
                               ON SERVER    
                           END";


            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                try
                {
                    conn.Execute(sqlStatement);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return false;
                }
            }            
        }

        /// <summary>
        /// Uses the same cloud-type and flag gates as creation, so it must follow
        /// CreateSelsaRenDeadlockEvent for the session to exist. If the session is missing, the
        /// statement does nothing and the method returns true.
        /// </summary>
        public static bool StartSelsaRenDeadlockEvent(MonitorServer server, bool usingCustomEvent)
        {
            if ((server.CloudType != ServerCloudType.AzureSqlDatabase) && (server.CloudType != ServerCloudType.AmazonRds))
                return true;

            if (!usingCustomEvent)
                return true;            

            var sqlStatement = @"IF EXISTS (SELECT *
                                      FROM sys.server_event_sessions   
                                      WHERE name = 'SelsaRenDeadlock')
                           BEGIN
                               ALTER EVENT SESSION [SelsaRenDeadlock]
                               ON SERVER STATE = start
                           END";

            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                try
                {
                    conn.Execute(sqlStatement);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return false;
                }
            }            
        }

        /// <summary>
        /// Mirrors StartSelsaRenDeadlockEvent with STATE = stop; an absent session is again
        /// reported as success.
        /// </summary>
        public static bool StopSelsaRenDeadlockEvent(MonitorServer server, bool usingCustomEvent)
        {
            if ((server.CloudType != ServerCloudType.AzureSqlDatabase) && (server.CloudType != ServerCloudType.AmazonRds))
                return true;

            if (!usingCustomEvent)
                return true;            

            var sqlStatement = @"IF EXISTS (SELECT *
                                      FROM sys.server_event_sessions   
                                      WHERE name = 'SelsaRenDeadlock')
                           BEGIN
                               ALTER EVENT SESSION [SelsaRenDeadlock]
                               ON SERVER STATE = stop
                           END";

            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                try
                {
                    conn.Execute(sqlStatement);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return false;
                }
            }            
        }

        public static void DeleteAllSelsaRenDeadlockEvents()
        {
            // Each result of DeleteSelsaRenDeadlockEvent is discarded, so a server that fails to
            // drop its session shows up only in the log.
            SelsaRen.Monitor.Communication.Communication.Invoke.GetAllServers().Foreach(s => { DeleteSelsaRenDeadlockEvent(s); });            
        }

        /// <summary>
        /// Lists up to 100 user sessions on the live server, with their current wait, blocking and
        /// resource figures.
        /// </summary>
        public static IEnumerable<MonitorActiveProcesses> QueryAllActiveProcesses(MonitorServer server)
        {
            // TOP 100 has no ORDER BY, so which sessions are returned is not defined. The numbered
            // subquery keeps only the longest wait per waiting task. HeadBlocker is '1' when some
            // other request is blocked by this session and this session has no request or is not
            // itself blocked. TotalPhysical turns 8 KB pages into MB: 2560 pages × 8 / 1024 = 20.
            // MemoryUse turns pages into KB (pages × 8).
            var sqlStatement = @"SELECT TOP 100
                        [Query] = q.text,
                        [SessionID] = s.session_id,
                        [UserProcess] = CONVERT(CHAR(1), s.is_user_process),
                        [Login] = s.login_name,
                        [Database] = case when p.dbid=0 then N'' else ISNULL(db_name(p.dbid),N'') end,
                        [TaskState] = ISNULL(t.task_state, N'N/A'),
                        [Command] = ISNULL(r.command, N'N/A'),
                        [Application] = ISNULL(s.program_name, N'N/A'),
                        [WaitTime] = ISNULL(w.wait_duration_ms, 0),
                        [WaitType] = ISNULL(w.wait_type, N'N/A'),
                        [WaitResource] = ISNULL(w.resource_description, N'N/A'),
                        [BlockedBy] = ISNULL(CONVERT (varchar, w.blocking_session_id), 'N/A'),
                        [HeadBlocker] =
                        CASE                       
                        WHEN r2.session_id IS NOT NULL AND (r.blocking_session_id = 0 OR r.session_id IS NULL) THEN '1'
                        ELSE 'N/A'
                        END,
                        [TotalCPU] = s.cpu_time,
                        [TotalPhysical] = (s.reads + s.writes) * 8 / 1024,
                        [MemoryUse] = s.memory_usage * (8192 / 1024),
                        [OpenTransactions] = ISNULL(r.open_transaction_count,0),
                        [LoginTime] = s.login_time,
                        [LastRequestStartTime] = s.last_request_start_time,
                        [HostName] = ISNULL(s.host_name, N'N/A'),
                        [NetAddress] = ISNULL(c.client_net_address, N'N/A'),
                        [ExecutionContextID] = ISNULL(t.exec_context_id, 0),
                        [RequestID] = ISNULL(r.request_id, 0),
                        [WorkloadGroup] = ISNULL(g.name, N'N/A')
                        FROM sys.dm_exec_sessions s LEFT OUTER JOIN sys.dm_exec_connections c ON (s.session_id = c.session_id)
                        LEFT OUTER JOIN sys.dm_exec_requests r ON (s.session_id = r.session_id)
                        LEFT OUTER JOIN sys.dm_os_tasks t ON (r.session_id = t.session_id AND r.request_id = t.request_id)
                        LEFT OUTER JOIN
                        (
                        SELECT *, ROW_NUMBER() OVER (PARTITION BY waiting_task_address ORDER BY wait_duration_ms DESC) AS row_num
                        FROM sys.dm_os_waiting_tasks
                        ) w ON (t.task_address = w.waiting_task_address) AND w.row_num = 1
                        LEFT OUTER JOIN sys.dm_exec_requests r2 ON (s.session_id = r2.blocking_session_id)
                        LEFT OUTER JOIN sys.dm_resource_governor_workload_groups g ON (g.group_id = s.group_id)
                        LEFT OUTER JOIN sys.sysprocesses p ON (s.session_id = p.spid)
                        CROSS APPLY sys.dm_exec_sql_text(p.sql_handle) AS q
                        WHERE s.is_user_process = 1;";            

            //OPEN Connection
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                // Joining r2 can produce one row per request this session blocks. Distinct removes
                // duplicates by MonitorActiveProcesses equality before the list is built.
                return conn.Query<MonitorActiveProcesses>(sqlStatement).Distinct().ToList();
            }
        }

        public static IEnumerable<MonitorActiveExpensiveQueries> QueryAllActiveExpensiveQueries(MonitorServer server)
        {
            // LocalId is a short label built from a checksum of sql_handle, and different handles
            // can share it. The filter drops the monitor's own session (@@SPID), idle sessions,
            // backups, restores, rows with no database context and rows with an empty hostprocess.
            // ElapsedTime uses integer division of total_elapsed_time by 1000.
            string sqlStatement = @"SELECT 
                            'Q#' + CAST(ABS(CHECKSUM(sprc.sql_handle)) AS nvarchar(256)) AS [LocalId],
                        	t.[text] as [Query],
                        	ISNULL(DB_NAME(t.[dbid]), 'N/A') AS [Database],	
                        	sprc.spid as [SPID],
                            sprc.sql_handle as [SqlHandle],
                        	req.reads as [PhysicalReads],
                        	req.writes as [LogicalWrites],
                        	req.cpu_time as [CPUTime],
                        	req.logical_reads as [LogicalReads],
                        	req.total_elapsed_time/1000 as [ElapsedTime],
                        	req.row_count as [RowCount]
                        FROM sysprocesses AS sprc WITH(NOLOCK) 
                            LEFT OUTER JOIN sys.dm_exec_requests req ON req.session_id = sprc.spid 
                            LEFT JOIN sys.dm_exec_sessions ses on ses.session_id = sprc.spid
                        	CROSS APPLY sys.dm_exec_sql_text(sprc.sql_handle) AS t
                        WHERE
                        ( sprc.dbid <> 0 AND 
                          ses.is_user_process = 1 AND
                          sprc.spid <> @@SPID AND
                          sprc.cmd  <>'AWAITING COMMAND' AND 
                          sprc.cmd NOT LIKE '%BACKUP%' AND 
                          sprc.cmd NOT LIKE '%RESTORE%' AND 
                          sprc.hostprocess > '' 
                         )";            
            
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                return conn.Query<MonitorActiveExpensiveQueries>(sqlStatement).ToList();
            }
        }

        /// <summary>
        /// Reads cumulative wait statistics from the server and keeps only the wait types the cache
        /// knows and does not exclude.
        /// </summary>
        public static IEnumerable<MonitorResourceWaits> QueryResourceWaits(MonitorServer server)
        {
            List<MonitorResourceWaits> outputValues = new List<MonitorResourceWaits>();

            // Times are whole seconds by integer division (1999 ms becomes 1), and wait types with
            // zero total wait time are skipped.
            string sqlStatement = @"SELECT 
                    	wait_type AS [WaitType],
                        signal_wait_time_ms/1000 AS [WaitTime],
                    	COUNT(waiting_tasks_count) AS [WaiterCount],
                    	wait_time_ms/1000 AS [CumulativeWaitTime]
                    	--max_wait_time_ms
                       FROM sys.dm_os_wait_stats 
                       WHERE wait_time_ms > 0 
                       GROUP BY wait_type, wait_time_ms, signal_wait_time_ms";
             
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                foreach (var w in conn.Query<MonitorResourceWaits>(sqlStatement))
                {                    
                    // A wait type absent from MonitorCache.Cache.WaitTypes is dropped just as an
                    // excluded one is, so the cache must be loaded for any rows to come back.
                    if (MonitorCache.Cache.WaitTypes.Values
                           .Where(x => !x.Excluded && x.WaitTypeName == w.WaitType)
                           .Select(x => x.WaitTypeName).Any())
                    {
                        // Copies only the four mapped fields into a new object.
                        outputValues.Add(new MonitorResourceWaits()
                        {
                            WaiterCount = w.WaiterCount,
                            WaitTime = w.WaitTime,
                            CumulativeWaitTime = w.CumulativeWaitTime,
                            WaitType = w.WaitType
                        });
                    }
                }
                return outputValues.ToList();
            }
        }

        /// <summary>
        /// Returns null both when the id is unknown and when its category name is not in the fixed
        /// list.
        /// </summary>
        public static string GetWaitTypeCategoryById(int id)
        {
            string sqlStatement = @"SELECT 
                        [WaitCategoryName]
                        FROM [SelsaRenMonitor].[SelsaRen].[MonitorWaitCategories]
                        WHERE Id = @Id
                        AND WaitCategoryName IN('Buffer IO', 'Buffer Latch', 'Compilation', 'Latch', 'Lock', 'Loggin', 'Memory', 'Network IO', 'Other')";           

            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {   
                return conn.Query<string>(sqlStatement, new { Id = id }).FirstOrDefault();
            }
        }

        public static Guid GetQueryIdByHandle(byte[] sqhHandle)
        {
            string sqlStatement = @"SELECT  [Id]
                            FROM [SelsaRenMonitor].[SelsaRen].[MonitorQueryWaits]
                            where SqlHandle = @SqlHandle";
            
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                // Returns Guid.Empty when no row has this handle. If several rows share it, the
                // query has no ORDER BY, so which id comes back is not defined.
                return conn.Query<Guid>(sqlStatement, new { SqlHandle = sqhHandle }).FirstOrDefault();
            }
        }

        /// <summary>
        /// Counts suspended tasks of user sessions as a single float. The task_state filter also
        /// discards sessions whose outer joins found no task.
        /// </summary>
        public static MonitorMeasuredValue QueryWaitingTasks(MonitorServer server)
        {
            string sqlStatement = @"SELECT CAST(COUNT(ISNULL(t.task_state, 0)) as float) AS [Value]
                            FROM sys.dm_exec_sessions s
                            LEFT OUTER JOIN sys.dm_exec_requests r ON (s.session_id = r.session_id)
                            LEFT OUTER JOIN sys.dm_os_tasks t ON (r.session_id = t.session_id AND r.request_id = t.request_id)
                            WHERE s.is_user_process = 1 AND task_state = 'SUSPENDED'";
            
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                return conn.Query<MonitorMeasuredValue>(sqlStatement).FirstOrDefault();
            }
        }

        public static MonitorMeasuredValue QueryDatabaseIO(MonitorServer server)
        {
            // Sums bytes read and written across every file of every database, in MB. These
            // counters accumulate from server start, so 3 GiB in total gives 3072. The cast to
            // float comes before the divisions, so fractions are kept.
            string sqlStatement = @"SELECT (SUM(CAST(num_of_bytes_read + num_of_bytes_written as float) / 1024 / 1024)) as [Value]
                            FROM sys.dm_io_virtual_file_stats(DEFAULT, DEFAULT)";
            
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                return conn.Query<MonitorMeasuredValue>(sqlStatement).FirstOrDefault();
            }
        }

        public static MonitorMeasuredValue QueryBatchRequests(MonitorServer server)
        {
            // cntr_value for this counter is a running total, not a per-second figure, so a rate
            // needs the difference of two samples. Returns null if the counter row is missing.
            string sqlStatement = @"SELECT CAST(cntr_value AS float) as [Value]
                            FROM sys.dm_os_performance_counters
                            WHERE counter_name = 'Batch Requests/sec'";
            
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {
                return conn.Query<MonitorMeasuredValue>(sqlStatement).FirstOrDefault();
            }
        }

        /// <summary>
        /// Uses conn1 when it is non-null and conn2 otherwise. Any exception yields the defaults
        /// (Version 100, Name "Unknown", not CTP).
        /// </summary>
        public static SqlServerVersionInfo QuerySqlServerVersion(ServerConnection conn1, SqlServerConnection conn2)
        {
            // Version takes the first four characters of productversion times ten: "16.0.1000.6"
            // gives "16.0" and 160, and "9.00.1399" gives 90. IsCTP is 1 when productlevel
            // contains CTP or RC. Name is @@VERSION up to, but not including, its first '('
            // (SUBSTRING from 0 shortens the length by one).
            string sqlStatement = @"SELECT  CAST(CAST(SUBSTRING(CONVERT(VARCHAR(150), SERVERPROPERTY('productversion')),1,4) as float) * 10 as int ) as [Version], 
						CASE WHEN CAST(SERVERPROPERTY ('productlevel') as nvarchar(max)) LIKE '%CTP%' OR 
						CAST(SERVERPROPERTY ('productlevel') as nvarchar(max)) LIKE '%RC%' THEN 1 ELSE 0 END as [IsCTP],
						SUBSTRING(@@VERSION , 0, CHARINDEX ('(', @@VERSION )) as [Name]";
            try
            {
                return conn1 == null ?
                    conn2.Query<SqlServerVersionInfo>(sqlStatement).FirstOrDefault() :
                    conn1.Query<SqlServerVersionInfo>(sqlStatement).FirstOrDefault();
            }
            catch
            {
                return new SqlServerVersionInfo();
            }
            
        }

        public static string QuerySupportedVersion(ServerConnection conn1, SqlServerConnection conn2)
        {
            var query = QuerySqlServerVersion(conn1,conn2);

            // Pre-release builds are checked against the CTP limit and releases against the normal
            // one. Only versions above the limit are rejected; older versions pass this check.
            if (query.IsCTP ? query.Version > MAX_SUPPORTED_SQL_SERVER_VERSION_CTP
                    : query.Version > MAX_SUPPORTED_SQL_SERVER_VERSION)
            {
                // A non-empty result is the rejection message built from the server's Name.
                return string.Format("{0} or higher are not supported in this version of SelsaRen Monitor", query.Name);
            }
            // An empty string means the version is not above the applicable limit.
            return string.Empty;
        }
    }
}
