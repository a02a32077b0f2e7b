/*
 * Describes sys.dm_db_rda_migration_status with constants: its identity values, four
 * classification flags that are all false, and column ordinals numbered 1 through 8 without gaps.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbRdaMigrationStatusTraits
    {
        /// <summary>
        /// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot. Const
        /// fields cannot be built from one another, so these three values must be edited together.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_rda_migration_status]";
        public const int ID = -595068698;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_rda_migration_status";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int TABLE_ID_COLUMN_ID = 1;
        public const int DATABASE_ID_COLUMN_ID = 2;
        public const int MIGRATED_ROWS_COLUMN_ID = 3;
        public const int START_TIME_UTC_COLUMN_ID = 4;
        public const int END_TIME_UTC_COLUMN_ID = 5;
        public const int ERROR_NUMBER_COLUMN_ID = 6;
        public const int ERROR_SEVERITY_COLUMN_ID = 7;
        public const int ERROR_STATE_COLUMN_ID = 8;
    }
}
