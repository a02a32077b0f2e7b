/*
 * Public constants describe one "S"-typed catalog object: its bracketed name, ID, four flags all
 * true, and six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSyslnklgnsTraits
    {
        public const string FULL_NAME = "[sys].[syslnklgns]";
        /// <summary>
        /// 0x30 is decimal 48.
        /// </summary>
        public const int ID = 0x30;
        public const string SCHEMA = "sys";
        public const string NAME = "syslnklgns";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinals are 1-based and run without gaps to 6.
        /// </summary>
        public const int SRVID_COLUMN_ID = 1;
        public const int LGNID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int MODATE_COLUMN_ID = 5;
        public const int PWDHASH_COLUMN_ID = 6;
    }
}
