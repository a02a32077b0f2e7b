/*
 * Holds constants for [sys].[sysdbfrag]: identity with ID 18, four flags all true, and column
 * positions 1 to 6.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysdbfragTraits
    {
        public const string FULL_NAME = "[sys].[sysdbfrag]";
        public const int ID = 18;
        public const string SCHEMA = "sys";
        public const string NAME = "sysdbfrag";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// DBID (1), FRAGID (2) and NAME (3) are positions; NAME_COLUMN_ID has nothing to do with
        /// the NAME string "sysdbfrag".
        /// </summary>
        public const int DBID_COLUMN_ID = 1;
        public const int FRAGID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int BRICKID_COLUMN_ID = 4;
        public const int PRUID_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
    }
}
