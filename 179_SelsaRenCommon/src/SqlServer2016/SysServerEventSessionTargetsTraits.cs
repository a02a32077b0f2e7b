/*
 * Holds constants for the sys.server_event_session_targets view: identity strings, a negative ID,
 * type V and five columns. The layout matches the actions traits except that position 2 is a
 * target ID rather than an event ID.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysServerEventSessionTargetsTraits
	{
		public const string FULL_NAME = "[sys].[server_event_session_targets]";
		public const int ID = -251;
		public const string SCHEMA = "sys";
		public const string NAME = "server_event_session_targets";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int EVENT_SESSION_ID_COLUMN_ID = 1;
		public const int TARGET_ID_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int PACKAGE_COLUMN_ID = 4;
		public const int MODULE_COLUMN_ID = 5;
	}

}
