/*
 * Describes sys.dm_db_xtp_nonclustered_index_stats with constants: its bracketed name, schema,
 * object id, four false flags, and twenty column ordinals. These cover page counts, paired
 * operation and retry counters, and key normalization.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbXtpNonclusteredIndexStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_xtp_nonclustered_index_stats]";
        public const int ID = -1040815568;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_nonclustered_index_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The key ordinals 1 to 3 are the same as in the other xtp index stats classes.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int XTP_OBJECT_ID_COLUMN_ID = 2;
        public const int INDEX_ID_COLUMN_ID = 3;
        /// <summary>
        /// The delta, internal and leaf page counts come next (4 to 6), followed by the outstanding
        /// retired nodes at 7.
        /// </summary>
        public const int DELTA_PAGES_COLUMN_ID = 4;
        public const int INTERNAL_PAGES_COLUMN_ID = 5;
        public const int LEAF_PAGES_COLUMN_ID = 6;
        public const int OUTSTANDING_RETIRED_NODES_COLUMN_ID = 7;
        /// <summary>
        /// Ordinals 8 to 19 are six count/retry pairs. Each retry ordinal is its count plus one,
        /// for example PAGE_SPLIT at 12 and 13, and KEY_MERGE at 18 and 19.
        /// </summary>
        public const int PAGE_UPDATE_COUNT_COLUMN_ID = 8;
        public const int PAGE_UPDATE_RETRY_COUNT_COLUMN_ID = 9;
        public const int PAGE_CONSOLIDATION_COUNT_COLUMN_ID = 10;
        public const int PAGE_CONSOLIDATION_RETRY_COUNT_COLUMN_ID = 11;
        public const int PAGE_SPLIT_COUNT_COLUMN_ID = 12;
        public const int PAGE_SPLIT_RETRY_COUNT_COLUMN_ID = 13;
        public const int KEY_SPLIT_COUNT_COLUMN_ID = 14;
        public const int KEY_SPLIT_RETRY_COUNT_COLUMN_ID = 15;
        public const int PAGE_MERGE_COUNT_COLUMN_ID = 16;
        public const int PAGE_MERGE_RETRY_COUNT_COLUMN_ID = 17;
        public const int KEY_MERGE_COUNT_COLUMN_ID = 18;
        public const int KEY_MERGE_RETRY_COUNT_COLUMN_ID = 19;
        /// <summary>
        /// USES_KEY_NORMALIZATION is last at 20, after all the counter pairs.
        /// </summary>
        public const int USES_KEY_NORMALIZATION_COLUMN_ID = 20;
    }
}
