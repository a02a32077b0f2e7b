/*
 * Holds constants for [sys].[tcp_endpoints]: its name, ID -228, type "V" with all flags false, and
 * ordinals for thirteen columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTcpEndpointsTraits
    {
        public const string FULL_NAME = "[sys].[tcp_endpoints]";
        public const Int32 ID = -228;
        public const string SCHEMA = "sys";
        public const string NAME = "tcp_endpoints";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals 1 to 10 are identical in SysViaEndpointsTraits. After that the classes differ:
        /// here PORT, IS_DYNAMIC_PORT and IP_ADDRESS take 11 to 13, while that class puts
        /// DISCRIMINATOR at 11, so ordinal 11 names different columns in the two.
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 1;
        public const Int32 ENDPOINT_ID_COLUMN_ID = 2;
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;
        public const Int32 PROTOCOL_COLUMN_ID = 4;
        public const Int32 PROTOCOL_DESC_COLUMN_ID = 5;
        public const Int32 TYPE_COLUMN_ID = 6;
        public const Int32 TYPE_DESC_COLUMN_ID = 7;
        public const Int32 STATE_COLUMN_ID = 8;
        public const Int32 STATE_DESC_COLUMN_ID = 9;
        public const Int32 IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
        public const Int32 PORT_COLUMN_ID = 11;
        public const Int32 IS_DYNAMIC_PORT_COLUMN_ID = 12;
        public const Int32 IP_ADDRESS_COLUMN_ID = 13;
    }
}
