namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[fulltext_index_catalog_usages] in Microsoft SQL Server
	/// </summary>
	public static class SysFulltextIndexCatalogUsagesTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fulltext_index_catalog_usages]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -482;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fulltext_index_catalog_usages";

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
		/// index_id column index
		/// </summary>
		public const int INDEX_ID_COLUMN_ID = 2;

		/// <summary>
		/// fulltext_catalog_id column index
		/// </summary>
		public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 3;
 	}
}
