/*
 * Constants for the view [sys].[dm_filestream_file_io_requests]: its names, type "V", four false
 * flags and eleven column ordinals numbered 1 to 11 without gaps.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFilestreamFileIoRequestsTraits
    {
        public const string FULL_NAME = "[sys].[dm_filestream_file_io_requests]";

        public const int ID = -526177689;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_filestream_file_io_requests";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// REQUEST_CONTEXT_ADDRESS leads at 1, and the columns it shares with the handles class
        /// come later, so ordinals from one class cannot be reused for the other.
        /// </summary>
        public const Int32 REQUEST_CONTEXT_ADDRESS_COLUMN_ID = 1;

        public const Int32 CURRENT_SPID_COLUMN_ID = 2;

        public const Int32 REQUEST_TYPE_COLUMN_ID = 3;

        public const Int32 REQUEST_STATE_COLUMN_ID = 4;

        public const Int32 REQUEST_ID_COLUMN_ID = 5;

        public const Int32 IRP_ID_COLUMN_ID = 6;

        public const Int32 HANDLE_ID_COLUMN_ID = 7;

        public const Int32 CLIENT_THREAD_ID_COLUMN_ID = 8;

        public const Int32 CLIENT_PROCESS_ID_COLUMN_ID = 9;

        public const Int32 HANDLE_CONTEXT_ADDRESS_COLUMN_ID = 10;

        /// <summary>
        /// FILESTREAM_TRANSACTION_ID is 11 here and 7 in SysDmFilestreamFileIoHandlesTraits.
        /// </summary>
        public const Int32 FILESTREAM_TRANSACTION_ID_COLUMN_ID = 11;
    }
}
