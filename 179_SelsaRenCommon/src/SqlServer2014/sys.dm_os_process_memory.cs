/*
 * Gives compile-time constants for the [sys].[dm_os_process_memory] view, its identity and flags,
 * and the numbers of its twelve columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsProcessMemoryTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_process_memory]";
        public const int ID = -32276936;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_process_memory";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Numbered 1 to 12 in declaration order with no gaps.
        /// </summary>
        public const int PHYSICAL_MEMORY_IN_USE_KB_COLUMN_ID = 1;
        public const int LARGE_PAGE_ALLOCATIONS_KB_COLUMN_ID = 2;
        public const int LOCKED_PAGE_ALLOCATIONS_KB_COLUMN_ID = 3;
        public const int TOTAL_VIRTUAL_ADDRESS_SPACE_KB_COLUMN_ID = 4;
        /// <summary>
        /// VIRTUAL_ADDRESS_SPACE_RESERVED_KB and VIRTUAL_ADDRESS_SPACE_COMMITTED_KB are 5 and 6
        /// here but 2 and 3 in the memory nodes class, and LOCKED_PAGE_ALLOCATIONS_KB is 3 here but
        /// 4 there.
        /// </summary>
        public const int VIRTUAL_ADDRESS_SPACE_RESERVED_KB_COLUMN_ID = 5;
        public const int VIRTUAL_ADDRESS_SPACE_COMMITTED_KB_COLUMN_ID = 6;
        public const int VIRTUAL_ADDRESS_SPACE_AVAILABLE_KB_COLUMN_ID = 7;
        public const int PAGE_FAULT_COUNT_COLUMN_ID = 8;
        public const int MEMORY_UTILIZATION_PERCENTAGE_COLUMN_ID = 9;
        public const int AVAILABLE_COMMIT_LIMIT_KB_COLUMN_ID = 10;
        public const int PROCESS_PHYSICAL_MEMORY_LOW_COLUMN_ID = 11;
        public const int PROCESS_VIRTUAL_MEMORY_LOW_COLUMN_ID = 12;
    }
}
