using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_exec_background_job_queue_stats traits:
  /// -FULL_NAME is '[sys].[dm_exec_background_job_queue_stats]'
  /// -ID is set to -575104509
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_exec_background_job_queue_stats'
  /// -TYPE is 'V'
  /// -QUEUE_MAX_LEN_COLUMN_ID is set to 1
  /// -ENQUEUED_COUNT_COLUMN_ID is set to 2
  /// -STARTED_COUNT_COLUMN_ID is set to 3
  /// -ENDED_COUNT_COLUMN_ID is set to 4
  /// -FAILED_LOCK_COUNT_COLUMN_ID is set to 5
  /// -FAILED_OTHER_COUNT_COLUMN_ID is set to 6
  /// -FAILED_GIVEUP_COUNT_COLUMN_ID is set to 7
  /// -ENQUEUE_FAILED_FULL_COUNT_COLUMN_ID is set to 8
  /// -ENQUEUE_FAILED_DUPLICATE_COUNT_COLUMN_ID is set to 9
  /// -ELAPSED_AVG_MS_COLUMN_ID is set to 10
  /// -ELAPSED_MAX_MS_COLUMN_ID is set to 11
  /// Inferred from 'sys.dm_exec_background_job_queue_stats' view
  /// </summary>
  public static class SysDmExecBackgroundJobQueueStatsTraits
  {
    /// <summary>
    /// Bracket-quoted two-part name of the background job queue stats view.
    /// </summary>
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
    /// The view returns counters only, with the queue length limit at ordinal 1.
    /// </summary>
    public const int QUEUE_MAX_LEN_COLUMN_ID = 1;
    public const int ENQUEUED_COUNT_COLUMN_ID = 2;
    public const int STARTED_COUNT_COLUMN_ID = 3;
    public const int ENDED_COUNT_COLUMN_ID = 4;
    /// <summary>
    /// Failure counters occupy 5 to 7 and enqueue failures occupy 8 and 9. Summing 5 to 7 gives the
    /// job failures after a job has started.
    /// </summary>
    public const int FAILED_LOCK_COUNT_COLUMN_ID = 5;
    public const int FAILED_OTHER_COUNT_COLUMN_ID = 6;
    public const int FAILED_GIVEUP_COUNT_COLUMN_ID = 7;
    public const int ENQUEUE_FAILED_FULL_COUNT_COLUMN_ID = 8;
    public const int ENQUEUE_FAILED_DUPLICATE_COUNT_COLUMN_ID = 9;
    /// <summary>
    /// Elapsed times are in milliseconds by name. The average and maximum are at 10 and 11.
    /// </summary>
    public const int ELAPSED_AVG_MS_COLUMN_ID = 10;
    public const int ELAPSED_MAX_MS_COLUMN_ID = 11;
  } // SysDmExecBackgroundJobQueueStatsTraits
}
