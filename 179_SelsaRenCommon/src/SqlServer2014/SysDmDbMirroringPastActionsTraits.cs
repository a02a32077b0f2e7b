/*
 * Gives the names and column ordinals of the SQL Server view [sys].[dm_db_mirroring_past_actions],
 * whose six columns are numbered 1 to 6.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbMirroringPastActionsTraits
    {
        public const String FULL_NAME = "[sys].[dm_db_mirroring_past_actions]";
        public const int ID = -1040075447;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_mirroring_past_actions";
        public const String TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int MIRRORING_GUID_COLUMN_ID = 1;
        public const int STATE_MACHINE_NAME_COLUMN_ID = 2;
        public const int ACTION_TYPE_COLUMN_ID = 3;
        /// <summary>
        /// NAME_COLUMN_ID is the position of a column called name. It is unrelated to the NAME
        /// constant above, which holds the view's own name.
        /// </summary>
        public const int NAME_COLUMN_ID = 4;
        public const int CURRENT_STATE_COLUMN_ID = 5;
        public const int ACTION_SEQUENCE_COLUMN_ID = 6;
    }
}
