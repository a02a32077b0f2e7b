/*
 * Holds compile-time constants that describe the [sys].[xml_schema_components] catalog object: its
 * bracketed full name and that name's parts, an integer ID, a one-letter type code, four IS_ flags
 * that are all false, and a one-based ordinal for each listed column.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysXmlSchemaComponentsTraits
    {
        /// <summary>
        /// FULL_NAME must stay equal to SCHEMA and NAME, each wrapped in brackets and joined by a
        /// dot, so edit all three together.
        /// </summary>
        public const string FULL_NAME = "[sys].[xml_schema_components]";
        public const int ID = -451;
        public const string SCHEMA = "sys";
        public const string NAME = "xml_schema_components";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int XML_COMPONENT_ID_COLUMN_ID = 1;
        public const int XML_COLLECTION_ID_COLUMN_ID = 2;
        public const int XML_NAMESPACE_ID_COLUMN_ID = 3;
        public const int IS_QUALIFIED_COLUMN_ID = 4;
        public const int NAME_COLUMN_ID = 5;
        public const int SYMBOL_SPACE_COLUMN_ID = 6;
        public const int SYMBOL_SPACE_DESC_COLUMN_ID = 7;
        public const int KIND_COLUMN_ID = 8;
        public const int KIND_DESC_COLUMN_ID = 9;
        public const int DERIVATION_COLUMN_ID = 10;
        public const int DERIVATION_DESC_COLUMN_ID = 11;
        public const int BASE_XML_COMPONENT_ID_COLUMN_ID = 12;
        public const int SCOPING_XML_COMPONENT_ID_COLUMN_ID = 13;
    } //class
} //namespace
