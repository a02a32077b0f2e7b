namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[identity_columns] in Microsoft SQL Server
	/// </summary>
	public static class SysIdentityColumnsTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[identity_columns]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -396;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "identity_columns";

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
		/// column_id column index
		/// </summary>
		public const int COLUMN_ID_COLUMN_ID = 3;

		/// <summary>
		/// system_type_id column index
		/// </summary>
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;

		/// <summary>
		/// user_type_id column index
		/// </summary>
		public const int USER_TYPE_ID_COLUMN_ID = 5;

		/// <summary>
		/// max_length column index
		/// </summary>
		public const int MAX_LENGTH_COLUMN_ID = 6;

		/// <summary>
		/// precision column index
		/// </summary>
		public const int PRECISION_COLUMN_ID = 7;

		/// <summary>
		/// scale column index
		/// </summary>
		public const int SCALE_COLUMN_ID = 8;

		/// <summary>
		/// collation_name column index
		/// </summary>
		public const int COLLATION_NAME_COLUMN_ID = 9;

		/// <summary>
		/// is_nullable column index
		/// </summary>
		public const int IS_NULLABLE_COLUMN_ID = 10;

		/// <summary>
		/// is_ansi_padded column index
		/// </summary>
		public const int IS_ANSI_PADDED_COLUMN_ID = 11;

		/// <summary>
		/// is_rowguidcol column index
		/// </summary>
		public const int IS_ROWGUIDCOL_COLUMN_ID = 12;

		/// <summary>
		/// is_identity column index
		/// </summary>
		public const int IS_IDENTITY_COLUMN_ID = 13;

		/// <summary>
		/// is_filestream column index
		/// </summary>
		public const int IS_FILESTREAM_COLUMN_ID = 14;

		/// <summary>
		/// is_replicated column index
		/// </summary>
		public const int IS_REPLICATED_COLUMN_ID = 15;

		/// <summary>
		/// is_non_sql_subscribed column index
		/// </summary>
		public const int IS_NON_SQL_SUBSCRIBED_COLUMN_ID = 16;

		/// <summary>
		/// is_merge_published column index
		/// </summary>
		public const int IS_MERGE_PUBLISHED_COLUMN_ID = 17;

		/// <summary>
		/// is_dts_replicated column index
		/// </summary>
		public const int IS_DTS_REPLICATED_COLUMN_ID = 18;

		/// <summary>
		/// is_xml_document column index
		/// </summary>
		public const int IS_XML_DOCUMENT_COLUMN_ID = 19;

		/// <summary>
		/// xml_collection_id column index
		/// </summary>
		public const int XML_COLLECTION_ID_COLUMN_ID = 20;

		/// <summary>
		/// default_object_id column index
		/// </summary>
		public const int DEFAULT_OBJECT_ID_COLUMN_ID = 21;

		/// <summary>
		/// rule_object_id column index
		/// </summary>
		public const int RULE_OBJECT_ID_COLUMN_ID = 22;

		/// <summary>
		/// seed_value column index
		/// </summary>
		public const int SEED_VALUE_COLUMN_ID = 23;

		/// <summary>
		/// increment_value column index
		/// </summary>
		public const int INCREMENT_VALUE_COLUMN_ID = 24;

		/// <summary>
		/// last_value column index
		/// </summary>
		public const int LAST_VALUE_COLUMN_ID = 25;

		/// <summary>
		/// is_not_for_replication column index
		/// </summary>
		public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 26;

		/// <summary>
		/// is_computed column index
		/// </summary>
		public const int IS_COMPUTED_COLUMN_ID = 27;

		/// <summary>
		/// is_sparse column index
		/// </summary>
		public const int IS_SPARSE_COLUMN_ID = 28;

		/// <summary>
		/// is_column_set column index
		/// </summary>
		public const int IS_COLUMN_SET_COLUMN_ID = 29;

		/// <summary>
		/// generated_always_type column index
		/// </summary>
		public const int GENERATED_ALWAYS_TYPE_COLUMN_ID = 30;

		/// <summary>
		/// generated_always_type_desc column index
		/// </summary>
		public const int GENERATED_ALWAYS_TYPE_DESC_COLUMN_ID = 31;

		/// <summary>
		/// encryption_type column index
		/// </summary>
		public const int ENCRYPTION_TYPE_COLUMN_ID = 32;

		/// <summary>
		/// encryption_type_desc column index
		/// </summary>
		public const int ENCRYPTION_TYPE_DESC_COLUMN_ID = 33;

		/// <summary>
		/// encryption_algorithm_name column index
		/// </summary>
		public const int ENCRYPTION_ALGORITHM_NAME_COLUMN_ID = 34;

		/// <summary>
		/// column_encryption_key_id column index
		/// </summary>
		public const int COLUMN_ENCRYPTION_KEY_ID_COLUMN_ID = 35;

		/// <summary>
		/// column_encryption_key_database_name column index
		/// </summary>
		public const int COLUMN_ENCRYPTION_KEY_DATABASE_NAME_COLUMN_ID = 36;

		/// <summary>
		/// is_hidden column index
		/// </summary>
		public const int IS_HIDDEN_COLUMN_ID = 37;

		/// <summary>
		/// is_masked column index
		/// </summary>
		public const int IS_MASKED_COLUMN_ID = 38;

		/// <summary>
		/// graph_type column index
		/// </summary>
		public const int GRAPH_TYPE_COLUMN_ID = 39;

		/// <summary>
		/// graph_type_desc column index
		/// </summary>
		public const int GRAPH_TYPE_DESC_COLUMN_ID = 40;
 	}
}
