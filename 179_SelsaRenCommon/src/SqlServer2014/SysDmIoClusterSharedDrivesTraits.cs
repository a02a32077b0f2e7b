namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_io_cluster_shared_drives] table
    /// </summary>
    public static class SysDmIoClusterSharedDrivesTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_io_cluster_shared_drives]";
        /// <summary>
        /// Negative system object id. Because it is a const, it is inlined into referencing
        /// assemblies.
        /// </summary>
        public const int ID = -112737190;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_io_cluster_shared_drives";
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
        /// This view has a single column, so its only valid id is 1, which is zero-based reader
        /// index 0. The name is written without an underscore, exactly as the view names it.
        /// </summary>
        public const int DRIVENAME_COLUMN_ID = 1;
    }
}
