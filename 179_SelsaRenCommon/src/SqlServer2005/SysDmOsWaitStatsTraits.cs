namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Returns information about all the waits encountered by threads that have executed.
	/// </summary>
	public static class SysDmOsWaitStatsTraits
	{
/// <summary>
/// Title: sys.dm_os_wait_stats (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/ms179984.aspx
/// 
/// Use the wait statistics service to enable Microsoft Product Support and advanced users to monitor the 
/// operating system and instance of SQL Server for various potential performance bottlenecks. To see which 
/// threads are currently waiting, use sys.dm_os_waiting_tasks (Transact-SQL). The same wait statistics are 
/// stored in a table named sys.sysperfinfo. Perfmon translates the delta between samples of sys.sysperfinfo 
/// tables to counters of type PERFMON_LARGE_RAW_FRACTION.
/// 
/// Requires VIEW SERVER STATE permission.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_wait_stats]";
		/// <summary>
		/// This ID identifies this view only.
		/// </summary>
		public const int ID = -783733354;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_wait_stats"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int WAIT_TYPE_COLUMN_ID = 1;
		public const int WAITING_TASKS_COUNT_COLUMN_ID = 2;
		/// <summary>
		/// The total wait time at 3 includes the signal wait at 5. The resource part is their
		/// difference, for example 500 minus 120 gives 380 ms.
		/// </summary>
		public const int WAIT_TIME_MS_COLUMN_ID = 3;
		public const int MAX_WAIT_TIME_MS_COLUMN_ID = 4;
		/// <summary>
		/// This is the last of the 5 columns.
		/// </summary>
		public const int SIGNAL_WAIT_TIME_MS_COLUMN_ID = 5;
	} //class SysDmOsWaitStatsTraits
} //namespace
