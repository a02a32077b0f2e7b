/*
 * Supplies fixed SQL text for a dashboard's charts and ranked lists, read from the oqs statistics
 * tables and one server view; nothing here opens a connection or runs a statement. Most strings
 * carry a {0} slot that must be filled with a number of hours before execution, since
 * DATEADD(hour, -{0}, GETDATE()) turns it into the start of the window. The time-series strings
 * group rows by interval end and sort oldest first, while the top-ten strings group by query or
 * wait type and sort largest first. Most also require an interval id below the current maximum, so
 * rows from the interval with the highest id never count. The properties share no state and can be
 * read in any order.
 */
using System.Linq;

namespace SelsaRen.QueryExecutionPlan.ViewModel.SelsaRenOpenQueryStore
{
    /// <summary>
    /// Get-only auto-properties are set once when the instance is built, so each string is fixed
    /// after construction. MultiplePlansQueries and TotalWaitTasksIntervalQuery have no {0} slot,
    /// so a caller that formats every string the same way leaves those two unchanged.
    /// </summary>
    class OpenQueryStoreDashboardQueries : IDashboardQueriesProvider
    {
        /// <summary>
        /// Builds one chart point per interval end inside the window. For each interval it adds up
        /// every query's average elapsed time and every query's maximum, so a point is a sum across
        /// queries rather than an average: two queries averaging 100 and 300 in one interval give
        /// an 'avg elapsed time' of 400. Rows with zero executions are left out. The subquery on
        /// MAX(Interval_Id) excludes the newest interval, so with intervals 1 to 5 only 1 to 4 can
        /// appear. Intervals whose converted end values match fall into the same group.
        /// </summary>
        public string ElapsedQueryTimes { get; } = @"SELECT CONVERT(datetimeoffset, i.Interval_End, 108) AS TimeDate,
SUM(qrs.avg_elapsed_time) AS 'avg elapsed time', SUM(qrs.max_elapsed_time)
AS 'max elapsed time'
FROM oqs.query_runtime_stats AS qrs INNER JOIN
oqs.Intervals AS i ON qrs.interval_id = i.Interval_Id
WHERE (qrs.execution_count > 0) AND (i.Interval_End >= DATEADD(hour, -{0}, GETDATE())) AND (i.Interval_Id <
(SELECT MAX(Interval_Id) AS Expr1
FROM oqs.Intervals))
GROUP BY CONVERT(datetimeoffset, i.Interval_End, 108)
ORDER BY TimeDate";

        /// <summary>
        /// Same shape as ElapsedQueryTimes, returning four summed read and write columns per
        /// interval end, with zero-execution rows left out before summing. Here the newest interval
        /// is excluded with &lt;= MAX(Interval_Id)-1, which keeps the same rows as the &lt;
        /// MAX(Interval_Id) test in the other strings as long as ids are whole numbers; with ids 1
        /// to 5 both forms keep 1 to 4.
        /// </summary>
        public string LogicalIOQuery { get; } = @"SELECT
CONVERT(datetimeoffset, i.Interval_End, 108) AS TimeDate,
SUM(qrs.avg_logical_reads) AS 'avg logical reads',
SUM(qrs.avg_logical_writes) AS 'avg logical writes',
SUM(qrs.max_logical_reads) AS 'max logical reads',
SUM(qrs.max_logical_writes) AS 'max logical writes'
FROM oqs.query_runtime_stats AS qrs INNER JOIN
oqs.Intervals AS i ON qrs.interval_id = i.Interval_Id
WHERE (i.Interval_End >= DATEADD(hour, -{0}, GETDATE()))
AND (qrs.execution_count > 0)
AND i.interval_Id <= (SELECT MAX(Interval_Id)-1 FROM oqs.intervals)
GROUP BY CONVERT(datetimeoffset, i.Interval_End, 108)
ORDER BY TimeDate";

        /// <summary>
        /// Finds query hashes shared by more than one row of oqs.queries and returns one row per
        /// such hash. Each row gives the smallest query id in the group, the number of non-null
        /// plan ids, and one statement text picked by MIN. A hash held by query ids 7 and 9, both
        /// with plans, yields 7 and a count of 2. There is no time window and no {0} slot, and the
        /// three columns carry no aliases, so they come back without column names.
        /// </summary>
        public string MultiplePlansQueries { get; } = @"SELECT MIN(query_id), COUNT(plan_id), MIN(q.query_statement_text)
FROM oqs.queries as q GROUP BY q.query_hash HAVING COUNT(q.query_id) > 1;";

