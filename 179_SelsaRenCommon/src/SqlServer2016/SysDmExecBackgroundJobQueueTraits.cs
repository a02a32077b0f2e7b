namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_exec_background_job_queue traits:
  /// -FULL_NAME is '[sys].[dm_exec_background_job_queue]'
  /// -ID is set to -840336043
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_exec_background_job_queue'
  /// -TYPE is 'V'
  /// -TIME_QUEUED_COLUMN_ID is set to 1
  /// -JOB_ID_COLUMN_ID is set to 2
  /// -DATABASE_ID_COLUMN_ID is set to 3
  /// -OBJECT_ID1_COLUMN_ID is set to 4
  /// -OBJECT_ID2_COLUMN_ID is set to 5
  /// -OBJECT_ID3_COLUMN_ID is set to 6
  /// -OBJECT_ID4_COLUMN_ID is set to 7
  /// -ERROR_CODE_COLUMN_ID is set to 8
  /// -REQUEST_TYPE_COLUMN_ID is set to 9
  /// -RETRY_COUNT_COLUMN_ID is set to 10
  /// -IN_PROGRESS_COLUMN_ID is set to 11
  /// -SESSION_ID_COLUMN_ID is set to 12
  /// </summary>
  public static class SysDmExecBackgroundJobQueueTraits
  {
    /// <summary>
    /// Bracket-quoted two-part name of the background job queue view.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_exec_background_job_queue]";
    public const int ID = -840336043;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_exec_background_job_queue";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// time_queued comes first, ahead of the job id at 2.
    /// </summary>
    public const int TIME_QUEUED_COLUMN_ID = 1;
    public const int JOB_ID_COLUMN_ID = 2;
    public const int DATABASE_ID_COLUMN_ID = 3;
    /// <summary>
    /// The four object ids take consecutive ordinals 4 to 7, so object idN is at 3 + N.
    /// </summary>
    public const int OBJECT_ID1_COLUMN_ID = 4;
    public const int OBJECT_ID2_COLUMN_ID = 5;
    public const int OBJECT_ID3_COLUMN_ID = 6;
    public const int OBJECT_ID4_COLUMN_ID = 7;
    public const int ERROR_CODE_COLUMN_ID = 8;
    public const int REQUEST_TYPE_COLUMN_ID = 9;
    public const int RETRY_COUNT_COLUMN_ID = 10;
    public const int IN_PROGRESS_COLUMN_ID = 11;
    /// <summary>
    /// session_id is last at 12, whereas in the connections view it is first.
    /// </summary>
    public const int SESSION_ID_COLUMN_ID = 12;
  } // SysDmExecBackgroundJobQueueTraits
}
