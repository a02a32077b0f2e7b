/*
 * Describes the system_internals_partition_columns view in the sys schema as constants: its
 * bracket-quoted full name, ID, schema, name, type code "V", four flags that are all false, and
 * the 1-based ordinals of its twenty-four columns.
 */
namespace SelsaRen.Common.SqlServer2005 {
    /// <summary>
    /// All members are const, so referencing code holds copies of these values from its own
    /// compile, and changes here reach it only on rebuild.
    /// </summary>
    public static class SysSystemInternalsPartitionColumnsTraits {
        public const string FULL_NAME = @"[sys].[system_internals_partition_columns]";
        public const int ID = -487;
        public const string SCHEMA = @"sys";
        public const string NAME = @"system_internals_partition_columns";
        public const string TYPE = @"V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinal 1 is partition_id; PARTITION_COLUMN_ID_COLUMN_ID is 2, the ordinal of the column
        /// named partition_column_id, and not a column id itself.
        /// </summary>
        public const int PARTITION_ID_COLUMN_ID = 1;
        public const int PARTITION_COLUMN_ID_COLUMN_ID = 2;
        public const int MODIFIED_COUNT_COLUMN_ID = 3;
        public const int MAX_INROW_LENGTH_COLUMN_ID = 4;
        /// <summary>
        /// Ordinals 5 to 7 are the is_replicated, is_logged_for_replication and is_dropped columns.
        /// </summary>
        public const int IS_REPLICATED_COLUMN_ID = 5;
        public const int IS_LOGGED_FOR_REPLICATION_COLUMN_ID = 6;
        public const int IS_DROPPED_COLUMN_ID = 7;
        /// <summary>
        /// Ordinals 8 to 13 hold the type and size columns, from system_type_id to is_filestream.
        /// </summary>
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 8;
        public const int MAX_LENGTH_COLUMN_ID = 9;
        public const int PRECISION_COLUMN_ID = 10;
        public const int SCALE_COLUMN_ID = 11;
        public const int COLLATION_NAME_COLUMN_ID = 12;
        public const int IS_FILESTREAM_COLUMN_ID = 13;
        public const int KEY_ORDINAL_COLUMN_ID = 14;
        public const int IS_NULLABLE_COLUMN_ID = 15;
        public const int IS_DESCENDING_KEY_COLUMN_ID = 16;
        public const int IS_UNIQUEIFIER_COLUMN_ID = 17;
        /// <summary>
        /// Leaf and internal columns alternate from 18 to 23: offsets at 18 and 19, bit positions
        /// at 20 and 21, and null bits at 22 and 23, each leaf before its internal partner.
        /// </summary>
        public const int LEAF_OFFSET_COLUMN_ID = 18;
        public const int INTERNAL_OFFSET_COLUMN_ID = 19;
        public const int LEAF_BIT_POSITION_COLUMN_ID = 20;
        public const int INTERNAL_BIT_POSITION_COLUMN_ID = 21;
        public const int LEAF_NULL_BIT_COLUMN_ID = 22;
        public const int INTERNAL_NULL_BIT_COLUMN_ID = 23;
        /// <summary>
        /// IS_ANTI_MATTER is the last column, at ordinal 24.
        /// </summary>
        public const int IS_ANTI_MATTER_COLUMN_ID = 24;
    }
}
