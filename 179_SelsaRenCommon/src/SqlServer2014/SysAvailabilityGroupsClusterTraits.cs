/*
 * Gives the sys.availability_groups_cluster view a fixed name and numbers its eight columns from
 * 1.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysAvailabilityGroupsClusterTraits
    {
        public const string FULL_NAME = "[sys].[availability_groups_cluster]";
        public const int ID = -1016821558;
        public const string SCHEMA = "sys";
        public const string NAME = "availability_groups_cluster";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// All eight column names and numbers match SysAvailabilityGroupsTraits, and only
        /// FULL_NAME, ID and NAME differ. Editing one class's columns does not change the other's.
        /// </summary>
        public const int GROUP_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int RESOURCE_ID_COLUMN_ID = 3;
        public const int RESOURCE_GROUP_ID_COLUMN_ID = 4;
        public const int FAILURE_CONDITION_LEVEL_COLUMN_ID = 5;
        public const int HEALTH_CHECK_TIMEOUT_COLUMN_ID = 6;
        public const int AUTOMATED_BACKUP_PREFERENCE_COLUMN_ID = 7;
        /// <summary>
        /// The _DESC column comes right after its code column, 8 after 7.
        /// </summary>
        public const int AUTOMATED_BACKUP_PREFERENCE_DESC_COLUMN_ID = 8;
    }
}
