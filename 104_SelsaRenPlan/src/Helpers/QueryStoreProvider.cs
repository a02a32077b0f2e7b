/*
 * Handles SQL Server Query Store for one connection view model: it checks whether the store is on
 * for a database, switches it on or off, and reads stored runtime statistics into QueryStore
 * objects. CATEGORIES lists the sortable fields. The chosen category's FieldName is spliced into
 * the ORDER BY of the read query, so it must be an output name of that query. Each method opens,
 * uses and disposes its own connection, and no method keeps state between calls.
 */
using SelsaRen.Plan.DataModel;
using SelsaRen.Plan.ViewModel;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace SelsaRen.Plan.Helpers
{
    public static class QueryStoreProvider
    {
        /// <summary>
        /// CATEGORIES returns this same list instance to every caller, so one caller's edits are
        /// visible to all the others.
        /// </summary>
        private static List<QueryStoreCategory> _CATEGORIES = new List<QueryStoreCategory>
                {
                   new QueryStoreCategory{Caption="Query SQL text",FieldName="query_sql_text"},
                   new QueryStoreCategory{Caption="Containing object",FieldName="containing_object"},
                   new QueryStoreCategory{Caption="Query ID",FieldName="query_id",CanFilter = true},
                   new QueryStoreCategory{Caption="Plan ID",FieldName="plan_id",CanFilter = true},
                   new QueryStoreCategory{Caption="Interval start time",FieldName="interval_start_time",CanFilter = true},
                   new QueryStoreCategory{Caption="Avg duration (ms)",FieldName="avg_duration_microseconds",CanFilter = true},
                   new QueryStoreCategory{Caption="Query plan xml",FieldName="query_plan_xml"},
                   new QueryStoreCategory{Caption="Forced plan",FieldName="is_forced_plan"},
                   new QueryStoreCategory{Caption="Execution count",FieldName="count_executions",CanFilter = true},
                   new QueryStoreCategory{Caption="Avg CPU time",FieldName="avg_cpu_time_microseconds",CanFilter = true},
                   new QueryStoreCategory{Caption="Avg logical I/O reads",FieldName="avg_logical_io_reads",CanFilter = true},
                   new QueryStoreCategory{Caption="Avg logical I/O writes",FieldName="avg_logical_io_writes",CanFilter = true},
                   new QueryStoreCategory{Caption="Avg physical I/O reads",FieldName="avg_physical_io_reads",CanFilter = true},
                   new QueryStoreCategory{Caption="Avg max used memory",FieldName="avg_query_max_used_memory",CanFilter = true},
                   new QueryStoreCategory{Caption="Avg rowcount",FieldName="avg_rowcount",CanFilter = true},
                };

        public static List<QueryStoreCategory> CATEGORIES
        {
            get
            {
                return _CATEGORIES;
            }
        }

        /// <summary>
        /// GetStoredQueries reads these columns by position. Column 1 is the containing object that the
        /// reader skips, and it keeps the later positions fixed. The LEFT JOINs keep queries that
        /// have no plan or runtime stats yet, so every column after the text can be NULL.
        /// </summary>
        private static string SELECT_QUERY_STORE = @"SELECT TOP {0} 
query_store_query_text.query_sql_text,
OBJECT_NAME(query_store_query.object_id) AS containing_object,
query_store_runtime_stats.first_execution_time,
query_store_runtime_stats.last_execution_time,
query_store_runtime_stats.count_executions,
query_store_runtime_stats.avg_duration AS avg_duration_microseconds,
query_store_runtime_stats.last_duration AS last_duration_microseconds,
query_store_runtime_stats.avg_cpu_time AS avg_cpu_time_microseconds,
query_store_runtime_stats.last_cpu_time AS last_cpu_time_microseconds,
query_store_runtime_stats.avg_logical_io_reads,
query_store_runtime_stats.last_logical_io_reads,
query_store_runtime_stats.avg_query_max_used_memory AS avg_query_max_used_memory_8k_pages,
query_store_runtime_stats.last_query_max_used_memory AS last_query_max_used_memory_8k_pages,
query_store_runtime_stats.avg_rowcount,
query_store_runtime_stats.last_rowcount,
query_store_runtime_stats_interval.start_time AS interval_start_time,
query_store_runtime_stats_interval.end_time AS interval_end_time,
query_store_query.query_id,
query_store_query_text.query_text_id,
query_store_plan.plan_id,
query_store_plan.is_forced_plan, 
query_store_runtime_stats.avg_logical_io_writes,
query_store_runtime_stats.avg_physical_io_reads,
query_store_runtime_stats.avg_query_max_used_memory,
query_store_plan.query_plan AS query_plan_xml
FROM sys.query_store_query
LEFT JOIN sys.query_store_query_text
ON query_store_query.query_text_id = query_store_query_text.query_text_id
LEFT JOIN sys.query_store_plan
ON query_store_query.query_id = query_store_plan.query_id
LEFT JOIN sys.query_store_runtime_stats
ON query_store_plan.plan_id = query_store_runtime_stats.plan_id
LEFT JOIN sys.query_store_runtime_stats_interval
ON query_store_runtime_stats.runtime_stats_interval_id = query_store_runtime_stats_interval.runtime_stats_interval_id";

        /// <summary>
        /// Version 13 is SQL Server 2016, the first with Query Store. Older servers get false
        /// without a connection being opened. A database name with no row in sys.databases also
        /// leaves the result false. The name goes in as a parameter rather than as SQL text.
        /// </summary>
        public static bool IsQueryStoreEnabled(DbConnectionViewModel dbConnectionViewModel, string dbName)
        {
            bool isEnabled = false;

            if (dbConnectionViewModel.SqlServerMainVersion>=13)
            {
                using (SqlConnection connection = new SqlConnection(dbConnectionViewModel.ConnectionString()))
                {
                    connection.Open();
                    //Check if the query store is enabled for database (for sql server 2016)
                    using (SqlCommand cmd = new SqlCommand("select is_query_store_on from  sys.databases WHERE name = @dbName", connection))
                    {
                        cmd.Parameters.Add(new SqlParameter("dbName", dbName));
                        using (var sqlReader = cmd.ExecuteReader())
                        {
                            if(sqlReader.Read())
                            {
                                isEnabled = sqlReader.GetBoolean(0);
                            }
                        }
                    }
                }
            }
            return isEnabled;
        }

        /// <summary>
        /// ALTER DATABASE takes the name as an identifier, not a parameter, so the name is
        /// bracket-quoted with every ] doubled: my]db becomes [my]]db]. A null name is treated as
        /// empty. A value of true sends ON and false sends OFF.
        /// </summary>
        public static bool SetQueryStoreEnabled(DbConnectionViewModel dbConnectionViewModel, string dbName, bool value)
        {
            bool isEnabled = false;

            using (SqlConnection connection = new SqlConnection(dbConnectionViewModel.ConnectionString()))
            {
                connection.Open();

                using (SqlCommand cmd = new SqlCommand(string.Format("ALTER DATABASE [{0}] SET QUERY_STORE = {1}", (dbName ?? string.Empty).Replace("]", "]]"), value ? "ON" : "OFF"), connection))
                {
                    // The result comes from the first column of the first row if the statement
                    // returns a row; when no row comes back, the method returns false.
                    using (var sqlReader = cmd.ExecuteReader())
                    {
                        if (sqlReader.Read())
                        {
                            isEnabled = sqlReader.GetBoolean(0);
                        }
                    }
                }
            }

            return isEnabled;
        }

        /// <summary>
        /// selectedCategory must not be null. A topRecords of zero or less selects TOP 100 PERCENT;
        /// otherwise it selects TOP n, so 10 gives SELECT TOP 10. The sort column can be any output
        /// name, including query_plan_xml, which the reader never copies.
        /// </summary>
        public static List<QueryStore> GetStoredQueries(DbConnectionViewModel dbConnectionViewModel, QueryStoreCategory selectedCategory,int topRecords)
        {
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.AppendFormat(SELECT_QUERY_STORE, topRecords > 0 ? topRecords.ToString() : "100 PERCENT ");
            // Bracket quoting with doubled ] keeps the field name a single identifier. A
            // descending sort on a nullable column such as interval_start_time puts NULL rows
            // last, because SQL Server sorts NULL lowest.
            sbSQL.AppendFormat(" ORDER BY [{0}] DESC", (selectedCategory.FieldName ?? string.Empty).Replace("]", "]]"));

            List<QueryStore> queries = new List<QueryStore>();
            // Because of the joins, a query contributes one row per matching runtime stats row, so
            // the same query_id can repeat across plans and intervals. A query with two plans,
            // each having three stats rows, yields six rows.
            using (SqlConnection connection = new SqlConnection(dbConnectionViewModel.ConnectionString()))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(sbSQL.ToString(), connection))
                {
                    using (var sqlReader = cmd.ExecuteReader())
                    {
                        while (sqlReader.Read())
                        {
                            QueryStore query = new QueryStore();
                            // A NULL query text becomes an empty string rather than null.
                            query.query_sql_text = sqlReader.IsDBNull(0) ? string.Empty : (string)sqlReader.GetValue(0);
                            // These casts unbox, so each column's SQL type must map exactly:
                            // datetimeoffset to DateTimeOffset, bigint to long and float to
                            // double. Any other type throws InvalidCastException, which stops the
                            // read and reaches the caller.
                            query.first_execution_time = sqlReader.IsDBNull(2) ? null : (System.DateTimeOffset?)sqlReader.GetValue(2);
                            query.last_execution_time = sqlReader.IsDBNull(3) ? null : (System.DateTimeOffset?)sqlReader.GetValue(3);
                            query.count_executions = sqlReader.IsDBNull(4) ? null : (long?)sqlReader.GetValue(4);
                            query.avg_duration_microseconds = sqlReader.IsDBNull(5) ? null : (double?)sqlReader.GetValue(5);
                            query.last_duration_microseconds = sqlReader.IsDBNull(6) ? null : (long?)sqlReader.GetValue(6);
                            query.avg_cpu_time_microseconds = sqlReader.IsDBNull(7) ? null : (double?)sqlReader.GetValue(7);
                            query.last_cpu_time_microseconds = sqlReader.IsDBNull(8) ? null : (long?)sqlReader.GetValue(8);
                            query.avg_logical_io_reads = sqlReader.IsDBNull(9) ? null : (double?)sqlReader.GetValue(9);
                            query.last_logical_io_reads = sqlReader.IsDBNull(10) ? null : (long?)sqlReader.GetValue(10);
                            query.avg_query_max_used_memory_8k_pages = sqlReader.IsDBNull(11) ? null : (double?)sqlReader.GetValue(11);
                            query.last_query_max_used_memory_8k_pages = sqlReader.IsDBNull(12) ? null : (long?)sqlReader.GetValue(12);
                            query.avg_rowcount = sqlReader.IsDBNull(13) ? null : (double?)sqlReader.GetValue(13);
                            query.last_rowcount = sqlReader.IsDBNull(14) ? null : (long?)sqlReader.GetValue(14);
                            query.interval_start_time = sqlReader.IsDBNull(15) ? null : (System.DateTimeOffset?)sqlReader.GetValue(15);
                            query.interval_end_time = sqlReader.IsDBNull(16) ? null : (System.DateTimeOffset?)sqlReader.GetValue(16);
                            query.query_id = sqlReader.IsDBNull(17) ? null : (long?)sqlReader.GetValue(17);
                            query.query_text_id = sqlReader.IsDBNull(18) ? null : (long?)sqlReader.GetValue(18);
                            query.plan_id = sqlReader.IsDBNull(19) ? null : (long?)sqlReader.GetValue(19);
                            // Ordinals 20 to 23 keep the boxed provider values without a typed
                            // cast. Ordinal 24, the plan XML, is not read.
                            query.is_forced_plan = sqlReader.IsDBNull(20) ? null : sqlReader.GetValue(20);
                            query.avg_logical_io_writes = sqlReader.IsDBNull(21) ? null : sqlReader.GetValue(21);
                            query.avg_physical_io_reads = sqlReader.IsDBNull(22) ? null : sqlReader.GetValue(22);
                            query.avg_query_max_used_memory = sqlReader.IsDBNull(23) ? null : sqlReader.GetValue(23);

                            queries.Add(query);
                        }
                    }
                }
            }
            return queries;
        }
    }
}
