/*
 * Holds, as constants, the metadata for the view [sys].[dm_db_partition_stats]: schema, name,
 * bracketed full name, object id, type code, four kind flags (all false) and the positions of its
 * fourteen columns, numbered 1 through 14 with no gaps.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmDbPartitionStatsTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]"; editing one of the three without the others
        /// lets them disagree.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_partition_stats]";
        public const int ID = -495130372;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_partition_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions start at 1, not 0, so the first column is PARTITION_ID at 1.
        /// </summary>
        public const int PARTITION_ID_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int INDEX_ID_COLUMN_ID = 3;
        public const int PARTITION_NUMBER_COLUMN_ID = 4;
        public const int IN_ROW_DATA_PAGE_COUNT_COLUMN_ID = 5;
        public const int IN_ROW_USED_PAGE_COUNT_COLUMN_ID = 6;
        public const int IN_ROW_RESERVED_PAGE_COUNT_COLUMN_ID = 7;
        public const int LOB_USED_PAGE_COUNT_COLUMN_ID = 8;
        public const int LOB_RESERVED_PAGE_COUNT_COLUMN_ID = 9;
        public const int ROW_OVERFLOW_USED_PAGE_COUNT_COLUMN_ID = 10;
        public const int ROW_OVERFLOW_RESERVED_PAGE_COUNT_COLUMN_ID = 11;
        public const int USED_PAGE_COUNT_COLUMN_ID = 12;
        public const int RESERVED_PAGE_COUNT_COLUMN_ID = 13;
        /// <summary>
        /// Highest position here; a zero-based data reader would read this column at index 13.
        /// </summary>
        public const int ROW_COUNT_COLUMN_ID = 14;
    } // end of public class SysDmDbPartitionStatsTraits 
} //end of SelsaRen.Common.SqlServer2012
