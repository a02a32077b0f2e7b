/*
 * Holds compile-time constants that name [sys].[dm_db_fts_index_physical_stats] and give the
 * 1-based position of each of its four columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbFtsIndexPhysicalStatsTraits
    {
        public const String FULL_NAME = "[sys].[dm_db_fts_index_physical_stats]";
        /// <summary>
        /// Fixed integer key kept as a literal; being const, its value is copied into each assembly
        /// compiled against it.
        /// </summary>
        public const int ID = -103402673;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_fts_index_physical_stats";
        public const String TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The four columns are numbered 1 to 4 in declaration order.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int FULLTEXT_INDEX_PAGE_COUNT_COLUMN_ID = 2;
        public const int KEYPHRASE_INDEX_PAGE_COUNT_COLUMN_ID = 3;
        public const int SIMILARITY_INDEX_PAGE_COUNT_COLUMN_ID = 4;
    }
}
