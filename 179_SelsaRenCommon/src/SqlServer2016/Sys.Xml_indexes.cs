/*
 * Holds constants for [sys].[xml_indexes]: its bracketed name, schema and name parts, ID -398,
 * type code "V" with every flag false, and 1-based ordinals for twenty-four columns from OBJECT_ID
 * through PATH_ID.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysXmlIndexesTraits
    {
        public const string FULL_NAME = "[sys].[xml_indexes]";
        public const Int32 ID = -398;
        public const string SCHEMA = "sys";
        public const string NAME = "xml_indexes";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// OBJECT_ID comes first at 1 and NAME second at 2. This is the reverse of SysTablesTraits,
        /// where NAME is 1 and OBJECT_ID is 2.
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 1;
        public const Int32 NAME_COLUMN_ID = 2;
        public const Int32 INDEX_ID_COLUMN_ID = 3;
        public const Int32 TYPE_COLUMN_ID = 4;
        public const Int32 TYPE_DESC_COLUMN_ID = 5;
        public const Int32 IS_UNIQUE_COLUMN_ID = 6;
        public const Int32 DATA_SPACE_ID_COLUMN_ID = 7;
        public const Int32 IGNORE_DUP_KEY_COLUMN_ID = 8;
        public const Int32 IS_PRIMARY_KEY_COLUMN_ID = 9;
        public const Int32 IS_UNIQUE_CONSTRAINT_COLUMN_ID = 10;
        public const Int32 FILL_FACTOR_COLUMN_ID = 11;
        public const Int32 IS_PADDED_COLUMN_ID = 12;
        public const Int32 IS_DISABLED_COLUMN_ID = 13;
        public const Int32 IS_HYPOTHETICAL_COLUMN_ID = 14;
        public const Int32 ALLOW_ROW_LOCKS_COLUMN_ID = 15;
        public const Int32 ALLOW_PAGE_LOCKS_COLUMN_ID = 16;
        /// <summary>
        /// From 17 onward, columns with a _DESC or _DESCRIPTION partner sit next to it:
        /// SECONDARY_TYPE at 18/19 and XML_INDEX_TYPE at 22/23. HAS_FILTER and FILTER_DEFINITION
        /// fall between them at 20 and 21.
        /// </summary>
        public const Int32 USING_XML_INDEX_ID_COLUMN_ID = 17;
        public const Int32 SECONDARY_TYPE_COLUMN_ID = 18;
        public const Int32 SECONDARY_TYPE_DESC_COLUMN_ID = 19;
        public const Int32 HAS_FILTER_COLUMN_ID = 20;
        public const Int32 FILTER_DEFINITION_COLUMN_ID = 21;
        public const Int32 XML_INDEX_TYPE_COLUMN_ID = 22;
        public const Int32 XML_INDEX_TYPE_DESCRIPTION_COLUMN_ID = 23;
        public const Int32 PATH_ID_COLUMN_ID = 24;
    }
}
