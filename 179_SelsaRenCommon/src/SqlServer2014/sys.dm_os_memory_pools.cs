/*
 * Gives compile-time constants for the [sys].[dm_os_memory_pools] view, its identity and flags,
 * and the numbers of its seven columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsMemoryPoolsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_memory_pools]";
        public const int ID = -243150105;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_memory_pools";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int MEMORY_POOL_ADDRESS_COLUMN_ID = 1;
        /// <summary>
        /// POOL_ID is column 2 here, after MEMORY_POOL_ADDRESS, while the memory brokers class puts
        /// it first.
        /// </summary>
        public const int POOL_ID_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        /// <summary>
        /// TYPE and NAME come at 3 and 4 here, one place later than in memory clerks.
        /// </summary>
        public const int NAME_COLUMN_ID = 4;
        public const int MAX_FREE_ENTRIES_COUNT_COLUMN_ID = 5;
        public const int FREE_ENTRIES_COUNT_COLUMN_ID = 6;
        public const int REMOVED_IN_ALL_ROUNDS_COUNT_COLUMN_ID = 7;
    }
}
