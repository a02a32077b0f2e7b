/*
 * Records fixed metadata for [sys].[query_store_query]: the bracketed full name, its schema and
 * short name, a negative ID, the type code "V", four category flags that are all false, and the
 * positions of thirty columns. The positions are 1-based, contiguous and in declaration order, so
 * the highest, 30, is also the column count.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysQueryStoreQueryTraits
    {
        public const string FULL_NAME = "[sys].[query_store_query]";
        public const int ID = -538;
        public const string SCHEMA = "sys";
        public const string NAME = "query_store_query";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// QUERY_ID is at 1 here but at 2 in SysQueryStorePlanTraits; a position belongs only to
        /// the view whose class declares it.
        /// </summary>
        public const int QUERY_ID_COLUMN_ID = 1;
        public const int QUERY_TEXT_ID_COLUMN_ID = 2;
        public const int CONTEXT_SETTINGS_ID_COLUMN_ID = 3;
        public const int OBJECT_ID_COLUMN_ID = 4;
        public const int BATCH_SQL_HANDLE_COLUMN_ID = 5;
        public const int QUERY_HASH_COLUMN_ID = 6;
        public const int IS_INTERNAL_QUERY_COLUMN_ID = 7;
        public const int QUERY_PARAMETERIZATION_TYPE_COLUMN_ID = 8;
        public const int QUERY_PARAMETERIZATION_TYPE_DESC_COLUMN_ID = 9;
        /// <summary>
        /// Positions 10 to 29 hold the timing, duration, CPU and memory columns, mostly as avg then
        /// last pairs; for example, AVG_BIND_DURATION is 19 and LAST_BIND_DURATION is 20.
        /// </summary>
        public const int INITIAL_COMPILE_START_TIME_COLUMN_ID = 10;
        public const int LAST_COMPILE_START_TIME_COLUMN_ID = 11;
        public const int LAST_EXECUTION_TIME_COLUMN_ID = 12;
        public const int LAST_COMPILE_BATCH_SQL_HANDLE_COLUMN_ID = 13;
        public const int LAST_COMPILE_BATCH_OFFSET_START_COLUMN_ID = 14;
        public const int LAST_COMPILE_BATCH_OFFSET_END_COLUMN_ID = 15;
        public const int COUNT_COMPILES_COLUMN_ID = 16;
        public const int AVG_COMPILE_DURATION_COLUMN_ID = 17;
        public const int LAST_COMPILE_DURATION_COLUMN_ID = 18;
        public const int AVG_BIND_DURATION_COLUMN_ID = 19;
        public const int LAST_BIND_DURATION_COLUMN_ID = 20;
        public const int AVG_BIND_CPU_TIME_COLUMN_ID = 21;
        public const int LAST_BIND_CPU_TIME_COLUMN_ID = 22;
        public const int AVG_OPTIMIZE_DURATION_COLUMN_ID = 23;
        public const int LAST_OPTIMIZE_DURATION_COLUMN_ID = 24;
        public const int AVG_OPTIMIZE_CPU_TIME_COLUMN_ID = 25;
        public const int LAST_OPTIMIZE_CPU_TIME_COLUMN_ID = 26;
        public const int AVG_COMPILE_MEMORY_KB_COLUMN_ID = 27;
        public const int LAST_COMPILE_MEMORY_KB_COLUMN_ID = 28;
        public const int MAX_COMPILE_MEMORY_KB_COLUMN_ID = 29;
        public const int IS_CLOUDDB_INTERNAL_QUERY_COLUMN_ID = 30;
    }
}
