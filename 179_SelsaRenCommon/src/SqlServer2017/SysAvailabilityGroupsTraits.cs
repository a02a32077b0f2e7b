namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Describes sys.availability_groups with constants for its names, object id, view type code
    /// and seventeen column ordinals. Columns 1 to 8 carry the same names and numbers as
    /// SysAvailabilityGroupsClusterTraits, and columns 9 to 17 exist only in this view.
    /// </summary>
    public static class SysAvailabilityGroupsTraits
    {
        public const string FULL_NAME = "[sys].[availability_groups]";
        public const int ID = -758722827;
        public const string SCHEMA = "sys";
        public const string NAME = "availability_groups";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals 1 to 8 must stay equal to the cluster view's. For example,
        /// AUTOMATED_BACKUP_PREFERENCE_DESC is 8 in both classes.
        /// </summary>
        public const int GROUP_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int RESOURCE_ID_COLUMN_ID = 3;
        public const int RESOURCE_GROUP_ID_COLUMN_ID = 4;
        public const int FAILURE_CONDITION_LEVEL_COLUMN_ID = 5;
        public const int HEALTH_CHECK_TIMEOUT_COLUMN_ID = 6;
        public const int AUTOMATED_BACKUP_PREFERENCE_COLUMN_ID = 7;
        public const int AUTOMATED_BACKUP_PREFERENCE_DESC_COLUMN_ID = 8;
        /// <summary>
        /// From here on the ordinals continue without gaps to 17 and have no counterpart in the
        /// cluster view.
        /// </summary>
        public const int VERSION_COLUMN_ID = 9;
        public const int BASIC_FEATURES_COLUMN_ID = 10;
        public const int DTC_SUPPORT_COLUMN_ID = 11;
        public const int DB_FAILOVER_COLUMN_ID = 12;
        public const int IS_DISTRIBUTED_COLUMN_ID = 13;
        /// <summary>
        /// CLUSTER_TYPE at 14 and CLUSTER_TYPE_DESC at 15 form a code and text pair.
        /// </summary>
        public const int CLUSTER_TYPE_COLUMN_ID = 14;
        public const int CLUSTER_TYPE_DESC_COLUMN_ID = 15;
        public const int REQUIRED_COPIES_TO_COMMIT_COLUMN_ID = 16;
        public const int SEQUENCE_NUMBER_COLUMN_ID = 17;
    }
}