        /// <summary>
        /// No execution_count filter is present; the ten queries with the most total rows come
        /// back first.
        /// </summary>
        public string QueryRowsQuery { get; } = @"SELECT TOP 10
  SUM(qrs.avg_rows), SUM(qrs.total_rows),
  qrs.query_id, MIN(q.query_statement_text)
FROM oqs.query_runtime_stats AS qrs
INNER JOIN oqs.Queries AS q
ON qrs.query_id = q.query_id
INNER JOIN oqs.Intervals AS i
ON qrs.interval_id = i.Interval_Id
WHERE (i.Interval_End >= DATEADD(hour, -{0}, GETDATE()))
AND i.Interval_Id < (SELECT MAX(Interval_Id) FROM oqs.intervals)
GROUP BY qrs.query_id
ORDER BY SUM(qrs.total_rows) DESC;";

        /// <summary>
        /// Ranks the ten queries with the highest mean of their per-interval average elapsed time,
        /// ignoring zero-execution rows and the newest interval. The mean is not weighted by
        /// execution count: one interval averaging 100 over 1 run and another averaging 300 over 99
        /// runs give 200. MIN(q.query_statement_text) only serves to return a single text per
        /// group, since grouping is by query_id alone.
        /// </summary>
        public string TopAvgDurationQuery { get; } = @"SELECT TOP 10
  AVG(qrs.avg_elapsed_time) AS 'avg_elapsed_time',
  qrs.query_id, MIN(q.query_statement_text) AS query_text
FROM oqs.query_runtime_stats qrs
INNER JOIN oqs.queries q
ON qrs.query_id = q.query_id
INNER JOIN oqs.intervals i
ON qrs.interval_id = i.interval_id
WHERE i.interval_end >= DATEADD(hour, -{0}, GETDATE())
AND i.interval_id < (SELECT MAX(interval_id) FROM oqs.intervals)
AND execution_count > 0
GROUP BY qrs.query_id
ORDER BY avg_elapsed_time DESC";

        /// <summary>
        /// Ranks the ten queries with the most executions inside the window by summing
        /// execution_count over every interval a query appears in; a query run 4 times in one
        /// interval and 6 in the next scores 10. The execution_count &gt; 0 filter drops rows that
        /// would add nothing to the sum, and the newest interval is excluded as in the other
        /// time-window strings.
        /// </summary>
        public string TopExecutionsQuery { get; } = @"SELECT TOP 10
  SUM(qrs.execution_count) AS Count_Exec,
  qrs.query_id, MIN(q.query_statement_text)
FROM oqs.query_runtime_stats AS qrs
INNER JOIN oqs.Queries AS q
ON qrs.query_id = q.query_id
INNER JOIN oqs.Intervals AS i
ON qrs.interval_id = i.Interval_Id
WHERE (i.Interval_End >= DATEADD(hour, -{0}, GETDATE()))
AND (qrs.execution_count > 0)
AND i.Interval_Id < (SELECT MAX(Interval_Id) FROM oqs.intervals)
GROUP BY qrs.query_id
ORDER BY Count_Exec DESC;";

        public string TopWaitTimeQuery { get; } = string.Empty;
        

