/*
 * Constants for the [sys].[message_type_xml_schema_collection_usages] view, which has two column
 * ordinals: message_type_id at 1 and xml_collection_id at 2.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysMessageTypeXmlSchemaCollectionUsagesTraits {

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
		/// <summary>
		/// The identity and masked column traits use the same constant name, but there it is
		/// ordinal 20.
		/// </summary>
		public const int XML_COLLECTION_ID_COLUMN_ID = 2;

    }
}
