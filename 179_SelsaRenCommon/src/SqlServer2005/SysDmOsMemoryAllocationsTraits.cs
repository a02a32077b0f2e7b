/*
 * Holds constant metadata for sys.dm_os_memory_allocations: its quoted name, schema, fixed id,
 * view type code, flags and the 1-based positions of its ten columns. All members are const and
 * compiled into callers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_os_memory_allocations
    public static class SysDmOsMemoryAllocationsTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_os_memory_allocations]";
        public const int ID = -1045383193;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_memory_allocations";
        /// <summary>
        /// "V" marks a view.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 10 are consecutive. LINE_NUM is 8 and SEQUENCE_NUM is 9, adjacent enough
        /// to swap by mistake; TAG_COLUMN_ID 10 is ordinal 9 in a 0-based reader.
        /// </summary>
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

        #endregion
    }
}
