namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAvailabilityGroups" />.
    /// </summary>
    public static class SysAvailabilityGroupsTraits
    {
        /// <summary>
        /// Equals to "[sys].[availability_groups]"
        /// </summary>
        public const string FULL_NAME = "[sys].[availability_groups]";
        /// <summary>
        /// Equals to -758722827
        /// </summary>
        public const int ID = -758722827;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "availability_groups"
        /// </summary>
        public const string NAME = "availability_groups";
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
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int RESOURCE_ID_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int RESOURCE_GROUP_ID_COLUMN_ID = 4;
        /// <summary>
        /// Equals to 5
        /// </summary>
        public const int FAILURE_CONDITION_LEVEL_COLUMN_ID = 5;
        /// <summary>
        /// Equals to 6
        /// </summary>
        public const int HEALTH_CHECK_TIMEOUT_COLUMN_ID = 6;
        /// <summary>
        /// Equals to 7
        /// </summary>
        public const int AUTOMATED_BACKUP_PREFERENCE_COLUMN_ID = 7;
        /// <summary>
        /// Equals to 8
        /// </summary>
        public const int AUTOMATED_BACKUP_PREFERENCE_DESC_COLUMN_ID = 8;
        /// <summary>
        /// Equals to 9
        /// </summary>
        public const int VERSION_COLUMN_ID = 9;
        /// <summary>
        /// Equals to 10
        /// </summary>
        public const int BASIC_FEATURES_COLUMN_ID = 10;
        /// <summary>
        /// Equals to 11
        /// </summary>
        public const int DTC_SUPPORT_COLUMN_ID = 11;
        /// <summary>
        /// Equals to 12
        /// </summary>
        public const int DB_FAILOVER_COLUMN_ID = 12;
        /// <summary>
        /// Equals to 13
        /// </summary>
        public const int IS_DISTRIBUTED_COLUMN_ID = 13;
    }
}
