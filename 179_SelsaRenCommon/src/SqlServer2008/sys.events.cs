
/*
 * Records the name, schema, fixed ID, type code "V" and four false flags of the sys.events view,
 * along with six column IDs numbered 1 through 6 in declaration order.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysEventsTraits
	{
		public const string FULL_NAME = "[sys].[events]";
		public const int ID = -414;
		public const string SCHEMA = "sys";
		public const string NAME = "events";
		/// <summary>
		/// "V" is SQL Server's object type code for a view.
		/// </summary>
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;


		public const int OBJECT_ID_COLUMN_ID = 1;

		public const int TYPE_COLUMN_ID = 2;

		public const int TYPE_DESC_COLUMN_ID = 3;

		public const int IS_TRIGGER_EVENT_COLUMN_ID = 4;

		public const int EVENT_GROUP_TYPE_COLUMN_ID = 5;

		public const int EVENT_GROUP_TYPE_DESC_COLUMN_ID = 6;

	}
}
