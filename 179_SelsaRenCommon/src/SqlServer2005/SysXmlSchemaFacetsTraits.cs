/*
 * Holds constants for the [sys].[xml_schema_facets] view: its names, object ID, view type code,
 * flags and one-based ordinals for its six columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2005
{

    public static class SysXmlSchemaFacetsTraits
    {
        public const string FULL_NAME = "[sys].[xml_schema_facets]";

        public const Int32 ID = -453;

        public const string SCHEMA = "sys";

        public const string NAME = "xml_schema_facets";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        public const int XML_COMPONENT_ID_COLUMN_ID = 1;

        public const int FACET_ID_COLUMN_ID = 2;

        /// <summary>
        /// The kind column is at 3 here but at 8 in the component-based traits classes, with its
        /// description right after it.
        /// </summary>
        public const int KIND_COLUMN_ID = 3;

        public const int KIND_DESC_COLUMN_ID = 4;

        public const int IS_FIXED_COLUMN_ID = 5;

        public const int VALUE_COLUMN_ID = 6;

    }

}
