/*
 * Exposes const metadata for [sys].[dm_db_mirroring_past_actions]: names, the "V" (view) type
 * code, a fixed id, four flags that are all false, and six column ids.
 */
namespace SelsaRen.Common.SqlServer2019
{
    public static class SysDmDbMirroringPastActionsTraits
    {
        public const string FULL_NAME = @"[sys].[dm_db_mirroring_past_actions]";
        public const int ID = -1040075447;
        public const string SCHEMA = @"sys";
        public const string NAME = @"dm_db_mirroring_past_actions";
        public const string TYPE = @"V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int MIRRORING_GUID_COLUMN_ID = 1;
        public const int STATE_MACHINE_NAME_COLUMN_ID = 2;
        public const int ACTION_TYPE_COLUMN_ID = 3;
        /// <summary>
        /// NAME_COLUMN_ID is the id of a result column, 4. It is separate from the object-level
        /// NAME constant above, which holds a string.
        /// </summary>
        public const int NAME_COLUMN_ID = 4;
        public const int CURRENT_STATE_COLUMN_ID = 5;
        public const int ACTION_SEQUENCE_COLUMN_ID = 6;
    }
}
