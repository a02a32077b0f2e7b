/*
 * Records, as constants, the bracketed name, schema, type code and ten column positions of the
 * view [sys].[dm_os_buffer_descriptors]. The positions run 1 through 10 in declaration order.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysDmOsBufferDescriptorsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_buffer_descriptors]";
        public const int ID = -330796626;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_buffer_descriptors";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Because these are const, each value is copied into any calling assembly when it
        /// compiles, so renumbering a column only takes effect once callers are rebuilt.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int PAGE_ID_COLUMN_ID = 3;
        public const int PAGE_LEVEL_COLUMN_ID = 4;
        public const int ALLOCATION_UNIT_ID_COLUMN_ID = 5;
        public const int PAGE_TYPE_COLUMN_ID = 6;
        public const int ROW_COUNT_COLUMN_ID = 7;
        public const int FREE_SPACE_IN_BYTES_COLUMN_ID = 8;
        public const int IS_MODIFIED_COLUMN_ID = 9;
        public const int NUMA_NODE_COLUMN_ID = 10;
    }
}
