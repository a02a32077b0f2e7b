/*
 * Holds constants for sys.event_notifications: the bracketed and split names, an ID, the view type
 * code, four false flags, and positions 1 to 11 of its columns.
 */
namespace SelsaRen.Common.SqlServer2014{
	public static class SysEventNotificationsTraits  {
		public const string FULL_NAME = "[sys].[event_notifications]";
		public const int ID = -413;
		public const string SCHEMA = "sys";
		public const string NAME = "event_notifications";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int NAME_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		/// <summary>
		/// The parent is described by class code (3), class description (4) and parent ID (5),
		/// followed by the create and modify dates at 6 and 7.
		/// </summary>
		public const int PARENT_CLASS_COLUMN_ID = 3;
		public const int PARENT_CLASS_DESC_COLUMN_ID = 4;
		public const int PARENT_ID_COLUMN_ID = 5;
		public const int CREATE_DATE_COLUMN_ID = 6;
		public const int MODIFY_DATE_COLUMN_ID = 7;
		/// <summary>
		/// The service name (8) and broker instance (9) come before the creator SID (10) and
		/// principal ID (11).
		/// </summary>
		public const int SERVICE_NAME_COLUMN_ID = 8;
		public const int BROKER_INSTANCE_COLUMN_ID = 9;
		public const int CREATOR_SID_COLUMN_ID = 10;
		public const int PRINCIPAL_ID_COLUMN_ID = 11;
	}
}
