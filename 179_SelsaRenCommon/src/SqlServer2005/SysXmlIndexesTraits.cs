/*
 * Holds constants for the [sys].[xml_indexes] view: its bracketed full name, object ID, schema,
 * bare name, view type code, flags and one-based ordinals for its 19 columns in column order.
 */
using System;

namespace SelsaRen.Common.SqlServer2005
{

    public static class SysXmlIndexesTraits
    {
        public const string FULL_NAME = "[sys].[xml_indexes]";

        public const Int32 ID = -398;

        public const string SCHEMA = "sys";

        public const string NAME = "xml_indexes";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        /// <summary>
        /// The object ID comes first and the name second, which is the reverse of SysViewsTraits.
        /// For example, reading the name needs ordinal 2 here but ordinal 1 there.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;

        public const int NAME_COLUMN_ID = 2;

        public const int INDEX_ID_COLUMN_ID = 3;

        /// <summary>
        /// The index type and its description are at 4 and 5. The secondary type pair below follows
        /// the same pattern at 18 and 19.
        /// </summary>
        public const int TYPE_COLUMN_ID = 4;

        public const int TYPE_DESC_COLUMN_ID = 5;

        public const int IS_UNIQUE_COLUMN_ID = 6;

        public const int DATA_SPACE_ID_COLUMN_ID = 7;

        public const int IGNORE_DUP_KEY_COLUMN_ID = 8;

        public const int IS_PRIMARY_KEY_COLUMN_ID = 9;

        public const int IS_UNIQUE_CONSTRAINT_COLUMN_ID = 10;

        public const int FILL_FACTOR_COLUMN_ID = 11;

        public const int IS_PADDED_COLUMN_ID = 12;

        public const int IS_DISABLED_COLUMN_ID = 13;

        public const int IS_HYPOTHETICAL_COLUMN_ID = 14;

        public const int ALLOW_ROW_LOCKS_COLUMN_ID = 15;

        public const int ALLOW_PAGE_LOCKS_COLUMN_ID = 16;

        /// <summary>
        /// This column holds an index ID, and USING_XML_INDEX_ID_COLUMN_ID is the ordinal where
        /// that column sits.
        /// </summary>
        public const int USING_XML_INDEX_ID_COLUMN_ID = 17;

        public const int SECONDARY_TYPE_COLUMN_ID = 18;

        public const int SECONDARY_TYPE_DESC_COLUMN_ID = 19;

    }

}
