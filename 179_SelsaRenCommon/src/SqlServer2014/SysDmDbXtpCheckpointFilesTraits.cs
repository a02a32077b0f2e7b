/*
 * Provides constants for the SQL Server view [sys].[dm_db_xtp_checkpoint_files]: bracketed and
 * split names, the view code "V", four false flags and ordinals 1 to 16 for its columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbXtpCheckpointFilesTraits
    {
        public const String FULL_NAME = "[sys].[dm_db_xtp_checkpoint_files]";
        public const int ID = -495395802;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_xtp_checkpoint_files";
        public const String TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int CONTAINER_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int RELATIVE_FILE_PATH_COLUMN_ID = 3;
        /// <summary>
        /// FILE_TYPE at 4 is followed by its text form, FILE_TYPE_DESC, at 5.
        /// </summary>
        public const int FILE_TYPE_COLUMN_ID = 4;
        public const int FILE_TYPE_DESC_COLUMN_ID = 5;
        public const int PAIR_FILE_ID_COLUMN_ID = 6;
        public const int INTERNAL_STORAGE_SLOT_COLUMN_ID = 7;
        /// <summary>
        /// By their names, byte sizes sit at 8 and 9 and again at TOTAL_BYTES (15), with row counts
        /// between them at 10 and 11.
        /// </summary>
        public const int FILE_SIZE_IN_BYTES_COLUMN_ID = 8;
        public const int FILE_SIZE_USED_IN_BYTES_COLUMN_ID = 9;
        public const int INSERTED_ROW_COUNT_COLUMN_ID = 10;
        public const int DELETED_ROW_COUNT_COLUMN_ID = 11;
        public const int IS_ACTIVE_COLUMN_ID = 12;
        /// <summary>
        /// The lower and upper transaction id bounds are adjacent at 13 and 14.
        /// </summary>
        public const int TRANSACTION_ID_LOWER_BOUND_COLUMN_ID = 13;
        public const int TRANSACTION_ID_UPPER_BOUND_COLUMN_ID = 14;
        public const int TOTAL_BYTES_COLUMN_ID = 15;
        /// <summary>
        /// BUFFERED_DELTA_PAGES at 16 is the highest ordinal in this class.
        /// </summary>
        public const int BUFFERED_DELTA_PAGES_COLUMN_ID = 16;
    }
}
