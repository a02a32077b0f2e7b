/*
 * Describes the system view [sys].[dm_xe_sessions] as constants: its bracketed full name, schema,
 * name, object id, type code V, kind flags and eighteen column ordinals.
 */
namespace SelsaRen.Common.SqlServer2016
{
	#region Traits

	public static class SysDmXeSessionsTraits
	{
		public const string FULL_NAME = "[sys].[dm_xe_sessions]";
		public const int ID = -897487264;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xe_sessions";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run from 1 to 18 without gaps, so the highest one equals the column count and
		/// each constant's value is its position in the list.
		/// </summary>
		public const int ADDRESS_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int PENDING_BUFFERS_COLUMN_ID = 3;
		public const int TOTAL_REGULAR_BUFFERS_COLUMN_ID = 4;
		public const int REGULAR_BUFFER_SIZE_COLUMN_ID = 5;
		public const int TOTAL_LARGE_BUFFERS_COLUMN_ID = 6;
		public const int LARGE_BUFFER_SIZE_COLUMN_ID = 7;
		public const int TOTAL_BUFFER_SIZE_COLUMN_ID = 8;
		/// <summary>
		/// Neighbouring pairs share a stem: BUFFER_POLICY_FLAGS at 9 with BUFFER_POLICY_DESC at 10,
		/// and FLAGS at 11 with FLAG_DESC at 12.
		/// </summary>
		public const int BUFFER_POLICY_FLAGS_COLUMN_ID = 9;
		public const int BUFFER_POLICY_DESC_COLUMN_ID = 10;
		public const int FLAGS_COLUMN_ID = 11;
		public const int FLAG_DESC_COLUMN_ID = 12;
		public const int DROPPED_EVENT_COUNT_COLUMN_ID = 13;
		public const int DROPPED_BUFFER_COUNT_COLUMN_ID = 14;
		public const int BLOCKED_EVENT_FIRE_TIME_COLUMN_ID = 15;
		public const int CREATE_TIME_COLUMN_ID = 16;
		public const int LARGEST_EVENT_DROPPED_SIZE_COLUMN_ID = 17;
		public const int SESSION_SOURCE_COLUMN_ID = 18;
	}
	#endregion
}
