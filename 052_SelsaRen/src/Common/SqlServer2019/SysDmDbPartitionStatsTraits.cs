/*
 * Const metadata for the view [sys].[dm_db_partition_stats]: names, type code, a fixed id, four
 * false flags and 14 column ids.
 */
namespace SelsaRen.Common.SqlServer2019
{
    public static class SysDmDbPartitionStatsTraits
    {
        public const string FULL_NAME = @"[sys].[dm_db_partition_stats]";
        public const int ID = -495130372;
        public const string SCHEMA = @"sys";
        public const string NAME = @"dm_db_partition_stats";
        public const string TYPE = @"V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int PARTITION_ID_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int INDEX_ID_COLUMN_ID = 3;
        public const int PARTITION_NUMBER_COLUMN_ID = 4;
        /// <summary>
        /// Page counts mostly come as used and reserved pairs: in-row at 6 and 7 (after an in-row
        /// data count at 5), LOB at 8 and 9, row-overflow at 10 and 11. Then come USED_PAGE_COUNT
        /// and RESERVED_PAGE_COUNT with no prefix at 12 and 13.
        /// </summary>
        public const int IN_ROW_DATA_PAGE_COUNT_COLUMN_ID = 5;
        public const int IN_ROW_USED_PAGE_COUNT_COLUMN_ID = 6;
        public const int IN_ROW_RESERVED_PAGE_COUNT_COLUMN_ID = 7;
        public const int LOB_USED_PAGE_COUNT_COLUMN_ID = 8;
        public const int LOB_RESERVED_PAGE_COUNT_COLUMN_ID = 9;
        public const int ROW_OVERFLOW_USED_PAGE_COUNT_COLUMN_ID = 10;
        public const int ROW_OVERFLOW_RESERVED_PAGE_COUNT_COLUMN_ID = 11;
        public const int USED_PAGE_COUNT_COLUMN_ID = 12;
        public const int RESERVED_PAGE_COUNT_COLUMN_ID = 13;
        public const int ROW_COUNT_COLUMN_ID = 14;
    }
}
