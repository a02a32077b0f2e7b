namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_db_session_space_usage
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// This object is marked as NOT TABLE FUNCTION
	// This object is marked as VIEW OR TABLE FUNCTION
	// Object ID is: -922655422
	public static class SysDmDbSessionSpaceUsageTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_session_space_usage]";
		public const int ID = -922655422;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_session_space_usage";
		/// <summary>
		/// A view, read without arguments.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals 1 to 6; allocation and deallocation counts alternate, alloc first, for user
		/// then internal objects.
		/// </summary>
		public const int SESSION_ID_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		/// <summary>
		/// A dealloc column always follows its alloc column by one, e.g. 3 and 4.
		/// </summary>
		public const int USER_OBJECTS_ALLOC_PAGE_COUNT_COLUMN_ID = 3;
		public const int USER_OBJECTS_DEALLOC_PAGE_COUNT_COLUMN_ID = 4;
		public const int INTERNAL_OBJECTS_ALLOC_PAGE_COUNT_COLUMN_ID = 5;
		public const int INTERNAL_OBJECTS_DEALLOC_PAGE_COUNT_COLUMN_ID = 6;
	}
}
