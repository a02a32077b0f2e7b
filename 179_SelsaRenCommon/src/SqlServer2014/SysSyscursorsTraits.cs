/*
 * Holds as constants the identity of the view [sys].[syscursors], object ID -200, with type V and
 * all flags false, and the ordinals of its twelve columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysSyscursorsTraits
	{
		public const string FULL_NAME = "[sys].[syscursors]";
		public const int ID = -200;
		public const string SCHEMA = "sys";
		public const string NAME = "syscursors";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// STATUS at 3 and OPEN_STATUS at 7 are distinct columns, as are CURSOR_ROWS at 8 and
		/// ROW_COUNT at 11.
		/// </summary>
		public const int CURSOR_HANDLE_COLUMN_ID = 1;
		public const int CURSOR_NAME_COLUMN_ID = 2;
		public const int STATUS_COLUMN_ID = 3;
		public const int MODEL_COLUMN_ID = 4;
		public const int CONCURRENCY_COLUMN_ID = 5;
		public const int SCROLLABLE_COLUMN_ID = 6;
		public const int OPEN_STATUS_COLUMN_ID = 7;
		public const int CURSOR_ROWS_COLUMN_ID = 8;
		public const int FETCH_STATUS_COLUMN_ID = 9;
		public const int COLUMN_COUNT_COLUMN_ID = 10;
		public const int ROW_COUNT_COLUMN_ID = 11;
		/// <summary>
		/// LAST_OPERATION closes the list at 12, which equals the column count.
		/// </summary>
		public const int LAST_OPERATION_COLUMN_ID = 12;
	}
}
