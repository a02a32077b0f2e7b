/*
 * Holds compile-time constants that describe [sys].[dm_os_memory_clerks]: its bracketed full name,
 * schema, name, a numeric ID, a type code, four flags and one ordinal for each of its thirteen
 * columns. Because these are const, callers get the values copied in when they compile, so an edit
 * here takes effect only once those callers are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmOsMemoryClerksTraits
    {
        /// <summary>
        /// This is written out by hand as "[" + SCHEMA + "].[" + NAME + "]", so changing SCHEMA or
        /// NAME without changing it here puts them out of step.
        /// </summary>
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
        /// Column ordinals run from 1 through 13 with no gaps. If they are used as zero-based
        /// reader indexes, HOST_ADDRESS (13) becomes index 12.
        /// </summary>
        public const int MEMORY_CLERK_ADDRESS_COLUMN_ID = 1;
        public const int TYPE_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int MEMORY_NODE_ID_COLUMN_ID = 4;
        public const int PAGES_KB_COLUMN_ID = 5;
        public const int VIRTUAL_MEMORY_RESERVED_KB_COLUMN_ID = 6;
        public const int VIRTUAL_MEMORY_COMMITTED_KB_COLUMN_ID = 7;
        public const int AWE_ALLOCATED_KB_COLUMN_ID = 8;
        public const int SHARED_MEMORY_RESERVED_KB_COLUMN_ID = 9;
        public const int SHARED_MEMORY_COMMITTED_KB_COLUMN_ID = 10;
        public const int PAGE_SIZE_IN_BYTES_COLUMN_ID = 11;
        public const int PAGE_ALLOCATOR_ADDRESS_COLUMN_ID = 12;
        public const int HOST_ADDRESS_COLUMN_ID = 13;
    }
}
