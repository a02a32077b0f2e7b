namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[identity_columns] system view.
	public static class SysIdentityColumnsTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[identity_columns]";
		/// The ID of the system view.
		public const int ID = -396;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "identity_columns";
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
		/// The column ID for the [name] column.
		public const int NAME_COLUMN_ID = 2;
		/// The column ID for the [column_id] column.
		public const int COLUMN_ID_COLUMN_ID = 3;
		/// The column ID for the [system_type_id] column.
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;
		/// The column ID for the [user_type_id] column.
		public const int USER_TYPE_ID_COLUMN_ID = 5;
		/// The column ID for the [max_length] column.
		public const int MAX_LENGTH_COLUMN_ID = 6;
		/// The column ID for the [precision] column.
		public const int PRECISION_COLUMN_ID = 7;
		/// The column ID for the [scale] column.
		public const int SCALE_COLUMN_ID = 8;
		/// The column ID for the [collation_name] column.
		public const int COLLATION_NAME_COLUMN_ID = 9;
		/// The column ID for the [is_nullable] column.
		public const int IS_NULLABLE_COLUMN_ID = 10;
		/// The column ID for the [is_ansi_padded] column.
		public const int IS_ANSI_PADDED_COLUMN_ID = 11;
		/// The column ID for the [is_rowguidcol] column.
		public const int IS_ROWGUIDCOL_COLUMN_ID = 12;
		/// The column ID for the [is_identity] column.
		public const int IS_IDENTITY_COLUMN_ID = 13;
		/// The column ID for the [is_filestream] column.
		public const int IS_FILESTREAM_COLUMN_ID = 14;
		/// The column ID for the [is_replicated] column.
		public const int IS_REPLICATED_COLUMN_ID = 15;
		/// The column ID for the [is_non_sql_subscribed] column.
		public const int IS_NON_SQL_SUBSCRIBED_COLUMN_ID = 16;
		/// The column ID for the [is_merge_published] column.
		public const int IS_MERGE_PUBLISHED_COLUMN_ID = 17;
		/// The column ID for the [is_dts_replicated] column.
		public const int IS_DTS_REPLICATED_COLUMN_ID = 18;
		/// The column ID for the [is_xml_document] column.
		public const int IS_XML_DOCUMENT_COLUMN_ID = 19;
		/// The column ID for the [xml_collection_id] column.
		public const int XML_COLLECTION_ID_COLUMN_ID = 20;
		/// The column ID for the [default_object_id] column.
		public const int DEFAULT_OBJECT_ID_COLUMN_ID = 21;
		/// The column ID for the [rule_object_id] column.
		public const int RULE_OBJECT_ID_COLUMN_ID = 22;
		/// The column ID for the [seed_value] column.
		public const int SEED_VALUE_COLUMN_ID = 23;
		/// The column ID for the [increment_value] column.
		public const int INCREMENT_VALUE_COLUMN_ID = 24;
		/// The column ID for the [last_value] column.
		public const int LAST_VALUE_COLUMN_ID = 25;
		/// The column ID for the [is_not_for_replication] column.
		public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 26;
	}
}
