namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_logpool_sharedcachebuffers] table
    /// </summary>
    public static class SysDmLogpoolSharedcachebuffersTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logpool_sharedcachebuffers]";
        /// <summary>
        /// Negative system object id. Its TYPE is "IF", so it is invoked as a function with
        /// arguments. Because it is a const, callers must be rebuilt after a change.
        /// </summary>
        public const int ID = -321212601;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_logpool_sharedcachebuffers";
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
        /// Seventeen 1-based consecutive columns. The zero-based reader index is the id minus one;
        /// for example WEIGHT at 17 is read at index 16.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        public const int LOG_BLOCK_ID_COLUMN_ID = 3;
        public const int CACHE_BUFFER_COLUMN_ID = 4;
        public const int SIZE_COLUMN_ID = 5;
        public const int REF_COUNTER_COLUMN_ID = 6;
        public const int FUTURE_INTEREST_COLUMN_ID = 7;
        public const int IS_PUSHED_COLUMN_ID = 8;
        public const int DISK_READ_CONSUMER_ID_COLUMN_ID = 9;
        public const int IS_LOG_READ_AHEAD_COLUMN_ID = 10;
        /// <summary>
        /// The four IS_*_CONSUMED flags occupy the contiguous range 11 to 14. Their relative order
        /// must match the server's result set.
        /// </summary>
        public const int IS_TRAN_CONSUMED_COLUMN_ID = 11;
        public const int IS_HADRON_CONSUMED_COLUMN_ID = 12;
        public const int IS_REPLAY_CONSUMED_COLUMN_ID = 13;
        public const int IS_REPL_CONSUMED_COLUMN_ID = 14;
        public const int PERSISTENCE_STATUS_COLUMN_ID = 15;
        public const int ENTRY_SCAN_DIRECTION_COLUMN_ID = 16;
        public const int WEIGHT_COLUMN_ID = 17;
    }
}
