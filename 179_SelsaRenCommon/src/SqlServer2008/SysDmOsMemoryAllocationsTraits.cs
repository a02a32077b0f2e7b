/*
 * Gives fixed constants for the view [sys].[dm_os_memory_allocations]: the bracketed full name,
 * schema, name, type code "V", and ten 1-based column positions.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysDmOsMemoryAllocationsTraits
    {
        /// <summary>
        /// Kept by hand equal to "[" + SCHEMA + "].[" + NAME + "]". The class does no
        /// concatenation, so changing SCHEMA or NAME alone would leave this stale.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_memory_allocations]";
        public const int ID = -1045383193;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_memory_allocations";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int MEMORY_ALLOCATION_ADDRESS_COLUMN_ID = 1;
        public const int SIZE_IN_BYTES_COLUMN_ID = 2;
        public const int CREATION_TIME_COLUMN_ID = 3;
        public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 4;
        public const int MEMORY_NODE_ID_COLUMN_ID = 5;
        public const int ALLOCATOR_STACK_ADDRESS_COLUMN_ID = 6;
        public const int SOURCE_FILE_COLUMN_ID = 7;
        public const int LINE_NUM_COLUMN_ID = 8;
        public const int SEQUENCE_NUM_COLUMN_ID = 9;
        public const int TAG_COLUMN_ID = 10;
    }
}
