/*
 * Holds constant metadata for [sys].[dm_db_index_operational_stats], type code IF, and 45 column
 * ordinals numbered from 1 in the function's column order. The columns are grouped: five
 * identifiers, then leaf and non-leaf counters, fetch and off-row counters, lock counters, latch
 * counters and compression counters. A new column placed early shifts every later ordinal.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Every member is const, so callers get these numbers fixed in when they compile.
    /// </summary>
    public static class SysDmDbIndexOperationalStatsTraits
    {
         /// <summary> Full TABLE FUNCTION Name. </summary>
        public const string FULL_NAME = "[sys].[dm_db_index_operational_stats]";
         /// <summary> Table function id. </summary>
        public const int ID = -500638940;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> Table function name. </summary>
        public const string NAME = @"dm_db_index_operational_stats";
         /// <summary> Type. </summary>
        public const string TYPE = "IF";
         /// <summary> Is system TABLE FUNCTION. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
         /// <summary> Is fake TABLE FUNCTION. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is Multy Select Table Function. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The first five ordinals are identifiers; DATABASE_ID, OBJECT_ID and INDEX_ID at 1 to 3
        /// match SysDmDbDatabasePageAllocationsTraits.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int INDEX_ID_COLUMN_ID = 3;
        public const int PARTITION_NUMBER_COLUMN_ID = 4;
        public const int HOBT_ID_COLUMN_ID = 5;
        /// <summary>
        /// Leaf counters at 6 to 9 come before the matching non-leaf counters at 10 to 12.
        /// LEAF_GHOST_COUNT at 9 has no non-leaf twin, so the two groups differ in size.
        /// </summary>
        public const int LEAF_INSERT_COUNT_COLUMN_ID = 6;
        public const int LEAF_DELETE_COUNT_COLUMN_ID = 7;
        public const int LEAF_UPDATE_COUNT_COLUMN_ID = 8;
        public const int LEAF_GHOST_COUNT_COLUMN_ID = 9;
        public const int NONLEAF_INSERT_COUNT_COLUMN_ID = 10;
        public const int NONLEAF_DELETE_COUNT_COLUMN_ID = 11;
        public const int NONLEAF_UPDATE_COUNT_COLUMN_ID = 12;
        public const int LEAF_ALLOCATION_COUNT_COLUMN_ID = 13;
        public const int NONLEAF_ALLOCATION_COUNT_COLUMN_ID = 14;
        public const int LEAF_PAGE_MERGE_COUNT_COLUMN_ID = 15;
        public const int NONLEAF_PAGE_MERGE_COUNT_COLUMN_ID = 16;
        public const int RANGE_SCAN_COUNT_COLUMN_ID = 17;
        public const int SINGLETON_LOOKUP_COUNT_COLUMN_ID = 18;
        public const int FORWARDED_FETCH_COUNT_COLUMN_ID = 19;
        /// <summary>
        /// LOB and row-overflow fetches each take a pages column then a bytes column: 20 and 21,
        /// then 24 and 25.
        /// </summary>
        public const int LOB_FETCH_IN_PAGES_COLUMN_ID = 20;
        public const int LOB_FETCH_IN_BYTES_COLUMN_ID = 21;
        public const int LOB_ORPHAN_CREATE_COUNT_COLUMN_ID = 22;
        public const int LOB_ORPHAN_INSERT_COUNT_COLUMN_ID = 23;
        public const int ROW_OVERFLOW_FETCH_IN_PAGES_COLUMN_ID = 24;
        public const int ROW_OVERFLOW_FETCH_IN_BYTES_COLUMN_ID = 25;
        public const int COLUMN_VALUE_PUSH_OFF_ROW_COUNT_COLUMN_ID = 26;
        public const int COLUMN_VALUE_PULL_IN_ROW_COUNT_COLUMN_ID = 27;
        /// <summary>
        /// Row and page locks each take three columns in the order count, wait count, wait in ms:
        /// 28 to 30 for rows, 31 to 33 for pages.
        /// </summary>
        public const int ROW_LOCK_COUNT_COLUMN_ID = 28;
        public const int ROW_LOCK_WAIT_COUNT_COLUMN_ID = 29;
        public const int ROW_LOCK_WAIT_IN_MS_COLUMN_ID = 30;
        public const int PAGE_LOCK_COUNT_COLUMN_ID = 31;
        public const int PAGE_LOCK_WAIT_COUNT_COLUMN_ID = 32;
        public const int PAGE_LOCK_WAIT_IN_MS_COLUMN_ID = 33;
        public const int INDEX_LOCK_PROMOTION_ATTEMPT_COUNT_COLUMN_ID = 34;
        public const int INDEX_LOCK_PROMOTION_COUNT_COLUMN_ID = 35;
        /// <summary>
        /// Latch waits come in pairs of count then milliseconds: 36 and 37, 38 and 39, 40 and 41,
        /// 42 and 43.
        /// </summary>
        public const int PAGE_LATCH_WAIT_COUNT_COLUMN_ID = 36;
        public const int PAGE_LATCH_WAIT_IN_MS_COLUMN_ID = 37;
        public const int PAGE_IO_LATCH_WAIT_COUNT_COLUMN_ID = 38;
        public const int PAGE_IO_LATCH_WAIT_IN_MS_COLUMN_ID = 39;
        public const int TREE_PAGE_LATCH_WAIT_COUNT_COLUMN_ID = 40;
        public const int TREE_PAGE_LATCH_WAIT_IN_MS_COLUMN_ID = 41;
        public const int TREE_PAGE_IO_LATCH_WAIT_COUNT_COLUMN_ID = 42;
        public const int TREE_PAGE_IO_LATCH_WAIT_IN_MS_COLUMN_ID = 43;
        public const int PAGE_COMPRESSION_ATTEMPT_COUNT_COLUMN_ID = 44;
        /// <summary>
        /// The final ordinal, 45, equals the column count, since numbering starts at 1 and has no
        /// gaps.
        /// </summary>
        public const int PAGE_COMPRESSION_SUCCESS_COUNT_COLUMN_ID = 45;
    }
}
