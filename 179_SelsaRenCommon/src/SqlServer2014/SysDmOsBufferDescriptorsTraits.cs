namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_os_buffer_descriptors] table
    /// </summary>
    public static class SysDmOsBufferDescriptorsTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_buffer_descriptors]";
        /// <summary>
        /// Negative system object id. Its TYPE is "V", a view. Because it is a const, it is inlined
        /// into callers.
        /// </summary>
        public const int ID = -330796626;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_os_buffer_descriptors";
        /// <summary>
        /// Object type
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// Is system table
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is SQL table
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// Is fake table
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// Is table valued function
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Twelve 1-based consecutive columns. The zero-based reader index is the id minus one; for
        /// example IS_IN_BPOOL_EXTENSION at 12 is read at index 11.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int PAGE_ID_COLUMN_ID = 3;
        public const int PAGE_LEVEL_COLUMN_ID = 4;
        public const int ALLOCATION_UNIT_ID_COLUMN_ID = 5;
        public const int PAGE_TYPE_COLUMN_ID = 6;
        /// <summary>
        /// ROW_COUNT is a column of this view at position 7, not a count of the rows returned.
        /// </summary>
        public const int ROW_COUNT_COLUMN_ID = 7;
        public const int FREE_SPACE_IN_BYTES_COLUMN_ID = 8;
        public const int IS_MODIFIED_COLUMN_ID = 9;
        public const int NUMA_NODE_COLUMN_ID = 10;
        public const int READ_MICROSEC_COLUMN_ID = 11;
        public const int IS_IN_BPOOL_EXTENSION_COLUMN_ID = 12;
    }
}
