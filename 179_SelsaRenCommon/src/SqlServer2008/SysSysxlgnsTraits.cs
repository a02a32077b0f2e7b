/*
 * Records the naming, object id 42, type "S", flags and the ten 1-based column ordinals of
 * [sys].[sysxlgns] as constants.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysSysxlgnsTraits
    {
        public const string FULL_NAME = "[sys].[sysxlgns]";

        public const int ID = 42;

        public const string SCHEMA = "sys";

        public const string NAME = "sysxlgns";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;

        public const bool IS_TABLE = true;

        public const bool IS_FAKE_TABLE = true;

        public const bool IS_TABLE_FUNCTION = true;

        public const int ID_COLUMN_ID = 1;

        public const int NAME_COLUMN_ID = 2;

        public const int SID_COLUMN_ID = 3;

        public const int STATUS_COLUMN_ID = 4;

        /// <summary>
        /// TYPE_COLUMN_ID (5) is an ordinal within this table, while TYPE ("S") is the table's own
        /// type code.
        /// </summary>
        public const int TYPE_COLUMN_ID = 5;

        public const int CRDATE_COLUMN_ID = 6;

        public const int MODATE_COLUMN_ID = 7;

        public const int DBNAME_COLUMN_ID = 8;

        public const int LANG_COLUMN_ID = 9;

        public const int PWDHASH_COLUMN_ID = 10;
    }
}
