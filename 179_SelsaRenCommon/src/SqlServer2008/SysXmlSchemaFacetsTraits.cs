/*
 * Names [sys].[xml_schema_facets] and gives the ordinals of its six listed columns, next to the
 * usual name, ID, type and flag constants.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysXmlSchemaFacetsTraits
    {
        public const string FULL_NAME = "[sys].[xml_schema_facets]";
        public const int ID = -453;
        public const string SCHEMA = "sys";
        public const string NAME = "xml_schema_facets";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int XML_COMPONENT_ID_COLUMN_ID = 1;
        /// <summary>
        /// Only XML_COMPONENT_ID has the same ordinal as in the component-based classes. KIND is 3
        /// here, but 8 in those classes.
        /// </summary>
        public const int FACET_ID_COLUMN_ID = 2;
        public const int KIND_COLUMN_ID = 3;
        public const int KIND_DESC_COLUMN_ID = 4;
        public const int IS_FIXED_COLUMN_ID = 5;
        public const int VALUE_COLUMN_ID = 6;
    } //class
} //namespace
