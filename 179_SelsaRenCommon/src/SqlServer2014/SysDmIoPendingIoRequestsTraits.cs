namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_io_pending_io_requests] table
    /// </summary>
    public static class SysDmIoPendingIoRequestsTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_io_pending_io_requests]";
        /// <summary>
        /// Negative system object id. Because it is a const, its value is copied into callers at
        /// compile time.
        /// </summary>
        public const int ID = -480947380;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_io_pending_io_requests";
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
        /// Ten 1-based consecutive columns. Several of them hold addresses or handles rather than
        /// counts, so code reading them must not treat these ids as numeric measures.
        /// </summary>
        public const int IO_COMPLETION_REQUEST_ADDRESS_COLUMN_ID = 1;
        public const int IO_TYPE_COLUMN_ID = 2;
        /// <summary>
        /// The ticks column at 3 comes before the pending flag at 4, so these two cannot be located
        /// by name order.
        /// </summary>
        public const int IO_PENDING_MS_TICKS_COLUMN_ID = 3;
        public const int IO_PENDING_COLUMN_ID = 4;
        public const int IO_COMPLETION_ROUTINE_ADDRESS_COLUMN_ID = 5;
        public const int IO_USER_DATA_ADDRESS_COLUMN_ID = 6;
        public const int SCHEDULER_ADDRESS_COLUMN_ID = 7;
        public const int IO_HANDLE_COLUMN_ID = 8;
        public const int IO_OFFSET_COLUMN_ID = 9;
        public const int IO_HANDLE_PATH_COLUMN_ID = 10;
    }
}
