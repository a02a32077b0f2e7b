/*
 * Holds compile-time constants that name the [sys].[dm_db_xtp_checkpoint_stats] view and give each
 * of its fifteen columns a one-based id. Nothing here is computed. Every member is a const, so C#
 * copies its value into each assembly that reads it, and such an assembly sees a change only after
 * it is rebuilt.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmDbXtpCheckpointStatsTraits
    {
        /// <summary>
        /// Kept equal by hand to "[" + SCHEMA + "].[" + NAME + "]", because no code derives one
        /// from the others.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_xtp_checkpoint_stats]";
        /// <summary>
        /// A fixed integer given as is and not computed anywhere here.
        /// </summary>
        public const Int32 ID = -758382325;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_checkpoint_stats";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ids run from 1 to 15 with no gaps. A zero-based index would be the id minus one,
        /// so CHECKPOINT_LSN at 12 becomes 11.
        /// </summary>
        public const Int32 LOG_TO_PROCESS_IN_BYTES_COLUMN_ID = 1;
        public const Int32 TOTAL_LOG_BLOCKS_PROCESSED_COLUMN_ID = 2;
        public const Int32 TOTAL_LOG_RECORDS_PROCESSED_COLUMN_ID = 3;
        public const Int32 XTP_LOG_RECORDS_PROCESSED_COLUMN_ID = 4;
        public const Int32 TOTAL_WAIT_TIME_IN_MS_COLUMN_ID = 5;
        public const Int32 WAITS_FOR_IO_COLUMN_ID = 6;
        public const Int32 IO_WAIT_TIME_IN_MS_COLUMN_ID = 7;
        public const Int32 WAITS_FOR_NEW_LOG_COLUMN_ID = 8;
        public const Int32 NEW_LOG_WAIT_TIME_IN_MS_COLUMN_ID = 9;
        public const Int32 LOG_GENERATED_SINCE_LAST_CHECKPOINT_IN_BYTES_COLUMN_ID = 10;
        public const Int32 TIME_SINCE_LAST_CHECKPOINT_IN_MS_COLUMN_ID = 11;
        public const Int32 CHECKPOINT_LSN_COLUMN_ID = 12;
        public const Int32 CURRENT_LSN_COLUMN_ID = 13;
        public const Int32 END_OF_LOG_LSN_COLUMN_ID = 14;
        public const Int32 TASK_ADDRESS_COLUMN_ID = 15;
    }
}
