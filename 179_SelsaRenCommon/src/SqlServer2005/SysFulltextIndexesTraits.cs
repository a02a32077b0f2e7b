namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[fulltext_indexes] system view.
	public static class SysFulltextIndexesTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[fulltext_indexes]";
		/// The ID of the system view.
		public const int ID = -404;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "fulltext_indexes";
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
		/// The column ID for the [unique_index_id] column.
		public const int UNIQUE_INDEX_ID_COLUMN_ID = 2;
		/// The column ID for the [fulltext_catalog_id] column.
		public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 3;
		/// The column ID for the [is_enabled] column.
		public const int IS_ENABLED_COLUMN_ID = 4;
		/// The column ID for the [change_tracking_state] column.
		public const int CHANGE_TRACKING_STATE_COLUMN_ID = 5;
		/// The column ID for the [change_tracking_state_desc] column.
		public const int CHANGE_TRACKING_STATE_DESC_COLUMN_ID = 6;
		/// The column ID for the [has_crawl_completed] column.
		public const int HAS_CRAWL_COMPLETED_COLUMN_ID = 7;
		/// The column ID for the [crawl_type] column.
		public const int CRAWL_TYPE_COLUMN_ID = 8;
		/// The column ID for the [crawl_type_desc] column.
		public const int CRAWL_TYPE_DESC_COLUMN_ID = 9;
		/// The column ID for the [crawl_start_date] column.
		public const int CRAWL_START_DATE_COLUMN_ID = 10;
		/// The column ID for the [crawl_end_date] column.
		public const int CRAWL_END_DATE_COLUMN_ID = 11;
		/// The column ID for the [incremental_timestamp] column.
		public const int INCREMENTAL_TIMESTAMP_COLUMN_ID = 12;
	}
}
