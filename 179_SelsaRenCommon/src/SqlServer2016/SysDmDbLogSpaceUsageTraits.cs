/*
 * Constants identifying the view [sys].[dm_db_log_space_usage] and the 1-based positions of its
 * five result columns, from DATABASE_ID at 1 to LOG_SPACE_IN_BYTES_SINCE_LAST_BACKUP at 5; nothing
 * is computed and no state is kept.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDmDbLogSpaceUsageTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_log_space_usage]";
		public const int ID = -879924562;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_log_space_usage";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int TOTAL_LOG_SIZE_IN_BYTES_COLUMN_ID = 2;
		public const int USED_LOG_SPACE_IN_BYTES_COLUMN_ID = 3;
		public const int USED_LOG_SPACE_IN_PERCENT_COLUMN_ID = 4;
		public const int LOG_SPACE_IN_BYTES_SINCE_LAST_BACKUP_COLUMN_ID = 5;
	}
}
