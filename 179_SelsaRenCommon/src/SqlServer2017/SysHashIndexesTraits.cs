namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[hash_indexes] in Microsoft SQL Server
	/// </summary>
	public static class SysHashIndexesTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[hash_indexes]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -535;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "hash_indexes";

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
		/// name column index
		/// </summary>
		public const int NAME_COLUMN_ID = 2;

		/// <summary>
		/// index_id column index
		/// </summary>
		public const int INDEX_ID_COLUMN_ID = 3;

		/// <summary>
		/// type column index
		/// </summary>
		public const int TYPE_COLUMN_ID = 4;

		/// <summary>
		/// type_desc column index
		/// </summary>
		public const int TYPE_DESC_COLUMN_ID = 5;

		/// <summary>
		/// is_unique column index
		/// </summary>
		public const int IS_UNIQUE_COLUMN_ID = 6;

		/// <summary>
		/// data_space_id column index
		/// </summary>
		public const int DATA_SPACE_ID_COLUMN_ID = 7;

		/// <summary>
		/// ignore_dup_key column index
		/// </summary>
		public const int IGNORE_DUP_KEY_COLUMN_ID = 8;

		/// <summary>
		/// is_primary_key column index
		/// </summary>
		public const int IS_PRIMARY_KEY_COLUMN_ID = 9;

		/// <summary>
		/// is_unique_constraint column index
		/// </summary>
		public const int IS_UNIQUE_CONSTRAINT_COLUMN_ID = 10;

		/// <summary>
		/// fill_factor column index
		/// </summary>
		public const int FILL_FACTOR_COLUMN_ID = 11;

		/// <summary>
		/// is_padded column index
		/// </summary>
		public const int IS_PADDED_COLUMN_ID = 12;

		/// <summary>
		/// is_disabled column index
		/// </summary>
		public const int IS_DISABLED_COLUMN_ID = 13;

		/// <summary>
		/// is_hypothetical column index
		/// </summary>
		public const int IS_HYPOTHETICAL_COLUMN_ID = 14;

		/// <summary>
		/// is_ignored_in_optimization column index
		/// </summary>
		public const int IS_IGNORED_IN_OPTIMIZATION_COLUMN_ID = 15;

		/// <summary>
		/// allow_row_locks column index
		/// </summary>
		public const int ALLOW_ROW_LOCKS_COLUMN_ID = 16;

		/// <summary>
		/// allow_page_locks column index
		/// </summary>
		public const int ALLOW_PAGE_LOCKS_COLUMN_ID = 17;

		/// <summary>
		/// has_filter column index
		/// </summary>
		public const int HAS_FILTER_COLUMN_ID = 18;

		/// <summary>
		/// filter_definition column index
		/// </summary>
		public const int FILTER_DEFINITION_COLUMN_ID = 19;

		/// <summary>
		/// bucket_count column index
		/// </summary>
		public const int BUCKET_COUNT_COLUMN_ID = 20;

		/// <summary>
		/// auto_created column index
		/// </summary>
		public const int AUTO_CREATED_COLUMN_ID = 21;
 	}
}
