/*
 * Gives the identity and six column positions for the sys.server_events view. Event group type and
 * its description are at 5 and 6 here but at 7 and 8 in the server trigger events traits.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysServerEventsTraits
	{
		public const string FULL_NAME = "[sys].[server_events]";
		public const int ID = -234;
		public const string SCHEMA = "sys";
		public const string NAME = "server_events";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int TYPE_COLUMN_ID = 2;
		public const int TYPE_DESC_COLUMN_ID = 3;
		public const int IS_TRIGGER_EVENT_COLUMN_ID = 4;
		public const int EVENT_GROUP_TYPE_COLUMN_ID = 5;
		public const int EVENT_GROUP_TYPE_DESC_COLUMN_ID = 6;
	}

}