        /// <summary>
        /// Totals wait_time_ms per wait type over the window and returns the ten largest, excluding
        /// the newest interval. The NOT IN list removes the named wait types before summing, so
        /// they can never reach the top ten. It is the same list as in TotalWaitTimeIntervalQuery,
        /// and the two must change together for the per-type ranking and the per-interval totals to
        /// cover the same waits. This string reads oqs.wait_stats, which has no execution count to
        /// filter on.
        /// </summary>
        public string TopWaitTypesQuery { get; } = @"SELECT   TOP ( 10 ) SUM([qws].[wait_time_ms]) AS [Total wait time],
					[qws].[wait_type]
FROM     [oqs].[wait_stats] AS [qws]
         INNER JOIN [oqs].[intervals] AS [i] ON [qws].[interval_id] = [i].[interval_id]
WHERE    ( [i].[interval_end] >= DATEADD(HOUR, -{0}, GETDATE()))
         AND ( [i].[interval_id] < (   SELECT MAX([interval_id]) AS [Expr1]
                                      FROM   [oqs].[intervals]
                                  )
             )
         AND ( [qws].[wait_type] NOT IN ( N'BROKER_EVENTHANDLER' ,
                                          N'BROKER_RECEIVE_WAITFOR' ,
                                          N'BROKER_TASK_STOP' ,
                                          N'BROKER_TO_FLUSH' ,
                                          N'BROKER_TRANSMITTER' ,
                                          N'CHECKPOINT_QUEUE' ,N'CHKPT' ,
                                          N'CLR_AUTO_EVENT' ,
                                          N'CLR_MANUAL_EVENT' ,N'CLR_SEMAPHORE' ,
                                          N'DBMIRROR_DBM_EVENT' ,
                                          N'DBMIRROR_EVENTS_QUEUE' ,
                                          N'DBMIRROR_WORKER_QUEUE' ,
                                          N'DBMIRRORING_CMD' ,
                                          N'DIRTY_PAGE_POLL' ,
                                          N'DISPATCHER_QUEUE_SEMAPHORE' ,
                                          N'EXECSYNC' ,N'FSAGENT' ,
                                          N'FT_IFTS_SCHEDULER_IDLE_WAIT' ,
                                          N'FT_IFTSHC_MUTEX' ,
                                          N'HADR_CLUSAPI_CALL' ,
                                          N'HADR_FILESTREAM_IOMGR_IOCOMPLETION' ,
                                          N'HADR_LOGCAPTURE_WAIT' ,
                                          N'HADR_NOTIFICATION_DEQUEUE' ,
                                          N'HADR_TIMER_TASK' ,
                                          N'HADR_WORK_QUEUE' ,N'KSOURCE_WAKEUP' ,
                                          N'LAZYWRITER_SLEEP' ,N'LOGMGR_QUEUE' ,
                                          N'MEMORY_ALLOCATION_EXT' ,
                                          N'ONDEMAND_TASK_QUEUE' ,
                                          N'PREEMPTIVE_XE_GETTARGETSTATE' ,
                                          N'PWAIT_ALL_COMPONENTS_INITIALIZED' ,
                                          N'PWAIT_DIRECTLOGCONSUMER_GETNEXT' ,
                                          N'QDS_PERSIST_TASK_MAIN_LOOP_SLEEP' ,
                                          N'QDS_ASYNC_QUEUE' ,
                                          N'QDS_CLEANUP_STALE_QUERIES_TASK_MAIN_LOOP_SLEEP' ,
                                          N'QDS_SHUTDOWN_QUEUE' ,
                                          N'REDO_THREAD_PENDING_WORK' ,
                                          N'REQUEST_FOR_DEADLOCK_SEARCH' ,
                                          N'RESOURCE_QUEUE' ,
                                          N'SERVER_IDLE_CHECK' ,
                                          N'SLEEP_BPOOL_FLUSH' ,
                                          N'SLEEP_DBSTARTUP' ,
                                          N'SLEEP_DCOMSTARTUP' ,
                                          N'SLEEP_MASTERDBREADY' ,
                                          N'SLEEP_MASTERMDREADY' ,
                                          N'SLEEP_MASTERUPGRADED' ,
                                          N'SLEEP_MSDBSTARTUP' ,
                                          N'SLEEP_SYSTEMTASK' ,N'SLEEP_TASK' ,
                                          N'SLEEP_TEMPDBSTARTUP' ,
                                          N'SNI_HTTP_ACCEPT' ,
                                          N'SP_SERVER_DIAGNOSTICS_SLEEP' ,
                                          N'SQLTRACE_BUFFER_FLUSH' ,
                                          N'SQLTRACE_INCREMENTAL_FLUSH_SLEEP' ,
                                          N'SQLTRACE_WAIT_ENTRIES' ,
                                          N'WAIT_FOR_RESULTS' ,N'WAITFOR' ,
                                          N'WAITFOR_TASKSHUTDOWN' ,
                                          N'WAIT_XTP_RECOVERY' ,
                                          N'WAIT_XTP_HOST_WAIT' ,
                                          N'WAIT_XTP_OFFLINE_CKPT_NEW_LOG' ,
                                          N'WAIT_XTP_CKPT_CLOSE' ,
                                          N'XE_DISPATCHER_JOIN' ,
                                          N'XE_DISPATCHER_WAIT' ,
                                          N'XE_TIMER_EVENT'
                                        )
             )
GROUP BY [qws].[wait_type]
ORDER BY [Total wait time] DESC;";

