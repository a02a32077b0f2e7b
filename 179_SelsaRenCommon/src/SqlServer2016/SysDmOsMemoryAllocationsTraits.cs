using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_os_memory_allocations]
    /// </summary>
    public static class SysDmOsMemoryAllocationsTraits
    {
        /// <summary>
        /// [sys].[dm_os_memory_allocations] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_memory_allocations]";
        /// <summary>
        /// [sys].[dm_os_memory_allocations] ID.
        /// </summary>
        public const int ID = -1045383193;
        /// <summary>
        /// [sys].[dm_os_memory_allocations] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_os_memory_allocations.
        /// </summary>
        public const string NAME = "dm_os_memory_allocations";
        /// <summary>
        /// V.
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// memory_allocation_address.
        /// </summary>
        public const int MEMORY_ALLOCATION_ADDRESS_COLUMN_ID = 1;
        /// <summary>
        /// size_in_bytes.
        /// </summary>
        public const int SIZE_IN_BYTES_COLUMN_ID = 2;
        /// <summary>
        /// creation_time.
        /// </summary>
        public const int CREATION_TIME_COLUMN_ID = 3;
        /// <summary>
        /// memory_object_address.
        /// </summary>
        public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 4;
        /// <summary>
        /// memory_node_id.
        /// </summary>
        public const int MEMORY_NODE_ID_COLUMN_ID = 5;
        /// <summary>
        /// allocator_stack_address.
        /// </summary>
        public const int ALLOCATOR_STACK_ADDRESS_COLUMN_ID = 6;
        /// <summary>
        /// SourceFile.
        /// </summary>
        public const int SOURCE_FILE_COLUMN_ID = 7;
        /// <summary>
        /// lineNum.
        /// </summary>
        public const int LINE_NUM_COLUMN_ID = 8;
        /// <summary>
        /// sequenceNum.
        /// </summary>
        public const int SEQUENCE_NUM_COLUMN_ID = 9;
        /// <summary>
        /// tag.
        /// </summary>
        public const int TAG_COLUMN_ID = 10;
    }
}
