/*
 * Describes sys.dm_db_xtp_checkpoint_stats with constants: its bracketed name, schema and object
 * id, four false classification flags, and thirty-six column ordinals numbered from 1 without
 * gaps. The ordinals fall into groups by name prefix: log progress, wait timings, serialization,
 * closed and current checkpoints, hardened state, recovery, and bootstrap values.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbXtpCheckpointStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_xtp_checkpoint_stats]";
        public const int ID = -758382325;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_checkpoint_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals 1 to 4 cover log position and throughput: last processed LSN, end-of-log LSN,
        /// bytes remaining, and consumption rate.
        /// </summary>
        public const int LAST_LSN_PROCESSED_COLUMN_ID = 1;
        public const int END_OF_LOG_LSN_COLUMN_ID = 2;
        public const int BYTES_TO_END_OF_LOG_COLUMN_ID = 3;
        public const int LOG_CONSUMPTION_RATE_COLUMN_ID = 4;
        /// <summary>
        /// Ordinals 5 to 11 hold scan and wait measures. Each wait kind pairs a count with its time
        /// in ms: IO waits at 7 and 8, new-log waits at 9 and 10.
        /// </summary>
        public const int ACTIVE_SCAN_TIME_IN_MS_COLUMN_ID = 5;
        public const int TOTAL_WAIT_TIME_IN_MS_COLUMN_ID = 6;
        public const int WAITS_FOR_IO_COUNT_COLUMN_ID = 7;
        public const int IO_WAIT_TIME_IN_MS_COLUMN_ID = 8;
        public const int WAITS_FOR_NEW_LOG_COUNT_COLUMN_ID = 9;
        public const int NEW_LOG_WAIT_TIME_IN_MS_COLUMN_ID = 10;
        public const int IDLE_ATTEMPTS_COUNT_COLUMN_ID = 11;
        /// <summary>
        /// Dispatch and serialization values run from 12 to 17, with the serializer's user and
        /// kernel times at 15 and 16.
        /// </summary>
        public const int TX_SEGMENTS_DISPATCHED_COUNT_COLUMN_ID = 12;
        public const int SEGMENT_BYTES_DISPATCHED_COLUMN_ID = 13;
        public const int BYTES_SERIALIZED_COLUMN_ID = 14;
        public const int SERIALIZER_USER_TIME_IN_MS_COLUMN_ID = 15;
        public const int SERIALIZER_KERNEL_TIME_IN_MS_COLUMN_ID = 16;
        public const int XTP_LOG_BYTES_CONSUMED_COLUMN_ID = 17;
        public const int CHECKPOINTS_CLOSED_COLUMN_ID = 18;
        public const int LAST_CLOSED_CHECKPOINT_TS_COLUMN_ID = 19;
        /// <summary>
        /// The four HARDENED_ columns are contiguous from 20 to 23: recovery LSN, root file guid,
        /// root file watermark, and truncation LSN.
        /// </summary>
        public const int HARDENED_RECOVERY_LSN_COLUMN_ID = 20;
        public const int HARDENED_ROOT_FILE_GUID_COLUMN_ID = 21;
        public const int HARDENED_ROOT_FILE_WATERMARK_COLUMN_ID = 22;
        public const int HARDENED_TRUNCATION_LSN_COLUMN_ID = 23;
        public const int LOG_BYTES_SINCE_LAST_CLOSE_COLUMN_ID = 24;
        public const int TIME_SINCE_LAST_CLOSE_IN_MS_COLUMN_ID = 25;
        /// <summary>
        /// The current checkpoint id and segment count (26, 27) come after the
        /// time-since-last-close columns, and before the recovery and outstanding values.
        /// </summary>
        public const int CURRENT_CHECKPOINT_ID_COLUMN_ID = 26;
        public const int CURRENT_CHECKPOINT_SEGMENT_COUNT_COLUMN_ID = 27;
        public const int RECOVERY_LSN_CANDIDATE_COLUMN_ID = 28;
        public const int OUTSTANDING_CHECKPOINT_COUNT_COLUMN_ID = 29;
        public const int CLOSING_CHECKPOINT_ID_COLUMN_ID = 30;
        public const int RECOVERY_CHECKPOINT_ID_COLUMN_ID = 31;
        public const int RECOVERY_CHECKPOINT_TS_COLUMN_ID = 32;
        /// <summary>
        /// The two BOOTSTRAP_ columns sit at 33 and 34, just before the internal error code at 35.
        /// </summary>
        public const int BOOTSTRAP_RECOVERY_LSN_COLUMN_ID = 33;
        public const int BOOTSTRAP_ROOT_FILE_GUID_COLUMN_ID = 34;
        public const int INTERNAL_ERROR_CODE_COLUMN_ID = 35;
        /// <summary>
        /// BYTES_OF_LARGE_DATA_SERIALIZED is the highest ordinal at 36, apart from BYTES_SERIALIZED
        /// at 14.
        /// </summary>
        public const int BYTES_OF_LARGE_DATA_SERIALIZED_COLUMN_ID = 36;
    }
}
