/*
 * Describes [sys].[traces] at compile time: its full and split names, ID -855650752, the view type
 * code, four flags that are all false, and 1-based ordinals for eighteen columns from ID through
 * DROPPED_EVENT_COUNT.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTracesTraits
    {
        public const string FULL_NAME = "[sys].[traces]";
        public const Int32 ID = -855650752;
        public const string SCHEMA = "sys";
        public const string NAME = "traces";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// ID_COLUMN_ID is 1, the ordinal of the column named ID. It is unrelated to the object
        /// identifier held in ID above.
        /// </summary>
        public const Int32 ID_COLUMN_ID = 1;
        public const Int32 STATUS_COLUMN_ID = 2;
        public const Int32 PATH_COLUMN_ID = 3;
        public const Int32 MAX_SIZE_COLUMN_ID = 4;
        public const Int32 STOP_TIME_COLUMN_ID = 5;
        public const Int32 MAX_FILES_COLUMN_ID = 6;
        public const Int32 IS_ROWSET_COLUMN_ID = 7;
        public const Int32 IS_ROLLOVER_COLUMN_ID = 8;
        public const Int32 IS_SHUTDOWN_COLUMN_ID = 9;
        public const Int32 IS_DEFAULT_COLUMN_ID = 10;
        /// <summary>
        /// The numbering is contiguous, so inserting a constant in the middle of the list would
        /// mean renumbering every later one, such as BUFFER_SIZE at 12 and everything after it up
        /// to 18.
        /// </summary>
        public const Int32 BUFFER_COUNT_COLUMN_ID = 11;
        public const Int32 BUFFER_SIZE_COLUMN_ID = 12;
        public const Int32 FILE_POSITION_COLUMN_ID = 13;
        public const Int32 READER_SPID_COLUMN_ID = 14;
        public const Int32 START_TIME_COLUMN_ID = 15;
        public const Int32 LAST_EVENT_TIME_COLUMN_ID = 16;
        public const Int32 EVENT_COUNT_COLUMN_ID = 17;
        public const Int32 DROPPED_EVENT_COUNT_COLUMN_ID = 18;
    }
}
