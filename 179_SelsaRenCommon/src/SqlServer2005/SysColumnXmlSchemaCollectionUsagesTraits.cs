/*
 * Holds constants for the sys.column_xml_schema_collection_usages view: bracketed full name,
 * schema, name, negative ID, view type code, four flags and three column positions. The first two
 * match SysColumnTypeUsagesTraits, and XML_COLLECTION_ID takes 3.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysColumnXmlSchemaCollectionUsagesTraits
    {
        public const string FULL_NAME = "[sys].[column_xml_schema_collection_usages]";

        public const int ID = -476;

        public const string SCHEMA = "sys";

        public const string NAME = "column_xml_schema_collection_usages";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;

        public const int COLUMN_ID_COLUMN_ID = 2;

        public const int XML_COLLECTION_ID_COLUMN_ID = 3;
    }
}
