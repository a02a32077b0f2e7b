/*
 * Supplies the dashboard SQL from the built-in Query Store catalog views, joining query text,
 * query, plan and runtime or wait statistics. Ten of the twelve strings carry {0} inside
 * DATEADD(hour, -{0}, ...), so filling in 24 keeps rows from the last 24 hours.
 * MultiplePlansQueries and TotalWaitTasksIntervalQuery take no argument. The three wait-stats
 * queries measure the window with GETDATE(), the rest with GETUTCDATE().
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel.SelsaRenOpenQueryStore
{
    class QueryStoreDashboardQueries : IDashboardQueriesProvider
    {
        /// <summary>
        /// Returns one unaggregated row per runtime statistics interval of each plan, so a query
        /// with two plans over five intervals yields up to ten points. The strict &gt; drops a row
        /// exactly at the cut-off.
        /// </summary>
        public string ElapsedQueryTimes { get;  } = @"SELECT rs.last_execution_time, rs.avg_duration, rs.max_duration
FROM sys.query_store_query_text AS qt
JOIN sys.query_store_query AS q
    ON qt.query_text_id = q.query_text_id
JOIN sys.query_store_plan AS p
    ON q.query_id = p.query_id
JOIN sys.query_store_runtime_stats AS rs
    ON p.plan_id = rs.plan_id
WHERE rs.last_execution_time > DATEADD(hour, -{0}, GETUTCDATE())
ORDER BY rs.avg_duration ASC;";

        /// <summary>
        /// Sums reads and writes of all plans within each collection interval, giving one chart
        /// point per interval start_time.
        /// </summary>
        public string LogicalIOQuery { get;  } = @"SELECT
rsi.start_time,
SUM(rs.avg_logical_io_reads) as avg_reads,
SUM(rs.avg_logical_io_writes) as avg_writes,
SUM(rs.max_logical_io_reads) as max_reads,
SUM(rs.max_logical_io_writes) as max_writes

FROM sys.query_store_query_text AS qt
JOIN sys.query_store_query AS q
    ON qt.query_text_id = q.query_text_id
JOIN sys.query_store_plan AS p
    ON q.query_id = p.query_id
JOIN sys.query_store_runtime_stats AS rs
    ON p.plan_id = rs.plan_id
JOIN sys.query_store_runtime_stats_interval AS rsi
    ON rsi.runtime_stats_interval_id = rs.runtime_stats_interval_id
WHERE rsi.start_time >= DATEADD(hour, -{0}, GETUTCDATE())
GROUP BY rsi.start_time
ORDER BY rsi.start_time ASC;  ";

        /// <summary>
        /// This query has no time window. Grouping by query alone makes MIN pick one text per
        /// query. cnt counts joined plan rows, so a query with three plans gets cnt 3 and passes
        /// the HAVING.
        /// </summary>
        public string MultiplePlansQueries { get;  } = @"SELECT q.query_id, COUNT(*) AS cnt, MIN(qt.query_sql_text)
FROM sys.query_store_query_text AS qt
JOIN sys.query_store_query AS q
    ON qt.query_text_id = q.query_text_id
JOIN sys.query_store_plan AS p
    ON p.query_id = q.query_id
GROUP BY q.query_id
HAVING COUNT(distinct plan_id) > 1
ORDER BY cnt DESC";

        /// <summary>
        /// Adds per-interval average row counts, a sum of averages rather than a mean: intervals
        /// averaging 100 and 50 rows score 150.
        /// </summary>
        public string QueryRowsQuery { get;  } = @"SELECT Top(10) SUM(rs.avg_rowcount), SUM(rs.max_rowcount),
q.query_id, qt.query_sql_text
FROM sys.query_store_query_text AS qt
JOIN sys.query_store_query AS q
    ON qt.query_text_id = q.query_text_id
JOIN sys.query_store_plan AS p
    ON q.query_id = p.query_id
JOIN sys.query_store_runtime_stats AS rs
    ON p.plan_id = rs.plan_id
WHERE rs.last_execution_time >= DATEADD(hour, -{0}, GETUTCDATE())
GROUP BY q.query_id, qt.query_text_id, qt.query_sql_text
ORDER BY SUM(rs.avg_rowcount) DESC;";

        public string TopAvgDurationQuery { get;  } = @"SELECT TOP 10 SUM(rs.avg_duration) as duration, q.query_id, MIN(qt.query_sql_text)
FROM sys.query_store_query_text AS qt
JOIN sys.query_store_query AS q
    ON qt.query_text_id = q.query_text_id
JOIN sys.query_store_plan AS p
    ON q.query_id = p.query_id
JOIN sys.query_store_runtime_stats AS rs
    ON p.plan_id = rs.plan_id
WHERE rs.last_execution_time > DATEADD(hour, -{0}, GETUTCDATE())
GROUP BY q.query_id
ORDER BY duration DESC";

        public string TopExecutionsQuery { get;  } = @"SELECT Top(10) SUM(rs.count_executions) AS total_execution_count,
q.query_id, qt.query_sql_text
FROM sys.query_store_query_text AS qt
JOIN sys.query_store_query AS q
    ON qt.query_text_id = q.query_text_id
JOIN sys.query_store_plan AS p
    ON q.query_id = p.query_id
JOIN sys.query_store_runtime_stats AS rs
    ON p.plan_id = rs.plan_id
WHERE rs.last_execution_time >= DATEADD(hour, -{0}, GETUTCDATE())
GROUP BY q.query_id, qt.query_text_id, qt.query_sql_text
ORDER BY total_execution_count DESC;";

        /// <summary>
        /// Filters on the query's own last_execution_time, not on each wait row, so a recently run
        /// query brings in all its retained wait history.
        /// </summary>
        public string TopWaitTimeQuery { get;  } = @"SELECT TOP 10 q.query_id,
   SUM(ws.avg_query_wait_time_ms), SUM(ws.max_query_wait_time_ms),
   MIN(qt.query_sql_text)
FROM sys.query_store_wait_stats ws
JOIN sys.query_store_plan p ON ws.plan_id = p.plan_id
JOIN sys.query_store_query q ON p.query_id = q.query_id
JOIN sys.query_store_query_text qt ON q.query_text_id = qt.query_text_id
where q.last_execution_time >= DATEADD(hour, -{0}, GETDATE())
GROUP BY q.query_id
ORDER BY SUM(ws.avg_query_wait_time_ms) Desc;";

        /// <summary>
        /// Totals average wait time per wait category and keeps the ten largest.
        /// </summary>
        public string TopWaitTypesQuery { get;  } = @"SELECT TOP 10
   SUM(ws.avg_query_wait_time_ms),
 ws.wait_category_desc
FROM sys.query_store_wait_stats ws
JOIN sys.query_store_plan p ON ws.plan_id = p.plan_id
JOIN sys.query_store_query q ON p.query_id = q.query_id
where q.last_execution_time >= DATEADD(hour, -{0}, GETDATE())
GROUP BY ws.wait_category_desc
ORDER BY SUM(ws.avg_query_wait_time_ms) DESC";

        /// <summary>
        /// Reads the server-wide sys.dm_os_wait_stats instead of Query Store, so it covers every
        /// database with counters accumulated since their last reset. Integer division turns
        /// milliseconds into whole seconds, so 2500 ms becomes 2.
        /// </summary>
        public string TotalWaitTasksIntervalQuery { get;  } = @"SELECT TOP 10
wait_type, wait_time_ms/1000, max_wait_time_ms/1000
from sys.dm_os_wait_stats ws
ORDER BY ws.wait_time_ms DESC;";

        /// <summary>
        /// Returns one row per wait statistics row, keyed by its query's last run, so several rows
        /// can share a timestamp.
        /// </summary>
        public string TotalWaitTimeIntervalQuery { get;  } = @"SELECT q.last_execution_time,
ws.last_query_wait_time_ms
FROM sys.query_store_wait_stats ws
JOIN sys.query_store_plan p ON ws.plan_id = p.plan_id
JOIN sys.query_store_query q ON p.query_id = q.query_id
where q.last_execution_time >= DATEADD(hour, -{0}, GETDATE())
order by q.last_execution_time";

        /// <summary>
        /// Groups by exact last_execution_time, so the count is the number of runtime rows at that
        /// instant, not distinct queries.
        /// </summary>
        public string UniqueQueries { get;  } = @"SELECT rs.last_execution_time,
COUNT(q.query_id) as queries_count,
MIN(qt.query_sql_text)
FROM sys.query_store_query_text AS qt
JOIN sys.query_store_query AS q
    ON qt.query_text_id = q.query_text_id
JOIN sys.query_store_plan AS p
    ON q.query_id = p.query_id
JOIN sys.query_store_runtime_stats AS rs
    ON p.plan_id = rs.plan_id
	WHERE rs.last_execution_time >= DATEADD(hour, -{0}, GETUTCDATE())
	GROUP BY rs.last_execution_time
ORDER BY rs.last_execution_time ASC;";

        /// <summary>
        /// Returns per-row CPU times, ordered by avg_duration as in ElapsedQueryTimes.
        /// </summary>
        public string WorkerTimeQuery { get;  } = @"SELECT rs.last_execution_time, rs.avg_cpu_time, rs.max_cpu_time
FROM sys.query_store_query_text AS qt
JOIN sys.query_store_query AS q
    ON qt.query_text_id = q.query_text_id
JOIN sys.query_store_plan AS p
    ON q.query_id = p.query_id
JOIN sys.query_store_runtime_stats AS rs
    ON p.plan_id = rs.plan_id
WHERE rs.last_execution_time > DATEADD(hour, -{0}, GETUTCDATE())
ORDER BY rs.avg_duration ASC;";
    }
}
