/*
 * Constants for the sys.dm_db_column_store_row_group_operational_stats view: name parts, id, type
 * code V, four false flags and ids 1 to 10 for its columns.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmDbColumnStoreRowGroupOperationalStatsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_column_store_row_group_operational_stats]";
		public const int ID = -802879297;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_column_store_row_group_operational_stats";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// There is no database column here, so OBJECT_ID takes id 1 and every later id sits one
		/// lower than its counterpart in the column store object pool traits where both share a
		/// name, such as ROW_GROUP_ID at 4 instead of 6.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int INDEX_ID_COLUMN_ID = 2;
		public const int PARTITION_NUMBER_COLUMN_ID = 3;
		public const int ROW_GROUP_ID_COLUMN_ID = 4;
		public const int INDEX_SCAN_COUNT_COLUMN_ID = 5;
		public const int SCAN_COUNT_COLUMN_ID = 6;
		public const int DELETE_BUFFER_SCAN_COUNT_COLUMN_ID = 7;
		/// <summary>
		/// The three row group lock columns take ids 8, 9 and 10, so
		/// ROW_GROUP_LOCK_WAIT_IN_MS_COLUMN_ID, the last of them, also equals the view's column
		/// count.
		/// </summary>
		public const int ROW_GROUP_LOCK_COUNT_COLUMN_ID = 8;
		public const int ROW_GROUP_LOCK_WAIT_COUNT_COLUMN_ID = 9;
		public const int ROW_GROUP_LOCK_WAIT_IN_MS_COLUMN_ID = 10;
	}
}
