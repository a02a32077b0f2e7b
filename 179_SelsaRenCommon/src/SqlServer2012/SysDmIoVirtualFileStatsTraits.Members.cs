/*
 * Constants for dm_io_virtual_file_stats: names, type code, four flags and twelve column
 * positions.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_io_virtual_file_stats]
    public static class SysDmIoVirtualFileStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_io_virtual_file_stats]";
        public const int ID = -806439612;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_virtual_file_stats";
        /// <summary>
        /// TYPE and the IS_ flags are separate values. TYPE is "IF" while all four flags are false,
        /// so checking one tells nothing about the other.
        /// </summary>
        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int SAMPLE_MS_COLUMN_ID = 3;
        /// <summary>
        /// Reads take 4 to 6 and writes take 7 to 9, both in count, bytes, stall order, and
        /// IO_STALL follows at 10.
        /// </summary>
        public const int NUM_OF_READS_COLUMN_ID = 4;
        public const int NUM_OF_BYTES_READ_COLUMN_ID = 5;
        public const int IO_STALL_READ_MS_COLUMN_ID = 6;
        public const int NUM_OF_WRITES_COLUMN_ID = 7;
        public const int NUM_OF_BYTES_WRITTEN_COLUMN_ID = 8;
        public const int IO_STALL_WRITE_MS_COLUMN_ID = 9;
        public const int IO_STALL_COLUMN_ID = 10;
        public const int SIZE_ON_DISK_BYTES_COLUMN_ID = 11;
        public const int FILE_HANDLE_COLUMN_ID = 12;
    }
}
