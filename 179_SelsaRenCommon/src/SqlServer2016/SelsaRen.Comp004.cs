using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_os_buffer_descriptors]
    /// </summary>
    public static class SysDmOsBufferDescriptorsTraits
    {
        /// <summary>
        /// [sys].[dm_os_buffer_descriptors] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_buffer_descriptors]";
        /// <summary>
        /// [sys].[dm_os_buffer_descriptors] ID.
        /// </summary>
        public const int ID = -330796626;
        /// <summary>
        /// [sys].[dm_os_buffer_descriptors] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_os_buffer_descriptors.
        /// </summary>
        public const string NAME = "dm_os_buffer_descriptors";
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
        /// database_id.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        /// <summary>
        /// file_id.
        /// </summary>
        public const int FILE_ID_COLUMN_ID = 2;
        /// <summary>
        /// page_id.
        /// </summary>
        public const int PAGE_ID_COLUMN_ID = 3;
        /// <summary>
        /// page_level.
        /// </summary>
        public const int PAGE_LEVEL_COLUMN_ID = 4;
        /// <summary>
        /// allocation_unit_id.
        /// </summary>
        public const int ALLOCATION_UNIT_ID_COLUMN_ID = 5;
        /// <summary>
        /// page_type.
        /// </summary>
        public const int PAGE_TYPE_COLUMN_ID = 6;
        /// <summary>
        /// row_count.
        /// </summary>
        public const int ROW_COUNT_COLUMN_ID = 7;
        /// <summary>
        /// free_space_in_bytes.
        /// </summary>
        public const int FREE_SPACE_IN_BYTES_COLUMN_ID = 8;
        /// <summary>
        /// is_modified.
        /// </summary>
        public const int IS_MODIFIED_COLUMN_ID = 9;
        /// <summary>
        /// numa_node.
        /// </summary>
        public const int NUMA_NODE_COLUMN_ID = 10;
        /// <summary>
        /// read_microsec.
        /// </summary>
        public const int READ_MICROSEC_COLUMN_ID = 11;
        /// <summary>
        /// is_in_bpool_extension.
        /// </summary>
        public const int IS_IN_BPOOL_EXTENSION_COLUMN_ID = 12;
    }
}
