/*
 * Holds constants that name the [sys].[dm_exec_background_job_queue_stats] view and number its
 * eleven columns. The class is static and stateless, and every value is a compile-time literal.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmExecBackgroundJobQueueStatsTraits
    {
        /// <summary>
        /// Kept by hand in step with SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_background_job_queue_stats]";
        public const Int32 ID = -575104509;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_background_job_queue_stats";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ids run from 1 to 11 with no gaps.
        /// </summary>
        public const Int32 QUEUE_MAX_LEN_COLUMN_ID = 1;
        public const Int32 ENQUEUED_COUNT_COLUMN_ID = 2;
        public const Int32 STARTED_COUNT_COLUMN_ID = 3;
        public const Int32 ENDED_COUNT_COLUMN_ID = 4;
        /// <summary>
        /// The failure counters fill 5 to 7, and the enqueue failure counters follow at 8 and 9.
        /// </summary>
        public const Int32 FAILED_LOCK_COUNT_COLUMN_ID = 5;
        public const Int32 FAILED_OTHER_COUNT_COLUMN_ID = 6;
        public const Int32 FAILED_GIVEUP_COUNT_COLUMN_ID = 7;
        public const Int32 ENQUEUE_FAILED_FULL_COUNT_COLUMN_ID = 8;
        public const Int32 ENQUEUE_FAILED_DUPLICATE_COUNT_COLUMN_ID = 9;
        /// <summary>
        /// The two elapsed time columns close the list at 10 and 11.
        /// </summary>
        public const Int32 ELAPSED_AVG_MS_COLUMN_ID = 10;
        public const Int32 ELAPSED_MAX_MS_COLUMN_ID = 11;
    }
}
