/*
 * Reads cumulative statistics for cached query plans from SQL Server's dynamic management views
 * and maps each row into a QueryHistory object. CATEGORIES supplies the sortable fields. The
 * chosen category's FieldName becomes the ORDER BY column of the query template, so each FieldName
 * must match a column alias in that template. Each call opens and disposes its own connection.
 */
using SelsaRen.Plan.DataModel;
using SelsaRen.Plan.ViewModel;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace SelsaRen.Plan.Helpers
{
    public class QueryHistoryProvider
    {
        /// <summary>
        /// CATEGORIES returns this same list instance to every caller, so a change made through one
        /// reference is seen by all.
        /// </summary>
        private static List<QueryHistoryCategory> _CATEGORIES = new List<QueryHistoryCategory>
                {
                   new QueryHistoryCategory{Caption="Database",FieldName="database_name"},
                   new QueryHistoryCategory{Caption="Query text",FieldName="query_sql_text"},
                   new QueryHistoryCategory{Caption="Execution count",FieldName="execution_count",CanFilter = true},
                   new QueryHistoryCategory{Caption="Avg execution time (ms)",FieldName="avg_execution_time",CanFilter = true},
                   new QueryHistoryCategory{Caption="Avg CPU time (ms)",FieldName="avg_cpu_time",CanFilter = true},
                   new QueryHistoryCategory{Caption="Avg I/O per sec",FieldName="avg_io_time",CanFilter = true},
                   new QueryHistoryCategory{Caption="Avg physical reads",FieldName="avg_phisical_reads",CanFilter = true},
                   new QueryHistoryCategory{Caption="Avg logical reads",FieldName="avg_logical_reads",CanFilter = true},
                   new QueryHistoryCategory{Caption="Avg logical writes",FieldName="avg_logical_writes",CanFilter = true},
                   new QueryHistoryCategory{Caption="Last execution time",FieldName="last_execution_time"},
                   new QueryHistoryCategory{Caption="Total execution time (s)",FieldName="total_execution_time",CanFilter = true},
                };
        /// <summary>
        /// {0} receives the TOP argument. The plan's dbid attribute supplies the database name.
        /// Average elapsed time divides the microsecond total by the execution count and then by
        /// 1000 in integer arithmetic. Example: 5,000,000 over 4 executions gives 1,250,000, which
        /// becomes 1250 ms.
        /// </summary>
        private const string SELECT_QUERY_HISTORY
           = @"select TOP {0} 
            DB_NAME(CAST(qp.value as int)) as database_name,
            qt.text as query_sql_text, 
            qs.execution_count,
            qs.total_elapsed_time / qs.execution_count / 1000 as avg_execution_time, 
            1 as avg_cpu_time, 
            1 as avg_io_time,
            total_physical_reads / qs.execution_count as avg_phisical_reads,
            total_logical_reads / qs.execution_count as avg_logical_reads,
            total_logical_writes / qs.execution_count as avg_logical_writes,
            last_execution_time,
            1 as total_execution_time
         from sys.dm_exec_query_stats as qs cross apply 
	     sys.dm_exec_sql_text(qs.sql_handle) as qt
	     CROSS APPLY (select pa.value from sys.dm_exec_plan_attributes(qs.plan_handle) AS pa where pa.attribute = N'dbid') AS qp";


        public static List<QueryHistoryCategory> CATEGORIES
        {
            get
            {
                return _CATEGORIES;
            }
        }

        /// <summary>
        /// selectedCategory must not be null. A topRecords of zero or less becomes TOP 100 PERCENT,
        /// which returns every row; a value such as 25 becomes TOP 25.
        /// </summary>
        public static List<QueryHistory> ExecQueryStatus(DbConnectionViewModel dbConnectionViewModel, QueryHistoryCategory selectedCategory,int topRecords)
        {
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.AppendFormat(SELECT_QUERY_HISTORY, topRecords >0? topRecords.ToString():"100 PERCENT ");
            // Brackets with every ] doubled keep the name a single quoted identifier, so a]b
            // becomes [a]]b]. The value is spliced into the text and can't be passed as a
            // parameter.
            sbSQL.AppendFormat(" ORDER BY [{0}] DESC", (selectedCategory.FieldName ?? string.Empty).Replace("]", "]]"));

            List<QueryHistory> queries = new List<QueryHistory>();
            using (SqlConnection connection = new SqlConnection(dbConnectionViewModel.ConnectionString()))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(sbSQL.ToString(), connection))
                {
                    using (var sqlReader = cmd.ExecuteReader())
                    {
                        while (sqlReader.Read())
                        {
                            QueryHistory query = new QueryHistory();
                            // Columns are read by ordinal, so these indexes must follow the select
                            // list order. NULL text columns become empty strings and the query
                            // text is trimmed. Other NULL columns become null, and non-null values
                            // are kept as the boxed provider values.
                            query.Database = sqlReader.IsDBNull(0) ? string.Empty : (string)sqlReader.GetValue(0);
                            query.QueryText = sqlReader.IsDBNull(1) ? string.Empty : ((string)sqlReader.GetValue(1)).Trim();
                            query.ExecutionCount = sqlReader.IsDBNull(2) ? null : sqlReader.GetValue(2);
                            query.AvgExecutionTime = sqlReader.IsDBNull(3) ? null : sqlReader.GetValue(3);
                            query.AvgCPUTime = sqlReader.IsDBNull(4) ? null : sqlReader.GetValue(4);
                            query.AvgIOPerSec = sqlReader.IsDBNull(5) ? null : sqlReader.GetValue(5);
                            query.AvgPhysicalReads = sqlReader.IsDBNull(6) ? null : sqlReader.GetValue(6);
                            query.AvgLogicalReads = sqlReader.IsDBNull(7) ? null : sqlReader.GetValue(7);
                            query.AvgLogicalWrites = sqlReader.IsDBNull(8) ? null : sqlReader.GetValue(8);
                            query.LastExecutionTime = sqlReader.IsDBNull(9) ? null : sqlReader.GetValue(9);
                            query.TotlaExecutionTime = sqlReader.IsDBNull(10) ? null : sqlReader.GetValue(10);

                            queries.Add(query);
                        }
                    }
                }
            }
            return queries;
        }
    }
}
