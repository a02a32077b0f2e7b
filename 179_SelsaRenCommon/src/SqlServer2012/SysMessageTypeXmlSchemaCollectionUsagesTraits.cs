/*
 * Describes the [sys].[message_type_xml_schema_collection_usages] view with constants: its full
 * and split names, ID, type code "V", four false flags, and two column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[message_type_xml_schema_collection_usages] view. 
	/// </summary>
	public static class SysMessageTypeXmlSchemaCollectionUsagesTraits {

		/// <summary>
		/// FULL_NAME wraps SCHEMA and NAME in square brackets and joins them with a dot.
		/// </summary>
		public const string FULL_NAME = "[sys].[message_type_xml_schema_collection_usages]";
		public const int ID = -478;

		public const string SCHEMA = "sys";
		public const string NAME = "message_type_xml_schema_collection_usages";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int MESSAGE_TYPE_ID_COLUMN_ID = 1;
		public const int XML_COLLECTION_ID_COLUMN_ID = 2;
	}
}
