namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_db_missing_index_groups
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// This object is marked as NOT TABLE FUNCTION
	// This object is marked as VIEW OR TABLE FUNCTION
	// Object ID is: -663312131
	public static class SysDmDbMissingIndexGroupsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_missing_index_groups]";
		public const int ID = -663312131;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_missing_index_groups";
		/// <summary>
		/// A view linking group handles to index handles.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Both columns are handles; this view is read only to join the group stats view to the
		/// details view.
		/// </summary>
		public const int INDEX_GROUP_HANDLE_COLUMN_ID = 1;
		public const int INDEX_HANDLE_COLUMN_ID = 2;
	}
}
