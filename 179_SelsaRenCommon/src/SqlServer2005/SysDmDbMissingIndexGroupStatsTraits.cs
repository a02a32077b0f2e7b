namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_db_missing_index_group_stats
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// This object is marked as NOT TABLE FUNCTION
	// This object is marked as VIEW OR TABLE FUNCTION
	// Object ID is: -185662232
	public static class SysDmDbMissingIndexGroupStatsTraits
	{
		/// <summary>
		/// Full quoted name, kept consistent with SCHEMA and NAME below.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_db_missing_index_group_stats]";
		public const int ID = -185662232;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_missing_index_group_stats";
		/// <summary>
		/// A view with no arguments.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Group handle at ordinal 1; it matches INDEX_GROUP_HANDLE in the missing index groups
		/// view.
		/// </summary>
		public const int GROUP_HANDLE_COLUMN_ID = 1;
		public const int UNIQUE_COMPILES_COLUMN_ID = 2;
		/// <summary>
		/// User counters occupy 3 to 8 and system counters 9 to 14, six columns each in the same
		/// order.
		/// </summary>
		public const int USER_SEEKS_COLUMN_ID = 3;
		public const int USER_SCANS_COLUMN_ID = 4;
		public const int LAST_USER_SEEK_COLUMN_ID = 5;
		public const int LAST_USER_SCAN_COLUMN_ID = 6;
		public const int AVG_TOTAL_USER_COST_COLUMN_ID = 7;
		public const int AVG_USER_IMPACT_COLUMN_ID = 8;
		/// <summary>
		/// System block starts six after USER_SEEKS at 3, mirroring the user block.
		/// </summary>
		public const int SYSTEM_SEEKS_COLUMN_ID = 9;
		public const int SYSTEM_SCANS_COLUMN_ID = 10;
		public const int LAST_SYSTEM_SEEK_COLUMN_ID = 11;
		public const int LAST_SYSTEM_SCAN_COLUMN_ID = 12;
		public const int AVG_TOTAL_SYSTEM_COST_COLUMN_ID = 13;
		/// <summary>
		/// Highest ordinal, 14, equals the number of result columns.
		/// </summary>
		public const int AVG_SYSTEM_IMPACT_COLUMN_ID = 14;
	}
}
