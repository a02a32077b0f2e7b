/*
 * Constants that name the catalog view [sys].[database_query_store_options], mark it as a view and
 * number its 16 columns from 1. The first column is desired_state, so no id column leads the list.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDatabaseQueryStoreOptionsTraits
	{
		public const string FULL_NAME = "[sys].[database_query_store_options]";
		public const int ID = -680277963;
		public const string SCHEMA = "sys";
		public const string NAME = "database_query_store_options";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Desired state and actual state each pair a code with its description (1 and 2, 3 and 4).
		/// ACTUAL_STATE_ADDITIONAL_INFO is added at 16 instead of beside them.
		/// </summary>
		public const int DESIRED_STATE_COLUMN_ID = 1;
		public const int DESIRED_STATE_DESC_COLUMN_ID = 2;
		public const int ACTUAL_STATE_COLUMN_ID = 3;
		public const int ACTUAL_STATE_DESC_COLUMN_ID = 4;
		public const int READONLY_REASON_COLUMN_ID = 5;
		/// <summary>
		/// The unit parts of these names (MB, SECONDS, MINUTES, DAYS) come from the column names;
		/// the constants hold only positions, not units.
		/// </summary>
		public const int CURRENT_STORAGE_SIZE_MB_COLUMN_ID = 6;
		public const int FLUSH_INTERVAL_SECONDS_COLUMN_ID = 7;
		public const int INTERVAL_LENGTH_MINUTES_COLUMN_ID = 8;
		public const int MAX_STORAGE_SIZE_MB_COLUMN_ID = 9;
		public const int STALE_QUERY_THRESHOLD_DAYS_COLUMN_ID = 10;
		public const int MAX_PLANS_PER_QUERY_COLUMN_ID = 11;
		public const int QUERY_CAPTURE_MODE_COLUMN_ID = 12;
		public const int QUERY_CAPTURE_MODE_DESC_COLUMN_ID = 13;
		public const int SIZE_BASED_CLEANUP_MODE_COLUMN_ID = 14;
		public const int SIZE_BASED_CLEANUP_MODE_DESC_COLUMN_ID = 15;
		public const int ACTUAL_STATE_ADDITIONAL_INFO_COLUMN_ID = 16;
	}
}
