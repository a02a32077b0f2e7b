using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[servers] object
    /// </summary>
    public static class SysServersTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[servers]";
        /// <summary>
        /// A negative system id, compiled into callers.
        /// </summary>
        public const Int32 ID = (Int32)(-220);
        public const String SCHEMA = "sys";
        public const String NAME = "servers";
        /// <summary>
        /// View type code; the flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 25 are contiguous. server_id is first and name second, the reverse of most
        /// views here, so NAME_COLUMN_ID is 2. modify_date is last at 25. For example,
        /// collation_name (17) is reader ordinal 16 when columns are read in catalog order.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for server_id column of [sys].[servers]
        /// </summary>
        public const Int32 SERVER_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for name column of [sys].[servers]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for product column of [sys].[servers]
        /// </summary>
        public const Int32 PRODUCT_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for provider column of [sys].[servers]
        /// </summary>
        public const Int32 PROVIDER_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for data_source column of [sys].[servers]
        /// </summary>
        public const Int32 DATA_SOURCE_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for location column of [sys].[servers]
        /// </summary>
        public const Int32 LOCATION_COLUMN_ID = 6;

        /// <summary>
        /// Column ID for provider_string column of [sys].[servers]
        /// </summary>
        public const Int32 PROVIDER_STRING_COLUMN_ID = 7;

        /// <summary>
        /// Column ID for catalog column of [sys].[servers]
        /// </summary>
        public const Int32 CATALOG_COLUMN_ID = 8;

        /// <summary>
        /// Column ID for connect_timeout column of [sys].[servers]
        /// </summary>
        public const Int32 CONNECT_TIMEOUT_COLUMN_ID = 9;

        /// <summary>
        /// Column ID for query_timeout column of [sys].[servers]
        /// </summary>
        public const Int32 QUERY_TIMEOUT_COLUMN_ID = 10;

        /// <summary>
        /// Column ID for is_linked column of [sys].[servers]
        /// </summary>
        public const Int32 IS_LINKED_COLUMN_ID = 11;

        /// <summary>
        /// Column ID for is_remote_login_enabled column of [sys].[servers]
        /// </summary>
        public const Int32 IS_REMOTE_LOGIN_ENABLED_COLUMN_ID = 12;

        /// <summary>
        /// Column ID for is_rpc_out_enabled column of [sys].[servers]
        /// </summary>
        public const Int32 IS_RPC_OUT_ENABLED_COLUMN_ID = 13;

        /// <summary>
        /// Column ID for is_data_access_enabled column of [sys].[servers]
        /// </summary>
        public const Int32 IS_DATA_ACCESS_ENABLED_COLUMN_ID = 14;

        /// <summary>
        /// Column ID for is_collation_compatible column of [sys].[servers]
        /// </summary>
        public const Int32 IS_COLLATION_COMPATIBLE_COLUMN_ID = 15;

        /// <summary>
        /// Column ID for uses_remote_collation column of [sys].[servers]
        /// </summary>
        public const Int32 USES_REMOTE_COLLATION_COLUMN_ID = 16;

        /// <summary>
        /// Column ID for collation_name column of [sys].[servers]
        /// </summary>
        public const Int32 COLLATION_NAME_COLUMN_ID = 17;

        /// <summary>
        /// Column ID for lazy_schema_validation column of [sys].[servers]
        /// </summary>
        public const Int32 LAZY_SCHEMA_VALIDATION_COLUMN_ID = 18;

        /// <summary>
        /// Column ID for is_system column of [sys].[servers]
        /// </summary>
        public const Int32 IS_SYSTEM_COLUMN_ID = 19;

        /// <summary>
        /// Column ID for is_publisher column of [sys].[servers]
        /// </summary>
        public const Int32 IS_PUBLISHER_COLUMN_ID = 20;

        /// <summary>
        /// Column ID for is_subscriber column of [sys].[servers]
        /// </summary>
        public const Int32 IS_SUBSCRIBER_COLUMN_ID = 21;

        /// <summary>
        /// Column ID for is_distributor column of [sys].[servers]
        /// </summary>
        public const Int32 IS_DISTRIBUTOR_COLUMN_ID = 22;

        /// <summary>
        /// Column ID for is_nonsql_subscriber column of [sys].[servers]
        /// </summary>
        public const Int32 IS_NONSQL_SUBSCRIBER_COLUMN_ID = 23;

        /// <summary>
        /// Column ID for is_remote_proc_transaction_promotion_enabled column of [sys].[servers]
        /// </summary>
        public const Int32 IS_REMOTE_PROC_TRANSACTION_PROMOTION_ENABLED_COLUMN_ID = 24;

        /// <summary>
        /// Column ID for modify_date column of [sys].[servers]
        /// </summary>
        public const Int32 MODIFY_DATE_COLUMN_ID = 25;
    }
}
