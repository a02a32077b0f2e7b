/*
 * Describes the view [sys].[system_views] with constants: its bracketed and split names, object id
 * -390, type "V" with all flags false, and the 1-based ordinals of its 19 columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysSystemViewsTraits
    {
        public const string FULL_NAME = "[sys].[system_views]";

        public const int ID = -390;

        public const string SCHEMA = "sys";

        public const string NAME = "system_views";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals 1 to 12 match SysSystemObjectsTraits name for name, from NAME at 1 to
        /// IS_SCHEMA_PUBLISHED at 12; positions 13 to 19 appear only in this class.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;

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
        /// 19 is the last ordinal and the column count.
        /// </summary>
        public const int IS_TRACKED_BY_CDC_COLUMN_ID = 19;
    }
}
