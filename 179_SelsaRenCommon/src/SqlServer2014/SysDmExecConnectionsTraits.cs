/*
 * Holds constants that name the [sys].[dm_exec_connections] view and number its twenty-two columns
 * from 1 to 22. Every member is a literal const, so a changed value reaches other assemblies only
 * after they are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmExecConnectionsTraits
    {
        /// <summary>
        /// Kept by hand equal to "[" + SCHEMA + "].[" + NAME + "]", because no code derives it.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_connections]";
        public const Int32 ID = -589966475;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_connections";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// SESSION_ID at 1 and MOST_RECENT_SESSION_ID at 2 are separate columns with separate ids.
        /// </summary>
        public const Int32 SESSION_ID_COLUMN_ID = 1;
        public const Int32 MOST_RECENT_SESSION_ID_COLUMN_ID = 2;
        public const Int32 CONNECT_TIME_COLUMN_ID = 3;
        public const Int32 NET_TRANSPORT_COLUMN_ID = 4;
        public const Int32 PROTOCOL_TYPE_COLUMN_ID = 5;
        public const Int32 PROTOCOL_VERSION_COLUMN_ID = 6;
        public const Int32 ENDPOINT_ID_COLUMN_ID = 7;
        public const Int32 ENCRYPT_OPTION_COLUMN_ID = 8;
        public const Int32 AUTH_SCHEME_COLUMN_ID = 9;
        public const Int32 NODE_AFFINITY_COLUMN_ID = 10;
        /// <summary>
        /// The read and write counters sit at 11 and 12, and their last times follow at 13 and 14.
        /// </summary>
        public const Int32 NUM_READS_COLUMN_ID = 11;
        public const Int32 NUM_WRITES_COLUMN_ID = 12;
        public const Int32 LAST_READ_COLUMN_ID = 13;
        public const Int32 LAST_WRITE_COLUMN_ID = 14;
        public const Int32 NET_PACKET_SIZE_COLUMN_ID = 15;
        /// <summary>
        /// Each address is followed by its TCP port: the client pair is at 16 and 17, and the local
        /// pair at 18 and 19.
        /// </summary>
        public const Int32 CLIENT_NET_ADDRESS_COLUMN_ID = 16;
        public const Int32 CLIENT_TCP_PORT_COLUMN_ID = 17;
        public const Int32 LOCAL_NET_ADDRESS_COLUMN_ID = 18;
        public const Int32 LOCAL_TCP_PORT_COLUMN_ID = 19;
        public const Int32 CONNECTION_ID_COLUMN_ID = 20;
        public const Int32 PARENT_CONNECTION_ID_COLUMN_ID = 21;
        /// <summary>
        /// The highest id in this class.
        /// </summary>
        public const Int32 MOST_RECENT_SQL_HANDLE_COLUMN_ID = 22;
    }
}
