/*
 * Constants for the [sys].[stats_columns] view and its four column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysStatsColumnsTraits
    {
        public const string FULL_NAME = "[sys].[stats_columns]";
        public const int ID = -403;
        public const string SCHEMA = "sys";
        public const string NAME = "stats_columns";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int STATS_ID_COLUMN_ID = 2;
        /// <summary>
        /// STATS_COLUMN_ID_COLUMN_ID (3) and COLUMN_ID_COLUMN_ID (4) are the ordinals of two
        /// different columns whose names both end in column_id. Using one in place of the other
        /// reads the wrong field.
        /// </summary>
        public const int STATS_COLUMN_ID_COLUMN_ID = 3;
        public const int COLUMN_ID_COLUMN_ID = 4;
    }
}
