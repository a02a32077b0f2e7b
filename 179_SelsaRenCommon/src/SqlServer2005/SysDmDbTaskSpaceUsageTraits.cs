namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_db_task_space_usage
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// This object is marked as NOT TABLE FUNCTION
	// This object is marked as VIEW OR TABLE FUNCTION
	// Object ID is: -1030289985
	public static class SysDmDbTaskSpaceUsageTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_task_space_usage]";
		public const int ID = -1030289985;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_task_space_usage";
		/// <summary>
		/// A view, read without arguments.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Same layout as the session space view shifted by two, since REQUEST_ID and
		/// EXEC_CONTEXT_ID are inserted at 2 and 3.
		/// </summary>
		public const int SESSION_ID_COLUMN_ID = 1;
		public const int REQUEST_ID_COLUMN_ID = 2;
		public const int EXEC_CONTEXT_ID_COLUMN_ID = 3;
		public const int DATABASE_ID_COLUMN_ID = 4;
		/// <summary>
		/// Page counts start at 5 here against 3 in the session view; don't share ordinals between
		/// the two tables.
		/// </summary>
		public const int USER_OBJECTS_ALLOC_PAGE_COUNT_COLUMN_ID = 5;
		public const int USER_OBJECTS_DEALLOC_PAGE_COUNT_COLUMN_ID = 6;
		public const int INTERNAL_OBJECTS_ALLOC_PAGE_COUNT_COLUMN_ID = 7;
		public const int INTERNAL_OBJECTS_DEALLOC_PAGE_COUNT_COLUMN_ID = 8;
	}
}
