/*
 * Describes the system view [sys].[events] as constants: its names, object id, type code, kind
 * flags and six column ordinals numbered 1 to 6.
 */
namespace SelsaRen.Common.SqlServer2016
{
	#region Traits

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
		/// <summary>
		/// TYPE and TYPE_DESC at 2 and 3, and EVENT_GROUP_TYPE with its _DESC at 5 and 6, sit as
		/// adjacent pairs.
		/// </summary>
		public const int TYPE_COLUMN_ID = 2;
		public const int TYPE_DESC_COLUMN_ID = 3;
		public const int IS_TRIGGER_EVENT_COLUMN_ID = 4;
		public const int EVENT_GROUP_TYPE_COLUMN_ID = 5;
		public const int EVENT_GROUP_TYPE_DESC_COLUMN_ID = 6;
	}
	#endregion
}
