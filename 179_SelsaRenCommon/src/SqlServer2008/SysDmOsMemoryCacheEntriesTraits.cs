/*
 * Constants for the view [sys].[dm_os_memory_cache_entries]: its bracketed full name, schema and
 * name, type code "V", and fifteen column positions numbered 1 to 15 in declaration order.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysDmOsMemoryCacheEntriesTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_memory_cache_entries]";
        public const int ID = -461194620;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_memory_cache_entries";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int CACHE_ADDRESS_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// TYPE_COLUMN_ID and NAME_COLUMN_ID (3 and 2) locate columns, while the TYPE and NAME
        /// constants above hold the view's own type code and name.
        /// </summary>
        public const int TYPE_COLUMN_ID = 3;
        public const int ENTRY_ADDRESS_COLUMN_ID = 4;
        public const int ENTRY_DATA_ADDRESS_COLUMN_ID = 5;
        public const int IN_USE_COUNT_COLUMN_ID = 6;
        public const int IS_DIRTY_COLUMN_ID = 7;
        public const int DISK_IOS_COUNT_COLUMN_ID = 8;
        public const int CONTEXT_SWITCHES_COUNT_COLUMN_ID = 9;
        public const int ORIGINAL_COST_COLUMN_ID = 10;
        public const int CURRENT_COST_COLUMN_ID = 11;
        public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 12;
        public const int PAGES_ALLOCATED_COUNT_COLUMN_ID = 13;
        public const int ENTRY_DATA_COLUMN_ID = 14;
        /// <summary>
        /// The highest position, 15, equals the column count since numbering starts at 1 with no
        /// gaps.
        /// </summary>
        public const int POOL_ID_COLUMN_ID = 15;
    }
}
