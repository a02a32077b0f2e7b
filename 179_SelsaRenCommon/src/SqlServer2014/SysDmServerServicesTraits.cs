/*
 * Constants for the server services view: name parts, the view type code, four false flags and
 * eleven column ids in order from 1 to 11.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_server_servicesTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmServerServicesTraits
    {
        public const string FULL_NAME = "[sys].[dm_server_services]";
        /// <summary>
        /// Fixed integer set by hand; no code here links it to NAME.
        /// </summary>
        public const int ID = -305100784;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_server_services";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// SERVICENAME is written as one word, unlike the other column constants, so a search for
        /// SERVICE_NAME will not find it.
        /// </summary>
        public const int SERVICENAME_COLUMN_ID = 1;
        public const int STARTUP_TYPE_COLUMN_ID = 2;
        public const int STARTUP_TYPE_DESC_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int STATUS_DESC_COLUMN_ID = 5;
        public const int PROCESS_ID_COLUMN_ID = 6;
        public const int LAST_STARTUP_TIME_COLUMN_ID = 7;
        public const int SERVICE_ACCOUNT_COLUMN_ID = 8;
        public const int FILENAME_COLUMN_ID = 9;
        /// <summary>
        /// IS_CLUSTERED at 10 and CLUSTER_NODENAME at 11 close the list.
        /// </summary>
        public const int IS_CLUSTERED_COLUMN_ID = 10;
        public const int CLUSTER_NODENAME_COLUMN_ID = 11;
    }
}
