/*
 * Constants identifying the [sys].[sysdbfrag] system table and numbering its six columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysdbfragTraits
    {
        public const string FULL_NAME = "[sys].[sysdbfrag]";
        /// <summary>
        /// Decimal 18; positive like every type "S" entry in this set.
        /// </summary>
        public const int ID = +0000000018;

        public const string SCHEMA = "sys";
        public const string NAME = "sysdbfrag";
        public const string TYPE = "S";
        /// <summary>
        /// All four flags are true, the pattern shared by each type "S" class here.
        /// </summary>
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        public const int DBID_COLUMN_ID = 1;
        public const int FRAGID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int BRICKID_COLUMN_ID = 4;
        public const int PRUID_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
    }
}
