/*
 * Constants for [sys].[sysfiles1], a type "S" object with a positive id, all kind flags true and
 * four columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysfiles1Traits
    {
        public const string FULL_NAME = "[sys].[sysfiles1]";
        public const int ID = 8;
        public const string SCHEMA = "sys";
        public const string NAME = "sysfiles1";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        
        /// <summary>
        /// STATUS leads at 1 here, unlike the sysfiles traits, where it is column 6.
        /// </summary>
        public const int STATUS_COLUMN_ID = 1;
        public const int FILEID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int FILENAME_COLUMN_ID = 4;
    }
}
