namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_logpoolmgr_respoolsize] table
    /// </summary>
    public static class SysDmLogpoolmgrRespoolsizeTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logpoolmgr_respoolsize]";
        /// <summary>
        /// Negative system object id. Its TYPE is "IF", so queries supply arguments. Because it is
        /// a const, changing it requires rebuilding callers.
        /// </summary>
        public const int ID = -343710968;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_logpoolmgr_respoolsize";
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
        /// Four 1-based columns. RESOURCE_POOL_ID is 3 here but 5 in dm_logpool_consumers, so ids
        /// cannot be shared between these classes.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        public const int RESOURCE_POOL_ID_COLUMN_ID = 3;
        public const int SIZE_COLUMN_ID = 4;
    }
}
