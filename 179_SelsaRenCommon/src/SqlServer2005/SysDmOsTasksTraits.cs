namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Returns one row per task that is active in the instance of SQL Server.
	/// </summary>
	public static class SysDmOsTasksTraits
	{
/// <summary>
/// Title: sys.dm_os_tasks (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/ms174963.aspx
/// 
/// Requires VIEW SERVER STATE permission.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_tasks]";
		/// <summary>
		/// This ID identifies this view only.
		/// </summary>
		public const int ID = -104729818;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_tasks"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int TASK_ADDRESS_COLUMN_ID = 1;
		public const int TASK_STATE_COLUMN_ID = 2;
		public const int CONTEXT_SWITCHES_COUNT_COLUMN_ID = 3;
		public const int PENDING_IO_COUNT_COLUMN_ID = 4;
		public const int PENDING_IO_BYTE_COUNT_COLUMN_ID = 5;
		public const int PENDING_IO_BYTE_AVERAGE_COLUMN_ID = 6;
		/// <summary>
		/// The scheduler ID at 7 matches the scheduler ID in the schedulers view, at 3.
		/// </summary>
		public const int SCHEDULER_ID_COLUMN_ID = 7;
		public const int SESSION_ID_COLUMN_ID = 8;
		public const int EXEC_CONTEXT_ID_COLUMN_ID = 9;
		public const int REQUEST_ID_COLUMN_ID = 10;
		public const int WORKER_ADDRESS_COLUMN_ID = 11;
		/// <summary>
		/// This is the last of the 12 columns.
		/// </summary>
		public const int HOST_ADDRESS_COLUMN_ID = 12;
	} //class SysDmOsTasksTraits
} //namespace
