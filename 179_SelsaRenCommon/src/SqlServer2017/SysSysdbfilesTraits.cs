/*
 * Holds constants for [sys].[sysdbfiles]: identity, four flags all true, and the positions of its
 * four columns.
 */
namespace SelsaRen.Common.SqlServer2017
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
        /// DBFRAGID is 1 here, while SysSysclonesTraits has a constant of the same name at 8.
        /// </summary>
        public const int DBFRAGID_COLUMN_ID = 1;
        public const int FILEID_COLUMN_ID = 2;
        public const int FILEGUID_COLUMN_ID = 3;
        public const int PNAME_COLUMN_ID = 4;
    }
}
