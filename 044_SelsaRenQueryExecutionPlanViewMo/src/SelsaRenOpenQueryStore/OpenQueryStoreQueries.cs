/*
 * Holds the fixed T-SQL commands sent to the oqs objects: a ranked list of per-query runtime
 * figures with plan text, a status probe, scheduler start and stop, statistics gathering, a purge
 * and an install check.
 */
using System.Data.SqlClient;
using System.Linq;
using System.Security.AccessControl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using SelsaRen.QueryExecutionPlan.DataModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.Helpers;
using SelsaRen.QueryExecutionPlan.ViewModel.SelsaRenOpenQueryStore;
using GalaSoft.MvvmLight.Messaging;
using SelsaRenExecutionPlanDataModel = SelsaRen.QueryExecutionPlan.DataModel;
using Control = System.Windows.Controls.Control;
using System.Data.Common;
using System.Timers;
using System.Windows.Media.Animation;

namespace SelsaRen.QueryExecutionPlan.ViewModel.SelsaRenOpenQueryStore
{
    internal class OpenQueryStoreQueries
    {
        /// <summary>
        /// {0} sets the row count for TOP, and {1} is pasted into ORDER BY as raw SQL, so it must
        /// name a column or alias of this select, such as execution_count. The figures span every
        /// interval with no time window. Averages are means of per-interval averages, and the plan
        /// is cast to varchar(max) before MIN picks one.
        /// </summary>
        internal static string SelectQueryStore = @"select TOP ({0}) MIN(query_statement_text),
	   rs.query_id,
	   MIN(Q.plan_id) as plan_id,
	   MIN(creation_time) as interval_start_time,
	   AVG(avg_elapsed_time) as avg_duration_microseconds,
	   SUM(execution_count) as execution_count,
	   AVG(avg_worker_time) as avg_cpu_time_microseconds,
	   AVG(avg_logical_reads) as avg_logical_io_reads,
	   AVG(avg_logical_writes) as avg_logical_io_writes,
	   AVG(avg_physical_reads) as avg_physical_io_reads,
	   AVG(avg_rows) as avg_rowcount,
	   MIN(CAST(p.plan_executionplan as varchar(max)))
	   from oqs.query_runtime_stats as rs INNER JOIN oqs.queries as Q ON rs.query_id = Q.query_id
	   INNER JOIN oqs.plans p ON Q.plan_id = p.plan_id
       GROUP BY rs.query_id
       ORDER BY {1} DESC;";
        internal static string GetStatus = @"DECLARE @handle UNIQUEIDENTIFIER;
    SELECT @handle = [conversation_handle]
      FROM [sys].[conversation_endpoints]
     WHERE [is_initiator] = 1
       AND [far_service]  = 'oqs_service'
       AND [state] <> 'CD';
    IF @@ROWCOUNT <> 0
        SELECT 1 ELSE SELECT 2";

        internal static string StopQueryStore = @"exec oqs.stop_scheduler";
        internal static string StartQueryStore = @"exec oqs.start_scheduler";
        internal static string CollectStatistics = "exec oqs.gather_statistics;";

        internal static string ClearData = "exec oqs.purge_oqs";
        /// <summary>
        /// Uses the same 1-or-2 result as GetStatus: it returns 1 when oqs.query_runtime_stats
        /// exists.
        /// </summary>
        internal static string GetQueryStoreInstalled = @"IF EXISTS (   SELECT *
                FROM [sys].[tables] AS [T]
               WHERE [T].[object_id] = OBJECT_ID(N'[oqs].[query_runtime_stats]'))
SELECT 1 ELSE SELECT 2;";
    }
}
