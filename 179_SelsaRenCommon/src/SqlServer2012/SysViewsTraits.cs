/*
 * Holds compile-time constants for the view [sys].[views]: its quoted full name, schema, name,
 * type code, object id, four kind flags, and the 1-based ordinals of its nineteen columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysViewsTraits
    {
        /// <summary>
        /// FULL_NAME equals "[" + SCHEMA + "].[" + NAME + "]", so keep the three in step when
        /// editing.
        /// </summary>
        public const string FULL_NAME = "[sys].[views]";
        public const int ID = -387;
        public const string SCHEMA = "sys";
        public const string NAME = "views";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// OBJECT_ID_COLUMN_ID is the ordinal of a column, 2, and not the object id stored in ID.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int SCHEMA_ID_COLUMN_ID = 4;
        public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int CREATE_DATE_COLUMN_ID = 8;
        public const int MODIFY_DATE_COLUMN_ID = 9;
        public const int IS_MS_SHIPPED_COLUMN_ID = 10;
        public const int IS_PUBLISHED_COLUMN_ID = 11;
        public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
        public const int IS_REPLICATED_COLUMN_ID = 13;
        public const int HAS_REPLICATION_FILTER_COLUMN_ID = 14;
        public const int HAS_OPAQUE_METADATA_COLUMN_ID = 15;
        public const int HAS_UNCHECKED_ASSEMBLY_DATA_COLUMN_ID = 16;
        public const int WITH_CHECK_OPTION_COLUMN_ID = 17;
        public const int IS_DATE_CORRELATION_VIEW_COLUMN_ID = 18;
        /// <summary>
        /// IS_TRACKED_BY_CDC is the last column, at ordinal 19; a new column added after it would
        /// take 20.
        /// </summary>
        public const int IS_TRACKED_BY_CDC_COLUMN_ID = 19;
    }
}
