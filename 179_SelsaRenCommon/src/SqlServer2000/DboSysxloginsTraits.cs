/*
 * Constants for [dbo].[sysxlogins]: full bracketed name, ID, schema and name, type code "S" with
 * four true flags, and ordinals for nine columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysxloginsTraits
    {
        public const string FULL_NAME = "[dbo].[sysxlogins]";
        public const int ID = 33;
        public const string SCHEMA = "dbo";
        public const string NAME = "sysxlogins";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals run 1 through 9; SRVID_COLUMN_ID is 1 here as in DboSysserversTraits, while
        /// DBID_COLUMN_ID is 8 as in DboSysprocessesTraits.
        /// </summary>
        public const int SRVID_COLUMN_ID = 1;
        public const int SID_COLUMN_ID = 2;
        public const int XSTATUS_COLUMN_ID = 3;
        public const int XDATE1_COLUMN_ID = 4;
        public const int XDATE2_COLUMN_ID = 5;
        public const int NAME_COLUMN_ID = 6;
        public const int PASSWORD_COLUMN_ID = 7;
        public const int DBID_COLUMN_ID = 8;
        public const int LANGUAGE_COLUMN_ID = 9;
    }
}
