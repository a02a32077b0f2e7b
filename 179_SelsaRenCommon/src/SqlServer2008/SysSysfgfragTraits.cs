/*
 * Constants identifying the [sys].[sysfgfrag] system table and numbering its five columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysfgfragTraits
    {
        public const string FULL_NAME = "[sys].[sysfgfrag]";
        /// <summary>
        /// Decimal 19, one above sysdbfrag at 18.
        /// </summary>
        public const int ID = +0000000019;

        public const string SCHEMA = "sys";
        public const string NAME = "sysfgfrag";
        public const string TYPE = "S";
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals run 1 to 5; like every traits class here, they are positions within this one
        /// object only.
        /// </summary>
        public const int FGID_COLUMN_ID = 1;
        public const int FGFRAGID_COLUMN_ID = 2;
        public const int DBFRAGID_COLUMN_ID = 3;
        public const int PHFGID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
    }
}
