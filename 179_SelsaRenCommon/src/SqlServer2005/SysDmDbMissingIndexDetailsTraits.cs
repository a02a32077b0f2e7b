namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_db_missing_index_details
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// This object is marked as NOT TABLE FUNCTION
	// This object is marked as VIEW OR TABLE FUNCTION
	// Object ID is: -836153001
	public static class SysDmDbMissingIndexDetailsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_missing_index_details]";
		public const int ID = -836153001;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_missing_index_details";
		/// <summary>
		/// A view; its rows join to the missing index groups view through INDEX_HANDLE.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Handle column first at ordinal 1, the key shared with the groups view.
		/// </summary>
		public const int INDEX_HANDLE_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int OBJECT_ID_COLUMN_ID = 3;
		public const int EQUALITY_COLUMNS_COLUMN_ID = 4;
		public const int INEQUALITY_COLUMNS_COLUMN_ID = 5;
		public const int INCLUDED_COLUMNS_COLUMN_ID = 6;
		/// <summary>
		/// Ordinal 7 is the last column, so a full row has seven fields.
		/// </summary>
		public const int STATEMENT_COLUMN_ID = 7;
	}
}
