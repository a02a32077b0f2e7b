using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_logpoolmgr_stats]
    /// </summary>
    public static class SysDmLogpoolmgrStatsTraits
    {
        /// <summary>
        /// [sys].[dm_logpoolmgr_stats] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logpoolmgr_stats]";
        /// <summary>
        /// [sys].[dm_logpoolmgr_stats] ID.
        /// </summary>
        public const int ID = -1011001471;
        /// <summary>
        /// [sys].[dm_logpoolmgr_stats] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_logpoolmgr_stats.
        /// </summary>
        public const string NAME = "dm_logpoolmgr_stats";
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
        /// log_consumer_id_seed.
        /// </summary>
        public const int LOG_CONSUMER_ID_SEED_COLUMN_ID = 3;
        /// <summary>
        /// log_consumer_count.
        /// </summary>
        public const int LOG_CONSUMER_COUNT_COLUMN_ID = 4;
        /// <summary>
        /// new_log_interesting.
        /// </summary>
        public const int NEW_LOG_INTERESTING_COLUMN_ID = 5;
        /// <summary>
        /// log_consumption_deactivated.
        /// </summary>
        public const int LOG_CONSUMPTION_DEACTIVATED_COLUMN_ID = 6;
        /// <summary>
        /// push_enabled.
        /// </summary>
        public const int PUSH_ENABLED_COLUMN_ID = 7;
        /// <summary>
        /// mem_status_stamp.
        /// </summary>
        public const int MEM_STATUS_STAMP_COLUMN_ID = 8;
        /// <summary>
        /// total_requests.
        /// </summary>
        public const int TOTAL_REQUESTS_COLUMN_ID = 9;
        /// <summary>
        /// total_cache_misses.
        /// </summary>
        public const int TOTAL_CACHE_MISSES_COLUMN_ID = 10;
        /// <summary>
        /// total_disk_reads.
        /// </summary>
        public const int TOTAL_DISK_READS_COLUMN_ID = 11;
        /// <summary>
        /// low_weight_cache_buffer_count.
        /// </summary>
        public const int LOW_WEIGHT_CACHE_BUFFER_COUNT_COLUMN_ID = 12;
        /// <summary>
        /// high_weight_cache_buffer_count.
        /// </summary>
        public const int HIGH_WEIGHT_CACHE_BUFFER_COUNT_COLUMN_ID = 13;
        /// <summary>
        /// mem_status.
        /// </summary>
        public const int MEM_STATUS_COLUMN_ID = 14;
        /// <summary>
        /// shared_pool_size.
        /// </summary>
        public const int SHARED_POOL_SIZE_COLUMN_ID = 15;
        /// <summary>
        /// frequency_check_ticks.
        /// </summary>
        public const int FREQUENCY_CHECK_TICKS_COLUMN_ID = 16;
        /// <summary>
        /// warm_cold_check_ticks.
        /// </summary>
        public const int WARM_COLD_CHECK_TICKS_COLUMN_ID = 17;
        /// <summary>
        /// truncate_point.
        /// </summary>
        public const int TRUNCATE_POINT_COLUMN_ID = 18;
        /// <summary>
        /// active_log_size.
        /// </summary>
        public const int ACTIVE_LOG_SIZE_COLUMN_ID = 19;
        /// <summary>
        /// logpoolmgr_deleting.
        /// </summary>
        public const int LOGPOOLMGR_DELETING_COLUMN_ID = 20;
        /// <summary>
        /// logpoolmgr_ref_counter.
        /// </summary>
        public const int LOGPOOLMGR_REF_COUNTER_COLUMN_ID = 21;
    }
}
