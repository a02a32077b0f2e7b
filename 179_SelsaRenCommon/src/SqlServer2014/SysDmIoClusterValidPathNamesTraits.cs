namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_io_cluster_valid_path_names] table
    /// </summary>
    public static class SysDmIoClusterValidPathNamesTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_io_cluster_valid_path_names]";
        /// <summary>
        /// Negative system object id. Because it is a const, callers must be rebuilt for a change
        /// to take effect.
        /// </summary>
        public const int ID = -1000261946;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_io_cluster_valid_path_names";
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
        /// Three 1-based columns in result order. The zero-based reader index is the id minus one;
        /// for example IS_CLUSTER_SHARED_VOLUME at 3 is read at index 2.
        /// </summary>
        public const int PATH_NAME_COLUMN_ID = 1;
        public const int CLUSTER_OWNER_NODE_COLUMN_ID = 2;
        public const int IS_CLUSTER_SHARED_VOLUME_COLUMN_ID = 3;
    }
}
