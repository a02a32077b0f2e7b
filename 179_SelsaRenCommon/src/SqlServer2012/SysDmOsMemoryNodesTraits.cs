/*
 * Constants for [sys].[dm_os_memory_nodes]: its name parts, ID, type code and flags, plus eleven
 * column ordinals numbered from 1 with no gaps. The class is static and holds only const members,
 * so there is nothing to create and no state.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmOsMemoryNodesTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_memory_nodes]";
        public const int ID = -46687631;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_memory_nodes";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// MEMORY_NODE_ID is column 1 here, column 4 in the memory clerks class and column 8 in the
        /// memory objects class. Each ordinal is only valid for the object its own class describes.
        /// </summary>
        public const int MEMORY_NODE_ID_COLUMN_ID = 1;
        public const int VIRTUAL_ADDRESS_SPACE_RESERVED_KB_COLUMN_ID = 2;
        public const int VIRTUAL_ADDRESS_SPACE_COMMITTED_KB_COLUMN_ID = 3;
        public const int LOCKED_PAGE_ALLOCATIONS_KB_COLUMN_ID = 4;
        public const int PAGES_KB_COLUMN_ID = 5;
        public const int SHARED_MEMORY_RESERVED_KB_COLUMN_ID = 6;
        public const int SHARED_MEMORY_COMMITTED_KB_COLUMN_ID = 7;
        /// <summary>
        /// CPU_AFFINITY_MASK is 8 here and 7 in the nodes class, so the two cannot be swapped.
        /// </summary>
        public const int CPU_AFFINITY_MASK_COLUMN_ID = 8;
        public const int ONLINE_SCHEDULER_MASK_COLUMN_ID = 9;
        public const int PROCESSOR_GROUP_COLUMN_ID = 10;
        public const int FOREIGN_COMMITTED_KB_COLUMN_ID = 11;
    }
}
