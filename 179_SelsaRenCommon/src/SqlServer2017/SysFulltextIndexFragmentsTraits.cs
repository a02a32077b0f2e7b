namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[fulltext_index_fragments] in Microsoft SQL Server
	/// </summary>
	public static class SysFulltextIndexFragmentsTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fulltext_index_fragments]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -503;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fulltext_index_fragments";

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
		/// table_id column index
		/// </summary>
		public const int TABLE_ID_COLUMN_ID = 1;

		/// <summary>
		/// fragment_id column index
		/// </summary>
		public const int FRAGMENT_ID_COLUMN_ID = 2;

		/// <summary>
		/// fragment_object_id column index
		/// </summary>
		public const int FRAGMENT_OBJECT_ID_COLUMN_ID = 3;

		/// <summary>
		/// timestamp column index
		/// </summary>
		public const int TIMESTAMP_COLUMN_ID = 4;

		/// <summary>
		/// status column index
		/// </summary>
		public const int STATUS_COLUMN_ID = 5;

		/// <summary>
		/// data_size column index
		/// </summary>
		public const int DATA_SIZE_COLUMN_ID = 6;

		/// <summary>
		/// row_count column index
		/// </summary>
		public const int ROW_COUNT_COLUMN_ID = 7;
 	}
}
