namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_logconsumer_cachebufferrefs] table
    /// </summary>
    public static class SysDmLogconsumerCachebufferrefsTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logconsumer_cachebufferrefs]";
        /// <summary>
        /// Negative system object id. Its TYPE is "IF", a function, so it must be invoked with
        /// arguments. Because it is a const, it is inlined into callers.
        /// </summary>
        public const int ID = -809353602;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_logconsumer_cachebufferrefs";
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
        /// Eight 1-based consecutive columns. The first three ids match
        /// dm_logconsumer_privatecachebuffers, but CACHE_BUFFER differs: it is 8 here and 4 there.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        public const int CONSUMER_ID_COLUMN_ID = 3;
        public const int START_LOG_BLOCK_ID_COLUMN_ID = 4;
        public const int LAST_LOG_BLOCK_ID_COLUMN_ID = 5;
        public const int SHARED_COLUMN_ID = 6;
        public const int REF_COUNTER_COLUMN_ID = 7;
        public const int CACHE_BUFFER_COLUMN_ID = 8;
    }
}
