namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Returns one row per scheduler in SQL Server where each scheduler is mapped to an individual processor. Is used to monitor the condition of a scheduler, or to identify runaway tasks.
	/// </summary>
	public static class SysDmOsSchedulersTraits
	{
/// <summary>
/// Title: sys.dm_os_schedulers (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/ms178144.aspx
/// 
/// Requires VIEW SERVER STATE permission.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_schedulers]";
		/// <summary>
		/// This ID identifies this view only.
		/// </summary>
		public const int ID = -1009023505;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_schedulers"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int SCHEDULER_ADDRESS_COLUMN_ID = 1;
		public const int PARENT_NODE_ID_COLUMN_ID = 2;
		/// <summary>
		/// The scheduler ID at 3 is the value that the tasks view repeats in its own column at 7.
		/// </summary>
		public const int SCHEDULER_ID_COLUMN_ID = 3;
		public const int CPU_ID_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
		public const int IS_ONLINE_COLUMN_ID = 6;
		public const int IS_IDLE_COLUMN_ID = 7;
		public const int PREEMPTIVE_SWITCHES_COUNT_COLUMN_ID = 8;
		public const int CONTEXT_SWITCHES_COUNT_COLUMN_ID = 9;
		public const int IDLE_SWITCHES_COUNT_COLUMN_ID = 10;
		public const int CURRENT_TASKS_COUNT_COLUMN_ID = 11;
		public const int RUNNABLE_TASKS_COUNT_COLUMN_ID = 12;
		public const int CURRENT_WORKERS_COUNT_COLUMN_ID = 13;
		public const int ACTIVE_WORKERS_COUNT_COLUMN_ID = 14;
		public const int WORK_QUEUE_COUNT_COLUMN_ID = 15;
		public const int PENDING_DISK_IO_COUNT_COLUMN_ID = 16;
		/// <summary>
		/// This view has 23 columns, more than any other view here except the workers view and the
		/// replication articles view.
		/// </summary>
		public const int LOAD_FACTOR_COLUMN_ID = 17;
		public const int YIELD_COUNT_COLUMN_ID = 18;
		public const int LAST_TIMER_ACTIVITY_COLUMN_ID = 19;
		public const int FAILED_TO_CREATE_WORKER_COLUMN_ID = 20;
		public const int ACTIVE_WORKER_ADDRESS_COLUMN_ID = 21;
		public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 22;
		/// <summary>
		/// This is the last of the 23 columns.
		/// </summary>
		public const int TASK_MEMORY_OBJECT_ADDRESS_COLUMN_ID = 23;
	} //class SysDmOsSchedulersTraits
} //namespace
