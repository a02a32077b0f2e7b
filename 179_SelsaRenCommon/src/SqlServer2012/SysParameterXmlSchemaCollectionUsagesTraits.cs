/*
 * Captures the [sys].[parameter_xml_schema_collection_usages] view as constants: its names, ID,
 * type code "V", four false flags, and three column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[parameter_xml_schema_collection_usages] view. 
	/// </summary>
	public static class SysParameterXmlSchemaCollectionUsagesTraits {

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
		/// The ordinals are 1, 2 and 3. XML_COLLECTION_ID is the last column, and PARAMETER_ID sits
		/// between the other two.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int PARAMETER_ID_COLUMN_ID = 2;
		public const int XML_COLLECTION_ID_COLUMN_ID = 3;
	}
}
