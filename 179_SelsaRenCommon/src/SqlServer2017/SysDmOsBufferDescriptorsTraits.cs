/*
 * Constants for a twelve-column system view: its quoted full name, fixed id, 1-based ordinals 1 to
 * 12 in declaration order, schema, bare name, V type code and four false flags, all inlined into
 * callers at compile time.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmOsBufferDescriptorsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_buffer_descriptors]";
        public const int ID = -330796626;

        public const int DATABASE_ID_COLUMN_ID = 1;
        /// <summary>
        /// FILE_ID is 2 here and also 2 in the buffer pool extension configuration class. It is the
        /// one shared name these two classes place at the same ordinal.
        /// </summary>
        public const int FILE_ID_COLUMN_ID = 2;
        public const int PAGE_ID_COLUMN_ID = 3;
        public const int PAGE_LEVEL_COLUMN_ID = 4;
        public const int ALLOCATION_UNIT_ID_COLUMN_ID = 5;
        public const int PAGE_TYPE_COLUMN_ID = 6;
        public const int ROW_COUNT_COLUMN_ID = 7;
        public const int FREE_SPACE_IN_BYTES_COLUMN_ID = 8;
        public const int IS_MODIFIED_COLUMN_ID = 9;
        public const int NUMA_NODE_COLUMN_ID = 10;
        public const int READ_MICROSEC_COLUMN_ID = 11;
        public const int IS_IN_BPOOL_EXTENSION_COLUMN_ID = 12;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_buffer_descriptors";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
