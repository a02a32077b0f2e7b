/*
 * Gives compile-time metadata for [sys].[query_store_runtime_stats]: the bracketed full name,
 * schema and short name, a negative ID, the type code "V", four category flags that are all false,
 * and 53 column positions. After eight identifying and timing columns, the rest come in blocks of
 * five per measure, each in the order avg, last, min, max, stdev.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysQueryStoreRuntimeStatsTraits
    {
        public const string FULL_NAME = "[sys].[query_store_runtime_stats]";
        public const int ID = -540;
        public const string SCHEMA = "sys";
        public const string NAME = "query_store_runtime_stats";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions 1 to 8 cover the row ID, PLAN_ID, RUNTIME_STATS_INTERVAL_ID, the execution
        /// type and its description, the first and last execution times, and the execution count.
        /// </summary>
        public const int RUNTIME_STATS_ID_COLUMN_ID = 1;
        public const int PLAN_ID_COLUMN_ID = 2;
        public const int RUNTIME_STATS_INTERVAL_ID_COLUMN_ID = 3;
        public const int EXECUTION_TYPE_COLUMN_ID = 4;
        public const int EXECUTION_TYPE_DESC_COLUMN_ID = 5;
        public const int FIRST_EXECUTION_TIME_COLUMN_ID = 6;
        public const int LAST_EXECUTION_TIME_COLUMN_ID = 7;
        public const int COUNT_EXECUTIONS_COLUMN_ID = 8;
        /// <summary>
        /// Each measure block starts at 9 + 5k, where k is the block index counting from 0; for
        /// example, DOP is block 6, so AVG_DOP is 9 + 30 = 39 and STDEV_DOP is 43.
        /// </summary>
        public const int AVG_DURATION_COLUMN_ID = 9;
        public const int LAST_DURATION_COLUMN_ID = 10;
        public const int MIN_DURATION_COLUMN_ID = 11;
        public const int MAX_DURATION_COLUMN_ID = 12;
        public const int STDEV_DURATION_COLUMN_ID = 13;
        public const int AVG_CPU_TIME_COLUMN_ID = 14;
        public const int LAST_CPU_TIME_COLUMN_ID = 15;
        public const int MIN_CPU_TIME_COLUMN_ID = 16;
        public const int MAX_CPU_TIME_COLUMN_ID = 17;
        public const int STDEV_CPU_TIME_COLUMN_ID = 18;
        public const int AVG_LOGICAL_IO_READS_COLUMN_ID = 19;
        public const int LAST_LOGICAL_IO_READS_COLUMN_ID = 20;
        public const int MIN_LOGICAL_IO_READS_COLUMN_ID = 21;
        public const int MAX_LOGICAL_IO_READS_COLUMN_ID = 22;
        public const int STDEV_LOGICAL_IO_READS_COLUMN_ID = 23;
        public const int AVG_LOGICAL_IO_WRITES_COLUMN_ID = 24;
        public const int LAST_LOGICAL_IO_WRITES_COLUMN_ID = 25;
        public const int MIN_LOGICAL_IO_WRITES_COLUMN_ID = 26;
        public const int MAX_LOGICAL_IO_WRITES_COLUMN_ID = 27;
        public const int STDEV_LOGICAL_IO_WRITES_COLUMN_ID = 28;
        /// <summary>
        /// Inserting a new block before this one would move every later position up by five, so all
        /// the constants after it would need renumbering.
        /// </summary>
        public const int AVG_PHYSICAL_IO_READS_COLUMN_ID = 29;
        public const int LAST_PHYSICAL_IO_READS_COLUMN_ID = 30;
        public const int MIN_PHYSICAL_IO_READS_COLUMN_ID = 31;
        public const int MAX_PHYSICAL_IO_READS_COLUMN_ID = 32;
        public const int STDEV_PHYSICAL_IO_READS_COLUMN_ID = 33;
        public const int AVG_CLR_TIME_COLUMN_ID = 34;
        public const int LAST_CLR_TIME_COLUMN_ID = 35;
        public const int MIN_CLR_TIME_COLUMN_ID = 36;
        public const int MAX_CLR_TIME_COLUMN_ID = 37;
        public const int STDEV_CLR_TIME_COLUMN_ID = 38;
        public const int AVG_DOP_COLUMN_ID = 39;
        public const int LAST_DOP_COLUMN_ID = 40;
        public const int MIN_DOP_COLUMN_ID = 41;
        public const int MAX_DOP_COLUMN_ID = 42;
        public const int STDEV_DOP_COLUMN_ID = 43;
        public const int AVG_QUERY_MAX_USED_MEMORY_COLUMN_ID = 44;
        public const int LAST_QUERY_MAX_USED_MEMORY_COLUMN_ID = 45;
        public const int MIN_QUERY_MAX_USED_MEMORY_COLUMN_ID = 46;
        public const int MAX_QUERY_MAX_USED_MEMORY_COLUMN_ID = 47;
        public const int STDEV_QUERY_MAX_USED_MEMORY_COLUMN_ID = 48;
        /// <summary>
        /// ROWCOUNT is the ninth block, k = 8, giving positions 49 to 53, so STDEV_ROWCOUNT at 53
        /// is both the last position and the column count.
        /// </summary>
        public const int AVG_ROWCOUNT_COLUMN_ID = 49;
        public const int LAST_ROWCOUNT_COLUMN_ID = 50;
        public const int MIN_ROWCOUNT_COLUMN_ID = 51;
        public const int MAX_ROWCOUNT_COLUMN_ID = 52;
        public const int STDEV_ROWCOUNT_COLUMN_ID = 53;
    }
}
