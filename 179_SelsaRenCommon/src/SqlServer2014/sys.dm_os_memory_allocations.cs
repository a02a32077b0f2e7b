/*
 * Gives compile-time constants for the [sys].[dm_os_memory_allocations] view, its identity and
 * flags, and the numbers of its ten columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsMemoryAllocationsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_memory_allocations]";
        public const int ID = -1045383193;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_memory_allocations";
        public const string TYPE = "V";
        /// <summary>
        /// All four flags are false, in line with the type code V, which SQL Server uses for views.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int MEMORY_ALLOCATION_ADDRESS_COLUMN_ID = 1;
        public const int SIZE_IN_BYTES_COLUMN_ID = 2;
        public const int CREATION_TIME_COLUMN_ID = 3;
        /// <summary>
        /// MEMORY_OBJECT_ADDRESS is column 4 here but column 1 in the memory objects class, so
        /// always use each class's own constant.
        /// </summary>
        public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 4;
        public const int MEMORY_NODE_ID_COLUMN_ID = 5;
        public const int ALLOCATOR_STACK_ADDRESS_COLUMN_ID = 6;
        public const int SOURCE_FILE_COLUMN_ID = 7;
        public const int LINE_NUM_COLUMN_ID = 8;
        public const int SEQUENCE_NUM_COLUMN_ID = 9;
        public const int TAG_COLUMN_ID = 10;
    }
}
