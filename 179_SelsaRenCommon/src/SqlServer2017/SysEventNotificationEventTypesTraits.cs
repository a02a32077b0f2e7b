/*
 * Holds catalog constants for the view [sys].[event_notification_event_types]: quoted name, object
 * id, schema, name, view type code, four false kind flags, and the positions 1 to 3 of its
 * columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysEventNotificationEventTypesTraits
	{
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
		/// Here the view's type column comes first, which is not the TYPE constant above.
		/// </summary>
		public const int TYPE_COLUMN_ID = 1;
		public const int TYPE_NAME_COLUMN_ID = 2;
		public const int PARENT_TYPE_COLUMN_ID = 3;
	}
}
