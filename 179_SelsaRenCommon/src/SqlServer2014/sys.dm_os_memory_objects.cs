/*
 * Gives compile-time constants for the [sys].[dm_os_memory_objects] view, its identity and flags,
 * and the numbers of its fourteen columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsMemoryObjectsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_memory_objects]";
        public const int ID = -1021262241;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_memory_objects";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// MEMORY_OBJECT_ADDRESS is column 1 here, 4 in memory allocations, 3 in nodes, 12 in
        /// memory cache entries and 22 in schedulers, so each view needs its own constant.
        /// </summary>
        public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 1;
        public const int PARENT_ADDRESS_COLUMN_ID = 2;
        public const int PAGES_IN_BYTES_COLUMN_ID = 3;
        public const int CREATION_OPTIONS_COLUMN_ID = 4;
        public const int BYTES_USED_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int NAME_COLUMN_ID = 7;
        public const int MEMORY_NODE_ID_COLUMN_ID = 8;
        public const int CREATION_TIME_COLUMN_ID = 9;
        public const int PAGE_SIZE_IN_BYTES_COLUMN_ID = 10;
        public const int MAX_PAGES_IN_BYTES_COLUMN_ID = 11;
        public const int PAGE_ALLOCATOR_ADDRESS_COLUMN_ID = 12;
        public const int CREATION_STACK_ADDRESS_COLUMN_ID = 13;
        /// <summary>
        /// SEQUENCE_NUM is the last column here, at 14, and is 9 in memory allocations.
        /// </summary>
        public const int SEQUENCE_NUM_COLUMN_ID = 14;
    }
}
