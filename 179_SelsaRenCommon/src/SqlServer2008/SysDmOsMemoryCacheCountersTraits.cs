/*
 * Describes the view [sys].[dm_os_memory_cache_counters] by constants: bracketed full name,
 * schema, name, type code "V", and nine consecutive column positions from 1 to 9.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysDmOsMemoryCacheCountersTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_memory_cache_counters]";
        public const int ID = -267822312;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_memory_cache_counters";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions are 1-based, so a zero-based index into the same columns is one less; the last
        /// column, at 9, would sit at index 8.
        /// </summary>
        public const int CACHE_ADDRESS_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int SINGLE_PAGES_KB_COLUMN_ID = 4;
        public const int MULTI_PAGES_KB_COLUMN_ID = 5;
        public const int SINGLE_PAGES_IN_USE_KB_COLUMN_ID = 6;
        public const int MULTI_PAGES_IN_USE_KB_COLUMN_ID = 7;
        public const int ENTRIES_COUNT_COLUMN_ID = 8;
        public const int ENTRIES_IN_USE_COUNT_COLUMN_ID = 9;
    }
}
