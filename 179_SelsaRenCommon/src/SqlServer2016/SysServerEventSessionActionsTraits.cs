/*
 * Describes the sys.server_event_session_actions view and its five columns. Session ID, event ID,
 * name, package and module occupy positions 1 to 5, and the session events traits repeat that
 * order before adding two predicate columns.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysServerEventSessionActionsTraits
	{
		public const string FULL_NAME = "[sys].[server_event_session_actions]";
		public const int ID = -248;
		public const string SCHEMA = "sys";
		public const string NAME = "server_event_session_actions";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int EVENT_SESSION_ID_COLUMN_ID = 1;
		public const int EVENT_ID_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int PACKAGE_COLUMN_ID = 4;
		public const int MODULE_COLUMN_ID = 5;
	}

}
