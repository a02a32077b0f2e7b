/*
 * Describes sys.dm_db_rda_schema_update_status with constants: its name parts, object id, type
 * code "V", four false classification flags, and twelve column ordinals running from 1 to 12.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbRdaSchemaUpdateStatusTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_rda_schema_update_status]";
        /// <summary>
        /// Because ID and every other member here are const, their values are copied into each
        /// assembly that uses them at compile time. A changed value only reaches those callers once
        /// they are rebuilt.
        /// </summary>
        public const int ID = -118980417;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_rda_schema_update_status";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int TABLE_ID_COLUMN_ID = 1;
        public const int DATABASE_ID_COLUMN_ID = 2;
        public const int TASK_ID_COLUMN_ID = 3;
        public const int TASK_TYPE_COLUMN_ID = 4;
        /// <summary>
        /// Each _DESC ordinal comes right after its coded partner: TASK_TYPE is 4 and 5, and
        /// TASK_STATE is 6 and 7.
        /// </summary>
        public const int TASK_TYPE_DESC_COLUMN_ID = 5;
        public const int TASK_STATE_COLUMN_ID = 6;
        public const int TASK_STATE_DESC_COLUMN_ID = 7;
        public const int START_TIME_UTC_COLUMN_ID = 8;
        public const int END_TIME_UTC_COLUMN_ID = 9;
        public const int ERROR_NUMBER_COLUMN_ID = 10;
        public const int ERROR_SEVERITY_COLUMN_ID = 11;
        public const int ERROR_STATE_COLUMN_ID = 12;
    }
}
