/*
 * Identifies the sys.server_event_session_fields view and numbers its four columns. Position 2
 * holds an object ID here, whereas the actions, events and targets traits put a different ID at 2.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysServerEventSessionFieldsTraits
	{
		public const string FULL_NAME = "[sys].[server_event_session_fields]";
		public const int ID = -250;
		public const string SCHEMA = "sys";
		public const string NAME = "server_event_session_fields";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int EVENT_SESSION_ID_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int VALUE_COLUMN_ID = 4;
	}

}
