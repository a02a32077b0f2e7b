/*
 * Holds constants that name the [sys].[dm_db_xtp_nonclustered_index_stats] view and number its
 * eighteen columns from 1 to 18. The class has no state or logic, and its consts are compiled into
 * every caller.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmDbXtpNonclusteredIndexStatsTraits
    {
        /// <summary>
        /// Must equal the bracketed SCHEMA and NAME. Nothing derives it.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_xtp_nonclustered_index_stats]";
        public const Int32 ID = -1040815568;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_nonclustered_index_stats";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The two key columns come first at 1 and 2, and the page counters follow at 3 through 6.
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 1;
        public const Int32 INDEX_ID_COLUMN_ID = 2;
        public const Int32 DELTA_PAGES_COLUMN_ID = 3;
        public const Int32 INTERNAL_PAGES_COLUMN_ID = 4;
        public const Int32 LEAF_PAGES_COLUMN_ID = 5;
        public const Int32 OUTSTANDING_RETIRED_NODES_COLUMN_ID = 6;
        /// <summary>
        /// From here to the end the columns come in count and retry pairs. Each count takes an odd
        /// id and its retry takes the next even id, for example PAGE_SPLIT at 11 and 11 + 1 = 12,
        /// and KEY_MERGE at 17 and 18.
        /// </summary>
        public const Int32 PAGE_UPDATE_COUNT_COLUMN_ID = 7;
        public const Int32 PAGE_UPDATE_RETRY_COUNT_COLUMN_ID = 8;
        public const Int32 PAGE_CONSOLIDATION_COUNT_COLUMN_ID = 9;
        public const Int32 PAGE_CONSOLIDATION_RETRY_COUNT_COLUMN_ID = 10;
        public const Int32 PAGE_SPLIT_COUNT_COLUMN_ID = 11;
        public const Int32 PAGE_SPLIT_RETRY_COUNT_COLUMN_ID = 12;
        public const Int32 KEY_SPLIT_COUNT_COLUMN_ID = 13;
        public const Int32 KEY_SPLIT_RETRY_COUNT_COLUMN_ID = 14;
        public const Int32 PAGE_MERGE_COUNT_COLUMN_ID = 15;
        public const Int32 PAGE_MERGE_RETRY_COUNT_COLUMN_ID = 16;
        public const Int32 KEY_MERGE_COUNT_COLUMN_ID = 17;
        public const Int32 KEY_MERGE_RETRY_COUNT_COLUMN_ID = 18;
    }
}
