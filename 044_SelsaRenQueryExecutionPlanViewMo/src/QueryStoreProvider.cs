/*
 * Reads and changes the SQL Server Query Store settings and runtime statistics of one database,
 * opening a short-lived SqlClient connection for each operation. Most methods first check that the
 * server is an Azure SQL Managed Instance or has major version 13 or higher, and do nothing
 * otherwise. Clear, flush, restart and parameter updates end by calling
 * GetQueryStoreParametersAsync, so the properties view model shows what the server now reports.
 * That read turns raw option values into small index numbers, and the write path turns those
 * numbers back into text through the static string tables, so both mappings must stay in step.
 */
using SelsaRen.QueryExecutionPlan.DataModel;
using SelsaRen.QueryExecutionPlan.DataModel.Enums;
using SelsaRen.QueryExecutionPlan.Helpers;
using SelsaRen.QueryExecutionPlan.Helpers.Extensions;
using SelsaRen.QueryExecutionPlan.ViewModel.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// Keeps no per-instance state; every member works only on its arguments and on static SQL text
    /// and lookup tables.
    /// </summary>
    public class QueryStoreProvider : IQueryStoreProvider
    {
        /// <summary>
        /// Returns the shared static list itself, not a copy, so any change one caller makes to it
        /// is seen by every later caller.
        /// </summary>
        public static List<QueryStoreCategory> CATEGORIES { get => _CATEGORIES; }
        #region GET
        /// <summary>
        /// GetQueryStoreParametersAsync reads these columns by position (0 to 7), so reordering
        /// this select list changes which model property gets which value.
        /// </summary>
        static readonly string m_getQueryStoreParameters = "SELECT desired_state, stale_query_threshold_days, flush_interval_seconds, max_storage_size_mb, interval_length_minutes, size_based_cleanup_mode, query_capture_mode, max_plans_per_query FROM sys.database_query_store_options";

        /// <summary>
        /// GetStoredQueriesAsync puts FieldName unchanged into an ORDER BY clause, so each entry's
        /// FieldName must be a name the server can resolve against the select in
        /// m_selectQueryStore.
        /// </summary>
        private static List<QueryStoreCategory> _CATEGORIES = new List<QueryStoreCategory>
        {
             new QueryStoreCategory { Caption = ViewModelStrings.QuerySQLText, FieldName = "query_sql_text" },
             new QueryStoreCategory { Caption = ViewModelStrings.ContainingObject, FieldName = "containing_object" },
             new QueryStoreCategory { Caption = ViewModelStrings.QueryID, FieldName = "query_id" , CanFilter = true },
             new QueryStoreCategory { Caption = ViewModelStrings.PlanID, FieldName = "plan_id" , CanFilter = true },
             new QueryStoreCategory { Caption = ViewModelStrings.IntervalStartTime, FieldName = "interval_start_time", CanFilter = true },
             new QueryStoreCategory { Caption = ViewModelStrings.AvgDuration, FieldName = "avg_duration_microseconds" , CanFilter = true },
             new QueryStoreCategory { Caption = ViewModelStrings.QueryPlanXml, FieldName = "query_plan_xml" },
             new QueryStoreCategory { Caption = ViewModelStrings.ForcedPlan, FieldName = "is_forced_plan" },
             new QueryStoreCategory { Caption = ViewModelStrings.ExecutionCount, FieldName = "execution_count" , CanFilter = true },
             new QueryStoreCategory { Caption = ViewModelStrings.AvgCPUTime, FieldName = "avg_cpu_time_microseconds" , CanFilter = true },
             new QueryStoreCategory { Caption = ViewModelStrings.AvgLogicalIOReads, FieldName = "avg_logical_io_reads" , CanFilter = true },
             new QueryStoreCategory { Caption = ViewModelStrings.AvgLogicalIOWrites, FieldName = "avg_logical_io_writes" , CanFilter = true },
             new QueryStoreCategory { Caption = ViewModelStrings.AvgPhysicalIOReads, FieldName = "avg_physical_io_reads" , CanFilter = true },
             new QueryStoreCategory { Caption = ViewModelStrings.AvgMaxUsedMemory, FieldName = "avg_query_max_used_memory"},
             new QueryStoreCategory { Caption = ViewModelStrings.AvgRowcount, FieldName = "avg_rowcount" , CanFilter = true },

        };

        /// <summary>
        /// Doubles each closing bracket so the name can sit inside [ ] in the ALTER DATABASE text,
        /// for example a]b becomes a]]b; database names can't be passed as SQL parameters there.
        /// </summary>
        private static string QuoteName(string name)
        {
            return name?.Replace("]", "]]");
        }

        /// <summary>
        /// {0} receives the bracket-escaped database name.
        /// </summary>
        static string m_clearContent = "ALTER DATABASE [{0}] SET QUERY_STORE  CLEAR";
        public async Task ClearContentAsync(DbConnectionViewModel dbConnection, QueryStorePropertiesViewModel model)
        {
            if (dbConnection.ServerType == ServerInstanceType.AzureSQLManagedInstance || dbConnection.SqlServerMainVersion >= 13)
            {
                using (SqlConnection connection = new SqlConnection(dbConnection.ConnectionString()))
                {
                    // One connection serves both the clear and the reread that follows.
                    await connection.OpenAsync();
                    var sqlText = string.Format(m_clearContent, QuoteName(dbConnection.DatabaseName));
                    using (SqlCommand command = new SqlCommand(sqlText, connection))
                    {
                        await command.ExecuteNonQueryAsync();
                        #region GET
                        // The reread wraps the connection it is given in its own using block and
                        // disposes it, so nothing may use this connection after this call returns.
                        await GetQueryStoreParametersAsync(dbConnection, model, connection);
                        #endregion
                    }
                }
            }
        }
        /// <summary>
        /// Takes no database name; the stored procedure acts on the database the connection string
        /// points at.
        /// </summary>
        static string m_flushData = "EXEC sp_query_store_flush_db";
        public async Task FlushDataAsync(DbConnectionViewModel dbConnection, QueryStorePropertiesViewModel model)
        {
            if (dbConnection.ServerType == ServerInstanceType.AzureSQLManagedInstance || dbConnection.SqlServerMainVersion >= 13)
            {
                using (SqlConnection connection = new SqlConnection(dbConnection.ConnectionString()))
                {
                    await connection.OpenAsync();
                    using (SqlCommand command = new SqlCommand(m_flushData, connection))
                    {
                        await command.ExecuteNonQueryAsync();
                        #region GET
                        // Reuses the open connection to reload the settings after the flush, and
                        // the same disposal rule applies as in ClearContentAsync.
                        await GetQueryStoreParametersAsync(dbConnection, model, connection);
                        #endregion
                    }
                }
            }
        }
        /// <summary>
        /// Fills the model from sys.database_query_store_options. When sqlConnection is given it is
        /// used and then disposed here; otherwise a new connection is made from the view model.
        /// </summary>
        public async Task GetQueryStoreParametersAsync(DbConnectionViewModel dbConnection, QueryStorePropertiesViewModel model, SqlConnection sqlConnection = null)
        {
            if (dbConnection.ServerType == ServerInstanceType.AzureSQLManagedInstance || dbConnection.SqlServerMainVersion >= 13)
            {
                using (SqlConnection connection = sqlConnection ?? new SqlConnection(dbConnection.ConnectionString()))
                {
                    // A connection passed in by a caller is already open, so it is only opened
                    // when this method created it.
                    if (connection.State != ConnectionState.Open)
                        await connection.OpenAsync();
                    using (SqlCommand command = new SqlCommand(m_getQueryStoreParameters, connection))
                    {
                        using (SqlDataReader reader = await command.ExecuteReaderAsync())
                        {
                            // Reads just the first row; the result of ReadAsync is not checked
                            // before the columns are read.
                            await reader.ReadAsync();
                            // This value is later used as an index into OperationModes, and 0
                            // sends SetQueryStoreParametersAsync down the disable path.
                            model.DesiredState = Convert.ToInt32(reader[0]);
                            model.StaleTreshold = Convert.ToInt32(reader[1]);
                            // The server stores seconds and the model keeps minutes; integer
                            // division truncates, so 900 becomes 15 and 90 becomes 1.
                            // SetQueryStoreParametersAsync multiplies by 60 to go back.
                            model.DataFlushInterval = Convert.ToInt32(reader[2]) / 60;
                            model.MaxDiskSize = Convert.ToInt32(reader[3]);
                            // Used later as an index into CleanupModes, which has two entries.
                            model.SizeBasedMode = Convert.ToInt32(reader[5]);
                            model.MaxPlansPerQuery = Convert.ToInt32(reader[7]);
                            var captureMode = Convert.ToInt32(reader[6]);
                            // Any value above 2 becomes 0, so the value can always index the
                            // three-entry QueryCaptureModes table; for example 3 becomes 0, which
                            // writes back as "NONE".
                            model.CaptureMode = captureMode > 2 ? 0 : captureMode;
                            int statisticsCollectionInterval = 0;
                            // Turns the interval length in minutes into its position in the
                            // IntervalLength table; for example 60 gives 5, and IntervalLength[5]
                            // is "60". A value with no matching case leaves 0, which writes back
                            // as "1".
                            switch (Convert.ToInt32(reader[4]))
                            {
                                case 1:
                                    {
                                        statisticsCollectionInterval = 0;
                                        break;
                                    }
                                case 5:
                                    {
                                        statisticsCollectionInterval = 1;
                                        break;
                                    }
                                case 10:
                                    {
                                        statisticsCollectionInterval = 2;
                                        break;
                                    }
                                case 15:
                                    {
                                        statisticsCollectionInterval = 3;
                                        break;
                                    }
                                case 30:
                                    {
                                        statisticsCollectionInterval = 4;
                                        break;
                                    }
                                case 60:
                                    {
                                        statisticsCollectionInterval = 5;
                                        break;
                                    }
                                case 1440:
                                    {
                                        statisticsCollectionInterval = 6;
                                        break;
                                    }
                            }
                            model.StatisticsCollectionInterval = statisticsCollectionInterval;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// {0} takes the row limit. GetStoredQueriesAsync reads the columns by ordinal 0 to 25 in
        /// this exact order, and the caller appends ORDER BY after the final join. The LEFT JOINs
        /// keep queries that have no plan or runtime statistics, and for those rows the joined
        /// columns come back as NULL.
        /// </summary>
        static string m_selectQueryStore = @"SELECT TOP {0}
query_store_query_text.query_sql_text,
query_store_plan.query_plan,
query_store_runtime_stats.first_execution_time,
query_store_runtime_stats.last_execution_time,
query_store_runtime_stats.count_executions AS execution_count,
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
query_store_plan.avg_compile_duration,
OBJECT_NAME(query_store_query.object_id) as 'object_name'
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
        /// Returns up to topRecords rows sorted in descending order by the selected category's
        /// field, using a new connection each time.
        /// </summary>
        public async Task<List<QueryStore>> GetStoredQueriesAsync(DbConnectionViewModel dbConnectionViewModel, QueryStoreCategory selectedCategory, int topRecords)
        {
            StringBuilder queryString = new StringBuilder();
            // A positive limit is used as is, so 50 gives SELECT TOP 50; zero or a negative number
            // gives TOP 100 PERCENT, which returns every row.
            queryString.AppendFormat(m_selectQueryStore, topRecords > 0 ? topRecords.ToString() : "100 PERCENT ");
            // The field name is placed into the SQL text without escaping or parameters, so it
            // must be a valid column name or alias for this select.
            queryString.AppendFormat(" ORDER BY {0} DESC", selectedCategory.FieldName);
            List<QueryStore> toReturn = new List<QueryStore>();
            using (SqlConnection connection = new SqlConnection(dbConnectionViewModel.ConnectionString()))
            {
                await connection.OpenAsync();
                using (SqlCommand command = new SqlCommand(queryString.ToString(), connection))
                {
                    using (SqlDataReader reader = await command.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            // Each column is checked for DBNull before it is cast. The casts unbox
                            // the value, so each SQL column type must match its target exactly,
                            // for example bigint to long and float to double; a mismatch throws
                            // InvalidCastException.
                            toReturn.Add(new QueryStore
                            {
                                query_sql_text = reader.IsDBNull(0) ? string.Empty : (string)reader.GetValue(0),
                                QueryPlan = reader.IsDBNull(1) ? string.Empty : (string)reader.GetValue(1),
                                first_execution_time = reader.IsDBNull(2) ? null : (DateTimeOffset?)reader.GetValue(2),
                                last_execution_time = reader.IsDBNull(3) ? null : (DateTimeOffset?)reader.GetValue(3),
                                count_executions = reader.IsDBNull(4) ? null : (long?)reader.GetValue(4),
                                avg_duration_microseconds = reader.IsDBNull(5) ? null : (double?)reader.GetValue(5),
                                last_duration_microseconds = reader.IsDBNull(6) ? null : (long?)reader.GetValue(6),
                                avg_cpu_time_microseconds = reader.IsDBNull(7) ? null : (double?)reader.GetValue(7),
                                last_cpu_time_microseconds = reader.IsDBNull(8) ? null : (long?)reader.GetValue(8),
                                avg_logical_io_reads = reader.IsDBNull(9) ? null : (double?)reader.GetValue(9),
                                last_logical_io_reads = reader.IsDBNull(10) ? null : (long?)reader.GetValue(10),
                                avg_query_max_used_memory_8k_pages = reader.IsDBNull(11) ? null : (double?)reader.GetValue(11),
                                last_query_max_used_memory_8k_pages = reader.IsDBNull(12) ? null : (long?)reader.GetValue(12),
                                avg_rowcount = reader.IsDBNull(13) ? null : (double?)reader.GetValue(13),
                                last_rowcount = reader.IsDBNull(14) ? null : (long?)reader.GetValue(14),
                                interval_start_time = reader.IsDBNull(15) ? null : (DateTimeOffset?)reader.GetValue(15),
                                interval_end_time = reader.IsDBNull(16) ? null : (DateTimeOffset?)reader.GetValue(16),
                                query_id = reader.IsDBNull(17) ? null : (long?)reader.GetValue(17),
                                query_text_id = reader.IsDBNull(18) ? null : (long?)reader.GetValue(18),
                                plan_id = reader.IsDBNull(19) ? null : (long?)reader.GetValue(19),
                                is_forced_plan = reader.IsDBNull(20) ? null : reader.GetValue(20),
                                avg_logical_io_writes = reader.IsDBNull(21) ? null : (double?)reader.GetValue(21),
                                avg_physical_io_reads = reader.IsDBNull(22) ? null : (double?)reader.GetValue(22),
                                avg_query_max_used_memory = reader.IsDBNull(23) ? null : (double?)reader.GetValue(23),
                                avg_compile_duration = reader.IsDBNull(24) ? null : (double?)reader.GetValue(24),
                                object_name = reader.IsDBNull(25) ? null : reader.GetValue(25)
                            });
                        }
                    }
                }
            }
            // The list is empty when the query returns no rows.
            return toReturn;
        }

        /// <summary>
        /// Installing is not possible through this provider; it only shows a warning and returns a
        /// task that is already complete.
        /// </summary>
        public Task InstallQueryStoreAsync(DbConnectionViewModel dbConnection)
        {
            DialogInvocationHelper.Instance.ShowWarningMessage($"Query store installation available only for SQL server versions 2008-2014", true);
            return Task.FromResult(0);
        }

        /// <summary>
        /// Unlike the other gated methods, this one checks only the version number, not the Managed
        /// Instance server type. It returns false below version 13 or when no database has that
        /// name.
        /// </summary>
        public async Task<bool> IsQueryStoreEnabledAsync(DbConnectionViewModel dbConnectionViewModel, string dbName)
        {
            bool isEnabled = false;
            if (dbConnectionViewModel.SqlServerMainVersion >= 13)
            {
                using (SqlConnection connection = new SqlConnection(dbConnectionViewModel.ConnectionString()))
                {
                    await connection.OpenAsync();
                    using (SqlCommand command = new SqlCommand("select is_query_store_on from  sys.databases WHERE name = @dbName", connection))
                    {
                        // The name is sent as a parameter here because it is compared as a value,
                        // not used as an identifier as in the ALTER statements.
                        command.Parameters.Add(new SqlParameter("dbName", dbName));
                        using (SqlDataReader reader = await command.ExecuteReaderAsync())
                        {
                            if (await reader.ReadAsync())
                            {
                                isEnabled = reader.GetBoolean(0);
                            }
                        }
                    }
                }
            }
            return isEnabled;
        }

        /// <summary>
        /// Always reports true; there is no install step for servers this provider supports.
        /// </summary>
        public async Task<bool> IsQueryStoreInstalledAsync(DbConnectionViewModel dbConnection)
        {
            return await Task.FromResult(true);
        }

        #endregion GET
        /// <summary>
        /// Both statements run as one batch: the first clears the stored data, then the second sets
        /// read-write mode. {0} is filled in twice with the same escaped name.
        /// </summary>
        static string m_restartQueryStore =
@"ALTER DATABASE [{0}] SET QUERY_STORE  CLEAR;
ALTER DATABASE [{0}] SET QUERY_STORE(OPERATION_MODE = READ_WRITE)";
        /// <summary>
        /// Has no version check, unlike ClearContentAsync. The reread disposes this same
        /// connection, as described for ClearContentAsync.
        /// </summary>
        public async Task RestartQueryStoreAsync(DbConnectionViewModel dbConnection, QueryStorePropertiesViewModel model)
        {
            using (SqlConnection connection = new SqlConnection(dbConnection.ConnectionString()))
            {
                await connection.OpenAsync();
                var sqlText = string.Format(m_restartQueryStore, QuoteName(dbConnection.DatabaseName));
                using (SqlCommand command = new SqlCommand(sqlText, connection))
                {
                    await command.ExecuteNonQueryAsync();
                    #region GET
                    await GetQueryStoreParametersAsync(dbConnection, model, connection);
                    #endregion
                }
            }
        }
        /// <summary>
        /// Indexed by model.DesiredState. Index 0 is never written through
        /// SetupQueryStoreParameters, because a state of 0 takes the disable path.
        /// </summary>
        static readonly string[] OperationModes = new string[]
        {
            "OFF",
            "READ_ONLY",
            "READ_WRITE"
        };
        /// <summary>
        /// Indexed by model.StatisticsCollectionInterval. The order must match the switch in
        /// GetQueryStoreParametersAsync, which maps minutes back to these positions.
        /// </summary>
        static readonly string[] IntervalLength = new string[]
        {
            "1",//1 min
            "5",//5 mins
            "10",//10 mins
            "15",//15 mins
            "30",//30 mins
            "60",//1 hour
            "1440"//1 day
        };
        /// <summary>
        /// Indexed by model.SizeBasedMode, so only 0 and 1 are valid values.
        /// </summary>
        static readonly string[] CleanupModes = new string[] { "OFF", "AUTO" };

        /// <summary>
        /// Indexed by model.CaptureMode, which the read path limits to the range 0 to 2.
        /// </summary>
        static readonly string[] QueryCaptureModes = new string[]
        {
            "NONE",
            "ALL",
            "AUTO"
        };
        /// <summary>
        /// Fixed values used when isDefault is true; only the database name is filled in.
        /// </summary>
        static readonly string SetupDefaultQueryStoreParameters =
@"ALTER DATABASE [{0}] SET QUERY_STORE(OPERATION_MODE = READ_WRITE, MAX_PLANS_PER_QUERY=200, MAX_STORAGE_SIZE_MB = 100, DATA_FLUSH_INTERVAL_SECONDS = 900, QUERY_CAPTURE_MODE = ALL, INTERVAL_LENGTH_MINUTES = 60, SIZE_BASED_CLEANUP_MODE = AUTO, CLEANUP_POLICY = (STALE_QUERY_THRESHOLD_DAYS = 30))";
        /// <summary>
        /// Placeholders {1} to {8} follow the order of the string.Format arguments in
        /// SetQueryStoreParametersAsync. Only {0} is escaped; the other values come from numbers or
        /// the lookup tables.
        /// </summary>
        static readonly string SetupQueryStoreParameters =
@"ALTER DATABASE [{0}] SET QUERY_STORE (  OPERATION_MODE = {1}," +
@"CLEANUP_POLICY = (STALE_QUERY_THRESHOLD_DAYS = {2}), DATA_FLUSH_INTERVAL_SECONDS = {3}, " +
@" MAX_STORAGE_SIZE_MB = {4}, " +
@" INTERVAL_LENGTH_MINUTES = {5}," +
@"SIZE_BASED_CLEANUP_MODE = {6}, " +
@" QUERY_CAPTURE_MODE = {7}, " +
@" MAX_PLANS_PER_QUERY = {8})";

        /// <summary>
        /// Switches Query Store ON or OFF with no version check. It does not reread the settings;
        /// SetQueryStoreParametersAsync does that after calling it.
        /// </summary>
        public async Task SetQueryStoreEnabledAsync(DbConnectionViewModel dbConnectionViewModel, string dbName, bool value)
        {
            using (SqlConnection connection = new SqlConnection(dbConnectionViewModel.ConnectionString()))
            {
                await connection.OpenAsync();
                using (SqlCommand command = new SqlCommand(string.Format(@"ALTER DATABASE [{0}] SET QUERY_STORE = {1}", QuoteName(dbName), value ? "ON" : "OFF"), connection))
                {
                    await command.ExecuteNonQueryAsync();
                }
            }
        }

        /// <summary>
        /// Writes either the fixed defaults or the model's values, or turns Query Store off, then
        /// reloads the model so it matches the server.
        /// </summary>
        public async Task SetQueryStoreParametersAsync(DbConnectionViewModel dbConnection, QueryStorePropertiesViewModel model, bool isDefault)
        {
            if (dbConnection.ServerType == ServerInstanceType.AzureSQLManagedInstance || dbConnection.SqlServerMainVersion >= 13)
            {
                // A desired state of 0 turns Query Store off instead of sending the full parameter
                // set.
                if (model.DesiredState == 0)
                {
                    await SetQueryStoreEnabledAsync(dbConnection, dbConnection.DatabaseName, false);
                }
                else
                {
                    using (SqlConnection connection = new SqlConnection(dbConnection.ConnectionString()))
                    {
                        await connection.OpenAsync();
                        // Converts the model's index values back to SQL text. DataFlushInterval *
                        // 60 turns minutes into seconds, so 15 becomes 900. An index outside a
                        // table's range throws IndexOutOfRangeException before any SQL runs.
                        var sqlText = isDefault ? string.Format(SetupDefaultQueryStoreParameters, QuoteName(dbConnection.DatabaseName)) :
                            string.Format(
                                    SetupQueryStoreParameters,
                                    QuoteName(dbConnection.DatabaseName),
                                    OperationModes[model.DesiredState],
                                    model.StaleTreshold,
                                    model.DataFlushInterval * 60,
                                    model.MaxDiskSize,
                                    IntervalLength[model.StatisticsCollectionInterval],
                                    CleanupModes[model.SizeBasedMode],
                                    QueryCaptureModes[model.CaptureMode],
                                    model.MaxPlansPerQuery);
                        using (SqlCommand command = new SqlCommand(sqlText, connection))
                        {
                            await command.ExecuteNonQueryAsync();
                        }
                    }
                }
                #region GET
                // Runs after both branches and passes no connection, so the reread opens its own
                // connection.
                await GetQueryStoreParametersAsync(dbConnection, model);
                #endregion
            }
        }


        /// <summary>
        /// Behaves the same as InstallQueryStoreAsync: it shows the same warning and changes
        /// nothing on the server.
        /// </summary>
        public Task UninstallQueryStoreAsync(DbConnectionViewModel dbConnection)
        {
            DialogInvocationHelper.Instance.ShowWarningMessage($"Query store installation available only for SQL server versions 2008-2014", true);
            return Task.FromResult(0);
        }
    }
}
