namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_os_cluster_nodes] table
    /// </summary>
    public static class SysDmOsClusterNodesTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_cluster_nodes]";
        /// <summary>
        /// Negative system object id. Its TYPE is "V". Because it is a const, it is inlined at
        /// compile time.
        /// </summary>
        public const int ID = -39192848;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_os_cluster_nodes";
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
        /// Four 1-based columns. NODENAME has no underscore, and the status description follows its
        /// code at 2 and 3.
        /// </summary>
        public const int NODENAME_COLUMN_ID = 1;
        public const int STATUS_COLUMN_ID = 2;
        public const int STATUS_DESCRIPTION_COLUMN_ID = 3;
        public const int IS_CURRENT_OWNER_COLUMN_ID = 4;
    }
}
