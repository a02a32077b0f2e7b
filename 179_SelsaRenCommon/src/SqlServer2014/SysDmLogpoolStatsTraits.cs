namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_logpool_stats] table
    /// </summary>
    public static class SysDmLogpoolStatsTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logpool_stats]";
        /// <summary>
        /// Negative system object id. Its TYPE is "V", a view. Because it is a const, it is inlined
        /// at compile time.
        /// </summary>
        public const int ID = -64117504;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_logpool_stats";
        /// <summary>
        /// Object type
        /// </summary>
        public const string TYPE = "V";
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
        /// Ten 1-based columns. There is no DATABASE_ID column, so rows from this view cannot be
        /// joined per database by column position.
        /// </summary>
        public const int HASH_HIT_TOTAL_SEARCH_LENGTH_COLUMN_ID = 1;
        public const int HASH_MISS_TOTAL_SEARCH_LENGTH_COLUMN_ID = 2;
        public const int HASH_HITS_COLUMN_ID = 3;
        public const int HASH_MISSES_COLUMN_ID = 4;
        public const int HASH_BUCKET_COUNT_COLUMN_ID = 5;
        /// <summary>
        /// MEM_STATUS_STAMP at 6 comes directly before MEM_STATUS at 7. In dm_logpoolmgr_stats the
        /// same pair sits at 8 and 14.
        /// </summary>
        public const int MEM_STATUS_STAMP_COLUMN_ID = 6;
        public const int MEM_STATUS_COLUMN_ID = 7;
        public const int LOGPOOLMGR_COUNT_COLUMN_ID = 8;
        public const int TOTAL_PAGES_COLUMN_ID = 9;
        public const int PRIVATE_PAGES_COLUMN_ID = 10;
    }
}
