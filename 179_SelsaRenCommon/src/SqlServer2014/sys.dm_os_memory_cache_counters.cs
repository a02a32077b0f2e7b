/*
 * Gives compile-time constants for the [sys].[dm_os_memory_cache_counters] view, its identity and
 * flags, and the numbers of its seven columns.
 */
namespace SelsaRen.Common.SqlServer2014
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

        public const int CACHE_ADDRESS_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// TYPE_COLUMN_ID numbers a column of the view; it has nothing to do with the TYPE constant
        /// above, which holds the view's own type code.
        /// </summary>
        public const int TYPE_COLUMN_ID = 3;
        public const int PAGES_KB_COLUMN_ID = 4;
        public const int PAGES_IN_USE_KB_COLUMN_ID = 5;
        public const int ENTRIES_COUNT_COLUMN_ID = 6;
        public const int ENTRIES_IN_USE_COUNT_COLUMN_ID = 7;
    }
}
