/*
 * Holds compile-time constants for the sys.parameter_xml_schema_collection_usages view: names, an
 * object id, the type code "V", four false flags and three column ids.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.parameter_xml_schema_collection_usages
	/// This metadata describes the sys.parameter_xml_schema_collection_usages TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysParameterXmlSchemaCollectionUsagesTraits
	{
		/// <summary>
		/// Keep FULL_NAME in step with SCHEMA and NAME when either changes.
		/// </summary>
		public const string FULL_NAME = "[sys].[parameter_xml_schema_collection_usages]";
		public const int ID = -477;

		public const string SCHEMA = "sys";
		public const string NAME = "parameter_xml_schema_collection_usages";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The ids are contiguous from 1, so XML_COLLECTION_ID_COLUMN_ID 3 is zero-based ordinal 2.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int PARAMETER_ID_COLUMN_ID = 2;
		public const int XML_COLLECTION_ID_COLUMN_ID = 3;
	}
}
