/*
 * Supplies constants for the view [sys].[system_internals_partitions]: bracketed and split names,
 * object id -486, type "V" with all four flags false, and the 1-based ordinals of its 22 columns,
 * which run from 1 to 22 in order.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysSystemInternalsPartitionsTraits
    {
        public const string FULL_NAME = "[sys].[system_internals_partitions]";

        public const int ID = -486;

        public const string SCHEMA = "sys";

        public const string NAME = "system_internals_partitions";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int PARTITION_ID_COLUMN_ID = 1;

        public const int OBJECT_ID_COLUMN_ID = 2;

        public const int INDEX_ID_COLUMN_ID = 3;

        public const int PARTITION_NUMBER_COLUMN_ID = 4;

        public const int ROWS_COLUMN_ID = 5;

        public const int FILESTREAM_FILEGROUP_ID_COLUMN_ID = 6;

        public const int IS_ORPHANED_COLUMN_ID = 7;

        public const int DROPPED_LOB_COLUMN_STATE_COLUMN_ID = 8;

        public const int IS_UNIQUE_COLUMN_ID = 9;

        /// <summary>
        /// IS_REPLICATED_COLUMN_ID is 10 here but 5 in SysSystemInternalsPartitionColumnsTraits and
        /// 16 in SysSystemColumnsTraits; each class numbers only its own view's columns, so always
        /// read the constant through the class of the view being queried.
        /// </summary>
        public const int IS_REPLICATED_COLUMN_ID = 10;

        public const int IS_LOGGED_FOR_REPLICATION_COLUMN_ID = 11;

        public const int MAX_NULL_BIT_USED_COLUMN_ID = 12;

        public const int MAX_LEAF_LENGTH_COLUMN_ID = 13;

        public const int MIN_LEAF_LENGTH_COLUMN_ID = 14;

        public const int MAX_INTERNAL_LENGTH_COLUMN_ID = 15;

        public const int MIN_INTERNAL_LENGTH_COLUMN_ID = 16;

        public const int ALLOWS_NULLABLE_KEYS_COLUMN_ID = 17;

        public const int ALLOW_ROW_LOCKS_COLUMN_ID = 18;

        public const int ALLOW_PAGE_LOCKS_COLUMN_ID = 19;

        public const int IS_DATA_ROW_FORMAT_COLUMN_ID = 20;

        public const int IS_NOT_VERSIONED_COLUMN_ID = 21;

        /// <summary>
        /// FILESTREAM_GUID holds 22, the highest ordinal and therefore the column count.
        /// </summary>
        public const int FILESTREAM_GUID_COLUMN_ID = 22;
    }
}
