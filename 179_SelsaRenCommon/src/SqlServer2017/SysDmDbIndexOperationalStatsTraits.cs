/*
 * Names the index operational-stats function in the sys schema and gives the positions of its 45
 * columns, next to its full name, schema, bare name, type code and four false flags. The positions
 * run 1 to 45 with no gaps. Counters sit in fixed groups, such as three lock columns for each lock
 * kind and a count-then-milliseconds pair for each latch kind, so a reader can step through a
 * group with a fixed offset.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbIndexOperationalStatsTraits
    {
        /// <summary>
        /// Made from SCHEMA and NAME, each in brackets; a change to either must be repeated here.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_index_operational_stats]";

        /// <summary>
        /// As a const this value is built into every caller, so a change needs them rebuilt.
        /// </summary>
        public const int ID = -500638940;

        public const string SCHEMA = "sys";
    
        public const string NAME = @"dm_db_index_operational_stats";
    
        public const string TYPE = @"IF";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions 1 to 5 identify the row: database, object, index, partition number and
        /// heap-or-B-tree id.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;

        public const int OBJECT_ID_COLUMN_ID = 2;

        public const int INDEX_ID_COLUMN_ID = 3;

        public const int PARTITION_NUMBER_COLUMN_ID = 4;

        public const int HOBT_ID_COLUMN_ID = 5;

        /// <summary>
        /// Leaf counters take 6 to 9 and non-leaf counters 10 to 12; the allocation and page-merge
        /// counters then alternate leaf and non-leaf at 13–14 and 15–16.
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
        /// LOB and row-overflow fetches each give pages before bytes: 20–21 and 24–25.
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
        /// Each lock kind has three columns in the order count, wait count, wait milliseconds: row
        /// locks 28–30 and page locks 31–33.
        /// </summary>
        public const int ROW_LOCK_COUNT_COLUMN_ID = 28;

        public const int ROW_LOCK_WAIT_COUNT_COLUMN_ID = 29;

        public const int ROW_LOCK_WAIT_IN_MS_COLUMN_ID = 30;

        public const int PAGE_LOCK_COUNT_COLUMN_ID = 31;

        public const int PAGE_LOCK_WAIT_COUNT_COLUMN_ID = 32;

        public const int PAGE_LOCK_WAIT_IN_MS_COLUMN_ID = 33;

        /// <summary>
        /// The promotion attempt count comes before the promotion count.
        /// </summary>
        public const int INDEX_LOCK_PROMOTION_ATTEMPT_COUNT_COLUMN_ID = 34;

        public const int INDEX_LOCK_PROMOTION_COUNT_COLUMN_ID = 35;

        /// <summary>
        /// Latch waits come as count-then-milliseconds pairs, in the order page 36–37, page IO
        /// 38–39, tree page 40–41 and tree page IO 42–43; each _IN_MS position is its count
        /// position plus one.
        /// </summary>
        public const int PAGE_LATCH_WAIT_COUNT_COLUMN_ID = 36;

        public const int PAGE_LATCH_WAIT_IN_MS_COLUMN_ID = 37;

        public const int PAGE_IO_LATCH_WAIT_COUNT_COLUMN_ID = 38;

        public const int PAGE_IO_LATCH_WAIT_IN_MS_COLUMN_ID = 39;

        public const int TREE_PAGE_LATCH_WAIT_COUNT_COLUMN_ID = 40;

        public const int TREE_PAGE_LATCH_WAIT_IN_MS_COLUMN_ID = 41;

        public const int TREE_PAGE_IO_LATCH_WAIT_COUNT_COLUMN_ID = 42;

        public const int TREE_PAGE_IO_LATCH_WAIT_IN_MS_COLUMN_ID = 43;

        /// <summary>
        /// The attempt count comes before the success count, and 45 is the last position.
        /// </summary>
        public const int PAGE_COMPRESSION_ATTEMPT_COUNT_COLUMN_ID = 44;

        public const int PAGE_COMPRESSION_SUCCESS_COUNT_COLUMN_ID = 45;

    } /* SysDmDbIndexOperationalStatsTraits */

} /* SelsaRen.Common.SqlServer2017 */
