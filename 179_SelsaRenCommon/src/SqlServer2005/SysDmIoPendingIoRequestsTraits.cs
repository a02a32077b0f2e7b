/*
 * Holds constant metadata for sys.dm_io_pending_io_requests: its quoted name, schema, fixed id,
 * view type code, flags and the 1-based positions of its nine columns. All members are const and
 * compiled into callers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_io_pending_io_requests
    public static class SysDmIoPendingIoRequestsTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_io_pending_io_requests]";
        public const int ID = -480947380;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_pending_io_requests";
        /// <summary>
        /// "V" marks a view, read by name with no arguments.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 9 are consecutive. IO_PENDING_MS_TICKS is 3 and IO_PENDING is 4, so
        /// mixing up the two similar names shifts the read by one column; IO_OFFSET_COLUMN_ID 9 is
        /// ordinal 8 in a 0-based reader.
        /// </summary>
        public const int IO_COMPLETION_REQUEST_ADDRESS_COLUMN_ID = 1;
        public const int IO_TYPE_COLUMN_ID = 2;
        public const int IO_PENDING_MS_TICKS_COLUMN_ID = 3;
        public const int IO_PENDING_COLUMN_ID = 4;
        public const int IO_COMPLETION_ROUTINE_ADDRESS_COLUMN_ID = 5;
        public const int IO_USER_DATA_ADDRESS_COLUMN_ID = 6;
        public const int SCHEDULER_ADDRESS_COLUMN_ID = 7;
        public const int IO_HANDLE_COLUMN_ID = 8;
        public const int IO_OFFSET_COLUMN_ID = 9;

        #endregion
    }
}
