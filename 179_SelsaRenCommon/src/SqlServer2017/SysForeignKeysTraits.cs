namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[foreign_keys] in Microsoft SQL Server
	/// </summary>
	public static class SysForeignKeysTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[foreign_keys]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -409;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "foreign_keys";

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
		/// name column index
		/// </summary>
		public const int NAME_COLUMN_ID = 1;

		/// <summary>
		/// object_id column index
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 2;

		/// <summary>
		/// principal_id column index
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 3;

		/// <summary>
		/// schema_id column index
		/// </summary>
		public const int SCHEMA_ID_COLUMN_ID = 4;

		/// <summary>
		/// parent_object_id column index
		/// </summary>
		public const int PARENT_OBJECT_ID_COLUMN_ID = 5;

		/// <summary>
		/// type column index
		/// </summary>
		public const int TYPE_COLUMN_ID = 6;

		/// <summary>
		/// type_desc column index
		/// </summary>
		public const int TYPE_DESC_COLUMN_ID = 7;

		/// <summary>
		/// create_date column index
		/// </summary>
		public const int CREATE_DATE_COLUMN_ID = 8;

		/// <summary>
		/// modify_date column index
		/// </summary>
		public const int MODIFY_DATE_COLUMN_ID = 9;

		/// <summary>
		/// is_ms_shipped column index
		/// </summary>
		public const int IS_MS_SHIPPED_COLUMN_ID = 10;

		/// <summary>
		/// is_published column index
		/// </summary>
		public const int IS_PUBLISHED_COLUMN_ID = 11;

		/// <summary>
		/// is_schema_published column index
		/// </summary>
		public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;

		/// <summary>
		/// referenced_object_id column index
		/// </summary>
		public const int REFERENCED_OBJECT_ID_COLUMN_ID = 13;

		/// <summary>
		/// key_index_id column index
		/// </summary>
		public const int KEY_INDEX_ID_COLUMN_ID = 14;

		/// <summary>
		/// is_disabled column index
		/// </summary>
		public const int IS_DISABLED_COLUMN_ID = 15;

		/// <summary>
		/// is_not_for_replication column index
		/// </summary>
		public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 16;

		/// <summary>
		/// is_not_trusted column index
		/// </summary>
		public const int IS_NOT_TRUSTED_COLUMN_ID = 17;

		/// <summary>
		/// delete_referential_action column index
		/// </summary>
		public const int DELETE_REFERENTIAL_ACTION_COLUMN_ID = 18;

		/// <summary>
		/// delete_referential_action_desc column index
		/// </summary>
		public const int DELETE_REFERENTIAL_ACTION_DESC_COLUMN_ID = 19;

		/// <summary>
		/// update_referential_action column index
		/// </summary>
		public const int UPDATE_REFERENTIAL_ACTION_COLUMN_ID = 20;

		/// <summary>
		/// update_referential_action_desc column index
		/// </summary>
		public const int UPDATE_REFERENTIAL_ACTION_DESC_COLUMN_ID = 21;

		/// <summary>
		/// is_system_named column index
		/// </summary>
		public const int IS_SYSTEM_NAMED_COLUMN_ID = 22;
 	}
}
