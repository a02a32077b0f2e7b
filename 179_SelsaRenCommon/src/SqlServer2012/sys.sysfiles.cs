/*
 * Constants for [sys].[sysfiles]: the bracketed full name, a negative object id, schema, name,
 * type "V" with all kind flags false, and the ids of nine columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysfilesTraits
    {
        public const string FULL_NAME = "[sys].[sysfiles]";
        public const int ID = -143;
        public const string SCHEMA = "sys";
        public const string NAME = "sysfiles";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        
        /// <summary>
        /// FILEID, NAME and FILENAME are 1, 8 and 9 here but 2, 3 and 4 in the sysfiles1 traits, so
        /// take ids from the matching class.
        /// </summary>
        public const int FILEID_COLUMN_ID = 1;
        public const int GROUPID_COLUMN_ID = 2;
        public const int SIZE_COLUMN_ID = 3;
        public const int MAXSIZE_COLUMN_ID = 4;
        public const int GROWTH_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
        public const int PERF_COLUMN_ID = 7;
        public const int NAME_COLUMN_ID = 8;
        public const int FILENAME_COLUMN_ID = 9;
    }
}
