namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[message_type_xml_schema_collection_usages] system view.
	public static class SysMessageTypeXmlSchemaCollectionUsagesTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[message_type_xml_schema_collection_usages]";
		/// The ID of the system view.
		public const int ID = -478;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "message_type_xml_schema_collection_usages";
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
		
		/// The column ID for the [message_type_id] column.
		public const int MESSAGE_TYPE_ID_COLUMN_ID = 1;
		/// The column ID for the [xml_collection_id] column.
		public const int XML_COLLECTION_ID_COLUMN_ID = 2;
	}
}
