namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_logpool_hashentries] table
    /// </summary>
    public static class SysDmLogpoolHashentriesTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logpool_hashentries]";
        /// <summary>
        /// Negative system object id. Its TYPE is "V", so this is a view and can be selected from
        /// directly. Because it is a const, it is inlined into callers.
        /// </summary>
        public const int ID = -811139055;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_logpool_hashentries";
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
        /// Five 1-based columns. BUCKET_NO comes first, which shifts DATABASE_ID to 2 here, whereas
        /// most log views place DATABASE_ID at 1.
        /// </summary>
        public const int BUCKET_NO_COLUMN_ID = 1;
        public const int DATABASE_ID_COLUMN_ID = 2;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 3;
        public const int LOG_BLOCK_ID_COLUMN_ID = 4;
        public const int CACHE_BUFFER_COLUMN_ID = 5;
    }
}
