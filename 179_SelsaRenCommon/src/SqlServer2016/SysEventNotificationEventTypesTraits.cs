/*
 * Describes the system view [sys].[event_notification_event_types] as constants: names, object id,
 * type code, kind flags and three column ordinals from 1 to 3.
 */
namespace SelsaRen.Common.SqlServer2016
{
	#region Traits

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
		/// TYPE_COLUMN_ID is a column ordinal and is unrelated to the TYPE code constant.
		/// </summary>
		public const int TYPE_COLUMN_ID = 1;
		public const int TYPE_NAME_COLUMN_ID = 2;
		public const int PARENT_TYPE_COLUMN_ID = 3;
	}
	#endregion
}
