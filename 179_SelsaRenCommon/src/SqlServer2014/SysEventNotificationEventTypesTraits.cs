/*
 * Constants give the name, type code and flags of sys.event_notification_event_types and number
 * its three columns from 1.
 */
namespace SelsaRen.Common.SqlServer2014{
	public static class SysEventNotificationEventTypesTraits  {
		public const string FULL_NAME = "[sys].[event_notification_event_types]";
		public const int ID = -570928251;
		public const string SCHEMA = "sys";
		public const string NAME = "event_notification_event_types";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// TYPE_COLUMN_ID is the position of the view's type column, unrelated to the TYPE constant
		/// "V" above; PARENT_TYPE at 3 is a further column of the same view.
		/// </summary>
		public const int TYPE_COLUMN_ID = 1;
		public const int TYPE_NAME_COLUMN_ID = 2;
		public const int PARENT_TYPE_COLUMN_ID = 3;
	}
}
