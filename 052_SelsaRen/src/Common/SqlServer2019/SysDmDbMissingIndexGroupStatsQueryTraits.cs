/*
 * Const metadata for the view [sys].[dm_db_missing_index_group_stats_query], with 19 column ids.
 * Its user and system counters, from USER_SEEKS at 8 to AVG_SYSTEM_IMPACT at 19, come in the same
 * order as in SysDmDbMissingIndexGroupStatsTraits, where they sit at 3 to 14. The two classes
 * share these names but not their values.
 */
namespace SelsaRen.Common.SqlServer2019
{
    public static class SysDmDbMissingIndexGroupStatsQueryTraits
    {
        public const string FULL_NAME = @"[sys].[dm_db_missing_index_group_stats_query]";
        public const int ID = -850131167;
        public const string SCHEMA = @"sys";
        public const string NAME = @"dm_db_missing_index_group_stats_query";
        public const string TYPE = @"V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// GROUP_HANDLE is column 1 here and in SysDmDbMissingIndexGroupStatsTraits alike.
        /// </summary>
        public const int GROUP_HANDLE_COLUMN_ID = 1;
        public const int QUERY_HASH_COLUMN_ID = 2;
        public const int QUERY_PLAN_HASH_COLUMN_ID = 3;
        public const int LAST_SQL_HANDLE_COLUMN_ID = 4;
        public const int LAST_STATEMENT_START_OFFSET_COLUMN_ID = 5;
        public const int LAST_STATEMENT_END_OFFSET_COLUMN_ID = 6;
        public const int LAST_STATEMENT_SQL_HANDLE_COLUMN_ID = 7;
        /// <summary>
        /// Same name, different number: this view puts USER_SEEKS at 8, while the group stats view
        /// puts it at 3. A column id must therefore come from the traits class of the object
        /// actually being read.
        /// </summary>
        public const int USER_SEEKS_COLUMN_ID = 8;
        public const int USER_SCANS_COLUMN_ID = 9;
        public const int LAST_USER_SEEK_COLUMN_ID = 10;
        public const int LAST_USER_SCAN_COLUMN_ID = 11;
        public const int AVG_TOTAL_USER_COST_COLUMN_ID = 12;
        public const int AVG_USER_IMPACT_COLUMN_ID = 13;
        public const int SYSTEM_SEEKS_COLUMN_ID = 14;
        public const int SYSTEM_SCANS_COLUMN_ID = 15;
        public const int LAST_SYSTEM_SEEK_COLUMN_ID = 16;
        public const int LAST_SYSTEM_SCAN_COLUMN_ID = 17;
        public const int AVG_TOTAL_SYSTEM_COST_COLUMN_ID = 18;
        public const int AVG_SYSTEM_IMPACT_COLUMN_ID = 19;
    }
}
