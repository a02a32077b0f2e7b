using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_io_virtual_file_stats]
    /// </summary>
    public static class SysDmIoVirtualFileStatsTraits
    {
        /// <summary>
        /// [sys].[dm_io_virtual_file_stats] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_io_virtual_file_stats]";
        /// <summary>
        /// [sys].[dm_io_virtual_file_stats] ID.
        /// </summary>
        public const int ID = -806439612;
        /// <summary>
        /// [sys].[dm_io_virtual_file_stats] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_io_virtual_file_stats.
        /// </summary>
        public const string NAME = "dm_io_virtual_file_stats";
        /// <summary>
        /// IF.
        /// </summary>
        public const string TYPE = "IF";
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
        /// sample_ms.
        /// </summary>
        public const int SAMPLE_MS_COLUMN_ID = 3;
        /// <summary>
        /// num_of_reads.
        /// </summary>
        public const int NUM_OF_READS_COLUMN_ID = 4;
        /// <summary>
        /// num_of_bytes_read.
        /// </summary>
        public const int NUM_OF_BYTES_READ_COLUMN_ID = 5;
        /// <summary>
        /// io_stall_read_ms.
        /// </summary>
        public const int IO_STALL_READ_MS_COLUMN_ID = 6;
        /// <summary>
        /// io_stall_queued_read_ms.
        /// </summary>
        public const int IO_STALL_QUEUED_READ_MS_COLUMN_ID = 7;
        /// <summary>
        /// num_of_writes.
        /// </summary>
        public const int NUM_OF_WRITES_COLUMN_ID = 8;
        /// <summary>
        /// num_of_bytes_written.
        /// </summary>
        public const int NUM_OF_BYTES_WRITTEN_COLUMN_ID = 9;
        /// <summary>
        /// io_stall_write_ms.
        /// </summary>
        public const int IO_STALL_WRITE_MS_COLUMN_ID = 10;
        /// <summary>
        /// io_stall_queued_write_ms.
        /// </summary>
        public const int IO_STALL_QUEUED_WRITE_MS_COLUMN_ID = 11;
        /// <summary>
        /// io_stall.
        /// </summary>
        public const int IO_STALL_COLUMN_ID = 12;
        /// <summary>
        /// size_on_disk_bytes.
        /// </summary>
        public const int SIZE_ON_DISK_BYTES_COLUMN_ID = 13;
        /// <summary>
        /// file_handle.
        /// </summary>
        public const int FILE_HANDLE_COLUMN_ID = 14;
    }
}
