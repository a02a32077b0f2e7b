/*
 * Constants identifying the [sys].[sysconstraints] view and giving the ordinals of its seven
 * columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysconstraintsTraits
    {
        public const string FULL_NAME = "[sys].[sysconstraints]";
        /// <summary>
        /// Decimal -132; like every type "V" class here, the ID is negative.
        /// </summary>
        public const int ID = -0000000132;

        public const string SCHEMA = "sys";
        public const string NAME = "sysconstraints";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        public const int CONSTID_COLUMN_ID = 1;
        /// <summary>
        /// ID_COLUMN_ID is the ordinal of a column named id, value 2, and is separate from the
        /// class-level ID constant above.
        /// </summary>
        public const int ID_COLUMN_ID = 2;
        public const int COLID_COLUMN_ID = 3;
        public const int SPARE1_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int ACTIONS_COLUMN_ID = 6;
        public const int ERROR_COLUMN_ID = 7;
    }
}
