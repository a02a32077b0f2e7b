/*
 * Holds, as constants, the metadata for the view [sys].[dm_exec_background_job_queue_stats]:
 * names, object id, type code, kind flags and the 1-based positions of eleven counter and timing
 * columns.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmExecBackgroundJobQueueStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_background_job_queue_stats]";
        public const int ID = -575104509;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_background_job_queue_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions run 1 through 11 without gaps, so inserting a column in the middle means
        /// renumbering every constant after it.
        /// </summary>
        public const int QUEUE_MAX_LEN_COLUMN_ID = 1;
        public const int ENQUEUED_COUNT_COLUMN_ID = 2;
        public const int STARTED_COUNT_COLUMN_ID = 3;
        public const int ENDED_COUNT_COLUMN_ID = 4;
        /// <summary>
        /// The three failure counts, 5 to 7, come before the two enqueue failure counts, 8 and 9.
        /// </summary>
        public const int FAILED_LOCK_COUNT_COLUMN_ID = 5;
        public const int FAILED_OTHER_COUNT_COLUMN_ID = 6;
        public const int FAILED_GIVEUP_COUNT_COLUMN_ID = 7;
        public const int ENQUEUE_FAILED_FULL_COUNT_COLUMN_ID = 8;
        public const int ENQUEUE_FAILED_DUPLICATE_COUNT_COLUMN_ID = 9;
        /// <summary>
        /// The elapsed-time pair, average then maximum, closes the list at 10 and 11.
        /// </summary>
        public const int ELAPSED_AVG_MS_COLUMN_ID = 10;
        public const int ELAPSED_MAX_MS_COLUMN_ID = 11;
    } // end of public class SysDmExecBackgroundJobQueueStatsTraits 
} //end of SelsaRen.Common.SqlServer2012
