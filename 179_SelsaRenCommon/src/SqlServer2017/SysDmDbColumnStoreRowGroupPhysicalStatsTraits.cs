/*
 * Gives compile-time constants for the row-group physical statistics view in the sys schema: its
 * bracketed full name, schema, bare name, type code, four classification flags and the 1-based
 * position of each of its 18 columns. The class has no state and no methods, so callers just read
 * the values in any order.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbColumnStoreRowGroupPhysicalStatsTraits
    {
        /// <summary>
        /// Built from SCHEMA and NAME, each wrapped in square brackets and joined by a dot, so
        /// "sys" plus "dm_db_column_store_row_group_physical_stats" gives this text; change all
        /// three together.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_column_store_row_group_physical_stats]";

        /// <summary>
        /// A const is copied into calling assemblies when they are built, so a change here only
        /// reaches them after they are rebuilt.
        /// </summary>
        public const int ID = -586;

        public const string SCHEMA = "sys";
    
        public const string NAME = @"dm_db_column_store_row_group_physical_stats";
    
        public const string TYPE = @"V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions run 1 through 18 with no gaps, in the view's column order.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;

        public const int INDEX_ID_COLUMN_ID = 2;

        public const int PARTITION_NUMBER_COLUMN_ID = 3;

        public const int ROW_GROUP_ID_COLUMN_ID = 4;

        public const int DELTA_STORE_HOBT_ID_COLUMN_ID = 5;

        public const int STATE_COLUMN_ID = 6;

        /// <summary>
        /// Each _DESC position comes right after its code column: 6 and 7 here, 11 and 12, and 13
        /// and 14.
        /// </summary>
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

        /// <summary>
        /// The two time columns are the last two positions, 17 and 18.
        /// </summary>
        public const int CREATED_TIME_COLUMN_ID = 17;

        public const int CLOSED_TIME_COLUMN_ID = 18;

    } /* SysDmDbColumnStoreRowGroupPhysicalStatsTraits */

} /* SelsaRen.Common.SqlServer2017 */
