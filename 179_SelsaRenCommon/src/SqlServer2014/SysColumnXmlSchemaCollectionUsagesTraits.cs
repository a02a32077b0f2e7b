/*
 * Holds compile-time facts about the SQL Server catalog view
 * sys.column_xml_schema_collection_usages: its bracketed full name, its schema and name, a
 * negative numeric ID, a type code and four false flags, plus the 1-based ordinal of each of its
 * three columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysColumnXmlSchemaCollectionUsagesTraits
	{
		public const string FULL_NAME                = "[sys].[column_xml_schema_collection_usages]";
		public const int    ID                       = -476;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "column_xml_schema_collection_usages";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		public const int OBJECT_ID_COLUMN_ID                     = 1;
		public const int COLUMN_ID_COLUMN_ID                     = 2;
		public const int XML_COLLECTION_ID_COLUMN_ID             = 3;
	}
}
