namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_io_virtual_file_stats] table
    /// </summary>
    public static class SysDmIoVirtualFileStatsTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_io_virtual_file_stats]";
        /// <summary>
        /// Negative system object id. Its TYPE is "IF", which marks it as a function rather than a
        /// view, so queries must call it with arguments rather than select from it by name alone.
        /// </summary>
        public const int ID = -806439612;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_io_virtual_file_stats";
        /// <summary>
        /// Object type
        /// </summary>
        public const string TYPE = "IF";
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
        /// Fourteen 1-based columns of the function's result. The zero-based reader index is the id
        /// minus one; for example FILE_HANDLE at 14 is read at index 13.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int SAMPLE_MS_COLUMN_ID = 3;
        public const int NUM_OF_READS_COLUMN_ID = 4;
        public const int NUM_OF_BYTES_READ_COLUMN_ID = 5;
        public const int IO_STALL_READ_MS_COLUMN_ID = 6;
        public const int IO_STALL_QUEUED_READ_MS_COLUMN_ID = 7;
        public const int NUM_OF_WRITES_COLUMN_ID = 8;
        public const int NUM_OF_BYTES_WRITTEN_COLUMN_ID = 9;
        public const int IO_STALL_WRITE_MS_COLUMN_ID = 10;
        public const int IO_STALL_QUEUED_WRITE_MS_COLUMN_ID = 11;
        /// <summary>
        /// IO_STALL sits after the per-direction read and write stall columns, at 12, rather than
        /// beside them.
        /// </summary>
        public const int IO_STALL_COLUMN_ID = 12;
        public const int SIZE_ON_DISK_BYTES_COLUMN_ID = 13;
        public const int FILE_HANDLE_COLUMN_ID = 14;
    }
}
