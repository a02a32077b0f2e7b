namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_exec_background_job_queue_stats
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// This object is marked as NOT TABLE FUNCTION
	// This object is marked as VIEW OR TABLE FUNCTION
	// Object ID is: -575104509
	public static class SysDmExecBackgroundJobQueueStatsTraits
	{
		public const string FULL_NAME = "[sys].[dm_exec_background_job_queue_stats]";
		public const int ID = -575104509;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_background_job_queue_stats";
		/// <summary>
		/// A view, read without arguments.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals 1 to 11 without gaps.
		/// </summary>
		public const int QUEUE_MAX_LEN_COLUMN_ID = 1;
		public const int ENQUEUED_COUNT_COLUMN_ID = 2;
		public const int STARTED_COUNT_COLUMN_ID = 3;
		public const int ENDED_COUNT_COLUMN_ID = 4;
		/// <summary>
		/// Failure counters run 5 to 9: three job failure kinds, then two enqueue failure kinds.
		/// </summary>
		public const int FAILED_LOCK_COUNT_COLUMN_ID = 5;
		public const int FAILED_OTHER_COUNT_COLUMN_ID = 6;
		public const int FAILED_GIVEUP_COUNT_COLUMN_ID = 7;
		public const int ENQUEUE_FAILED_FULL_COUNT_COLUMN_ID = 8;
		public const int ENQUEUE_FAILED_DUPLICATE_COUNT_COLUMN_ID = 9;
		/// <summary>
		/// Timing columns come last, average at 10 and maximum at 11.
		/// </summary>
		public const int ELAPSED_AVG_MS_COLUMN_ID = 10;
		public const int ELAPSED_MAX_MS_COLUMN_ID = 11;
	}
}
