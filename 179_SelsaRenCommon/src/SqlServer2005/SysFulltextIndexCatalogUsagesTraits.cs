namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[fulltext_index_catalog_usages] system view.
	public static class SysFulltextIndexCatalogUsagesTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[fulltext_index_catalog_usages]";
		/// The ID of the system view.
		public const int ID = -482;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "fulltext_index_catalog_usages";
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
		/// The column ID for the [fulltext_catalog_id] column.
		public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 3;
	}
}
