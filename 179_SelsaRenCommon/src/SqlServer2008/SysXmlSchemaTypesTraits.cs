/*
 * Describes [sys].[xml_schema_types]: the shared 13-column block of the component-based classes,
 * followed by eight type-specific ordinals from 14 to 21.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysXmlSchemaTypesTraits
    {
        public const string FULL_NAME = "[sys].[xml_schema_types]";
        public const int ID = -452;
        public const string SCHEMA = "sys";
        public const string NAME = "xml_schema_types";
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
        /// <summary>
        /// Columns with the same names have different ordinals in SysXmlSchemaElementsTraits.
        /// IS_ABSTRACT is 14 here and 15 there, and IS_EXTENSION_BLOCKED is 16 here and 18 there,
        /// so take these constants from this class when reading this view.
        /// </summary>
        public const int IS_ABSTRACT_COLUMN_ID = 14;
        public const int ALLOWS_MIXED_CONTENT_COLUMN_ID = 15;
        public const int IS_EXTENSION_BLOCKED_COLUMN_ID = 16;
        public const int IS_RESTRICTION_BLOCKED_COLUMN_ID = 17;
        public const int IS_FINAL_EXTENSION_COLUMN_ID = 18;
        public const int IS_FINAL_RESTRICTION_COLUMN_ID = 19;
        /// <summary>
        /// IS_FINAL_LIST_MEMBER and IS_FINAL_UNION_MEMBER, at 20 and 21, have no counterpart in the
        /// element class.
        /// </summary>
        public const int IS_FINAL_LIST_MEMBER_COLUMN_ID = 20;
        public const int IS_FINAL_UNION_MEMBER_COLUMN_ID = 21;
    } //class
} //namespace
