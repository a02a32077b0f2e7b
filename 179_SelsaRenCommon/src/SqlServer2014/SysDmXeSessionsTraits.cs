/*
 * Constants describe sys.dm_xe_sessions, the widest of the extended-event views here, with
 * eighteen columns numbered 1 to 18. The name constants, the type code "V" and the flags follow
 * the same layout as the other Traits classes.
 */
namespace SelsaRen.Common.SqlServer2014{
	public static class SysDmXeSessionsTraits  {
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
		/// The address is column 1 here, while the session views above carry it as
		/// EVENT_SESSION_ADDRESS at column 1.
		/// </summary>
		public const int ADDRESS_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		/// <summary>
		/// Columns 4–5 and 6–7 each give a buffer count followed by a buffer size, one pair for
		/// regular buffers and one for large buffers; the total size follows at 8.
		/// </summary>
		public const int PENDING_BUFFERS_COLUMN_ID = 3;
		public const int TOTAL_REGULAR_BUFFERS_COLUMN_ID = 4;
		public const int REGULAR_BUFFER_SIZE_COLUMN_ID = 5;
		public const int TOTAL_LARGE_BUFFERS_COLUMN_ID = 6;
		public const int LARGE_BUFFER_SIZE_COLUMN_ID = 7;
		public const int TOTAL_BUFFER_SIZE_COLUMN_ID = 8;
		/// <summary>
		/// Each flag column is followed by its text description: policy flags at 9 with the
		/// description at 10, flags at 11 with the description at 12.
		/// </summary>
		public const int BUFFER_POLICY_FLAGS_COLUMN_ID = 9;
		public const int BUFFER_POLICY_DESC_COLUMN_ID = 10;
		public const int FLAGS_COLUMN_ID = 11;
		public const int FLAG_DESC_COLUMN_ID = 12;
		/// <summary>
		/// The dropped-event and dropped-buffer counts sit next to each other at 13 and 14.
		/// </summary>
		public const int DROPPED_EVENT_COUNT_COLUMN_ID = 13;
		public const int DROPPED_BUFFER_COUNT_COLUMN_ID = 14;
		public const int BLOCKED_EVENT_FIRE_TIME_COLUMN_ID = 15;
		public const int CREATE_TIME_COLUMN_ID = 16;
		public const int LARGEST_EVENT_DROPPED_SIZE_COLUMN_ID = 17;
		public const int SESSION_SOURCE_COLUMN_ID = 18;
	}
}
