namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_os_cluster_properties] table
    /// </summary>
    public static class SysDmOsClusterPropertiesTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_cluster_properties]";
        /// <summary>
        /// Negative system object id. Its TYPE is "V". Because it is a const, callers keep the
        /// value they were built with.
        /// </summary>
        public const int ID = -593859324;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_os_cluster_properties";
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
        /// Six 1-based columns, each named as one run-together word exactly as the view spells it.
        /// The zero-based reader index is the id minus one.
        /// </summary>
        public const int VERBOSELOGGING_COLUMN_ID = 1;
        public const int SQLDUMPERDUMPFLAGS_COLUMN_ID = 2;
        public const int SQLDUMPERDUMPPATH_COLUMN_ID = 3;
        public const int SQLDUMPERDUMPTIMEOUT_COLUMN_ID = 4;
        public const int FAILURECONDITIONLEVEL_COLUMN_ID = 5;
        public const int HEALTHCHECKTIMEOUT_COLUMN_ID = 6;
    }
}
