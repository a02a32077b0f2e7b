namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[tcp_endpoints]
    /// </summary>
	
    public static class SysTcpEndpointsTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[tcp_endpoints]
        /// </summary>
        public const string FULL_NAME = "[sys].[tcp_endpoints]";

        /// <summary>
        /// -228
        /// </summary>
        public const int ID = -228;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// tcp_endpoints
        /// </summary>
        public const string NAME = "tcp_endpoints";

        /// <summary>
        /// V
        /// </summary>
        public const string TYPE = "V";

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// 1
        /// </summary>
        public const int NAME_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int ENDPOINT_ID_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int PRINCIPAL_ID_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int PROTOCOL_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int PROTOCOL_DESC_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int TYPE_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int TYPE_DESC_COLUMN_ID = 7;

        /// <summary>
        /// 8
        /// </summary>
        public const int STATE_COLUMN_ID = 8;

        /// <summary>
        /// 9
        /// </summary>
        public const int STATE_DESC_COLUMN_ID = 9;

        /// <summary>
        /// 10
        /// </summary>
        public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;

        /// <summary>
        /// 11
        /// </summary>
        public const int PORT_COLUMN_ID = 11;

        /// <summary>
        /// 12
        /// </summary>
        public const int IS_DYNAMIC_PORT_COLUMN_ID = 12;

        /// <summary>
        /// 13
        /// </summary>
        public const int IP_ADDRESS_COLUMN_ID = 13;

        #endregion
    }
}
