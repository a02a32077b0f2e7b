/*
 * Holds constants for the [sys].[fn_db_backup_file_snapshots] function: its names, object ID, type
 * code "IF", classification flags and the 1-based positions of its three result columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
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

        /// <summary>
        /// The three positions are contiguous, from 1 through 3.
        /// </summary>
        public const int FILE_ID_COLUMN_ID = 1;
        public const int SNAPSHOT_TIME_COLUMN_ID = 2;
        public const int SNAPSHOT_URL_COLUMN_ID = 3;
    }
}
