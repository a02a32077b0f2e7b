/*
 * Constants for the view [sys].[dm_os_memory_nodes]: its bracketed full name, schema and name,
 * type code "V", and eight column positions in declaration order, 1 through 8.
 */
namespace SelsaRen.Common.SqlServer2008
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
        /// Positions are 1-based, so a zero-based index into the same column list is one less; this
        /// first column would be index 0.
        /// </summary>
        public const int MEMORY_NODE_ID_COLUMN_ID = 1;
        public const int VIRTUAL_ADDRESS_SPACE_RESERVED_KB_COLUMN_ID = 2;
        public const int VIRTUAL_ADDRESS_SPACE_COMMITTED_KB_COLUMN_ID = 3;
        public const int LOCKED_PAGE_ALLOCATIONS_KB_COLUMN_ID = 4;
        public const int SINGLE_PAGES_KB_COLUMN_ID = 5;
        public const int MULTI_PAGES_KB_COLUMN_ID = 6;
        public const int SHARED_MEMORY_RESERVED_KB_COLUMN_ID = 7;
        public const int SHARED_MEMORY_COMMITTED_KB_COLUMN_ID = 8;
    }
}
