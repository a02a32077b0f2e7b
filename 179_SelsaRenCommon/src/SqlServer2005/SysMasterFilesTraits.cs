namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[master_files] system view.
	public static class SysMasterFilesTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[master_files]";
		/// The ID of the system view.
		public const int ID = -216;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "master_files";
		/// The type of the system view.
		public const string TYPE = "V";
		/// Whether the system view is a system table.
		public const bool IS_SYSTEM_TABLE = false;
		/// Whether the system view is a table.
		public const bool IS_TABLE = false;
		/// Whether the system view is a fake table.
		public const bool IS_FAKE_TABLE = false;
		/// Whether the system view is a table function.
		public const bool IS_TABLE_FUNCTION = false;
		
		/// The column ID for the [database_id] column.
		public const int DATABASE_ID_COLUMN_ID = 1;
		/// The column ID for the [file_id] column.
		public const int FILE_ID_COLUMN_ID = 2;
		/// The column ID for the [file_guid] column.
		public const int FILE_GUID_COLUMN_ID = 3;
		/// The column ID for the [type] column.
		public const int TYPE_COLUMN_ID = 4;
		/// The column ID for the [type_desc] column.
		public const int TYPE_DESC_COLUMN_ID = 5;
		/// The column ID for the [data_space_id] column.
		public const int DATA_SPACE_ID_COLUMN_ID = 6;
		/// The column ID for the [name] column.
		public const int NAME_COLUMN_ID = 7;
		/// The column ID for the [physical_name] column.
		public const int PHYSICAL_NAME_COLUMN_ID = 8;
		/// The column ID for the [state] column.
		public const int STATE_COLUMN_ID = 9;
		/// The column ID for the [state_desc] column.
		public const int STATE_DESC_COLUMN_ID = 10;
		/// The column ID for the [size] column.
		public const int SIZE_COLUMN_ID = 11;
		/// The column ID for the [max_size] column.
		public const int MAX_SIZE_COLUMN_ID = 12;
		/// The column ID for the [growth] column.
		public const int GROWTH_COLUMN_ID = 13;
		/// The column ID for the [is_media_read_only] column.
		public const int IS_MEDIA_READ_ONLY_COLUMN_ID = 14;
		/// The column ID for the [is_read_only] column.
		public const int IS_READ_ONLY_COLUMN_ID = 15;
		/// The column ID for the [is_sparse] column.
		public const int IS_SPARSE_COLUMN_ID = 16;
		/// The column ID for the [is_percent_growth] column.
		public const int IS_PERCENT_GROWTH_COLUMN_ID = 17;
		/// The column ID for the [is_name_reserved] column.
		public const int IS_NAME_RESERVED_COLUMN_ID = 18;
		/// The column ID for the [create_lsn] column.
		public const int CREATE_LSN_COLUMN_ID = 19;
		/// The column ID for the [drop_lsn] column.
		public const int DROP_LSN_COLUMN_ID = 20;
		/// The column ID for the [read_only_lsn] column.
		public const int READ_ONLY_LSN_COLUMN_ID = 21;
		/// The column ID for the [read_write_lsn] column.
		public const int READ_WRITE_LSN_COLUMN_ID = 22;
		/// The column ID for the [differential_base_lsn] column.
		public const int DIFFERENTIAL_BASE_LSN_COLUMN_ID = 23;
		/// The column ID for the [differential_base_guid] column.
		public const int DIFFERENTIAL_BASE_GUID_COLUMN_ID = 24;
		/// The column ID for the [differential_base_time] column.
		public const int DIFFERENTIAL_BASE_TIME_COLUMN_ID = 25;
		/// The column ID for the [redo_start_lsn] column.
		public const int REDO_START_LSN_COLUMN_ID = 26;
		/// The column ID for the [redo_start_fork_guid] column.
		public const int REDO_START_FORK_GUID_COLUMN_ID = 27;
		/// The column ID for the [redo_target_lsn] column.
		public const int REDO_TARGET_LSN_COLUMN_ID = 28;
		/// The column ID for the [redo_target_fork_guid] column.
		public const int REDO_TARGET_FORK_GUID_COLUMN_ID = 29;
		/// The column ID for the [backup_lsn] column.
		public const int BACKUP_LSN_COLUMN_ID = 30;
	}
}
