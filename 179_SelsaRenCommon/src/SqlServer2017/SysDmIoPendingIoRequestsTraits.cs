/*
 * Constants for the SQL Server 2017 view sys.dm_io_pending_io_requests: quoted name, id, schema,
 * name, view type code, four flags and ten column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

    public static class SysDmIoPendingIoRequestsTraits
    {
        public const string FULL_NAME = "[sys].[dm_io_pending_io_requests]";
        public const int ID = -480947380;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_pending_io_requests";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        /// <summary>
        /// Several columns hold addresses: the completion request at 1, the completion routine at
        /// 5, the user data at 6 and the scheduler at 7.
        /// </summary>
        public const int IO_COMPLETION_REQUEST_ADDRESS_COLUMN_ID = 1;
        public const int IO_TYPE_COLUMN_ID = 2;
        public const int IO_PENDING_MS_TICKS_COLUMN_ID = 3;
        public const int IO_PENDING_COLUMN_ID = 4;
        public const int IO_COMPLETION_ROUTINE_ADDRESS_COLUMN_ID = 5;
        public const int IO_USER_DATA_ADDRESS_COLUMN_ID = 6;
        public const int SCHEDULER_ADDRESS_COLUMN_ID = 7;
        /// <summary>
        /// IO_HANDLE at 8 and IO_HANDLE_PATH at 10 are separated by IO_OFFSET at 9, so the two
        /// handle columns are not adjacent.
        /// </summary>
        public const int IO_HANDLE_COLUMN_ID = 8;
        public const int IO_OFFSET_COLUMN_ID = 9;
        public const int IO_HANDLE_PATH_COLUMN_ID = 10;

        #endregion
    }

    #endregion
}
