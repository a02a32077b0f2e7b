/*
 * Provides constants for the SQL Server object [sys].[dm_db_index_physical_stats]: qualified and
 * split names, the type code "IF", four false kind flags and the 1-based ordinals of its 21
 * columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbIndexPhysicalStatsTraits
    {
        public const String FULL_NAME = "[sys].[dm_db_index_physical_stats]";
        /// <summary>
        /// A negative fixed key kept as a literal, with no derivation in this class.
        /// </summary>
        public const int ID = -333557461;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_index_physical_stats";
        public const String TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The first four ordinals name the same columns in the same order as in
        /// SysDmDbIndexOperationalStatsTraits, so code working with both can use matching
        /// constants.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int INDEX_ID_COLUMN_ID = 3;
        public const int PARTITION_NUMBER_COLUMN_ID = 4;
        public const int INDEX_TYPE_DESC_COLUMN_ID = 5;
        public const int ALLOC_UNIT_TYPE_DESC_COLUMN_ID = 6;
        public const int INDEX_DEPTH_COLUMN_ID = 7;
        public const int INDEX_LEVEL_COLUMN_ID = 8;
        /// <summary>
        /// AVG_FRAGMENTATION_IN_PERCENT at 9 and AVG_PAGE_SPACE_USED_IN_PERCENT at 13 are the two
        /// percentage columns. Only each column's position is stored here, not its type.
        /// </summary>
        public const int AVG_FRAGMENTATION_IN_PERCENT_COLUMN_ID = 9;
        public const int FRAGMENT_COUNT_COLUMN_ID = 10;
        public const int AVG_FRAGMENT_SIZE_IN_PAGES_COLUMN_ID = 11;
        public const int PAGE_COUNT_COLUMN_ID = 12;
        public const int AVG_PAGE_SPACE_USED_IN_PERCENT_COLUMN_ID = 13;
        public const int RECORD_COUNT_COLUMN_ID = 14;
        public const int GHOST_RECORD_COUNT_COLUMN_ID = 15;
        public const int VERSION_GHOST_RECORD_COUNT_COLUMN_ID = 16;
        public const int MIN_RECORD_SIZE_IN_BYTES_COLUMN_ID = 17;
        public const int MAX_RECORD_SIZE_IN_BYTES_COLUMN_ID = 18;
        public const int AVG_RECORD_SIZE_IN_BYTES_COLUMN_ID = 19;
        public const int FORWARDED_RECORD_COUNT_COLUMN_ID = 20;
        /// <summary>
        /// The last and highest ordinal, 21.
        /// </summary>
        public const int COMPRESSED_PAGE_COUNT_COLUMN_ID = 21;
    }
}
