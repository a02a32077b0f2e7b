namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[fulltext_catalogs] system view.
	public static class SysFulltextCatalogsTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[fulltext_catalogs]";
		/// The ID of the system view.
		public const int ID = -440;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "fulltext_catalogs";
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
		
		/// The column ID for the [fulltext_catalog_id] column.
		public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 1;
		/// The column ID for the [name] column.
		public const int NAME_COLUMN_ID = 2;
		/// The column ID for the [path] column.
		public const int PATH_COLUMN_ID = 3;
		/// The column ID for the [is_default] column.
		public const int IS_DEFAULT_COLUMN_ID = 4;
		/// The column ID for the [is_accent_sensitivity_on] column.
		public const int IS_ACCENT_SENSITIVITY_ON_COLUMN_ID = 5;
		/// The column ID for the [data_space_id] column.
		public const int DATA_SPACE_ID_COLUMN_ID = 6;
		/// The column ID for the [file_id] column.
		public const int FILE_ID_COLUMN_ID = 7;
		/// The column ID for the [principal_id] column.
		public const int PRINCIPAL_ID_COLUMN_ID = 8;
	}
}
