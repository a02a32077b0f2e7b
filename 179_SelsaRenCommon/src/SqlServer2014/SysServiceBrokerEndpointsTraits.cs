/*
 * Holds const metadata for sys.service_broker_endpoints: bracketed and split names, an ID, a type
 * code, four false kind flags and seventeen 1-based column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[service_broker_endpoints] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServiceBrokerEndpointsTraits
    {
        /// <summary>
        /// Holds the same text as "[" + SCHEMA + "].[" + NAME + "]".
        /// </summary>
        public const string FULL_NAME = "[sys].[service_broker_endpoints]";

        public const int ID = -231;

        public const string SCHEMA = "sys";
        public const string NAME = "service_broker_endpoints";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int NAME_COLUMN_ID = 1;
        public const int ENDPOINT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        /// <summary>
        /// Code and description columns come in adjacent pairs, code first: PROTOCOL at 4 and 5,
        /// TYPE at 6 and 7, and STATE at 8 and 9.
        /// </summary>
        public const int PROTOCOL_COLUMN_ID = 4;
        public const int PROTOCOL_DESC_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int STATE_COLUMN_ID = 8;
        public const int STATE_DESC_COLUMN_ID = 9;
        public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
        public const int IS_MESSAGE_FORWARDING_ENABLED_COLUMN_ID = 11;
        public const int MESSAGE_FORWARDING_SIZE_COLUMN_ID = 12;
        /// <summary>
        /// CONNECTION_AUTH pairs at 13 and 14 and ENCRYPTION_ALGORITHM at 16 and 17, with
        /// CERTIFICATE_ID between them at 15; 17 is the last position.
        /// </summary>
        public const int CONNECTION_AUTH_COLUMN_ID = 13;
        public const int CONNECTION_AUTH_DESC_COLUMN_ID = 14;
        public const int CERTIFICATE_ID_COLUMN_ID = 15;
        public const int ENCRYPTION_ALGORITHM_COLUMN_ID = 16;
        public const int ENCRYPTION_ALGORITHM_DESC_COLUMN_ID = 17;
    }

}
