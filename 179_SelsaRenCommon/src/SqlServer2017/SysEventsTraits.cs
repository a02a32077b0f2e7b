/*
 * Holds compile-time constants for sys.events: its bracketed full name, a negative ID, schema,
 * name and type code V, four table flags all false, and the 1-based positions of its six columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Represents sys.events traits
	/// </summary>
	public static class SysEventsTraits
	{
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
		public const int TYPE_COLUMN_ID = 2;
		public const int TYPE_DESC_COLUMN_ID = 3;
		public const int IS_TRIGGER_EVENT_COLUMN_ID = 4;
		public const int EVENT_GROUP_TYPE_COLUMN_ID = 5;
		public const int EVENT_GROUP_TYPE_DESC_COLUMN_ID = 6;
	}
}
