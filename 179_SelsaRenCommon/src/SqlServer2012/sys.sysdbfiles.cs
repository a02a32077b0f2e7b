/*
 * Constants for [sys].[sysdbfiles], a type "S" object with all four kind flags true and four
 * columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysdbfilesTraits
    {
        public const string FULL_NAME = "[sys].[sysdbfiles]";
        public const int ID = 20;
        public const string SCHEMA = "sys";
        public const string NAME = "sysdbfiles";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        
        /// <summary>
        /// Column ids run from 1 to 4 in declaration order: DBFRAGID, FILEID, FILEGUID and PNAME.
        /// </summary>
        public const int DBFRAGID_COLUMN_ID = 1;
        public const int FILEID_COLUMN_ID = 2;
        public const int FILEGUID_COLUMN_ID = 3;
        public const int PNAME_COLUMN_ID = 4;
    }
}
