/*
 * Gives compile-time constants for the [sys].[dm_os_memory_cache_hash_tables] view, its identity
 * and flags, and the numbers of its fourteen columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsMemoryCacheHashTablesTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_memory_cache_hash_tables]";
        public const int ID = -428028999;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_memory_cache_hash_tables";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Shares columns 1 to 3 with the other memory cache classes.
        /// </summary>
        public const int CACHE_ADDRESS_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int TABLE_LEVEL_COLUMN_ID = 4;
        /// <summary>
        /// The bucket columns take 5 to 10 and 13 to 14, and HITS_COUNT and MISSES_COUNT sit
        /// between them at 11 and 12, so the bucket columns do not form one unbroken run.
        /// </summary>
        public const int BUCKETS_COUNT_COLUMN_ID = 5;
        public const int BUCKETS_IN_USE_COUNT_COLUMN_ID = 6;
        public const int BUCKETS_MIN_LENGTH_COLUMN_ID = 7;
        public const int BUCKETS_MAX_LENGTH_COLUMN_ID = 8;
        public const int BUCKETS_AVG_LENGTH_COLUMN_ID = 9;
        public const int BUCKETS_MAX_LENGTH_EVER_COLUMN_ID = 10;
        public const int HITS_COUNT_COLUMN_ID = 11;
        public const int MISSES_COUNT_COLUMN_ID = 12;
        public const int BUCKETS_AVG_SCAN_HIT_LENGTH_COLUMN_ID = 13;
        public const int BUCKETS_AVG_SCAN_MISS_LENGTH_COLUMN_ID = 14;
    }
}
