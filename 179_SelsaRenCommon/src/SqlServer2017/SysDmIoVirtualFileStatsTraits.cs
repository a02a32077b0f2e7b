/*
 * Constants for the SQL Server 2017 object sys.dm_io_virtual_file_stats: its identity values, four
 * flags and the fourteen columns it returns.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

    public static class SysDmIoVirtualFileStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_io_virtual_file_stats]";
        public const int ID = -806439612;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_virtual_file_stats";
        /// <summary>
        /// TYPE is IF, the sys.objects code for an inline table-valued function, rather than V for
        /// a view.
        /// </summary>
        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int SAMPLE_MS_COLUMN_ID = 3;
        /// <summary>
        /// Read columns 4 to 7 and write columns 8 to 11 mirror each other as count, bytes, stall
        /// and queued stall. For example, NUM_OF_READS at 4 pairs with NUM_OF_WRITES at 8, four
        /// places on.
        /// </summary>
        public const int NUM_OF_READS_COLUMN_ID = 4;
        public const int NUM_OF_BYTES_READ_COLUMN_ID = 5;
        public const int IO_STALL_READ_MS_COLUMN_ID = 6;
        public const int IO_STALL_QUEUED_READ_MS_COLUMN_ID = 7;
        public const int NUM_OF_WRITES_COLUMN_ID = 8;
        public const int NUM_OF_BYTES_WRITTEN_COLUMN_ID = 9;
        public const int IO_STALL_WRITE_MS_COLUMN_ID = 10;
        public const int IO_STALL_QUEUED_WRITE_MS_COLUMN_ID = 11;
        /// <summary>
        /// IO_STALL at 12 comes after both groups and is followed by size on disk at 13 and the
        /// file handle at 14.
        /// </summary>
        public const int IO_STALL_COLUMN_ID = 12;
        public const int SIZE_ON_DISK_BYTES_COLUMN_ID = 13;
        public const int FILE_HANDLE_COLUMN_ID = 14;

        #endregion
    }

    #endregion
}
