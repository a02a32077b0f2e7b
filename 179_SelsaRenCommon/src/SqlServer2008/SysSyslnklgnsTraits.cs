/*
 * Constants identifying the [sys].[syslnklgns] system table and numbering its six columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSyslnklgnsTraits
    {
        public const string FULL_NAME = "[sys].[syslnklgns]";
        /// <summary>
        /// Decimal 48, positive as with the other type "S" entries.
        /// </summary>
        public const int ID = +0000000048;

        public const string SCHEMA = "sys";
        public const string NAME = "syslnklgns";
        public const string TYPE = "S";
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals run 1 to 6; SRVID and LGNID lead, and NAME_COLUMN_ID is 3.
        /// </summary>
        public const int SRVID_COLUMN_ID = 1;
        public const int LGNID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int MODATE_COLUMN_ID = 5;
        public const int PWDHASH_COLUMN_ID = 6;
    }
}
