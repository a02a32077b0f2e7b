namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Returns information about the wait queue of tasks that are waiting on some resource.
	/// </summary>
	public static class SysDmOsWaitingTasksTraits
	{
/// <summary>
/// Title: sys.dm_os_waiting_tasks (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/ms188743.aspx
/// 
/// Requires VIEW SERVER STATE permission. If a user does not have view server state permission on the server, 
/// the user cannot see any columns of this view.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_waiting_tasks]";
		/// <summary>
		/// According to the summary, a user without the permission sees no columns at all.
		/// </summary>
		public const int ID = -841805201;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_waiting_tasks"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int WAITING_TASK_ADDRESS_COLUMN_ID = 1;
		public const int SESSION_ID_COLUMN_ID = 2;
		public const int EXEC_CONTEXT_ID_COLUMN_ID = 3;
		public const int WAIT_DURATION_MS_COLUMN_ID = 4;
		public const int WAIT_TYPE_COLUMN_ID = 5;
		public const int RESOURCE_ADDRESS_COLUMN_ID = 6;
		public const int BLOCKING_TASK_ADDRESS_COLUMN_ID = 7;
		/// <summary>
		/// The blocking session columns can be empty when the task is not blocked by another
		/// session, so read them as nullable.
		/// </summary>
		public const int BLOCKING_SESSION_ID_COLUMN_ID = 8;
		public const int BLOCKING_EXEC_CONTEXT_ID_COLUMN_ID = 9;
		/// <summary>
		/// This is the last of the 10 columns.
		/// </summary>
		public const int RESOURCE_DESCRIPTION_COLUMN_ID = 10;
	} //class SysDmOsWaitingTasksTraits
} //namespace
