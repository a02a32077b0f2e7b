using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[service_broker_endpoints] object
    /// </summary>
    public static class SysServiceBrokerEndpointsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[service_broker_endpoints]";
        /// <summary>
        /// A negative system id, compiled into callers.
        /// </summary>
        public const Int32 ID = (Int32)(-231);
        public const String SCHEMA = "sys";
        public const String NAME = "service_broker_endpoints";
        /// <summary>
        /// View type code; the four flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 17 are contiguous. Each *_desc column directly follows its code: 4 and 5, 6 and
        /// 7, 8 and 9, 13 and 14, 16 and 17. For example, encryption_algorithm_desc (17) is reader
        /// ordinal 16 when columns are read in catalog order.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for name column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for endpoint_id column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 ENDPOINT_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for principal_id column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for protocol column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 PROTOCOL_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for protocol_desc column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 PROTOCOL_DESC_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for type column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 TYPE_COLUMN_ID = 6;

        /// <summary>
        /// Column ID for type_desc column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 TYPE_DESC_COLUMN_ID = 7;

        /// <summary>
        /// Column ID for state column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 STATE_COLUMN_ID = 8;

        /// <summary>
        /// Column ID for state_desc column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 STATE_DESC_COLUMN_ID = 9;

        /// <summary>
        /// Column ID for is_admin_endpoint column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 IS_ADMIN_ENDPOINT_COLUMN_ID = 10;

        /// <summary>
        /// Column ID for is_message_forwarding_enabled column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 IS_MESSAGE_FORWARDING_ENABLED_COLUMN_ID = 11;

        /// <summary>
        /// Column ID for message_forwarding_size column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 MESSAGE_FORWARDING_SIZE_COLUMN_ID = 12;

        /// <summary>
        /// Column ID for connection_auth column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 CONNECTION_AUTH_COLUMN_ID = 13;

        /// <summary>
        /// Column ID for connection_auth_desc column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 CONNECTION_AUTH_DESC_COLUMN_ID = 14;

        /// <summary>
        /// Column ID for certificate_id column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 CERTIFICATE_ID_COLUMN_ID = 15;

        /// <summary>
        /// Column ID for encryption_algorithm column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 ENCRYPTION_ALGORITHM_COLUMN_ID = 16;

        /// <summary>
        /// Column ID for encryption_algorithm_desc column of [sys].[service_broker_endpoints]
        /// </summary>
        public const Int32 ENCRYPTION_ALGORITHM_DESC_COLUMN_ID = 17;
    }
}
