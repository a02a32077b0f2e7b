/*
 * Compile-time constants for the view [sys].[dm_exec_query_stats]: its bracketed name, object id,
 * schema, name, "V" type code, four false flags, and the 1-based positions of its 40 columns,
 * numbered 1 to 40 without gaps. Most of the positions belong to groups of four counters in TOTAL,
 * LAST, MIN, MAX order. The ids are not shared with the procedure and trigger stats classes, even
 * where a column name repeats.
 */
namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// SelsaRen2014 information about [sys].[dm_exec_query_stats]
    /// </summary>
    public static class SysDmExecQueryStatsTraits
    {
        #region Trait values

        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]", kept in step by hand.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_query_stats]";

        public const int ID = -411581074;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_exec_query_stats";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// SQL_HANDLE is position 1 here but 5 in the procedure and trigger stats classes, so ids
        /// must be taken from the class for the object being read.
        /// </summary>
        public const int SQL_HANDLE_COLUMN_ID = 1;

        public const int STATEMENT_START_OFFSET_COLUMN_ID = 2;

        public const int STATEMENT_END_OFFSET_COLUMN_ID = 3;

        public const int PLAN_GENERATION_NUM_COLUMN_ID = 4;

        public const int PLAN_HANDLE_COLUMN_ID = 5;

        public const int CREATION_TIME_COLUMN_ID = 6;

        public const int LAST_EXECUTION_TIME_COLUMN_ID = 7;

        public const int EXECUTION_COUNT_COLUMN_ID = 8;

        /// <summary>
        /// Four-id groups run as follows: worker time 9 to 12, physical reads 13 to 16, logical
        /// writes 17 to 20, logical reads 21 to 24, CLR time 25 to 28 and elapsed time 29 to 32.
        /// TOTAL_WORKER_TIME is 9 here against 10 in the procedure stats class.
        /// </summary>
        public const int TOTAL_WORKER_TIME_COLUMN_ID = 9;

        public const int LAST_WORKER_TIME_COLUMN_ID = 10;

        public const int MIN_WORKER_TIME_COLUMN_ID = 11;

        public const int MAX_WORKER_TIME_COLUMN_ID = 12;

        public const int TOTAL_PHYSICAL_READS_COLUMN_ID = 13;

        public const int LAST_PHYSICAL_READS_COLUMN_ID = 14;

        public const int MIN_PHYSICAL_READS_COLUMN_ID = 15;

        public const int MAX_PHYSICAL_READS_COLUMN_ID = 16;

        public const int TOTAL_LOGICAL_WRITES_COLUMN_ID = 17;

        public const int LAST_LOGICAL_WRITES_COLUMN_ID = 18;

        public const int MIN_LOGICAL_WRITES_COLUMN_ID = 19;

        public const int MAX_LOGICAL_WRITES_COLUMN_ID = 20;

        public const int TOTAL_LOGICAL_READS_COLUMN_ID = 21;

        public const int LAST_LOGICAL_READS_COLUMN_ID = 22;

        public const int MIN_LOGICAL_READS_COLUMN_ID = 23;

        public const int MAX_LOGICAL_READS_COLUMN_ID = 24;

        public const int TOTAL_CLR_TIME_COLUMN_ID = 25;

        public const int LAST_CLR_TIME_COLUMN_ID = 26;

        public const int MIN_CLR_TIME_COLUMN_ID = 27;

        public const int MAX_CLR_TIME_COLUMN_ID = 28;

        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 29;

        public const int LAST_ELAPSED_TIME_COLUMN_ID = 30;

        public const int MIN_ELAPSED_TIME_COLUMN_ID = 31;

        public const int MAX_ELAPSED_TIME_COLUMN_ID = 32;

        /// <summary>
        /// The two hash columns at 33 and 34 split the elapsed-time group from the rows group.
        /// </summary>
        public const int QUERY_HASH_COLUMN_ID = 33;

        public const int QUERY_PLAN_HASH_COLUMN_ID = 34;

        /// <summary>
        /// The rows group, TOTAL to MAX, takes 35 to 38.
        /// </summary>
        public const int TOTAL_ROWS_COLUMN_ID = 35;

        public const int LAST_ROWS_COLUMN_ID = 36;

        public const int MIN_ROWS_COLUMN_ID = 37;

        public const int MAX_ROWS_COLUMN_ID = 38;

        /// <summary>
        /// The statement handle and context id close the list at 39 and 40.
        /// </summary>
        public const int STATEMENT_SQL_HANDLE_COLUMN_ID = 39;

        public const int STATEMENT_CONTEXT_ID_COLUMN_ID = 40;
        #endregion
    }
}
