/*
 * Constants for a 21-column system object of type IF: its quoted full name, fixed id, gapless
 * 1-based column ordinals, schema, bare name, type code and four classification flags. All are
 * const, so a changed value reaches callers only after they are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmLogpoolmgrStatsTraits
    {
        /// <summary>
        /// Must match "[" + SCHEMA + "].[" + NAME + "]". The pieces are separate literals kept
        /// equal by hand.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logpoolmgr_stats]";
        public const int ID = -1011001471;

        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        public const int LOG_CONSUMER_ID_SEED_COLUMN_ID = 3;
        public const int LOG_CONSUMER_COUNT_COLUMN_ID = 4;
        public const int NEW_LOG_INTERESTING_COLUMN_ID = 5;
        public const int LOG_CONSUMPTION_DEACTIVATED_COLUMN_ID = 6;
        public const int PUSH_ENABLED_COLUMN_ID = 7;
        /// <summary>
        /// Here MEM_STATUS_STAMP is 8 and MEM_STATUS is 14, while the logpool stats class puts the
        /// same names at 6 and 7.
        /// </summary>
        public const int MEM_STATUS_STAMP_COLUMN_ID = 8;
        public const int TOTAL_REQUESTS_COLUMN_ID = 9;
        public const int TOTAL_CACHE_MISSES_COLUMN_ID = 10;
        public const int TOTAL_DISK_READS_COLUMN_ID = 11;
        public const int LOW_WEIGHT_CACHE_BUFFER_COUNT_COLUMN_ID = 12;
        public const int HIGH_WEIGHT_CACHE_BUFFER_COUNT_COLUMN_ID = 13;
        public const int MEM_STATUS_COLUMN_ID = 14;
        public const int SHARED_POOL_SIZE_COLUMN_ID = 15;
        public const int FREQUENCY_CHECK_TICKS_COLUMN_ID = 16;
        public const int WARM_COLD_CHECK_TICKS_COLUMN_ID = 17;
        public const int TRUNCATE_POINT_COLUMN_ID = 18;
        public const int ACTIVE_LOG_SIZE_COLUMN_ID = 19;
        public const int LOGPOOLMGR_DELETING_COLUMN_ID = 20;
        public const int LOGPOOLMGR_REF_COUNTER_COLUMN_ID = 21;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_logpoolmgr_stats";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
