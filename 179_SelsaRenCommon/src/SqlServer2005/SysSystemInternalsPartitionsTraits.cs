namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[system_internals_partitions]
    /// </summary>
	
    public static class SysSystemInternalsPartitionsTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[system_internals_partitions]
        /// </summary>
        public const string FULL_NAME = "[sys].[system_internals_partitions]";

        /// <summary>
        /// -486
        /// </summary>
        public const int ID = -486;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// system_internals_partitions
        /// </summary>
        public const string NAME = "system_internals_partitions";

        /// <summary>
        /// V
        /// </summary>
        public const string TYPE = "V";

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// 1
        /// </summary>
        public const int PARTITION_ID_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int INDEX_ID_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int PARTITION_NUMBER_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int ROWS_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int FILESTREAM_FILEGROUP_ID_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int IS_ORPHANED_COLUMN_ID = 7;

        /// <summary>
        /// 8
        /// </summary>
        public const int DROPPED_LOB_COLUMN_STATE_COLUMN_ID = 8;

        /// <summary>
        /// 9
        /// </summary>
        public const int IS_UNIQUE_COLUMN_ID = 9;

        /// <summary>
        /// 10
        /// </summary>
        public const int IS_REPLICATED_COLUMN_ID = 10;

        /// <summary>
        /// 11
        /// </summary>
        public const int IS_LOGGED_FOR_REPLICATION_COLUMN_ID = 11;

        /// <summary>
        /// 12
        /// </summary>
        public const int MAX_NULL_BIT_USED_COLUMN_ID = 12;

        /// <summary>
        /// 13
        /// </summary>
        public const int MAX_LEAF_LENGTH_COLUMN_ID = 13;

        /// <summary>
        /// 14
        /// </summary>
        public const int MIN_LEAF_LENGTH_COLUMN_ID = 14;

        /// <summary>
        /// 15
        /// </summary>
        public const int MAX_INTERNAL_LENGTH_COLUMN_ID = 15;

        /// <summary>
        /// 16
        /// </summary>
        public const int MIN_INTERNAL_LENGTH_COLUMN_ID = 16;

        /// <summary>
        /// 17
        /// </summary>
        public const int ALLOWS_NULLABLE_KEYS_COLUMN_ID = 17;

        /// <summary>
        /// 18
        /// </summary>
        public const int ALLOW_ROW_LOCKS_COLUMN_ID = 18;

        /// <summary>
        /// 19
        /// </summary>
        public const int ALLOW_PAGE_LOCKS_COLUMN_ID = 19;

        /// <summary>
        /// 20
        /// </summary>
        public const int IS_DATA_ROW_FORMAT_COLUMN_ID = 20;

        /// <summary>
        /// 21
        /// </summary>
        public const int IS_NOT_VERSIONED_COLUMN_ID = 21;

        #endregion
    }
}
