/*
 * Holds catalog constants for the view [sys].[dm_xe_sessions]: quoted name, object id, schema,
 * name, view type code, four false kind flags, and the 1-based positions of its 21 columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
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
		/// The session's address comes first; the other session views here store a matching session
		/// address in their own first column.
		/// </summary>
		public const int ADDRESS_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int PENDING_BUFFERS_COLUMN_ID = 3;
		/// <summary>
		/// Buffer counts and sizes come in pairs: regular buffers at 4 and 5, large buffers at 6
		/// and 7, then the total size at 8.
		/// </summary>
		public const int TOTAL_REGULAR_BUFFERS_COLUMN_ID = 4;
		public const int REGULAR_BUFFER_SIZE_COLUMN_ID = 5;
		public const int TOTAL_LARGE_BUFFERS_COLUMN_ID = 6;
		public const int LARGE_BUFFER_SIZE_COLUMN_ID = 7;
		public const int TOTAL_BUFFER_SIZE_COLUMN_ID = 8;
		/// <summary>
		/// Flag columns are each followed by their text form: 9 with 10, and 11 with 12, whose name
		/// is spelled FLAG_DESC as it stands.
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
		public const int BUFFER_PROCESSED_COUNT_COLUMN_ID = 19;
		public const int BUFFER_FULL_COUNT_COLUMN_ID = 20;
		public const int TOTAL_BYTES_GENERATED_COLUMN_ID = 21;
	}
}
