/*
 * Constants for the dm_fts_memory_pools view, laid out like the other traits classes here: names,
 * type code, four flags and five column positions.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_fts_memory_pools]
    public static class SysDmFtsMemoryPoolsTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_memory_pools]";
        public const int ID = -231667132;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_memory_pools";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions start at 1 and have no gaps, so the last one, 5, is also the column count.
        /// </summary>
        public const int POOL_ID_COLUMN_ID = 1;
        public const int BUFFER_SIZE_COLUMN_ID = 2;
        public const int MIN_BUFFER_LIMIT_COLUMN_ID = 3;
        public const int MAX_BUFFER_LIMIT_COLUMN_ID = 4;
        public const int BUFFER_COUNT_COLUMN_ID = 5;
    }
}
