/*
 * Identifies the view sys.tcp_endpoints through constants: its bracketed full name, object id,
 * type code "V" with all IS_ flags false, and thirteen column ids numbered from 1.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2012
{
    public static class SysTcpEndpointsTraits
    {
        public const string FULL_NAME = "[sys].[tcp_endpoints]";
        public const int ID = -228;
        public const string SCHEMA = "sys";
        public const string NAME = "tcp_endpoints";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Each coded column is followed directly by its description: PROTOCOL 4 and PROTOCOL_DESC
        /// 5, TYPE 6 and TYPE_DESC 7, STATE 8 and STATE_DESC 9. PORT and IP_ADDRESS sit at 11 and
        /// 13.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int ENDPOINT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int PROTOCOL_COLUMN_ID = 4;
        public const int PROTOCOL_DESC_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int STATE_COLUMN_ID = 8;
        public const int STATE_DESC_COLUMN_ID = 9;
        public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
        public const int PORT_COLUMN_ID = 11;
        public const int IS_DYNAMIC_PORT_COLUMN_ID = 12;
        public const int IP_ADDRESS_COLUMN_ID = 13;
    }
}
