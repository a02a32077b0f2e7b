/*
 * Constants describing [sys].[sysdatabases]: the bracketed full name, a negative object id, schema
 * and name, type "V" with every kind flag false, and ids for twelve columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysdatabasesTraits
    {
        public const string FULL_NAME = "[sys].[sysdatabases]";
        public const int ID = -202;
        public const string SCHEMA = "sys";
        public const string NAME = "sysdatabases";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// Ids belong to each class: DBID is 2 here, 1 in the sysdbfrag traits and 14 in the
        /// syscursorcolumns traits.
        /// </summary>
        public const int DBID_COLUMN_ID = 2;
        public const int SID_COLUMN_ID = 3;
        public const int MODE_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int STATUS2_COLUMN_ID = 6;
        public const int CRDATE_COLUMN_ID = 7;
        public const int RESERVED_COLUMN_ID = 8;
        public const int CATEGORY_COLUMN_ID = 9;
        public const int CMPTLEVEL_COLUMN_ID = 10;
        public const int FILENAME_COLUMN_ID = 11;
        /// <summary>
        /// VERSION, at 12, is the last column.
        /// </summary>
        public const int VERSION_COLUMN_ID = 12;
    }
}
