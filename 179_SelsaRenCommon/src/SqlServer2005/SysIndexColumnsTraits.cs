namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[index_columns] system view.
	public static class SysIndexColumnsTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[index_columns]";
		/// The ID of the system view.
		public const int ID = -401;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "index_columns";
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
		/// The column ID for the [index_id] column.
		public const int INDEX_ID_COLUMN_ID = 2;
		/// The column ID for the [index_column_id] column.
		public const int INDEX_COLUMN_ID_COLUMN_ID = 3;
		/// The column ID for the [column_id] column.
		public const int COLUMN_ID_COLUMN_ID = 4;
		/// The column ID for the [key_ordinal] column.
		public const int KEY_ORDINAL_COLUMN_ID = 5;
		/// The column ID for the [partition_ordinal] column.
		public const int PARTITION_ORDINAL_COLUMN_ID = 6;
		/// The column ID for the [is_descending_key] column.
		public const int IS_DESCENDING_KEY_COLUMN_ID = 7;
		/// The column ID for the [is_included_column] column.
		public const int IS_INCLUDED_COLUMN_COLUMN_ID = 8;
	}
}
