namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_logconsumer_privatecachebuffers] table
    /// </summary>
    public static class SysDmLogconsumerPrivatecachebuffersTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logconsumer_privatecachebuffers]";
        /// <summary>
        /// Negative system object id. Its TYPE is "IF", so it is called as a function. Because it
        /// is a const, callers need a rebuild to pick up a change.
        /// </summary>
        public const int ID = -130429575;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_logconsumer_privatecachebuffers";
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
        /// Thirteen 1-based columns in result order. The ids do not line up with the sibling log
        /// views beyond the first three; for example REF_COUNTER is 8 here and 7 in
        /// cachebufferrefs.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        public const int CONSUMER_ID_COLUMN_ID = 3;
        public const int CACHE_BUFFER_COLUMN_ID = 4;
        public const int SIZE_COLUMN_ID = 5;
        public const int START_LOG_BLOCK_ID_COLUMN_ID = 6;
        public const int LAST_LOG_BLOCK_ID_COLUMN_ID = 7;
        public const int REF_COUNTER_COLUMN_ID = 8;
        public const int IS_LOG_READ_AHEAD_COLUMN_ID = 9;
        public const int PERSISTENCE_STATUS_COLUMN_ID = 10;
        public const int INCOMPLETE_COLUMN_ID = 11;
        public const int FUTURE_INTEREST_COLUMN_ID = 12;
        public const int IS_EMERGENT_MEM_COLUMN_ID = 13;
    }
}
