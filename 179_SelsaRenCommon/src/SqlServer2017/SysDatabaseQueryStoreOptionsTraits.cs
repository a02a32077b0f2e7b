/*
 * Compile-time constants describing [sys].[database_query_store_options]: its bracketed full name,
 * schema and bare name, identifier, type code V, four false flags, and ordinals for 18 columns.
 * The values are const, so a change reaches callers only after they recompile.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDatabaseQueryStoreOptionsTraits
    {
        public const string FULL_NAME = "[sys].[database_query_store_options]";
        public const int ID = -680277963;
        public const string SCHEMA = "sys";
        public const string NAME = "database_query_store_options";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals are 1-based and follow the view's column order, not a grouping by name.
        /// ACTUAL_STATE and its description are at 3 and 4, while ACTUAL_STATE_ADDITIONAL_INFO is
        /// at 18, the last listed column.
        /// </summary>
        public const int DESIRED_STATE_COLUMN_ID = 1;
        public const int DESIRED_STATE_DESC_COLUMN_ID = 2;
        public const int ACTUAL_STATE_COLUMN_ID = 3;
        public const int ACTUAL_STATE_DESC_COLUMN_ID = 4;
        public const int READONLY_REASON_COLUMN_ID = 5;
        /// <summary>
        /// The size, interval, threshold and plan limit settings occupy 6 to 11. The unit in each
        /// constant's name, MB, SECONDS, MINUTES or DAYS, is the unit of the column it indexes.
        /// </summary>
        public const int CURRENT_STORAGE_SIZE_MB_COLUMN_ID = 6;
        public const int FLUSH_INTERVAL_SECONDS_COLUMN_ID = 7;
        public const int INTERVAL_LENGTH_MINUTES_COLUMN_ID = 8;
        public const int MAX_STORAGE_SIZE_MB_COLUMN_ID = 9;
        public const int STALE_QUERY_THRESHOLD_DAYS_COLUMN_ID = 10;
        public const int MAX_PLANS_PER_QUERY_COLUMN_ID = 11;
        /// <summary>
        /// Three capture and cleanup modes follow, each as a code directly followed by its
        /// description: query capture at 12 and 13, size based cleanup at 14 and 15, wait stats
        /// capture at 16 and 17.
        /// </summary>
        public const int QUERY_CAPTURE_MODE_COLUMN_ID = 12;
        public const int QUERY_CAPTURE_MODE_DESC_COLUMN_ID = 13;
        public const int SIZE_BASED_CLEANUP_MODE_COLUMN_ID = 14;
        public const int SIZE_BASED_CLEANUP_MODE_DESC_COLUMN_ID = 15;
        public const int WAIT_STATS_CAPTURE_MODE_COLUMN_ID = 16;
        public const int WAIT_STATS_CAPTURE_MODE_DESC_COLUMN_ID = 17;
        public const int ACTUAL_STATE_ADDITIONAL_INFO_COLUMN_ID = 18;
    }
}
