/*
 * This file is generated, do not manually modify.
 */
namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Compile-time description of [sys].[xml_schema_components]: name parts, kind flags and 13
    /// column ordinals, numbered 1 to 13 without gaps.
    /// </summary>
    public static class SysXmlSchemaComponentsTraits
    {
        public const string FULL_NAME = "[sys].[xml_schema_components]";
        public const int ID = -451;
        public const string SCHEMA = "sys";
        public const string NAME = "xml_schema_components";
        /// <summary>
        /// TYPE holds the sys.objects type code, and "V" is the code for a view, which fits all
        /// four IS_ flags below being false.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Columns 1 to 13 here use the same names and numbers as the first 13 columns of the
        /// attributes, elements, model groups, types and wildcards traits classes.
        /// </summary>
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
    }
}
