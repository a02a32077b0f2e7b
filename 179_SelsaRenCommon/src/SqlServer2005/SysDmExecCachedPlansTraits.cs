namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_exec_cached_plans
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// This object is marked as NOT TABLE FUNCTION
	// This object is marked as VIEW OR TABLE FUNCTION
	// Object ID is: -655991572
	public static class SysDmExecCachedPlansTraits
	{
		public const string FULL_NAME = "[sys].[dm_exec_cached_plans]";
		public const int ID = -655991572;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_cached_plans";
		/// <summary>
		/// A view, read without arguments.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals 1 to 8 contiguous.
		/// </summary>
		public const int BUCKETID_COLUMN_ID = 1;
		public const int REFCOUNTS_COLUMN_ID = 2;
		/// <summary>
		/// Same column name as in the dependent objects function but at ordinal 3 here.
		/// </summary>
		public const int USECOUNTS_COLUMN_ID = 3;
		public const int SIZE_IN_BYTES_COLUMN_ID = 4;
		public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 5;
		public const int CACHEOBJTYPE_COLUMN_ID = 6;
		public const int OBJTYPE_COLUMN_ID = 7;
		/// <summary>
		/// Plan handle last at 8; it is the key passed to the plan functions.
		/// </summary>
		public const int PLAN_HANDLE_COLUMN_ID = 8;
	}
}
