namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Returns the internal (SQLOS) information derived from SQLOS counters, SQLOS bytes, and the SQLOS page allocator structure.
	/// </summary>
	public static class SysDmOsSysInfoTraits
	{
/// <summary>
/// Title: sys.dm_os_sys_info (Transact-SQL)
/// URI: http://msdn2.microsoft.com/en-us/library/ms174410.aspx
/// 
/// Remarks
/// 
/// Requires VIEW SERVER STATE permission. If a user does not have view server state permission on the server, 
/// the user cannot see any columns of this view.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_sys_info]";
		/// <summary>
		/// This ID identifies this view only.
		/// </summary>
		public const int ID = -215103612;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_sys_info"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// According to the summary, a user without the permission sees no columns at all, so
		/// reading any of these ordinals can fail for that user.
		/// </summary>
		public const int CPU_TICKS_COLUMN_ID = 1;
		public const int MS_TICKS_COLUMN_ID = 2;
		public const int CPU_COUNT_COLUMN_ID = 3;
		/// <summary>
		/// The ratio of CPU ticks to milliseconds is at 4. Divide the ticks at 1 by it to get
		/// milliseconds, for example 3,000,000 ticks divided by 3000 gives 1000 ms.
		/// </summary>
		public const int CPU_TICKS_IN_MS_COLUMN_ID = 4;
		public const int HYPERTHREAD_RATIO_COLUMN_ID = 5;
		public const int PHYSICAL_MEMORY_IN_BYTES_COLUMN_ID = 6;
		public const int VIRTUAL_MEMORY_IN_BYTES_COLUMN_ID = 7;
		public const int BPOOL_COMMITTED_COLUMN_ID = 8;
		public const int BPOOL_COMMIT_TARGET_COLUMN_ID = 9;
		public const int BPOOL_VISIBLE_COLUMN_ID = 10;
		public const int STACK_SIZE_IN_BYTES_COLUMN_ID = 11;
		public const int OS_QUANTUM_COLUMN_ID = 12;
		public const int OS_ERROR_MODE_COLUMN_ID = 13;
		public const int OS_PRIORITY_CLASS_COLUMN_ID = 14;
		public const int MAX_WORKERS_COUNT_COLUMN_ID = 15;
		public const int SCHEDULER_COUNT_COLUMN_ID = 16;
		public const int SCHEDULER_TOTAL_COUNT_COLUMN_ID = 17;
		/// <summary>
		/// This is the last of the 18 columns.
		/// </summary>
		public const int DEADLOCK_MONITOR_SERIAL_NUMBER_COLUMN_ID = 18;
	} //class SysDmOsSysInfoTraits
} //namespace
