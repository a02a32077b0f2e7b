/*
 * Constant metadata for the sys function fn_db_backup_file_snapshots, with three result columns
 * numbered 1 to 3.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysFnDbBackupFileSnapshotsTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table Valued Function: fn_db_backup_file_snapshots
	/// </summary>
   	public const string FULL_NAME = "[sys].[fn_db_backup_file_snapshots]";

	/// <summary>
	/// Like every ID in these classes, this is a const int copied into callers at compile time, so
	/// changing it requires rebuilding them.
	/// </summary>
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
