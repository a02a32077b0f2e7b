namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_logpoolmgr_freepools] table
    /// </summary>
    public static class SysDmLogpoolmgrFreepoolsTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logpoolmgr_freepools]";
        /// <summary>
        /// Negative system object id. Its TYPE is "IF", so it is called as a function. Because it
        /// is a const, callers hold a compiled copy of the value.
        /// </summary>
        public const int ID = -607142222;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_logpoolmgr_freepools";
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
        /// Seven 1-based consecutive columns. The zero-based reader index is the id minus one; for
        /// example COLD_COUNT at 7 is read at index 6.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        public const int BUFFER_SIZE_COLUMN_ID = 3;
        public const int OCCURRENCES_COLUMN_ID = 4;
        public const int FREQUENT_COLUMN_ID = 5;
        public const int WARM_COUNT_COLUMN_ID = 6;
        public const int COLD_COUNT_COLUMN_ID = 7;
    }
}
