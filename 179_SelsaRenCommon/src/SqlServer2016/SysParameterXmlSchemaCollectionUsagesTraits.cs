/*
 * Describes the view [sys].[parameter_xml_schema_collection_usages] with constants: a bracketed
 * full name matching SCHEMA and NAME, a negative ID, the type code "V", four flags that are all
 * false, and column positions numbered 1 to 3.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysParameterXmlSchemaCollectionUsagesTraits
    {
        public const string FULL_NAME = "[sys].[parameter_xml_schema_collection_usages]";
        public const int ID = -477;
        public const string SCHEMA = "sys";
        public const string NAME = "parameter_xml_schema_collection_usages";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int PARAMETER_ID_COLUMN_ID = 2;
        public const int XML_COLLECTION_ID_COLUMN_ID = 3;
    }
}
