/*
 * Constants for a ten-column system view: its quoted and bare names, a fixed id, ordinals 1 to 10,
 * the V type code and four false flags, all const.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmLogpoolStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_logpool_stats]";
        public const int ID = -64117504;

        /// <summary>
        /// This view has no database or recovery unit column. Ordinal 1 is the hash hit search
        /// length, not the database id that ordinal 1 holds in most sibling logpool classes.
        /// </summary>
        public const int HASH_HIT_TOTAL_SEARCH_LENGTH_COLUMN_ID = 1;
        public const int HASH_MISS_TOTAL_SEARCH_LENGTH_COLUMN_ID = 2;
        public const int HASH_HITS_COLUMN_ID = 3;
        public const int HASH_MISSES_COLUMN_ID = 4;
        public const int HASH_BUCKET_COUNT_COLUMN_ID = 5;
        public const int MEM_STATUS_STAMP_COLUMN_ID = 6;
        public const int MEM_STATUS_COLUMN_ID = 7;
        public const int LOGPOOLMGR_COUNT_COLUMN_ID = 8;
        public const int TOTAL_PAGES_COLUMN_ID = 9;
        public const int PRIVATE_PAGES_COLUMN_ID = 10;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_logpool_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
