/*
 * This file is generated, do not manually modify.
 */
namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Compile-time description of [sys].[xml_schema_facets] with six column ordinals, numbered 1
    /// to 6 without gaps.
    /// </summary>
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
        public const int FACET_ID_COLUMN_ID = 2;
        /// <summary>
        /// KIND here is column 3, while the component views keep KIND at 8; the two constants are
        /// separate and not interchangeable.
        /// </summary>
        public const int KIND_COLUMN_ID = 3;
        public const int KIND_DESC_COLUMN_ID = 4;
        public const int IS_FIXED_COLUMN_ID = 5;
        public const int VALUE_COLUMN_ID = 6;
    }
}
