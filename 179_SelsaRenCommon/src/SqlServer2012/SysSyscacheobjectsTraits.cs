/*
 * Constants for the [sys].[syscacheobjects] view, typed V with a negative object ID and false kind
 * flags, giving ordinals 1 to 21 for its columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSyscacheobjectsTraits
    {
        public const string FULL_NAME = "[sys].[syscacheobjects]";
        public const int ID = -193;
        public const string SCHEMA = "sys";
        public const string NAME = "syscacheobjects";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int BUCKETID_COLUMN_ID = 1;
        public const int CACHEOBJTYPE_COLUMN_ID = 2;
        public const int OBJTYPE_COLUMN_ID = 3;
        public const int OBJID_COLUMN_ID = 4;
        public const int DBID_COLUMN_ID = 5;
        /// <summary>
        /// DBID at 5 and DBIDEXEC at 6 are separate columns, as are REFCOUNTS at 8 and USECOUNTS at
        /// 9, so similar names here do not share an ordinal.
        /// </summary>
        public const int DBIDEXEC_COLUMN_ID = 6;
        public const int UID_COLUMN_ID = 7;
        public const int REFCOUNTS_COLUMN_ID = 8;
        public const int USECOUNTS_COLUMN_ID = 9;
        public const int PAGESUSED_COLUMN_ID = 10;
        public const int SETOPTS_COLUMN_ID = 11;
        public const int LANGID_COLUMN_ID = 12;
        public const int DATEFORMAT_COLUMN_ID = 13;
        public const int STATUS_COLUMN_ID = 14;
        public const int LASTTIME_COLUMN_ID = 15;
        public const int MAXEXECTIME_COLUMN_ID = 16;
        public const int AVGEXECTIME_COLUMN_ID = 17;
        public const int LASTREADS_COLUMN_ID = 18;
        public const int LASTWRITES_COLUMN_ID = 19;
        /// <summary>
        /// SQLBYTES at 20 comes immediately before SQL at 21, the last ordinal and therefore equal
        /// to the column count.
        /// </summary>
        public const int SQLBYTES_COLUMN_ID = 20;
        public const int SQL_COLUMN_ID = 21;
    }
}
