/*
 * Loads statistics for cached queries from SQL Server's dynamic management views and turns each
 * row into a QueryHistory record. The TOP count and the ORDER BY column are formatted into one
 * static SQL text. The sort column comes from a category in the shared CATEGORIES list, whose
 * FieldName values match the column aliases in that SELECT. Rows are read by column position, so
 * the SELECT order and the reader indices must stay in step.
 */
using SelsaRen.QueryExecutionPlan.DataModel;
using SelsaRen.QueryExecutionPlan.ViewModel.Properties;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Threading.Tasks;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class QueryHistoryProvider
    {

        /// <summary>
        /// {0} takes the TOP argument. Averages divide totals by execution_count, and
        /// avg_execution_time divides by 1000 again, turning microseconds into milliseconds.
        /// avg_cpu_time, avg_io_time and total_execution_time are the constant 1 in every row. The
        /// plan's dbid attribute is turned into a database name with DB_NAME.
        /// </summary>
        private const string SELECT_QUERY_HISTORY = @"select TOP {0}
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
            1 as total_execution_time,
			qpt.query_plan
         from sys.dm_exec_query_stats as qs cross apply
	     sys.dm_exec_sql_text(qs.sql_handle) as qt
	     CROSS APPLY (select pa.value from sys.dm_exec_plan_attributes(qs.plan_handle) AS pa where pa.attribute = N'dbid') AS qp
		 CROSS APPLY sys.dm_exec_query_plan ( qs.plan_handle )  AS qpt";


        /// <summary>
        /// Each FieldName equals a column alias in SELECT_QUERY_HISTORY and becomes the ORDER BY
        /// column. CanFilter marks the entries offered as sort choices; Database, QueryText and
        /// LastExecutionTime lack it.
        /// </summary>
        private static List<QueryHistoryCategory> _CATEGORIES = new List<QueryHistoryCategory>()
        {
            new QueryHistoryCategory(){ Caption = ViewModelStrings.Database, FieldName="database_name" },
            new QueryHistoryCategory(){ Caption = ViewModelStrings.QueryText, FieldName="query_sql_text"},
            new QueryHistoryCategory(){ Caption = ViewModelStrings.ExecutionCount, FieldName="execution_count", CanFilter=true },
            new QueryHistoryCategory(){ Caption = ViewModelStrings.AvgExecutionTime, FieldName="avg_execution_time", CanFilter=true },
            new QueryHistoryCategory(){ Caption = ViewModelStrings.AvgCPUTime, FieldName="avg_cpu_time", CanFilter=true },
            new QueryHistoryCategory(){ Caption = ViewModelStrings.AvgIOPerSec, FieldName="avg_io_time", CanFilter=true },
            new QueryHistoryCategory(){ Caption = ViewModelStrings.AvgPhysicalReads, FieldName="avg_phisical_reads", CanFilter=true },
            new QueryHistoryCategory(){ Caption = ViewModelStrings.AvgLogicalReads, FieldName="avg_logical_reads", CanFilter=true },
            new QueryHistoryCategory(){ Caption = ViewModelStrings.AvgLogicalWrites, FieldName="avg_logical_writes", CanFilter=true },
            new QueryHistoryCategory(){ Caption = ViewModelStrings.LastExecutionTime, FieldName="last_execution_time" },
            new QueryHistoryCategory(){ Caption = ViewModelStrings.TotalExecutionTime, FieldName="total_execution_time", CanFilter=true }
        };

        /// <summary>
        /// Returns the same list instance on every call, so a change made through it is seen by
        /// every caller.
        /// </summary>
        public static List<QueryHistoryCategory> CATEGORIES => _CATEGORIES;

        /// <summary>
        /// Opens its own connection from the given view model's connection string and disposes it
        /// before returning, apart from any other connection. selectedCategory must not be null,
        /// because its FieldName is read.
        /// </summary>
        public static async Task<List<QueryHistory>> ExecQueryStatus(DbConnectionViewModel dbConnectionViewModel,
            QueryHistoryCategory selectedCategory,
            int topRecords)
        {
            StringBuilder queryString = new StringBuilder();
            // A positive count gives e.g. "TOP 50"; zero or a negative count gives "TOP 100
            // PERCENT", which returns every row.
            queryString.AppendFormat(SELECT_QUERY_HISTORY, topRecords > 0 ? topRecords.ToString() : "100 PERCENT ");
            // The name is bracketed and any "]" is doubled, so it is read as one quoted
            // identifier: "avg_execution_time" becomes "ORDER BY [avg_execution_time] DESC".
            queryString.AppendFormat(" ORDER BY [{0}] DESC", (selectedCategory.FieldName ?? string.Empty).Replace("]", "]]"));
            List<QueryHistory> toReturn = new List<QueryHistory>();
            using (SqlConnection connection = new SqlConnection(dbConnectionViewModel.ConnectionString()))
            {
                await connection.OpenAsync();
                using (SqlCommand command = new SqlCommand(queryString.ToString(), connection))
                {
                    using (SqlDataReader reader = await command.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            QueryHistory history = new QueryHistory()
                            {
                                Database = reader.IsDBNull(0) ? string.Empty : (string)reader.GetValue(0),
                                QueryText = reader.IsDBNull(1) ? string.Empty : ((string)reader.GetValue(1)).Trim(),
                                ExecutionCount = reader.IsDBNull(2) ? (double?)null : Convert.ToDouble(reader.GetValue(2)),
                                AvgExecutionTime = reader.IsDBNull(3) ? (double?)null : Convert.ToDouble(reader.GetValue(3)),
                                AvgCPUTime = reader.IsDBNull(4) ? (double?)null : Convert.ToDouble(reader.GetValue(4)),
                                AvgIOPerSec = reader.IsDBNull(5) ? (double?)null : Convert.ToDouble(reader.GetValue(5)),
                                AvgPhysicalReads = reader.IsDBNull(6) ? (double?)null : Convert.ToDouble(reader.GetValue(6)),
                                AvgLogicalReads = reader.IsDBNull(7) ? (double?)null : Convert.ToDouble(reader.GetValue(7)),
                                AvgLogicalWrites = reader.IsDBNull(8) ? (double?)null : Convert.ToDouble(reader.GetValue(8)),
                                LastExecutionTime = reader.IsDBNull(9) ? (DateTime?)null : Convert.ToDateTime(reader.GetValue(9)),
                                TotlaExecutionTime = reader.IsDBNull(10) ? (double?)null : Convert.ToDouble(reader.GetValue(10)),
                                QueryPlan = reader.IsDBNull(11) ? null : reader.GetValue(11)?.ToString()

                            };
                            toReturn.Add(history);
                        }
                    }
                }
            }
            // An empty list comes back when the views return no rows.
            return toReturn;
        }
    }
}
