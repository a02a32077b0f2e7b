/*
 * Gives the index usage-stats view in the sys schema its name parts, "V" type code, four false
 * flags and the 1-based positions of its 19 columns, numbered 1 to 19 without gaps.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbIndexUsageStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_index_usage_stats]";

        public const int ID = -334110873;

        public const string SCHEMA = "sys";
    
        public const string NAME = @"dm_db_index_usage_stats";
    
        public const string TYPE = @"V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Database, object and index ids at 1 to 3 identify a row.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;

        public const int OBJECT_ID_COLUMN_ID = 2;

        public const int INDEX_ID_COLUMN_ID = 3;

        /// <summary>
        /// User counters take 4 to 7 and their last-use times take 8 to 11, in the same seek, scan,
        /// lookup, update order.
        /// </summary>
        public const int USER_SEEKS_COLUMN_ID = 4;

        public const int USER_SCANS_COLUMN_ID = 5;

        public const int USER_LOOKUPS_COLUMN_ID = 6;

        public const int USER_UPDATES_COLUMN_ID = 7;

        public const int LAST_USER_SEEK_COLUMN_ID = 8;

        public const int LAST_USER_SCAN_COLUMN_ID = 9;

        public const int LAST_USER_LOOKUP_COLUMN_ID = 10;

        public const int LAST_USER_UPDATE_COLUMN_ID = 11;

        /// <summary>
        /// The system columns repeat the user layout eight positions later: USER_SEEKS 4 becomes
        /// SYSTEM_SEEKS 12, and LAST_USER_UPDATE 11 becomes LAST_SYSTEM_UPDATE 19.
        /// </summary>
        public const int SYSTEM_SEEKS_COLUMN_ID = 12;

        public const int SYSTEM_SCANS_COLUMN_ID = 13;

        public const int SYSTEM_LOOKUPS_COLUMN_ID = 14;

        public const int SYSTEM_UPDATES_COLUMN_ID = 15;

        public const int LAST_SYSTEM_SEEK_COLUMN_ID = 16;

        public const int LAST_SYSTEM_SCAN_COLUMN_ID = 17;

        public const int LAST_SYSTEM_LOOKUP_COLUMN_ID = 18;

        public const int LAST_SYSTEM_UPDATE_COLUMN_ID = 19;

    } /* SysDmDbIndexUsageStatsTraits */

} /* SelsaRen.Common.SqlServer2017 */
