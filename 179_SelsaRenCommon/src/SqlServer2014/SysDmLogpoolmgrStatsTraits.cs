namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_logpoolmgr_stats] table
    /// </summary>
    public static class SysDmLogpoolmgrStatsTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logpoolmgr_stats]";
        /// <summary>
        /// Negative system object id. Its TYPE is "IF", a function. Because it is a const, its
        /// value is baked into callers.
        /// </summary>
        public const int ID = -1011001471;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_logpoolmgr_stats";
        /// <summary>
        /// Object type
        /// </summary>
        public const string TYPE = "IF";
        /// <summary>
        /// Is system table
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is SQL table
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// Is fake table
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// Is table valued function
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Twenty-one 1-based consecutive columns. The zero-based reader index is the id minus one;
        /// for example LOGPOOLMGR_REF_COUNTER at 21 is read at index 20.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        public const int LOG_CONSUMER_ID_SEED_COLUMN_ID = 3;
        public const int LOG_CONSUMER_COUNT_COLUMN_ID = 4;
        public const int NEW_LOG_INTERESTING_COLUMN_ID = 5;
        public const int LOG_CONSUMPTION_DEACTIVATED_COLUMN_ID = 6;
        public const int PUSH_ENABLED_COLUMN_ID = 7;
        /// <summary>
        /// MEM_STATUS_STAMP at 8 and MEM_STATUS at 14 are not adjacent here, unlike in
        /// dm_logpool_stats.
        /// </summary>
        public const int MEM_STATUS_STAMP_COLUMN_ID = 8;
        public const int TOTAL_REQUESTS_COLUMN_ID = 9;
        public const int TOTAL_CACHE_MISSES_COLUMN_ID = 10;
        public const int TOTAL_DISK_READS_COLUMN_ID = 11;
        public const int LOW_WEIGHT_CACHE_BUFFER_COUNT_COLUMN_ID = 12;
        public const int HIGH_WEIGHT_CACHE_BUFFER_COUNT_COLUMN_ID = 13;
        public const int MEM_STATUS_COLUMN_ID = 14;
        public const int SHARED_POOL_SIZE_COLUMN_ID = 15;
        public const int FREQUENCY_CHECK_TICKS_COLUMN_ID = 16;
        public const int WARM_COLD_CHECK_TICKS_COLUMN_ID = 17;
        public const int TRUNCATE_POINT_COLUMN_ID = 18;
        public const int ACTIVE_LOG_SIZE_COLUMN_ID = 19;
        public const int LOGPOOLMGR_DELETING_COLUMN_ID = 20;
        public const int LOGPOOLMGR_REF_COUNTER_COLUMN_ID = 21;
    }
}
