/*
 * Describes [sys].[database_recovery_status] through constants: its quoted and split name,
 * identifier -242, view type code, false flags, and seven column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDatabaseRecoveryStatusTraits
    {
        public const string FULL_NAME = "[sys].[database_recovery_status]";
        public const int ID = -242;
        public const string SCHEMA = "sys";
        public const string NAME = "database_recovery_status";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// DATABASE_ID at 1 is followed by the database and family GUIDs, then the log backup and
        /// fork columns up to FORK_POINT_LSN at 7; a zero-based reader uses 6 for it.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int DATABASE_GUID_COLUMN_ID = 2;
        public const int FAMILY_GUID_COLUMN_ID = 3;
        public const int LAST_LOG_BACKUP_LSN_COLUMN_ID = 4;
        public const int RECOVERY_FORK_GUID_COLUMN_ID = 5;
        public const int FIRST_RECOVERY_FORK_GUID_COLUMN_ID = 6;
        public const int FORK_POINT_LSN_COLUMN_ID = 7;
    }
}
