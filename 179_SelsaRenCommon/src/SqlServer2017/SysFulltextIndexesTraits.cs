namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[fulltext_indexes] in Microsoft SQL Server
	/// </summary>
	public static class SysFulltextIndexesTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fulltext_indexes]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -404;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fulltext_indexes";

		 /// <summary>
		 /// Database object type
		 /// </summary>
		public const string TYPE = "V";

		/// <summary>
		/// Is system table
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Is a table
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Is fake table
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Is Table Valued Function
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// object_id column index
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;

		/// <summary>
		/// unique_index_id column index
		/// </summary>
		public const int UNIQUE_INDEX_ID_COLUMN_ID = 2;

		/// <summary>
		/// fulltext_catalog_id column index
		/// </summary>
		public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 3;

		/// <summary>
		/// is_enabled column index
		/// </summary>
		public const int IS_ENABLED_COLUMN_ID = 4;

		/// <summary>
		/// change_tracking_state column index
		/// </summary>
		public const int CHANGE_TRACKING_STATE_COLUMN_ID = 5;

		/// <summary>
		/// change_tracking_state_desc column index
		/// </summary>
		public const int CHANGE_TRACKING_STATE_DESC_COLUMN_ID = 6;

		/// <summary>
		/// has_crawl_completed column index
		/// </summary>
		public const int HAS_CRAWL_COMPLETED_COLUMN_ID = 7;

		/// <summary>
		/// crawl_type column index
		/// </summary>
		public const int CRAWL_TYPE_COLUMN_ID = 8;

		/// <summary>
		/// crawl_type_desc column index
		/// </summary>
		public const int CRAWL_TYPE_DESC_COLUMN_ID = 9;

		/// <summary>
		/// crawl_start_date column index
		/// </summary>
		public const int CRAWL_START_DATE_COLUMN_ID = 10;

		/// <summary>
		/// crawl_end_date column index
		/// </summary>
		public const int CRAWL_END_DATE_COLUMN_ID = 11;

		/// <summary>
		/// incremental_timestamp column index
		/// </summary>
		public const int INCREMENTAL_TIMESTAMP_COLUMN_ID = 12;

		/// <summary>
		/// stoplist_id column index
		/// </summary>
		public const int STOPLIST_ID_COLUMN_ID = 13;

		/// <summary>
		/// property_list_id column index
		/// </summary>
		public const int PROPERTY_LIST_ID_COLUMN_ID = 14;

		/// <summary>
		/// data_space_id column index
		/// </summary>
		public const int DATA_SPACE_ID_COLUMN_ID = 15;
 	}
}
