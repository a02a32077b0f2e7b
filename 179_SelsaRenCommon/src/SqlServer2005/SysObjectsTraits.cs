namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[objects] system view.
	public static class SysObjectsTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[objects]";
		/// The ID of the system view.
		public const int ID = -385;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "objects";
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
		
		/// The column ID for the [name] column.
		public const int NAME_COLUMN_ID = 1;
		/// The column ID for the [object_id] column.
		public const int OBJECT_ID_COLUMN_ID = 2;
		/// The column ID for the [principal_id] column.
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		/// The column ID for the [schema_id] column.
		public const int SCHEMA_ID_COLUMN_ID = 4;
		/// The column ID for the [parent_object_id] column.
		public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
		/// The column ID for the [type] column.
		public const int TYPE_COLUMN_ID = 6;
		/// The column ID for the [type_desc] column.
		public const int TYPE_DESC_COLUMN_ID = 7;
		/// The column ID for the [create_date] column.
		public const int CREATE_DATE_COLUMN_ID = 8;
		/// The column ID for the [modify_date] column.
		public const int MODIFY_DATE_COLUMN_ID = 9;
		/// The column ID for the [is_ms_shipped] column.
		public const int IS_MS_SHIPPED_COLUMN_ID = 10;
		/// The column ID for the [is_published] column.
		public const int IS_PUBLISHED_COLUMN_ID = 11;
		/// The column ID for the [is_schema_published] column.
		public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
	}
}
