namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[indexes] system view.
	public static class SysIndexesTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[indexes]";
		/// The ID of the system view.
		public const int ID = -397;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "indexes";
		/// The type of the system view.
		public const string TYPE = "V";
		/// Whether the system view is a system table.
		public const bool IS_SYSTEM_TABLE = false;
		/// Whether the system view is a table.
		public const bool IS_TABLE = false;
		/// Whether the system view is a fake table.
		public const bool IS_FAKE_TABLE = false;
		/// Whether the system view is a table function.
		public const bool IS_TABLE_FUNCTION = false;
		
		/// The column ID for the [object_id] column.
		public const int OBJECT_ID_COLUMN_ID = 1;
		/// The column ID for the [name] column.
		public const int NAME_COLUMN_ID = 2;
		/// The column ID for the [index_id] column.
		public const int INDEX_ID_COLUMN_ID = 3;
		/// The column ID for the [type] column.
		public const int TYPE_COLUMN_ID = 4;
		/// The column ID for the [type_desc] column.
		public const int TYPE_DESC_COLUMN_ID = 5;
		/// The column ID for the [is_unique] column.
		public const int IS_UNIQUE_COLUMN_ID = 6;
		/// The column ID for the [data_space_id] column.
		public const int DATA_SPACE_ID_COLUMN_ID = 7;
		/// The column ID for the [ignore_dup_key] column.
		public const int IGNORE_DUP_KEY_COLUMN_ID = 8;
		/// The column ID for the [is_primary_key] column.
		public const int IS_PRIMARY_KEY_COLUMN_ID = 9;
		/// The column ID for the [is_unique_constraint] column.
		public const int IS_UNIQUE_CONSTRAINT_COLUMN_ID = 10;
		/// The column ID for the [fill_factor] column.
		public const int FILL_FACTOR_COLUMN_ID = 11;
		/// The column ID for the [is_padded] column.
		public const int IS_PADDED_COLUMN_ID = 12;
		/// The column ID for the [is_disabled] column.
		public const int IS_DISABLED_COLUMN_ID = 13;
		/// The column ID for the [is_hypothetical] column.
		public const int IS_HYPOTHETICAL_COLUMN_ID = 14;
		/// The column ID for the [allow_row_locks] column.
		public const int ALLOW_ROW_LOCKS_COLUMN_ID = 15;
		/// The column ID for the [allow_page_locks] column.
		public const int ALLOW_PAGE_LOCKS_COLUMN_ID = 16;
	}
}
