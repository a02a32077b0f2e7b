namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_exec_query_resource_semaphores
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// This object is marked as NOT TABLE FUNCTION
	// This object is marked as VIEW OR TABLE FUNCTION
	// Object ID is: -189437573
	public static class SysDmExecQueryResourceSemaphoresTraits
	{
		public const string FULL_NAME = "[sys].[dm_exec_query_resource_semaphores]";
		public const int ID = -189437573;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_query_resource_semaphores";
		/// <summary>
		/// A view, read without arguments.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals 1 to 11 contiguous; the semaphore id is the key used by the memory grants view.
		/// </summary>
		public const int RESOURCE_SEMAPHORE_ID_COLUMN_ID = 1;
		/// <summary>
		/// Memory columns in KB run 2 to 7.
		/// </summary>
		public const int TARGET_MEMORY_KB_COLUMN_ID = 2;
		public const int MAX_TARGET_MEMORY_KB_COLUMN_ID = 3;
		public const int TOTAL_MEMORY_KB_COLUMN_ID = 4;
		public const int AVAILABLE_MEMORY_KB_COLUMN_ID = 5;
		public const int GRANTED_MEMORY_KB_COLUMN_ID = 6;
		public const int USED_MEMORY_KB_COLUMN_ID = 7;
		/// <summary>
		/// Counts run 8 to 11, after the memory block.
		/// </summary>
		public const int GRANTEE_COUNT_COLUMN_ID = 8;
		public const int WAITER_COUNT_COLUMN_ID = 9;
		public const int TIMEOUT_ERROR_COUNT_COLUMN_ID = 10;
		public const int FORCED_GRANT_COUNT_COLUMN_ID = 11;
	}
}
