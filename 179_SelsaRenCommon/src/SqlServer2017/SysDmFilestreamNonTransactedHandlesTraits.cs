/*
 * Compile-time constants for the view [sys].[dm_filestream_non_transacted_handles]. FULL_NAME
 * repeats SCHEMA and NAME with brackets, TYPE is the view code "V", and the four boolean flags are
 * all false. The remaining 32 constants give 1-based column ordinals in declaration order, from
 * DATABASE_ID at 1 to CREATE_DISPOSITION at 32.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFilestreamNonTransactedHandlesTraits
    {
        public const string FULL_NAME = "[sys].[dm_filestream_non_transacted_handles]";

        public const int ID = -708092877;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_filestream_non_transacted_handles";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 DATABASE_ID_COLUMN_ID = 1;

        public const Int32 OBJECT_ID_COLUMN_ID = 2;

        public const Int32 HANDLE_ID_COLUMN_ID = 3;

        /// <summary>
        /// Each coded column is followed by its _DESC text column at the next ordinal:
        /// FILE_OBJECT_TYPE at 4 and 5, STATE at 9 and 10, CURRENT_WORKITEM_TYPE at 11 and 12.
        /// </summary>
        public const Int32 FILE_OBJECT_TYPE_COLUMN_ID = 4;

        public const Int32 FILE_OBJECT_TYPE_DESC_COLUMN_ID = 5;

        public const Int32 CORRELATION_PROCESS_ID_COLUMN_ID = 6;

        public const Int32 CORRELATION_THREAD_ID_COLUMN_ID = 7;

        public const Int32 FILE_CONTEXT_COLUMN_ID = 8;

        public const Int32 STATE_COLUMN_ID = 9;

        public const Int32 STATE_DESC_COLUMN_ID = 10;

        public const Int32 CURRENT_WORKITEM_TYPE_COLUMN_ID = 11;

        public const Int32 CURRENT_WORKITEM_TYPE_DESC_COLUMN_ID = 12;

        public const Int32 FCB_ID_COLUMN_ID = 13;

        public const Int32 ITEM_ID_COLUMN_ID = 14;

        public const Int32 IS_DIRECTORY_COLUMN_ID = 15;

        /// <summary>
        /// Name columns run from 16 to 20, ITEM_NAME through REMAINING_FILE_NAME.
        /// </summary>
        public const Int32 ITEM_NAME_COLUMN_ID = 16;

        public const Int32 OPENED_FILE_NAME_COLUMN_ID = 17;

        public const Int32 DATABASE_DIRECTORY_NAME_COLUMN_ID = 18;

        public const Int32 TABLE_DIRECTORY_NAME_COLUMN_ID = 19;

        public const Int32 REMAINING_FILE_NAME_COLUMN_ID = 20;

        public const Int32 OPEN_TIME_COLUMN_ID = 21;

        public const Int32 FLAGS_COLUMN_ID = 22;

        /// <summary>
        /// Login identity occupies ordinals 23 to 25: id, name and SID.
        /// </summary>
        public const Int32 LOGIN_ID_COLUMN_ID = 23;

        public const Int32 LOGIN_NAME_COLUMN_ID = 24;

        public const Int32 LOGIN_SID_COLUMN_ID = 25;

        /// <summary>
        /// Access and share columns come as two groups of three: READ, WRITE, DELETE at 26 to 28
        /// and SHARE_READ, SHARE_WRITE, SHARE_DELETE at 29 to 31. Each share ordinal is its access
        /// ordinal plus 3.
        /// </summary>
        public const Int32 READ_ACCESS_COLUMN_ID = 26;

        public const Int32 WRITE_ACCESS_COLUMN_ID = 27;

        public const Int32 DELETE_ACCESS_COLUMN_ID = 28;

        public const Int32 SHARE_READ_COLUMN_ID = 29;

        public const Int32 SHARE_WRITE_COLUMN_ID = 30;

        public const Int32 SHARE_DELETE_COLUMN_ID = 31;

        /// <summary>
        /// The highest ordinal, 32, equals the count of column constants.
        /// </summary>
        public const Int32 CREATE_DISPOSITION_COLUMN_ID = 32;
    }
}
