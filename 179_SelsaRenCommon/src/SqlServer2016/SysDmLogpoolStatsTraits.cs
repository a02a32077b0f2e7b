using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_logpool_stats]
    /// </summary>
    public static class SysDmLogpoolStatsTraits
    {
        /// <summary>
        /// [sys].[dm_logpool_stats] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logpool_stats]";
        /// <summary>
        /// [sys].[dm_logpool_stats] ID.
        /// </summary>
        public const int ID = -64117504;
        /// <summary>
        /// [sys].[dm_logpool_stats] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_logpool_stats.
        /// </summary>
        public const string NAME = "dm_logpool_stats";
        /// <summary>
        /// V.
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// hash_hit_total_search_length.
        /// </summary>
        public const int HASH_HIT_TOTAL_SEARCH_LENGTH_COLUMN_ID = 1;
        /// <summary>
        /// hash_miss_total_search_length.
        /// </summary>
        public const int HASH_MISS_TOTAL_SEARCH_LENGTH_COLUMN_ID = 2;
        /// <summary>
        /// hash_hits.
        /// </summary>
        public const int HASH_HITS_COLUMN_ID = 3;
        /// <summary>
        /// hash_misses.
        /// </summary>
        public const int HASH_MISSES_COLUMN_ID = 4;
        /// <summary>
        /// hash_bucket_count.
        /// </summary>
        public const int HASH_BUCKET_COUNT_COLUMN_ID = 5;
        /// <summary>
        /// mem_status_stamp.
        /// </summary>
        public const int MEM_STATUS_STAMP_COLUMN_ID = 6;
        /// <summary>
        /// mem_status.
        /// </summary>
        public const int MEM_STATUS_COLUMN_ID = 7;
        /// <summary>
        /// logpoolmgr_count.
        /// </summary>
        public const int LOGPOOLMGR_COUNT_COLUMN_ID = 8;
        /// <summary>
        /// total_pages.
        /// </summary>
        public const int TOTAL_PAGES_COLUMN_ID = 9;
        /// <summary>
        /// private_pages.
        /// </summary>
        public const int PRIVATE_PAGES_COLUMN_ID = 10;
    }
}
