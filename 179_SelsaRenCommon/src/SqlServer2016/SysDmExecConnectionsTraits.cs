using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_exec_connections traits:
  /// -FULL_NAME is '[sys].[dm_exec_connections]'
  /// -ID is set to -589966475
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_exec_connections'
  /// -TYPE is 'V'
  /// -SESSION_ID_COLUMN_ID is set to 1
  /// -MOST_RECENT_SESSION_ID_COLUMN_ID is set to 2
  /// -CONNECT_TIME_COLUMN_ID is set to 3
  /// -NET_TRANSPORT_COLUMN_ID is set to 4
  /// -PROTOCOL_TYPE_COLUMN_ID is set to 5
  /// -PROTOCOL_VERSION_COLUMN_ID is set to 6
  /// -ENDPOINT_ID_COLUMN_ID is set to 7
  /// -ENCRYPT_OPTION_COLUMN_ID is set to 8
  /// -AUTH_SCHEME_COLUMN_ID is set to 9
  /// -NODE_AFFINITY_COLUMN_ID is set to 10
  /// -NUM_READS_COLUMN_ID is set to 11
  /// -NUM_WRITES_COLUMN_ID is set to 12
  /// -LAST_READ_COLUMN_ID is set to 13
  /// -LAST_WRITE_COLUMN_ID is set to 14
  /// -NET_PACKET_SIZE_COLUMN_ID is set to 15
  /// -CLIENT_NET_ADDRESS_COLUMN_ID is set to 16
  /// -CLIENT_TCP_PORT_COLUMN_ID is set to 17
  /// -LOCAL_NET_ADDRESS_COLUMN_ID is set to 18
  /// -LOCAL_TCP_PORT_COLUMN_ID is set to 19
  /// -CONNECTION_ID_COLUMN_ID is set to 20
  /// -PARENT_CONNECTION_ID_COLUMN_ID is set to 21
  /// -MOST_RECENT_SQL_HANDLE_COLUMN_ID is set to 22
  /// Inferred from 'sys.dm_exec_connections' view
  /// </summary>
  public static class SysDmExecConnectionsTraits
  {
    /// <summary>
    /// Bracket-quoted two-part name of the connections view.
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
    /// <summary>
    /// session_id at 1 and most_recent_session_id at 2 are separate columns.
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
    /// The client and local endpoints follow the same pattern, address then port: 16 and 17, then
    /// 18 and 19.
    /// </summary>
    public const int CLIENT_NET_ADDRESS_COLUMN_ID = 16;
    public const int CLIENT_TCP_PORT_COLUMN_ID = 17;
    public const int LOCAL_NET_ADDRESS_COLUMN_ID = 18;
    public const int LOCAL_TCP_PORT_COLUMN_ID = 19;
    /// <summary>
    /// connection_id at 20 is followed by parent_connection_id at 21.
    /// </summary>
    public const int CONNECTION_ID_COLUMN_ID = 20;
    public const int PARENT_CONNECTION_ID_COLUMN_ID = 21;
    public const int MOST_RECENT_SQL_HANDLE_COLUMN_ID = 22;
  } // SysDmExecConnectionsTraits
}
