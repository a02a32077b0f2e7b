namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_os_dispatcher_pools] table
    /// </summary>
    public static class SysDmOsDispatcherPoolsTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_dispatcher_pools]";
        /// <summary>
        /// Negative system object id. Its TYPE is "V". Because it is a const, a change needs
        /// dependent assemblies rebuilt.
        /// </summary>
        public const int ID = -999657598;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_os_dispatcher_pools";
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
        /// Eight 1-based consecutive columns. TYPE_COLUMN_ID and NAME_COLUMN_ID refer to columns of
        /// the view, not to the class-level TYPE and NAME constants.
        /// </summary>
        public const int DISPATCHER_POOL_ADDRESS_COLUMN_ID = 1;
        public const int TYPE_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int DISPATCHER_COUNT_COLUMN_ID = 4;
        public const int DISPATCHER_IDEAL_COUNT_COLUMN_ID = 5;
        public const int DISPATCHER_TIMEOUT_MS_COLUMN_ID = 6;
        public const int DISPATCHER_WAITING_COUNT_COLUMN_ID = 7;
        public const int QUEUE_LENGTH_COLUMN_ID = 8;
    }
}
