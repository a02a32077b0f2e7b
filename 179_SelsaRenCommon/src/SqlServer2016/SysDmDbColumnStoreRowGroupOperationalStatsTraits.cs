using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the view [sys].[dm_db_column_store_row_group_operational_stats].
    /// </summary>
    public static class SysDmDbColumnStoreRowGroupOperationalStatsTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_db_column_store_row_group_operational_stats]";
         /// <summary> View id. </summary>
        public const int ID = -802879297;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_db_column_store_row_group_operational_stats";
         /// <summary> Type. </summary>
        public const string TYPE = "V";
         /// <summary> Is system view. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is plain table. This is false for a view.
        /// </summary>
        public const bool IS_TABLE = false;
         /// <summary> Is fake view. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is table function view. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column positions are 1-based and consecutive from 1 to 10. The key columns object,
        /// index, partition and row group take positions 1 to 4. The physical stats class uses the
        /// same four positions.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int INDEX_ID_COLUMN_ID = 2;
        public const int PARTITION_NUMBER_COLUMN_ID = 3;
        public const int ROW_GROUP_ID_COLUMN_ID = 4;
        public const int INDEX_SCAN_COUNT_COLUMN_ID = 5;
        public const int SCAN_COUNT_COLUMN_ID = 6;
        public const int DELETE_BUFFER_SCAN_COUNT_COLUMN_ID = 7;
        public const int ROW_GROUP_LOCK_COUNT_COLUMN_ID = 8;
        public const int ROW_GROUP_LOCK_WAIT_COUNT_COLUMN_ID = 9;
        public const int ROW_GROUP_LOCK_WAIT_IN_MS_COLUMN_ID = 10;
    }
}
