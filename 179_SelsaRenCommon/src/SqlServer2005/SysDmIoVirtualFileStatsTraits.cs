/*
 * Holds constant metadata for sys.dm_io_virtual_file_stats: its quoted name, schema, fixed id,
 * type code, flags and the 1-based positions of its 12 result columns. All members are const and
 * compiled into callers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_io_virtual_file_stats
    public static class SysDmIoVirtualFileStatsTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_io_virtual_file_stats]";
        public const int ID = -806439612;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_virtual_file_stats";
        /// <summary>
        /// "IF" marks an inline table-valued function, which is called with arguments in a query
        /// rather than selected from by name alone.
        /// </summary>
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 12 have no gaps. For each direction, a count, a byte total and a stall
        /// time follow one another: reads at 4 to 6 and writes at 7 to 9.
        /// NUM_OF_BYTES_WRITTEN_COLUMN_ID 8 is ordinal 7 in a 0-based reader.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int SAMPLE_MS_COLUMN_ID = 3;
        public const int NUM_OF_READS_COLUMN_ID = 4;
        public const int NUM_OF_BYTES_READ_COLUMN_ID = 5;
        public const int IO_STALL_READ_MS_COLUMN_ID = 6;
        public const int NUM_OF_WRITES_COLUMN_ID = 7;
        public const int NUM_OF_BYTES_WRITTEN_COLUMN_ID = 8;
        public const int IO_STALL_WRITE_MS_COLUMN_ID = 9;
        public const int IO_STALL_COLUMN_ID = 10;
        public const int SIZE_ON_DISK_BYTES_COLUMN_ID = 11;
        public const int FILE_HANDLE_COLUMN_ID = 12;

        #endregion
    }
}
