/*
 * Describes the view [sys].[dm_os_memory_clerks] with constants: its bracketed full name, schema
 * and name, type code "V", and fourteen column positions numbered 1 to 14.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysDmOsMemoryClerksTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_memory_clerks]";
        public const int ID = -637153227;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_memory_clerks";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Being const, these positions are copied into each caller when it compiles, so a caller
        /// built earlier keeps the old number until it is rebuilt.
        /// </summary>
        public const int MEMORY_CLERK_ADDRESS_COLUMN_ID = 1;
        /// <summary>
        /// This is a column position, not the TYPE constant above; NAME_COLUMN_ID at 3 likewise
        /// differs from NAME.
        /// </summary>
        public const int TYPE_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int MEMORY_NODE_ID_COLUMN_ID = 4;
        public const int SINGLE_PAGES_KB_COLUMN_ID = 5;
        public const int MULTI_PAGES_KB_COLUMN_ID = 6;
        public const int VIRTUAL_MEMORY_RESERVED_KB_COLUMN_ID = 7;
        public const int VIRTUAL_MEMORY_COMMITTED_KB_COLUMN_ID = 8;
        public const int AWE_ALLOCATED_KB_COLUMN_ID = 9;
        public const int SHARED_MEMORY_RESERVED_KB_COLUMN_ID = 10;
        public const int SHARED_MEMORY_COMMITTED_KB_COLUMN_ID = 11;
        public const int PAGE_SIZE_BYTES_COLUMN_ID = 12;
        public const int PAGE_ALLOCATOR_ADDRESS_COLUMN_ID = 13;
        public const int HOST_ADDRESS_COLUMN_ID = 14;
    }
}
