/*
 * Names sys.fn_db_backup_file_snapshots, gives a negative ID and type code IF, sets all four table
 * flags to false, and numbers its three columns 1 through 3.
 */
namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Represents sys.fn_db_backup_file_snapshots traits
	/// </summary>
	public static class SysFnDbBackupFileSnapshotsTraits
	{
		public const string FULL_NAME = "[sys].[fn_db_backup_file_snapshots]";
		public const int ID = -442881107;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_db_backup_file_snapshots";
		public const string TYPE = "IF";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int FILE_ID_COLUMN_ID = 1;
		public const int SNAPSHOT_TIME_COLUMN_ID = 2;
		public const int SNAPSHOT_URL_COLUMN_ID = 3;
	}
}
