/*
 * Supplies constants for the view sys.system_internals_partitions. They cover the bracketed
 * schema-qualified name, its object id, type code "V" with every IS_ flag false, and 23 column ids
 * that run from 1 to 23.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSystemInternalsPartitionsTraits
    {
        /// <summary>
        /// FULL_NAME repeats SCHEMA and NAME as a literal rather than being built from them, so
        /// renaming either one means editing FULL_NAME as well.
        /// </summary>
        public const string FULL_NAME = "[sys].[system_internals_partitions]";
        public const int ID = -486;
        public const string SCHEMA = "sys";
        public const string NAME = "system_internals_partitions";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// PARTITION_ID is column 1 and FILESTREAM_GUID is column 23; read in this order with a
        /// zero-based ordinal, ROWS (id 5) is ordinal 4.
        /// </summary>
        public const int PARTITION_ID_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int INDEX_ID_COLUMN_ID = 3;
        public const int PARTITION_NUMBER_COLUMN_ID = 4;
        public const int ROWS_COLUMN_ID = 5;
        public const int FILESTREAM_FILEGROUP_ID_COLUMN_ID = 6;
        public const int IS_ORPHANED_COLUMN_ID = 7;
        public const int DROPPED_LOB_COLUMN_STATE_COLUMN_ID = 8;
        public const int IS_UNIQUE_COLUMN_ID = 9;
        public const int IS_REPLICATED_COLUMN_ID = 10;
        public const int IS_LOGGED_FOR_REPLICATION_COLUMN_ID = 11;
        public const int IS_SEREPLICATED_COLUMN_ID = 12;
        public const int MAX_NULL_BIT_USED_COLUMN_ID = 13;
        public const int MAX_LEAF_LENGTH_COLUMN_ID = 14;
        public const int MIN_LEAF_LENGTH_COLUMN_ID = 15;
        public const int MAX_INTERNAL_LENGTH_COLUMN_ID = 16;
        public const int MIN_INTERNAL_LENGTH_COLUMN_ID = 17;
        public const int ALLOWS_NULLABLE_KEYS_COLUMN_ID = 18;
        public const int ALLOW_ROW_LOCKS_COLUMN_ID = 19;
        public const int ALLOW_PAGE_LOCKS_COLUMN_ID = 20;
        public const int IS_DATA_ROW_FORMAT_COLUMN_ID = 21;
        public const int IS_NOT_VERSIONED_COLUMN_ID = 22;
        public const int FILESTREAM_GUID_COLUMN_ID = 23;
    }
}
