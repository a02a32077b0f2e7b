/*
 * Describes sys.dm_db_xtp_checkpoint_files with constants: the view's identity values, four false
 * classification flags, and twenty column ordinals that cover file location, type, size, state,
 * checkpoint bounds and encryption status.
 */
namespace SelsaRen.Common.SqlServer2017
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
        /// <summary>
        /// The container id and guid come first (1, 2), before the file's own id at 3 and its
        /// relative path at 4.
        /// </summary>
        public const int CONTAINER_ID_COLUMN_ID = 1;
        public const int CONTAINER_GUID_COLUMN_ID = 2;
        public const int CHECKPOINT_FILE_ID_COLUMN_ID = 3;
        public const int RELATIVE_FILE_PATH_COLUMN_ID = 4;
        /// <summary>
        /// Each coded column is directly followed by its _DESC text column: FILE_TYPE at 5 and 6,
        /// STATE at 12 and 13, ENCRYPTION_STATUS at 19 and 20.
        /// </summary>
        public const int FILE_TYPE_COLUMN_ID = 5;
        public const int FILE_TYPE_DESC_COLUMN_ID = 6;
        public const int INTERNAL_STORAGE_SLOT_COLUMN_ID = 7;
        public const int CHECKPOINT_PAIR_FILE_ID_COLUMN_ID = 8;
        /// <summary>
        /// The allocated size and the used size sit next to each other at 9 and 10, followed by the
        /// logical row count at 11.
        /// </summary>
        public const int FILE_SIZE_IN_BYTES_COLUMN_ID = 9;
        public const int FILE_SIZE_USED_IN_BYTES_COLUMN_ID = 10;
        public const int LOGICAL_ROW_COUNT_COLUMN_ID = 11;
        public const int STATE_COLUMN_ID = 12;
        public const int STATE_DESC_COLUMN_ID = 13;
        /// <summary>
        /// The lower and upper TSN bounds (14, 15) come before the three checkpoint id columns (16
        /// to 18).
        /// </summary>
        public const int LOWER_BOUND_TSN_COLUMN_ID = 14;
        public const int UPPER_BOUND_TSN_COLUMN_ID = 15;
        public const int BEGIN_CHECKPOINT_ID_COLUMN_ID = 16;
        public const int END_CHECKPOINT_ID_COLUMN_ID = 17;
        public const int LAST_UPDATED_CHECKPOINT_ID_COLUMN_ID = 18;
        public const int ENCRYPTION_STATUS_COLUMN_ID = 19;
        public const int ENCRYPTION_STATUS_DESC_COLUMN_ID = 20;
    }
}
