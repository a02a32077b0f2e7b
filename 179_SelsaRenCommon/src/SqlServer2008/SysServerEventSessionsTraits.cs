/*
 * Fixed metadata for the sys.server_event_sessions view: its bracketed full name, ID, type code,
 * object-kind flags and eleven column ordinals from 1 to 11.
 */
namespace SelsaRen.Common.SqlServer2008 {
	public static class SysServerEventSessionsTraits {
		public const string FULL_NAME = "[sys].[server_event_sessions]";
		public const int ID = -251;
		public const string SCHEMA = "sys";
		public const string NAME = "server_event_sessions";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int EVENT_SESSION_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		/// <summary>
		/// Each coded column is followed directly by its _DESC text column, so the description
		/// ordinal is the code's ordinal plus one, for example 3 and 4, and likewise 8 and 9.
		/// </summary>
		public const int EVENT_RETENTION_MODE_COLUMN_ID = 3;
		public const int EVENT_RETENTION_MODE_DESC_COLUMN_ID = 4;
		public const int MAX_DISPATCH_LATENCY_COLUMN_ID = 5;
		public const int MAX_MEMORY_COLUMN_ID = 6;
		public const int MAX_EVENT_SIZE_COLUMN_ID = 7;
		public const int MEMORY_PARTITION_MODE_COLUMN_ID = 8;
		public const int MEMORY_PARTITION_MODE_DESC_COLUMN_ID = 9;
		public const int TRACK_CAUSALITY_COLUMN_ID = 10;
		public const int STARTUP_STATE_COLUMN_ID = 11;
	}
}
