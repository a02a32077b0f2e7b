/*
 * Gives constants for the SQL Server view [sys].[dm_xe_session_events], including its type code V
 * and positions 1 to 4 for its four columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
	public static class SysDmXeSessionEventsTraits
	{
		public const string FULL_NAME = "[sys].[dm_xe_session_events]";
		public const int ID = -614120937;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xe_session_events";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE        = false;
		public const bool IS_FAKE_TABLE   = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int EVENT_SESSION_ADDRESS_COLUMN_ID = 1;
		/// <summary>
		/// EVENT_NAME is column 2 here but column 4 in the dm_xe_session_event_actions constants,
		/// where the action columns come first.
		/// </summary>
		public const int EVENT_NAME_COLUMN_ID = 2;
		public const int EVENT_PACKAGE_GUID_COLUMN_ID = 3;
		public const int EVENT_PREDICATE_COLUMN_ID = 4;
	}
}
