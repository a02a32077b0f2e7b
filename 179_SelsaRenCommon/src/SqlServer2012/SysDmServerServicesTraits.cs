/*
 * Identifies the sys.dm_server_services view and numbers its 11 columns 1 to 11 in order.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmServerServicesTraits
    {
        // Fields

        public const string FULL_NAME = "[sys].[dm_server_services]";
        public const int ID = -305100784;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_server_services";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int SERVICENAME_COLUMN_ID = 1;
        /// <summary>
        /// Each coded column is followed directly by its _DESC column: STARTUP_TYPE at 2 then 3,
        /// and STATUS at 4 then 5.
        /// </summary>
        public const int STARTUP_TYPE_COLUMN_ID = 2;
        public const int STARTUP_TYPE_DESC_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int STATUS_DESC_COLUMN_ID = 5;
        public const int PROCESS_ID_COLUMN_ID = 6;
        public const int LAST_STARTUP_TIME_COLUMN_ID = 7;
        public const int SERVICE_ACCOUNT_COLUMN_ID = 8;
        public const int FILENAME_COLUMN_ID = 9;
        public const int IS_CLUSTERED_COLUMN_ID = 10;
        /// <summary>
        /// Last column, 11, which equals the column count.
        /// </summary>
        public const int CLUSTER_NODENAME_COLUMN_ID = 11;
    }
}
