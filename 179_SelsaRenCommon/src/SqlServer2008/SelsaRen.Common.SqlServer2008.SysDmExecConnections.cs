/*
 * Provides constants for [sys].[dm_exec_connections]: the bracket-quoted full name, its schema and
 * name parts, a numeric ID, type code "V", four false kind flags, and twenty-two column ordinals.
 * The ordinals follow the declaration order from 1 upward without gaps, so a caller can reach any
 * column by position. Being const, each value is fixed at compile time in every assembly that uses
 * it.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmExecConnectionsTraits
    {
        #region Constants
        

        /// <summary>
        /// Bracket-quoted two-part name, identical to wrapping SCHEMA and NAME each in brackets and
        /// joining them with a dot.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_connections]";

        public const int ID = -589966475;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_connections";
        public const string TYPE = "V";
          
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// Ordinals 1–22. Reads and writes take two pairs: counts at 11–12 and last times at 13–14.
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
        /// Client address and port take 16–17, and the local pair mirrors them at 18–19.
        /// </summary>
        public const int CLIENT_NET_ADDRESS_COLUMN_ID = 16;
        
        public const int CLIENT_TCP_PORT_COLUMN_ID = 17;
        
        public const int LOCAL_NET_ADDRESS_COLUMN_ID = 18;
        
        public const int LOCAL_TCP_PORT_COLUMN_ID = 19;
        
        /// <summary>
        /// CONNECTION_ID at 20 and PARENT_CONNECTION_ID at 21 sit next to each other, just before
        /// the last ordinal, 22.
        /// </summary>
        public const int CONNECTION_ID_COLUMN_ID = 20;
        
        public const int PARENT_CONNECTION_ID_COLUMN_ID = 21;
        
        public const int MOST_RECENT_SQL_HANDLE_COLUMN_ID = 22;
        #endregion



        #endregion



    }

}
