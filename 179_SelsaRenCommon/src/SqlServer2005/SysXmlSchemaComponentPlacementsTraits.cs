/*
 * Holds constants for the [sys].[xml_schema_component_placements] view: its bracketed full name,
 * object ID, schema, bare name, view type code, flags and one-based ordinals for its seven
 * columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2005
{

    public static class SysXmlSchemaComponentPlacementsTraits
    {
        public const string FULL_NAME = "[sys].[xml_schema_component_placements]";

        public const Int32 ID = -459;

        public const string SCHEMA = "sys";

        public const string NAME = "xml_schema_component_placements";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        /// <summary>
        /// Two component ID columns appear, at ordinals 1 and 3.
        /// </summary>
        public const int XML_COMPONENT_ID_COLUMN_ID = 1;

        public const int PLACEMENT_ID_COLUMN_ID = 2;

        public const int PLACED_XML_COMPONENT_ID_COLUMN_ID = 3;

        public const int IS_DEFAULT_FIXED_COLUMN_ID = 4;

        /// <summary>
        /// The minimum and maximum occurrence columns take the adjacent ordinals 5 and 6, spelled
        /// as they stand.
        /// </summary>
        public const int MIN_OCCURENCES_COLUMN_ID = 5;

        public const int MAX_OCCURENCES_COLUMN_ID = 6;

        public const int DEFAULT_VALUE_COLUMN_ID = 7;

    }

}
