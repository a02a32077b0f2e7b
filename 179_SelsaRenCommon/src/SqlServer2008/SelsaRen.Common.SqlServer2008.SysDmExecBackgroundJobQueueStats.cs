/*
 * Describes [sys].[dm_exec_background_job_queue_stats] by constants: identity fields plus eleven
 * column ordinals. No field is computed and none can change, since all are const and therefore
 * compiled into their users.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmExecBackgroundJobQueueStatsTraits
    {
        #region Constants
        

        public const string FULL_NAME = "[sys].[dm_exec_background_job_queue_stats]";

        public const int ID = -575104509;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_background_job_queue_stats";
        public const string TYPE = "V";
          
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// Ordinals 1–11 without gaps. The three FAILED_* counts take 5–7, and the two
        /// ENQUEUE_FAILED_* counts follow at 8–9, ahead of the average and maximum elapsed
        /// milliseconds at 10–11.
        /// </summary>
        public const int QUEUE_MAX_LEN_COLUMN_ID = 1;
        
        public const int ENQUEUED_COUNT_COLUMN_ID = 2;
        
        public const int STARTED_COUNT_COLUMN_ID = 3;
        
        public const int ENDED_COUNT_COLUMN_ID = 4;
        
        public const int FAILED_LOCK_COUNT_COLUMN_ID = 5;
        
        public const int FAILED_OTHER_COUNT_COLUMN_ID = 6;
        
        public const int FAILED_GIVEUP_COUNT_COLUMN_ID = 7;
        
        public const int ENQUEUE_FAILED_FULL_COUNT_COLUMN_ID = 8;
        
        public const int ENQUEUE_FAILED_DUPLICATE_COUNT_COLUMN_ID = 9;
        
        public const int ELAPSED_AVG_MS_COLUMN_ID = 10;
        
        public const int ELAPSED_MAX_MS_COLUMN_ID = 11;
        #endregion



        #endregion



    }

}