        /// <summary>
        /// Reads the server-wide view sys.dm_os_wait_stats rather than the oqs tables, so it has no
        /// {0} window, no interval filter and no excluded wait types; its figures are cumulative
        /// counters kept by the server. Dividing by 1000 turns milliseconds into seconds with
        /// integer division, so 1999 ms shows as 1 and anything under 1000 ms shows as 0. Ordering
        /// uses the undivided wait_time_ms, which keeps rows that show equal seconds in their true
        /// millisecond order. The two divided columns have no aliases.
        /// </summary>
        public string TotalWaitTasksIntervalQuery { get; } = @"SELECT TOP 10
wait_type, wait_time_ms/1000, max_wait_time_ms/1000
from sys.dm_os_wait_stats ws
ORDER BY ws.wait_time_ms DESC;";

        /// <summary>
        /// TOP 10 keeps the latest ten interval buckets and returns them oldest first, so
        /// the chart can show fewer points than the hour window holds.
        /// </summary>
        public string TotalWaitTimeIntervalQuery { get; } = @"SELECT [t].[TimeDate], [t].[Total wait time] FROM (SELECT   TOP 10 CONVERT(datetimeoffset, [i].[interval_end], 108) AS [TimeDate] ,
         SUM([qws].[wait_time_ms]) AS [Total wait time]
FROM     [oqs].[wait_stats] AS [qws]
         INNER JOIN [oqs].[intervals] AS [i] ON [qws].[interval_id] = [i].[interval_id]
WHERE    ( [i].[interval_end] >= DATEADD(HOUR, -{0}, GETDATE()))
         AND [i].[interval_id] < (   SELECT MAX([interval_id])
                                     FROM   [oqs].[intervals]
                                 )
         AND [qws].[wait_type] NOT IN ( N'BROKER_EVENTHANDLER' ,
                                        N'BROKER_RECEIVE_WAITFOR' ,
                                        N'BROKER_TASK_STOP' ,N'BROKER_TO_FLUSH' ,
                                        N'BROKER_TRANSMITTER' ,
                                        N'CHECKPOINT_QUEUE' ,N'CHKPT' ,
                                        N'CLR_AUTO_EVENT' ,N'CLR_MANUAL_EVENT' ,
                                        N'CLR_SEMAPHORE' ,N'DBMIRROR_DBM_EVENT' ,
                                        N'DBMIRROR_EVENTS_QUEUE' ,
                                        N'DBMIRROR_WORKER_QUEUE' ,
                                        N'DBMIRRORING_CMD' ,N'DIRTY_PAGE_POLL' ,
                                        N'DISPATCHER_QUEUE_SEMAPHORE' ,
                                        N'EXECSYNC' ,N'FSAGENT' ,
                                        N'FT_IFTS_SCHEDULER_IDLE_WAIT' ,
                                        N'FT_IFTSHC_MUTEX' ,
                                        N'HADR_CLUSAPI_CALL' ,
                                        N'HADR_FILESTREAM_IOMGR_IOCOMPLETION' ,
                                        N'HADR_LOGCAPTURE_WAIT' ,
                                        N'HADR_NOTIFICATION_DEQUEUE' ,
                                        N'HADR_TIMER_TASK' ,N'HADR_WORK_QUEUE' ,
                                        N'KSOURCE_WAKEUP' ,N'LAZYWRITER_SLEEP' ,
                                        N'LOGMGR_QUEUE' ,
                                        N'MEMORY_ALLOCATION_EXT' ,
                                        N'ONDEMAND_TASK_QUEUE' ,
                                        N'PREEMPTIVE_XE_GETTARGETSTATE' ,
                                        N'PWAIT_ALL_COMPONENTS_INITIALIZED' ,
                                        N'PWAIT_DIRECTLOGCONSUMER_GETNEXT' ,
                                        N'QDS_PERSIST_TASK_MAIN_LOOP_SLEEP' ,
                                        N'QDS_ASYNC_QUEUE' ,
                                        N'QDS_CLEANUP_STALE_QUERIES_TASK_MAIN_LOOP_SLEEP' ,
                                        N'QDS_SHUTDOWN_QUEUE' ,
                                        N'REDO_THREAD_PENDING_WORK' ,
                                        N'REQUEST_FOR_DEADLOCK_SEARCH' ,
                                        N'RESOURCE_QUEUE' ,N'SERVER_IDLE_CHECK' ,
                                        N'SLEEP_BPOOL_FLUSH' ,
                                        N'SLEEP_DBSTARTUP' ,
                                        N'SLEEP_DCOMSTARTUP' ,
                                        N'SLEEP_MASTERDBREADY' ,
                                        N'SLEEP_MASTERMDREADY' ,
                                        N'SLEEP_MASTERUPGRADED' ,
                                        N'SLEEP_MSDBSTARTUP' ,
                                        N'SLEEP_SYSTEMTASK' ,N'SLEEP_TASK' ,
                                        N'SLEEP_TEMPDBSTARTUP' ,
                                        N'SNI_HTTP_ACCEPT' ,
                                        N'SP_SERVER_DIAGNOSTICS_SLEEP' ,
                                        N'SQLTRACE_BUFFER_FLUSH' ,
                                        N'SQLTRACE_INCREMENTAL_FLUSH_SLEEP' ,
                                        N'SQLTRACE_WAIT_ENTRIES' ,
                                        N'WAIT_FOR_RESULTS' ,N'WAITFOR' ,
                                        N'WAITFOR_TASKSHUTDOWN' ,
                                        N'WAIT_XTP_RECOVERY' ,
                                        N'WAIT_XTP_HOST_WAIT' ,
                                        N'WAIT_XTP_OFFLINE_CKPT_NEW_LOG' ,
                                        N'WAIT_XTP_CKPT_CLOSE' ,
                                        N'XE_DISPATCHER_JOIN' ,
                                        N'XE_DISPATCHER_WAIT' ,N'XE_TIMER_EVENT'
                                      )
GROUP BY CONVERT(datetimeoffset, [i].[interval_end], 108)
ORDER BY [TimeDate] DESC) AS [t]
ORDER BY [t].[TimeDate];";

