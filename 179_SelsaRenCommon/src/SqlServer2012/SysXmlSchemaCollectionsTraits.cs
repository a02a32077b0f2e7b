/*
 * Holds compile-time constants for the view [sys].[xml_schema_collections]: its quoted full name,
 * schema, name, type code, object id, kind flags, and the 1-based ordinals of its six columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysXmlSchemaCollectionsTraits
    {
        public const string FULL_NAME = "[sys].[xml_schema_collections]";
        public const int ID = -463;
        public const string SCHEMA = "sys";
        public const string NAME = "xml_schema_collections";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
        public const int XML_COLLECTION_ID_COLUMN_ID = 1;
        public const int SCHEMA_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        /// <summary>
        /// NAME_COLUMN_ID is ordinal 4 here, after the id columns, and is not the NAME constant
        /// above.
        /// </summary>
        public const int NAME_COLUMN_ID = 4;
        public const int CREATE_DATE_COLUMN_ID = 5;
        public const int MODIFY_DATE_COLUMN_ID = 6;
    }
}
