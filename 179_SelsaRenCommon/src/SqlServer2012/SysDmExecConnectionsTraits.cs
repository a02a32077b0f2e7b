/*
 * Holds, as constants, the metadata for the view [sys].[dm_exec_connections]: schema, name,
 * bracketed full name, object id, type code V, four kind flags and the 1-based positions of
 * twenty-two columns. Each value is a C# const, so callers in other assemblies keep the old value
 * until they are rebuilt.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmExecConnectionsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_connections]";
        public const int ID = -589966475;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_connections";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// SESSION_ID at 1 and MOST_RECENT_SESSION_ID at 2 are separate columns; swapping the
        /// constants would read the wrong one.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int MOST_RECENT_SESSION_ID_COLUMN_ID = 2;
        public const int CONNECT_TIME_COLUMN_ID = 3;
        public const int NET_TRANSPORT_COLUMN_ID = 4;
        public const int PROTOCOL_TYPE_COLUMN_ID = 5;
        public const int PROTOCOL_VERSION_COLUMN_ID = 6;
        public const int ENDPOINT_ID_COLUMN_ID = 7;
        public const int ENCRYPT_OPTION_COLUMN_ID = 8;
        public const int AUTH_SCHEME_COLUMN_ID = 9;
        public const int NODE_AFFINITY_COLUMN_ID = 10;
        public const int NUM_READS_COLUMN_ID = 11;
        public const int NUM_WRITES_COLUMN_ID = 12;
        public const int LAST_READ_COLUMN_ID = 13;
        public const int LAST_WRITE_COLUMN_ID = 14;
        public const int NET_PACKET_SIZE_COLUMN_ID = 15;
        /// <summary>
        /// Client address and port, 16 and 17, come before the local address and port, 18 and 19.
        /// </summary>
        public const int CLIENT_NET_ADDRESS_COLUMN_ID = 16;
        public const int CLIENT_TCP_PORT_COLUMN_ID = 17;
        public const int LOCAL_NET_ADDRESS_COLUMN_ID = 18;
        public const int LOCAL_TCP_PORT_COLUMN_ID = 19;
        public const int CONNECTION_ID_COLUMN_ID = 20;
        public const int PARENT_CONNECTION_ID_COLUMN_ID = 21;
        /// <summary>
        /// Last of 22 columns; a zero-based reader index for it is 21.
        /// </summary>
        public const int MOST_RECENT_SQL_HANDLE_COLUMN_ID = 22;
    } // end of public class SysDmExecConnectionsTraits 
} //end of SelsaRen.Common.SqlServer2012
