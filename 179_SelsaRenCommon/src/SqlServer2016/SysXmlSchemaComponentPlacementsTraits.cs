/*
 * This file is generated, do not manually modify.
 */
namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Compile-time description of [sys].[xml_schema_component_placements] with seven column
    /// ordinals, numbered 1 to 7 without gaps.
    /// </summary>
    public static class SysXmlSchemaComponentPlacementsTraits
    {
        public const string FULL_NAME = "[sys].[xml_schema_component_placements]";
        public const int ID = -459;
        public const string SCHEMA = "sys";
        public const string NAME = "xml_schema_component_placements";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Only XML_COMPONENT_ID at 1 lines up with the component views; from 2 onward the
        /// numbering is this view's own, so no constant past 1 may be borrowed from another traits
        /// class.
        /// </summary>
        public const int XML_COMPONENT_ID_COLUMN_ID = 1;
        public const int PLACEMENT_ID_COLUMN_ID = 2;
        public const int PLACED_XML_COMPONENT_ID_COLUMN_ID = 3;
        public const int IS_DEFAULT_FIXED_COLUMN_ID = 4;
        public const int MIN_OCCURENCES_COLUMN_ID = 5;
        public const int MAX_OCCURENCES_COLUMN_ID = 6;
        public const int DEFAULT_VALUE_COLUMN_ID = 7;
    }
}
