using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_logpool_sharedcachebuffers]
    /// </summary>
    public static class SysDmLogpoolSharedcachebuffersTraits
    {
        /// <summary>
        /// [sys].[dm_logpool_sharedcachebuffers] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logpool_sharedcachebuffers]";
        /// <summary>
        /// [sys].[dm_logpool_sharedcachebuffers] ID.
        /// </summary>
        public const int ID = -321212601;
        /// <summary>
        /// [sys].[dm_logpool_sharedcachebuffers] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_logpool_sharedcachebuffers.
        /// </summary>
        public const string NAME = "dm_logpool_sharedcachebuffers";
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
        /// log_block_id.
        /// </summary>
        public const int LOG_BLOCK_ID_COLUMN_ID = 3;
        /// <summary>
        /// cache_buffer.
        /// </summary>
        public const int CACHE_BUFFER_COLUMN_ID = 4;
        /// <summary>
        /// size.
        /// </summary>
        public const int SIZE_COLUMN_ID = 5;
        /// <summary>
        /// ref_counter.
        /// </summary>
        public const int REF_COUNTER_COLUMN_ID = 6;
        /// <summary>
        /// future_interest.
        /// </summary>
        public const int FUTURE_INTEREST_COLUMN_ID = 7;
        /// <summary>
        /// is_pushed.
        /// </summary>
        public const int IS_PUSHED_COLUMN_ID = 8;
        /// <summary>
        /// disk_read_consumer_id.
        /// </summary>
        public const int DISK_READ_CONSUMER_ID_COLUMN_ID = 9;
        /// <summary>
        /// is_log_read_ahead.
        /// </summary>
        public const int IS_LOG_READ_AHEAD_COLUMN_ID = 10;
        /// <summary>
        /// is_tran_consumed.
        /// </summary>
        public const int IS_TRAN_CONSUMED_COLUMN_ID = 11;
        /// <summary>
        /// is_hadron_consumed.
        /// </summary>
        public const int IS_HADRON_CONSUMED_COLUMN_ID = 12;
        /// <summary>
        /// is_replay_consumed.
        /// </summary>
        public const int IS_REPLAY_CONSUMED_COLUMN_ID = 13;
        /// <summary>
        /// is_repl_consumed.
        /// </summary>
        public const int IS_REPL_CONSUMED_COLUMN_ID = 14;
        /// <summary>
        /// persistence_status.
        /// </summary>
        public const int PERSISTENCE_STATUS_COLUMN_ID = 15;
        /// <summary>
        /// entry_scan_direction.
        /// </summary>
        public const int ENTRY_SCAN_DIRECTION_COLUMN_ID = 16;
        /// <summary>
        /// weight.
        /// </summary>
        public const int WEIGHT_COLUMN_ID = 17;
    }
}
