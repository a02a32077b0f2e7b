/*
 * Lists constant metadata for [sys].[dm_db_column_store_row_group_physical_stats]: name parts, an
 * object id, type code V, four false kind flags and 18 column ordinals in view order.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Const-only static class; every value is fixed at compile time and copied into callers.
    /// </summary>
    public static class SysDmDbColumnStoreRowGroupPhysicalStatsTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_db_column_store_row_group_physical_stats]";
         /// <summary> View id. </summary>
        public const int ID = -855564301;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_db_column_store_row_group_physical_stats";
         /// <summary> Type. </summary>
        public const string TYPE = "V";
         /// <summary> Is system view. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
         /// <summary> Is fake view. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is table function view. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals are consecutive from 1 to 18, and the first four match the first four of
        /// SysDmDbColumnStoreRowGroupOperationalStatsTraits.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int INDEX_ID_COLUMN_ID = 2;
        public const int PARTITION_NUMBER_COLUMN_ID = 3;
        public const int ROW_GROUP_ID_COLUMN_ID = 4;
        public const int DELTA_STORE_HOBT_ID_COLUMN_ID = 5;
        /// <summary>
        /// Each coded column is followed by its text form: STATE at 6 then STATE_DESC at 7,
        /// TRIM_REASON at 11 then 12, TRANSITION_TO_COMPRESSED_STATE at 13 then 14. A new column
        /// placed before a pair shifts both of its members.
        /// </summary>
        public const int STATE_COLUMN_ID = 6;
        public const int STATE_DESC_COLUMN_ID = 7;
        public const int TOTAL_ROWS_COLUMN_ID = 8;
        public const int DELETED_ROWS_COLUMN_ID = 9;
        public const int SIZE_IN_BYTES_COLUMN_ID = 10;
        public const int TRIM_REASON_COLUMN_ID = 11;
        public const int TRIM_REASON_DESC_COLUMN_ID = 12;
        public const int TRANSITION_TO_COMPRESSED_STATE_COLUMN_ID = 13;
        public const int TRANSITION_TO_COMPRESSED_STATE_DESC_COLUMN_ID = 14;
        public const int HAS_VERTIPAQ_OPTIMIZATION_COLUMN_ID = 15;
        public const int GENERATION_COLUMN_ID = 16;
        public const int CREATED_TIME_COLUMN_ID = 17;
        public const int CLOSED_TIME_COLUMN_ID = 18;
    }
}
