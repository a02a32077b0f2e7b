/*
 * Describes the sys.database_files catalog view with naming constants and the ordinals of its 29
 * columns, consecutive from FILE_ID at 1 to BACKUP_LSN at 29. The list mixes coded and text
 * columns, sizes, flags, GUIDs and columns ending in LSN. Each constant is only a position and
 * says nothing about the type of the value stored there.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDatabaseFilesTraits
	{
		public const string FULL_NAME                = "[sys].[database_files]";
		public const int    ID                       = -448;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "database_files";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		public const int FILE_ID_COLUMN_ID                       = 1;
		public const int FILE_GUID_COLUMN_ID                     = 2;
		public const int TYPE_COLUMN_ID                          = 3;
		public const int TYPE_DESC_COLUMN_ID                     = 4;
		public const int DATA_SPACE_ID_COLUMN_ID                 = 5;
		public const int NAME_COLUMN_ID                          = 6;
		public const int PHYSICAL_NAME_COLUMN_ID                 = 7;
		public const int STATE_COLUMN_ID                         = 8;
		public const int STATE_DESC_COLUMN_ID                    = 9;
		/// <summary>
		/// SIZE, MAX_SIZE and GROWTH at 10 to 12 come before the flags at 13 to 17.
		/// IS_PERCENT_GROWTH at 16 therefore sits four positions after GROWTH, despite the related
		/// name.
		/// </summary>
		public const int SIZE_COLUMN_ID                          = 10;
		public const int MAX_SIZE_COLUMN_ID                      = 11;
		public const int GROWTH_COLUMN_ID                        = 12;
		public const int IS_MEDIA_READ_ONLY_COLUMN_ID            = 13;
		public const int IS_READ_ONLY_COLUMN_ID                  = 14;
		public const int IS_SPARSE_COLUMN_ID                     = 15;
		public const int IS_PERCENT_GROWTH_COLUMN_ID             = 16;
		public const int IS_NAME_RESERVED_COLUMN_ID              = 17;
		/// <summary>
		/// Positions 18 to 29 hold the LSN, GUID and time columns. Each GUID column directly
		/// follows the LSN column with the same prefix, as DIFFERENTIAL_BASE_GUID at 23 follows
		/// DIFFERENTIAL_BASE_LSN at 22.
		/// </summary>
		public const int CREATE_LSN_COLUMN_ID                    = 18;
		public const int DROP_LSN_COLUMN_ID                      = 19;
		public const int READ_ONLY_LSN_COLUMN_ID                 = 20;
		public const int READ_WRITE_LSN_COLUMN_ID                = 21;
		public const int DIFFERENTIAL_BASE_LSN_COLUMN_ID         = 22;
		public const int DIFFERENTIAL_BASE_GUID_COLUMN_ID        = 23;
		public const int DIFFERENTIAL_BASE_TIME_COLUMN_ID        = 24;
		public const int REDO_START_LSN_COLUMN_ID                = 25;
		public const int REDO_START_FORK_GUID_COLUMN_ID          = 26;
		public const int REDO_TARGET_LSN_COLUMN_ID               = 27;
		public const int REDO_TARGET_FORK_GUID_COLUMN_ID         = 28;
		public const int BACKUP_LSN_COLUMN_ID                    = 29;
	}
}