        /// <summary>
        /// Counts distinct query ids per exact last_execution_time rather than per interval, so any
        /// two differing timestamps become separate points. The window is applied to
        /// last_execution_time, and there is no interval join, so the newest interval is not
        /// excluded here. GROUP BY uses the raw column while SELECT shows its converted form. Rows
        /// sharing a timestamp form one group: three rows with the same time and query ids 4, 4 and
        /// 8 give a count of 2. MIN picks one statement text per group.
        /// </summary>
        public string UniqueQueries { get; } = @"SELECT CONVERT(datetimeoffset, qrs.last_execution_time, 108) AS TimeDate,
COUNT(DISTINCT qrs.query_id) AS 'Distinct queries',
MIN(q.query_statement_text)
FROM oqs.query_runtime_stats AS qrs INNER JOIN oqs.Queries AS q
ON qrs.query_id = q.query_id
WHERE (last_execution_time >= DATEADD(hour, -{0}, GETDATE()))
GROUP BY last_execution_time
ORDER BY TimeDate;";

        /// <summary>
        /// Same shape as ElapsedQueryTimes, applied to worker time: each interval end gets the sum
        /// of every query's average worker time and the sum of every query's maximum, with
        /// zero-execution rows and the newest interval left out. Because both columns are sums
        /// across queries, the 'max worker time' point is not the single largest value; maxima of
        /// 50 and 70 in one interval chart as 120.
        /// </summary>
        public string WorkerTimeQuery { get; } = @"SELECT CONVERT(datetimeoffset, i.Interval_End, 108) AS TimeDate,
SUM(qrs.avg_worker_time) AS 'avg worker time', SUM(qrs.max_worker_time) AS 'max worker time'
FROM oqs.query_runtime_stats AS qrs INNER JOIN
oqs.Intervals AS i ON qrs.interval_id = i.Interval_Id
WHERE (i.Interval_End >= DATEADD(hour, -{0}, GETDATE()))
AND (qrs.execution_count > 0)
AND i.interval_Id < (SELECT MAX(Interval_Id) FROM oqs.intervals)
GROUP BY CONVERT(datetimeoffset, i.Interval_End, 108)
ORDER BY TimeDate";
    }
}
