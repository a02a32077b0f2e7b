/*
 * Holds constants for the view [sys].[dm_db_xtp_checkpoint_files]: identity strings, ID, type code
 * V, four flags and positions 1 to 20 for its result columns. Several values come as a code column
 * followed directly by its description column, as with FILE_TYPE at 5 and FILE_TYPE_DESC at 6.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDmDbXtpCheckpointFilesTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_xtp_checkpoint_files]";
		public const int ID = -495395802;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_xtp_checkpoint_files";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CONTAINER_ID_COLUMN_ID = 1;
		public const int CONTAINER_GUID_COLUMN_ID = 2;
		public const int CHECKPOINT_FILE_ID_COLUMN_ID = 3;
		public const int RELATIVE_FILE_PATH_COLUMN_ID = 4;
		public const int FILE_TYPE_COLUMN_ID = 5;
		public const int FILE_TYPE_DESC_COLUMN_ID = 6;
		public const int INTERNAL_STORAGE_SLOT_COLUMN_ID = 7;
		public const int CHECKPOINT_PAIR_FILE_ID_COLUMN_ID = 8;
		public const int FILE_SIZE_IN_BYTES_COLUMN_ID = 9;
		public const int FILE_SIZE_USED_IN_BYTES_COLUMN_ID = 10;
		public const int LOGICAL_ROW_COUNT_COLUMN_ID = 11;
		/// <summary>
		/// STATE at 12 and STATE_DESC at 13 follow the same code-then-description pattern, as do
		/// ENCRYPTION_STATUS and its description at 19 and 20.
		/// </summary>
		public const int STATE_COLUMN_ID = 12;
		public const int STATE_DESC_COLUMN_ID = 13;
		public const int LOWER_BOUND_TSN_COLUMN_ID = 14;
		public const int UPPER_BOUND_TSN_COLUMN_ID = 15;
		public const int BEGIN_CHECKPOINT_ID_COLUMN_ID = 16;
		public const int END_CHECKPOINT_ID_COLUMN_ID = 17;
		public const int LAST_UPDATED_CHECKPOINT_ID_COLUMN_ID = 18;
		public const int ENCRYPTION_STATUS_COLUMN_ID = 19;
		public const int ENCRYPTION_STATUS_DESC_COLUMN_ID = 20;
	}
}
