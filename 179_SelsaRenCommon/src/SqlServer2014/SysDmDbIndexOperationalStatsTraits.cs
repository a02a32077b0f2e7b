/*
 * Describes the SQL Server object [sys].[dm_db_index_operational_stats] with constants: its
 * bracketed name, schema, a type code, four false kind flags and the 1-based ordinal of each of
 * its 44 columns. Every value is a plain literal with nothing computed at run time, so each one
 * can serve as a switch label or an attribute argument.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbIndexOperationalStatsTraits
    {
        /// <summary>
        /// SCHEMA and NAME, each wrapped in square brackets and joined by a dot, which is the
        /// delimited identifier form T-SQL accepts.
        /// </summary>
        public const String FULL_NAME = "[sys].[dm_db_index_operational_stats]";
        /// <summary>
        /// Because this is const, the compiler copies the number into every assembly that reads it,
        /// so changing it needs those callers rebuilt.
        /// </summary>
        public const int ID = -500638940;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_index_operational_stats";
        /// <summary>
        /// Holds "IF" here, where the view classes in this namespace hold "V", so code that tells
        /// objects apart by TYPE sees this one differently.
        /// </summary>
        public const String TYPE = "IF";
        /// <summary>
        /// All four kind flags are false for this object.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals start at 1 and rise by one to 44. For example, PARTITION_NUMBER is the fourth
        /// column, so a zero-based row index for it would be 3.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int INDEX_ID_COLUMN_ID = 3;
        public const int PARTITION_NUMBER_COLUMN_ID = 4;
        /// <summary>
        /// Counters come in a leaf group and a nonleaf group for insert, delete and update (5–7 and
        /// 9–11), with LEAF_GHOST_COUNT at 8 between them.
        /// </summary>
        public const int LEAF_INSERT_COUNT_COLUMN_ID = 5;
        public const int LEAF_DELETE_COUNT_COLUMN_ID = 6;
        public const int LEAF_UPDATE_COUNT_COLUMN_ID = 7;
        public const int LEAF_GHOST_COUNT_COLUMN_ID = 8;
        public const int NONLEAF_INSERT_COUNT_COLUMN_ID = 9;
        public const int NONLEAF_DELETE_COUNT_COLUMN_ID = 10;
        public const int NONLEAF_UPDATE_COUNT_COLUMN_ID = 11;
        public const int LEAF_ALLOCATION_COUNT_COLUMN_ID = 12;
        public const int NONLEAF_ALLOCATION_COUNT_COLUMN_ID = 13;
        public const int LEAF_PAGE_MERGE_COUNT_COLUMN_ID = 14;
        public const int NONLEAF_PAGE_MERGE_COUNT_COLUMN_ID = 15;
        public const int RANGE_SCAN_COUNT_COLUMN_ID = 16;
        public const int SINGLETON_LOOKUP_COUNT_COLUMN_ID = 17;
        public const int FORWARDED_FETCH_COUNT_COLUMN_ID = 18;
        public const int LOB_FETCH_IN_PAGES_COLUMN_ID = 19;
        public const int LOB_FETCH_IN_BYTES_COLUMN_ID = 20;
        public const int LOB_ORPHAN_CREATE_COUNT_COLUMN_ID = 21;
        public const int LOB_ORPHAN_INSERT_COUNT_COLUMN_ID = 22;
        public const int ROW_OVERFLOW_FETCH_IN_PAGES_COLUMN_ID = 23;
        public const int ROW_OVERFLOW_FETCH_IN_BYTES_COLUMN_ID = 24;
        public const int COLUMN_VALUE_PUSH_OFF_ROW_COUNT_COLUMN_ID = 25;
        public const int COLUMN_VALUE_PULL_IN_ROW_COUNT_COLUMN_ID = 26;
        /// <summary>
        /// Lock and latch figures pair a count with a milliseconds total at the next ordinal, e.g.
        /// ROW_LOCK_WAIT_COUNT at 28 and ROW_LOCK_WAIT_IN_MS at 29.
        /// </summary>
        public const int ROW_LOCK_COUNT_COLUMN_ID = 27;
        public const int ROW_LOCK_WAIT_COUNT_COLUMN_ID = 28;
        public const int ROW_LOCK_WAIT_IN_MS_COLUMN_ID = 29;
        public const int PAGE_LOCK_COUNT_COLUMN_ID = 30;
        public const int PAGE_LOCK_WAIT_COUNT_COLUMN_ID = 31;
        public const int PAGE_LOCK_WAIT_IN_MS_COLUMN_ID = 32;
        public const int INDEX_LOCK_PROMOTION_ATTEMPT_COUNT_COLUMN_ID = 33;
        public const int INDEX_LOCK_PROMOTION_COUNT_COLUMN_ID = 34;
        public const int PAGE_LATCH_WAIT_COUNT_COLUMN_ID = 35;
        public const int PAGE_LATCH_WAIT_IN_MS_COLUMN_ID = 36;
        public const int PAGE_IO_LATCH_WAIT_COUNT_COLUMN_ID = 37;
        public const int PAGE_IO_LATCH_WAIT_IN_MS_COLUMN_ID = 38;
        public const int TREE_PAGE_LATCH_WAIT_COUNT_COLUMN_ID = 39;
        public const int TREE_PAGE_LATCH_WAIT_IN_MS_COLUMN_ID = 40;
        public const int TREE_PAGE_IO_LATCH_WAIT_COUNT_COLUMN_ID = 41;
        public const int TREE_PAGE_IO_LATCH_WAIT_IN_MS_COLUMN_ID = 42;
        /// <summary>
        /// The two compression columns close the list at 43 and 44, the highest ordinals in this
        /// class.
        /// </summary>
        public const int PAGE_COMPRESSION_ATTEMPT_COUNT_COLUMN_ID = 43;
        public const int PAGE_COMPRESSION_SUCCESS_COUNT_COLUMN_ID = 44;
    }
}
