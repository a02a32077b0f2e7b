/*
 * Holds compile-time constants for the sys.message_type_xml_schema_collection_usages view: names,
 * an object id, the type code "V", four false flags and two column ids.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.message_type_xml_schema_collection_usages
	/// This metadata describes the sys.message_type_xml_schema_collection_usages TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysMessageTypeXmlSchemaCollectionUsagesTraits
	{
		/// <summary>
		/// The long FULL_NAME is the bracketed join of SCHEMA and NAME; keep all three identical in
		/// spelling.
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

		/// <summary>
		/// There are only two columns, numbered 1 and 2, which are ordinals 0 and 1 when counted
		/// from zero.
		/// </summary>
		public const int MESSAGE_TYPE_ID_COLUMN_ID = 1;
		public const int XML_COLLECTION_ID_COLUMN_ID = 2;
	}
}
