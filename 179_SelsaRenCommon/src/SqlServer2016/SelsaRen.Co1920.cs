using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_logpool_consumers]
    /// </summary>
    public static class SysDmLogpoolConsumersTraits
    {
        /// <summary>
        /// [sys].[dm_logpool_consumers] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logpool_consumers]";
        /// <summary>
        /// [sys].[dm_logpool_consumers] ID.
        /// </summary>
        public const int ID = -731904471;
        /// <summary>
        /// [sys].[dm_logpool_consumers] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_logpool_consumers.
        /// </summary>
        public const string NAME = "dm_logpool_consumers";
        /// <summary>
        /// IF.
        /// </summary>
        public const string TYPE = "IF";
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
        /// database_id.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        /// <summary>
        /// recovery_unit_id.
        /// </summary>
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        /// <summary>
        /// consumer_id.
        /// </summary>
        public const int CONSUMER_ID_COLUMN_ID = 3;
        /// <summary>
        /// consumer_name.
        /// </summary>
        public const int CONSUMER_NAME_COLUMN_ID = 4;
        /// <summary>
        /// resource_pool_id.
        /// </summary>
        public const int RESOURCE_POOL_ID_COLUMN_ID = 5;
        /// <summary>
        /// is_idle.
        /// </summary>
        public const int IS_IDLE_COLUMN_ID = 6;
        /// <summary>
        /// wait_time_before_idle.
        /// </summary>
        public const int WAIT_TIME_BEFORE_IDLE_COLUMN_ID = 7;
        /// <summary>
        /// progress_category.
        /// </summary>
        public const int PROGRESS_CATEGORY_COLUMN_ID = 8;
        /// <summary>
        /// persistent_only.
        /// </summary>
        public const int PERSISTENT_ONLY_COLUMN_ID = 9;
        /// <summary>
        /// full_block_only.
        /// </summary>
        public const int FULL_BLOCK_ONLY_COLUMN_ID = 10;
        /// <summary>
        /// share_intention.
        /// </summary>
        public const int SHARE_INTENTION_COLUMN_ID = 11;
        /// <summary>
        /// scan_direction.
        /// </summary>
        public const int SCAN_DIRECTION_COLUMN_ID = 12;
        /// <summary>
        /// read_ahead_target.
        /// </summary>
        public const int READ_AHEAD_TARGET_COLUMN_ID = 13;
        /// <summary>
        /// stats_enabled.
        /// </summary>
        public const int STATS_ENABLED_COLUMN_ID = 14;
        /// <summary>
        /// start_lsn.
        /// </summary>
        public const int START_LSN_COLUMN_ID = 15;
        /// <summary>
        /// current_lsn.
        /// </summary>
        public const int CURRENT_LSN_COLUMN_ID = 16;
        /// <summary>
        /// end_log_block_id.
        /// </summary>
        public const int END_LOG_BLOCK_ID_COLUMN_ID = 17;
        /// <summary>
        /// current_cache_buffer.
        /// </summary>
        public const int CURRENT_CACHE_BUFFER_COLUMN_ID = 18;
        /// <summary>
        /// incomplete_cache_buffer.
        /// </summary>
        public const int INCOMPLETE_CACHE_BUFFER_COLUMN_ID = 19;
        /// <summary>
        /// reached_end.
        /// </summary>
        public const int REACHED_END_COLUMN_ID = 20;
        /// <summary>
        /// outstanding_read.
        /// </summary>
        public const int OUTSTANDING_READ_COLUMN_ID = 21;
        /// <summary>
        /// read_ahead_done.
        /// </summary>
        public const int READ_AHEAD_DONE_COLUMN_ID = 22;
        /// <summary>
        /// next_read_ahead_lsn.
        /// </summary>
        public const int NEXT_READ_AHEAD_LSN_COLUMN_ID = 23;
        /// <summary>
        /// read_ahead_distance.
        /// </summary>
        public const int READ_AHEAD_DISTANCE_COLUMN_ID = 24;
        /// <summary>
        /// private_pool_size.
        /// </summary>
        public const int PRIVATE_POOL_SIZE_COLUMN_ID = 25;
        /// <summary>
        /// private_pool_pages.
        /// </summary>
        public const int PRIVATE_POOL_PAGES_COLUMN_ID = 26;
        /// <summary>
        /// private_pool_last_access_point.
        /// </summary>
        public const int PRIVATE_POOL_LAST_ACCESS_POINT_COLUMN_ID = 27;
        /// <summary>
        /// private_pool_last_ra_access_point.
        /// </summary>
        public const int PRIVATE_POOL_LAST_RA_ACCESS_POINT_COLUMN_ID = 28;
        /// <summary>
        /// private_pool_hits.
        /// </summary>
        public const int PRIVATE_POOL_HITS_COLUMN_ID = 29;
        /// <summary>
        /// private_pool_misses.
        /// </summary>
        public const int PRIVATE_POOL_MISSES_COLUMN_ID = 30;
        /// <summary>
        /// private_pool_hits_ra.
        /// </summary>
        public const int PRIVATE_POOL_HITS_RA_COLUMN_ID = 31;
        /// <summary>
        /// private_pool_misses_ra.
        /// </summary>
        public const int PRIVATE_POOL_MISSES_RA_COLUMN_ID = 32;
        /// <summary>
        /// private_pool_hit_search_length.
        /// </summary>
        public const int PRIVATE_POOL_HIT_SEARCH_LENGTH_COLUMN_ID = 33;
        /// <summary>
        /// private_pool_miss_search_length.
        /// </summary>
        public const int PRIVATE_POOL_MISS_SEARCH_LENGTH_COLUMN_ID = 34;
        /// <summary>
        /// private_pool_hits_search_length_ra.
        /// </summary>
        public const int PRIVATE_POOL_HITS_SEARCH_LENGTH_RA_COLUMN_ID = 35;
        /// <summary>
        /// private_pool_miss_search_length_ra.
        /// </summary>
        public const int PRIVATE_POOL_MISS_SEARCH_LENGTH_RA_COLUMN_ID = 36;
        /// <summary>
        /// reference_count.
        /// </summary>
        public const int REFERENCE_COUNT_COLUMN_ID = 37;
        /// <summary>
        /// free_ref_slot_occupied.
        /// </summary>
        public const int FREE_REF_SLOT_OCCUPIED_COLUMN_ID = 38;
        /// <summary>
        /// target_private_pool_size.
        /// </summary>
        public const int TARGET_PRIVATE_POOL_SIZE_COLUMN_ID = 39;
        /// <summary>
        /// truncate_point.
        /// </summary>
        public const int TRUNCATE_POINT_COLUMN_ID = 40;
        /// <summary>
        /// mem_status.
        /// </summary>
        public const int MEM_STATUS_COLUMN_ID = 41;
        /// <summary>
        /// scan_status.
        /// </summary>
        public const int SCAN_STATUS_COLUMN_ID = 42;
        /// <summary>
        /// consumed_block_count.
        /// </summary>
        public const int CONSUMED_BLOCK_COUNT_COLUMN_ID = 43;
        /// <summary>
        /// cache_misses.
        /// </summary>
        public const int CACHE_MISSES_COLUMN_ID = 44;
        /// <summary>
        /// sigma_blocks_ahead.
        /// </summary>
        public const int SIGMA_BLOCKS_AHEAD_COLUMN_ID = 45;
        /// <summary>
        /// blocks_from_lc.
        /// </summary>
        public const int BLOCKS_FROM_LC_COLUMN_ID = 46;
        /// <summary>
        /// blocks_from_logpool.
        /// </summary>
        public const int BLOCKS_FROM_LOGPOOL_COLUMN_ID = 47;
        /// <summary>
        /// blocks_from_disk.
        /// </summary>
        public const int BLOCKS_FROM_DISK_COLUMN_ID = 48;
        /// <summary>
        /// log_consumer_deleting.
        /// </summary>
        public const int LOG_CONSUMER_DELETING_COLUMN_ID = 49;
        /// <summary>
        /// log_consumer_ref_counter.
        /// </summary>
        public const int LOG_CONSUMER_REF_COUNTER_COLUMN_ID = 50;
    }
}
