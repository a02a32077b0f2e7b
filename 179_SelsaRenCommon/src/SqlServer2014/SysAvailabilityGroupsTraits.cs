/*
 * Gives the sys.availability_groups view a fixed name and numbers its eight columns, using the
 * same column list as SysAvailabilityGroupsClusterTraits.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysAvailabilityGroupsTraits
    {
        public const string FULL_NAME = "[sys].[availability_groups]";
        /// <summary>
        /// Large and negative. As a const it is copied into each caller at compile time, so
        /// changing it means rebuilding those callers.
        /// </summary>
        public const int ID = -758722827;
        public const string SCHEMA = "sys";
        public const string NAME = "availability_groups";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int GROUP_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int RESOURCE_ID_COLUMN_ID = 3;
        public const int RESOURCE_GROUP_ID_COLUMN_ID = 4;
        public const int FAILURE_CONDITION_LEVEL_COLUMN_ID = 5;
        public const int HEALTH_CHECK_TIMEOUT_COLUMN_ID = 6;
        public const int AUTOMATED_BACKUP_PREFERENCE_COLUMN_ID = 7;
        public const int AUTOMATED_BACKUP_PREFERENCE_DESC_COLUMN_ID = 8;
    }
}
