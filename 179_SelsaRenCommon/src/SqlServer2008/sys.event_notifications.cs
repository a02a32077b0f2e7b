
/*
 * Holds compile-time metadata for the sys.event_notifications view: a bracketed full name, a fixed
 * ID, the schema and name, type code "V", four flags all set to false, and eleven column IDs that
 * run from 1 to 11 in declaration order with no gaps.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysEventNotificationsTraits
	{
		/// <summary>
		/// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot: "sys"
		/// and "event_notifications" give "[sys].[event_notifications]".
		/// </summary>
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

		public const int PARENT_CLASS_COLUMN_ID = 3;

		public const int PARENT_CLASS_DESC_COLUMN_ID = 4;

		public const int PARENT_ID_COLUMN_ID = 5;

		public const int CREATE_DATE_COLUMN_ID = 6;

		public const int MODIFY_DATE_COLUMN_ID = 7;

		public const int SERVICE_NAME_COLUMN_ID = 8;

		public const int BROKER_INSTANCE_COLUMN_ID = 9;

		public const int CREATOR_SID_COLUMN_ID = 10;

		public const int PRINCIPAL_ID_COLUMN_ID = 11;

	}
}
