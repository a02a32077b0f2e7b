namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for database_files table
	/// </summary>
	public static class SysDatabaseFilesTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[database_files]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -448;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"database_files";

		/// <summary>
		/// Table type
		/// </summary>
		public const string TYPE = @"V";

		/// <summary>
		/// Is Table System
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Is Table 
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Is Table Fake
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Is it Table Function
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// FILE_ID column id
		/// </summary>
		public const int FILE_ID_COLUMN_ID = 1;

		/// <summary>
		/// FILE_GUID column id
		/// </summary>
		public const int FILE_GUID_COLUMN_ID = 2;

		/// <summary>
		/// TYPE column id
		/// </summary>
		public const int TYPE_COLUMN_ID = 3;

		/// <summary>
		/// TYPE_DESC column id
		/// </summary>
		public const int TYPE_DESC_COLUMN_ID = 4;

		/// <summary>
		/// DATA_SPACE_ID column id
		/// </summary>
		public const int DATA_SPACE_ID_COLUMN_ID = 5;

		/// <summary>
		/// NAME column id
		/// </summary>
		public const int NAME_COLUMN_ID = 6;

		/// <summary>
		/// PHYSICAL_NAME column id
		/// </summary>
		public const int PHYSICAL_NAME_COLUMN_ID = 7;

		/// <summary>
		/// STATE column id
		/// </summary>
		public const int STATE_COLUMN_ID = 8;

		/// <summary>
		/// STATE_DESC column id
		/// </summary>
		public const int STATE_DESC_COLUMN_ID = 9;

		/// <summary>
		/// SIZE column id
		/// </summary>
		public const int SIZE_COLUMN_ID = 10;

		/// <summary>
		/// MAX_SIZE column id
		/// </summary>
		public const int MAX_SIZE_COLUMN_ID = 11;

		/// <summary>
		/// GROWTH column id
		/// </summary>
		public const int GROWTH_COLUMN_ID = 12;

		/// <summary>
		/// IS_MEDIA_READ_ONLY column id
		/// </summary>
		public const int IS_MEDIA_READ_ONLY_COLUMN_ID = 13;

		/// <summary>
		/// IS_READ_ONLY column id
		/// </summary>
		public const int IS_READ_ONLY_COLUMN_ID = 14;

		/// <summary>
		/// IS_SPARSE column id
		/// </summary>
		public const int IS_SPARSE_COLUMN_ID = 15;

		/// <summary>
		/// IS_PERCENT_GROWTH column id
		/// </summary>
		public const int IS_PERCENT_GROWTH_COLUMN_ID = 16;

		/// <summary>
		/// IS_NAME_RESERVED column id
		/// </summary>
		public const int IS_NAME_RESERVED_COLUMN_ID = 17;

		/// <summary>
		/// CREATE_LSN column id
		/// </summary>
		public const int CREATE_LSN_COLUMN_ID = 18;

		/// <summary>
		/// DROP_LSN column id
		/// </summary>
		public const int DROP_LSN_COLUMN_ID = 19;

		/// <summary>
		/// READ_ONLY_LSN column id
		/// </summary>
		public const int READ_ONLY_LSN_COLUMN_ID = 20;

		/// <summary>
		/// READ_WRITE_LSN column id
		/// </summary>
		public const int READ_WRITE_LSN_COLUMN_ID = 21;

		/// <summary>
		/// DIFFERENTIAL_BASE_LSN column id
		/// </summary>
		public const int DIFFERENTIAL_BASE_LSN_COLUMN_ID = 22;

		/// <summary>
		/// DIFFERENTIAL_BASE_GUID column id
		/// </summary>
		public const int DIFFERENTIAL_BASE_GUID_COLUMN_ID = 23;

		/// <summary>
		/// DIFFERENTIAL_BASE_TIME column id
		/// </summary>
		public const int DIFFERENTIAL_BASE_TIME_COLUMN_ID = 24;

		/// <summary>
		/// REDO_START_LSN column id
		/// </summary>
		public const int REDO_START_LSN_COLUMN_ID = 25;

		/// <summary>
		/// REDO_START_FORK_GUID column id
		/// </summary>
		public const int REDO_START_FORK_GUID_COLUMN_ID = 26;

		/// <summary>
		/// REDO_TARGET_LSN column id
		/// </summary>
		public const int REDO_TARGET_LSN_COLUMN_ID = 27;

		/// <summary>
		/// REDO_TARGET_FORK_GUID column id
		/// </summary>
		public const int REDO_TARGET_FORK_GUID_COLUMN_ID = 28;

		/// <summary>
		/// BACKUP_LSN column id
		/// </summary>
		public const int BACKUP_LSN_COLUMN_ID = 29;
	}
}
