namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_db_mirroring_connections
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// This object is marked as NOT TABLE FUNCTION
	// This object is marked as VIEW OR TABLE FUNCTION
	// Object ID is: -504273378
	public static class SysDmDbMirroringConnectionsTraits
	{
		/// <summary>
		/// Bracketed name keeps the underscore-heavy identifier quoted when spliced into a
		/// statement.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_db_mirroring_connections]";
		public const int ID = -504273378;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_mirroring_connections";
		/// <summary>
		/// A view, so its rows are read without passing any argument.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run 1 to 27 without gaps; the highest value equals the number of result
		/// columns.
		/// </summary>
		public const int CONNECTION_ID_COLUMN_ID = 1;
		public const int TRANSPORT_STREAM_ID_COLUMN_ID = 2;
		public const int STATE_COLUMN_ID = 3;
		/// <summary>
		/// Each coded column is followed by its description column, e.g. STATE at 3 and STATE_DESC
		/// at 4; keep the pair adjacent.
		/// </summary>
		public const int STATE_DESC_COLUMN_ID = 4;
		public const int CONNECT_TIME_COLUMN_ID = 5;
		public const int LOGIN_TIME_COLUMN_ID = 6;
		public const int AUTHENTICATION_METHOD_COLUMN_ID = 7;
		public const int PRINCIPAL_NAME_COLUMN_ID = 8;
		public const int REMOTE_USER_NAME_COLUMN_ID = 9;
		public const int LAST_ACTIVITY_TIME_COLUMN_ID = 10;
		public const int IS_ACCEPT_COLUMN_ID = 11;
		public const int LOGIN_STATE_COLUMN_ID = 12;
		/// <summary>
		/// Same code and description pairing as STATE: LOGIN_STATE at 12, LOGIN_STATE_DESC at 13.
		/// </summary>
		public const int LOGIN_STATE_DESC_COLUMN_ID = 13;
		public const int PEER_CERTIFICATE_ID_COLUMN_ID = 14;
		public const int ENCRYPTION_ALGORITHM_COLUMN_ID = 15;
		public const int ENCRYPTION_ALGORITHM_DESC_COLUMN_ID = 16;
		public const int RECEIVES_POSTED_COLUMN_ID = 17;
		public const int IS_RECEIVE_FLOW_CONTROLLED_COLUMN_ID = 18;
		public const int SENDS_POSTED_COLUMN_ID = 19;
		public const int IS_SEND_FLOW_CONTROLLED_COLUMN_ID = 20;
		public const int TOTAL_BYTES_SENT_COLUMN_ID = 21;
		public const int TOTAL_BYTES_RECEIVED_COLUMN_ID = 22;
		public const int TOTAL_FRAGMENTS_SENT_COLUMN_ID = 23;
		public const int TOTAL_FRAGMENTS_RECEIVED_COLUMN_ID = 24;
		public const int TOTAL_SENDS_COLUMN_ID = 25;
		public const int TOTAL_RECEIVES_COLUMN_ID = 26;
		/// <summary>
		/// Last column, so 27 is the expected field count of a result row.
		/// </summary>
		public const int PEER_ARBITRATION_ID_COLUMN_ID = 27;
	}
}
