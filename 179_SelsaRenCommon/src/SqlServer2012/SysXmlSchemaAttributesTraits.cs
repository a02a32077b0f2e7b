/*
 * Holds compile-time constants for the view [sys].[xml_schema_attributes]: its quoted full name,
 * schema, name, type code, object id, kind flags, and the 1-based ordinals of its sixteen columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysXmlSchemaAttributesTraits
    {
        public const string FULL_NAME = "[sys].[xml_schema_attributes]";
        public const int ID = -456;
        public const string SCHEMA = "sys";
        public const string NAME = "xml_schema_attributes";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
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
        /// <summary>
        /// Ordinals 1 to 13 match those in SysXmlSchemaComponentsTraits name for name; the
        /// attribute columns continue from 14.
        /// </summary>
        public const int SCOPING_XML_COMPONENT_ID_COLUMN_ID = 13;
        public const int IS_DEFAULT_FIXED_COLUMN_ID = 14;
        public const int MUST_BE_QUALIFIED_COLUMN_ID = 15;
        /// <summary>
        /// DEFAULT_VALUE is ordinal 16 here but 23 in SysXmlSchemaElementsTraits, so ordinals
        /// cannot be shared across these classes by name.
        /// </summary>
        public const int DEFAULT_VALUE_COLUMN_ID = 16;
    }
}
