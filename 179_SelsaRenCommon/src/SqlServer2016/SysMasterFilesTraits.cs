/*
 * Constants for the [sys].[master_files] view: its quoted name, ID, type code "V", false
 * table-kind flags, and 31 column ordinals.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysMasterFilesTraits {

		public const string FULL_NAME = "[sys].[master_files]";
		public const int ID = -216;
		public const string SCHEMA = "sys";
		public const string NAME = "master_files";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// database_id at 1 and file_id at 2 come before the file's name, which is not reached
		/// until ordinal 7.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int FILE_ID_COLUMN_ID = 2;
		public const int FILE_GUID_COLUMN_ID = 3;
		public const int TYPE_COLUMN_ID = 4;
		public const int TYPE_DESC_COLUMN_ID = 5;
		public const int DATA_SPACE_ID_COLUMN_ID = 6;
		public const int NAME_COLUMN_ID = 7;
		public const int PHYSICAL_NAME_COLUMN_ID = 8;
		public const int STATE_COLUMN_ID = 9;
		public const int STATE_DESC_COLUMN_ID = 10;
		/// <summary>
		/// size, max_size and growth are consecutive at 11 to 13, but is_percent_growth, which
		/// qualifies growth, sits apart from them at 17.
		/// </summary>
		public const int SIZE_COLUMN_ID = 11;
		public const int MAX_SIZE_COLUMN_ID = 12;
		public const int GROWTH_COLUMN_ID = 13;
		public const int IS_MEDIA_READ_ONLY_COLUMN_ID = 14;
		public const int IS_READ_ONLY_COLUMN_ID = 15;
		public const int IS_SPARSE_COLUMN_ID = 16;
		public const int IS_PERCENT_GROWTH_COLUMN_ID = 17;
		public const int IS_NAME_RESERVED_COLUMN_ID = 18;
		/// <summary>
		/// Ordinals 19 to 30 are the LSN and GUID columns, with LSN and GUID columns interleaved;
		/// for example, redo_start_lsn is 26 and redo_start_fork_guid is 27.
		/// </summary>
		public const int CREATE_LSN_COLUMN_ID = 19;
		public const int DROP_LSN_COLUMN_ID = 20;
		public const int READ_ONLY_LSN_COLUMN_ID = 21;
		public const int READ_WRITE_LSN_COLUMN_ID = 22;
		public const int DIFFERENTIAL_BASE_LSN_COLUMN_ID = 23;
		public const int DIFFERENTIAL_BASE_GUID_COLUMN_ID = 24;
		public const int DIFFERENTIAL_BASE_TIME_COLUMN_ID = 25;
		public const int REDO_START_LSN_COLUMN_ID = 26;
		public const int REDO_START_FORK_GUID_COLUMN_ID = 27;
		public const int REDO_TARGET_LSN_COLUMN_ID = 28;
		public const int REDO_TARGET_FORK_GUID_COLUMN_ID = 29;
		public const int BACKUP_LSN_COLUMN_ID = 30;
		public const int CREDENTIAL_ID_COLUMN_ID = 31;

    }
}
