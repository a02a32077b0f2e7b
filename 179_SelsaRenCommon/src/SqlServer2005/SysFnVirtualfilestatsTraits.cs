/*
 * Holds compile-time constants for sys.fn_virtualfilestats: its name parts, id, "TF" type code,
 * four false flags and one-based ordinals for its 12 result columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysFnVirtualfilestatsTraits
    {
        public const string FULL_NAME = "[sys].[fn_virtualfilestats]";
        public const int ID = -337551382;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_virtualfilestats";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DBID_COLUMN_ID = 1;
        public const int FILEID_COLUMN_ID = 2;
        public const int TIMESTAMP_COLUMN_ID = 3;
        /// <summary>
        /// Read counters take ordinals 4 to 6 and write counters 7 to 9, each in the order of
        /// count, bytes and stall time. A write ordinal is therefore its read counterpart plus
        /// three; for example, bytes read is 5 and bytes written is 8.
        /// </summary>
        public const int NUMBERREADS_COLUMN_ID = 4;
        public const int BYTESREAD_COLUMN_ID = 5;
        public const int IOSTALLREADMS_COLUMN_ID = 6;
        public const int NUMBERWRITES_COLUMN_ID = 7;
        public const int BYTESWRITTEN_COLUMN_ID = 8;
        public const int IOSTALLWRITEMS_COLUMN_ID = 9;
        public const int IOSTALLMS_COLUMN_ID = 10;
        public const int BYTESONDISK_COLUMN_ID = 11;
        public const int FILEHANDLE_COLUMN_ID = 12;
    }
}
