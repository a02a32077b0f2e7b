/*
 * Holds the sys.server_event_session_events view's full name, ID, type code, flags and six column
 * ordinals. Ordinals 1 to 5 have the same names and values as in
 * SysServerEventSessionActionsTraits, and PREDICATE is added as column 6.
 */
namespace SelsaRen.Common.SqlServer2008 {
	public static class SysServerEventSessionEventsTraits {
		public const string FULL_NAME = "[sys].[server_event_session_events]";
		public const int ID = -248;
		public const string SCHEMA = "sys";
		public const string NAME = "server_event_session_events";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int EVENT_SESSION_ID_COLUMN_ID = 1;
		public const int EVENT_ID_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int PACKAGE_COLUMN_ID = 4;
		public const int MODULE_COLUMN_ID = 5;
		public const int PREDICATE_COLUMN_ID = 6;
	}
}
