namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_db_missing_index_columns
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// Object ID is: -963369315
	public static class SysDmDbMissingIndexColumnsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_missing_index_columns]";
		public const int ID = -963369315;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_missing_index_columns";
		/// <summary>
		/// "IF" means this is called with arguments, not read as a plain view.
		/// </summary>
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Prefix COLUMN_ID plus the suffix _COLUMN_ID gives the doubled name; it is the ordinal of
		/// the result column named column_id.
		/// </summary>
		public const int COLUMN_ID_COLUMN_ID = 1;
		public const int COLUMN_NAME_COLUMN_ID = 2;
		public const int COLUMN_USAGE_COLUMN_ID = 3;
	}
}
