namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_exec_background_job_queue
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// This object is marked as NOT TABLE FUNCTION
	// This object is marked as VIEW OR TABLE FUNCTION
	// Object ID is: -840336043
	public static class SysDmExecBackgroundJobQueueTraits
	{
		public const string FULL_NAME = "[sys].[dm_exec_background_job_queue]";
		public const int ID = -840336043;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_background_job_queue";
		/// <summary>
		/// A view, read without arguments.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals 1 to 12; TIME_QUEUED is first, before JOB_ID.
		/// </summary>
		public const int TIME_QUEUED_COLUMN_ID = 1;
		public const int JOB_ID_COLUMN_ID = 2;
		public const int DATABASE_ID_COLUMN_ID = 3;
		/// <summary>
		/// Four numbered object id columns at consecutive ordinals 4 to 7; suffix n maps to ordinal
		/// n + 3.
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
		/// Last column, so a full row has twelve fields.
		/// </summary>
		public const int SESSION_ID_COLUMN_ID = 12;
	}
}
