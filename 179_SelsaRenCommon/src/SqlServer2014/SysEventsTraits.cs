/*
 * Constants name the sys.events view, give its type code "V" and flags, and number its six columns
 * from 1 in declaration order.
 */
namespace SelsaRen.Common.SqlServer2014{
	public static class SysEventsTraits  {
		public const string FULL_NAME = "[sys].[events]";
		public const int ID = -414;
		public const string SCHEMA = "sys";
		public const string NAME = "events";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int OBJECT_ID_COLUMN_ID = 1;
		/// <summary>
		/// The type and the event group type each appear as a code followed by its description (2–3
		/// and 5–6), separated by the trigger-event flag at 4.
		/// </summary>
		public const int TYPE_COLUMN_ID = 2;
		public const int TYPE_DESC_COLUMN_ID = 3;
		public const int IS_TRIGGER_EVENT_COLUMN_ID = 4;
		public const int EVENT_GROUP_TYPE_COLUMN_ID = 5;
		public const int EVENT_GROUP_TYPE_DESC_COLUMN_ID = 6;
	}
}
