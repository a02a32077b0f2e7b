/*
 * Constants for the view [sys].[dm_filestream_file_io_handles]: its full and split names, type
 * "V", four false flags and ten consecutive column ordinals starting at 1.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFilestreamFileIoHandlesTraits
    {
        public const string FULL_NAME = "[sys].[dm_filestream_file_io_handles]";

        public const int ID = -544912451;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_filestream_file_io_handles";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// HANDLE_CONTEXT_ADDRESS is 1 here but 10 in SysDmFilestreamFileIoRequestsTraits, and
        /// HANDLE_ID is 4 here but 7 there; each class's ordinals apply only to its own object.
        /// </summary>
        public const Int32 HANDLE_CONTEXT_ADDRESS_COLUMN_ID = 1;

        public const Int32 CREATION_REQUEST_ID_COLUMN_ID = 2;

        public const Int32 CREATION_IRP_ID_COLUMN_ID = 3;

        public const Int32 HANDLE_ID_COLUMN_ID = 4;

        public const Int32 CREATION_CLIENT_THREAD_ID_COLUMN_ID = 5;

        public const Int32 CREATION_CLIENT_PROCESS_ID_COLUMN_ID = 6;

        public const Int32 FILESTREAM_TRANSACTION_ID_COLUMN_ID = 7;

        public const Int32 ACCESS_TYPE_COLUMN_ID = 8;

        public const Int32 LOGICAL_PATH_COLUMN_ID = 9;

        /// <summary>
        /// PHYSICAL_PATH at 10 is the last ordinal, matching the ten column constants.
        /// </summary>
        public const Int32 PHYSICAL_PATH_COLUMN_ID = 10;
    }
}
