namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[foreign_keys] system view.
	public static class SysForeignKeysTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[foreign_keys]";
		/// The ID of the system view.
		public const int ID = -409;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "foreign_keys";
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
		/// The column ID for the [referenced_object_id] column.
		public const int REFERENCED_OBJECT_ID_COLUMN_ID = 13;
		/// The column ID for the [key_index_id] column.
		public const int KEY_INDEX_ID_COLUMN_ID = 14;
		/// The column ID for the [is_disabled] column.
		public const int IS_DISABLED_COLUMN_ID = 15;
		/// The column ID for the [is_not_for_replication] column.
		public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 16;
		/// The column ID for the [is_not_trusted] column.
		public const int IS_NOT_TRUSTED_COLUMN_ID = 17;
		/// The column ID for the [delete_referential_action] column.
		public const int DELETE_REFERENTIAL_ACTION_COLUMN_ID = 18;
		/// The column ID for the [delete_referential_action_desc] column.
		public const int DELETE_REFERENTIAL_ACTION_DESC_COLUMN_ID = 19;
		/// The column ID for the [update_referential_action] column.
		public const int UPDATE_REFERENTIAL_ACTION_COLUMN_ID = 20;
		/// The column ID for the [update_referential_action_desc] column.
		public const int UPDATE_REFERENTIAL_ACTION_DESC_COLUMN_ID = 21;
		/// The column ID for the [is_system_named] column.
		public const int IS_SYSTEM_NAMED_COLUMN_ID = 22;
	}
}
