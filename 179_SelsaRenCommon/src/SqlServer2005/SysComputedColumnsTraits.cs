/*
 * Holds constants for the sys.computed_columns view: bracketed full name, schema, name, negative
 * ID, view type code, four flags and the 1-based positions of its twenty-five columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysComputedColumnsTraits
    {
        public const string FULL_NAME = "[sys].[computed_columns]";

        public const int ID = -395;

        public const string SCHEMA = "sys";

        public const string NAME = "computed_columns";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions 1 through 13 equal those in SysColumnsTraits.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;

        public const int NAME_COLUMN_ID = 2;

        public const int COLUMN_ID_COLUMN_ID = 3;

        public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;

        public const int USER_TYPE_ID_COLUMN_ID = 5;

        public const int MAX_LENGTH_COLUMN_ID = 6;

        public const int PRECISION_COLUMN_ID = 7;

        public const int SCALE_COLUMN_ID = 8;

        public const int COLLATION_NAME_COLUMN_ID = 9;

        public const int IS_NULLABLE_COLUMN_ID = 10;

        public const int IS_ANSI_PADDED_COLUMN_ID = 11;

        public const int IS_ROWGUIDCOL_COLUMN_ID = 12;

        public const int IS_IDENTITY_COLUMN_ID = 13;

        /// <summary>
        /// From here on, the numbers sit one below SysColumnsTraits, which has IS_COMPUTED at 14.
        /// IS_FILESTREAM is 14 here against 15 there, and XML_COLLECTION_ID is 20 against 21.
        /// </summary>
        public const int IS_FILESTREAM_COLUMN_ID = 14;

        public const int IS_REPLICATED_COLUMN_ID = 15;

        public const int IS_NON_SQL_SUBSCRIBED_COLUMN_ID = 16;

        public const int IS_MERGE_PUBLISHED_COLUMN_ID = 17;

        public const int IS_DTS_REPLICATED_COLUMN_ID = 18;

        public const int IS_XML_DOCUMENT_COLUMN_ID = 19;

        public const int XML_COLLECTION_ID_COLUMN_ID = 20;

        public const int DEFAULT_OBJECT_ID_COLUMN_ID = 21;

        public const int RULE_OBJECT_ID_COLUMN_ID = 22;

        /// <summary>
        /// Positions 23 to 25 have no counterpart in SysColumnsTraits, where 23 is RULE_OBJECT_ID
        /// rather than DEFINITION, so mixing the two classes at this number reads a different
        /// column.
        /// </summary>
        public const int DEFINITION_COLUMN_ID = 23;

        public const int USES_DATABASE_COLLATION_COLUMN_ID = 24;

        public const int IS_PERSISTED_COLUMN_ID = 25;
    }
}
