/*
 * Constants for [sys].[sysextendedrecoveryforks], a type "S" object with all four kind flags true
 * and three columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysextendedrecoveryforksTraits
    {
        public const string FULL_NAME = "[sys].[sysextendedrecoveryforks]";
        public const int ID = 81;
        public const string SCHEMA = "sys";
        public const string NAME = "sysextendedrecoveryforks";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        
        /// <summary>
        /// Ids run DBID 1, FORKID 2 and FORKLSN 3, in declaration order with no gaps.
        /// </summary>
        public const int DBID_COLUMN_ID = 1;
        public const int FORKID_COLUMN_ID = 2;
        public const int FORKLSN_COLUMN_ID = 3;
    }
}
