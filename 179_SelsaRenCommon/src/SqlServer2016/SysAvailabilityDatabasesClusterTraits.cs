namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAvailabilityDatabasesCluster" />.
    /// </summary>
    public static class SysAvailabilityDatabasesClusterTraits
    {
        /// <summary>
        /// Equals to "[sys].[availability_databases_cluster]"
        /// </summary>
        public const string FULL_NAME = "[sys].[availability_databases_cluster]";
        /// <summary>
        /// Equals to -427423982
        /// </summary>
        public const int ID = -427423982;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "availability_databases_cluster"
        /// </summary>
        public const string NAME = "availability_databases_cluster";
        /// <summary>
        /// Equals to "V"
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Equals to 1
        /// </summary>
        public const int GROUP_ID_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int GROUP_DATABASE_ID_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int DATABASE_NAME_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int TRUNCATION_LSN_COLUMN_ID = 4;
    }
}
