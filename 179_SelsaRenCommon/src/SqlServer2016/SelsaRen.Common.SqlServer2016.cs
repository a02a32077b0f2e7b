using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_io_pending_io_requests]
    /// </summary>
    public static class SysDmIoPendingIoRequestsTraits
    {
        /// <summary>
        /// [sys].[dm_io_pending_io_requests] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_io_pending_io_requests]";
        /// <summary>
        /// [sys].[dm_io_pending_io_requests] ID.
        /// </summary>
        public const int ID = -480947380;
        /// <summary>
        /// [sys].[dm_io_pending_io_requests] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_io_pending_io_requests.
        /// </summary>
        public const string NAME = "dm_io_pending_io_requests";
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
        /// IO_COMPLETION_REQUEST_ADDRESS.
        /// </summary>
        public const int IO_COMPLETION_REQUEST_ADDRESS_COLUMN_ID = 1;
        /// <summary>
        /// IO_TYPE.
        /// </summary>
        public const int IO_TYPE_COLUMN_ID = 2;
        /// <summary>
        /// IO_PENDING_MS_TICKS.
        /// </summary>
        public const int IO_PENDING_MS_TICKS_COLUMN_ID = 3;
        /// <summary>
        /// IO_PENDING.
        /// </summary>
        public const int IO_PENDING_COLUMN_ID = 4;
        /// <summary>
        /// IO_COMPLETION_ROUTINE_ADDRESS.
        /// </summary>
        public const int IO_COMPLETION_ROUTINE_ADDRESS_COLUMN_ID = 5;
        /// <summary>
        /// IO_USER_DATA_ADDRESS.
        /// </summary>
        public const int IO_USER_DATA_ADDRESS_COLUMN_ID = 6;
        /// <summary>
        /// SCHEDULER_ADDRESS.
        /// </summary>
        public const int SCHEDULER_ADDRESS_COLUMN_ID = 7;
        /// <summary>
        /// IO_HANDLE.
        /// </summary>
        public const int IO_HANDLE_COLUMN_ID = 8;
        /// <summary>
        /// IO_OFFSET.
        /// </summary>
        public const int IO_OFFSET_COLUMN_ID = 9;
        /// <summary>
        /// IO_HANDLE_PATH.
        /// </summary>
        public const int IO_HANDLE_PATH_COLUMN_ID = 10;
    }
}
