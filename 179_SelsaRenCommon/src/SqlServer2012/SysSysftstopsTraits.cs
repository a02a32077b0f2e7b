/*
 * Holds compile-time metadata for one "S"-typed catalog object: its bracketed name, ID 0x55
 * (decimal 85), four flags all true, and four column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysftstopsTraits
    {
        public const string FULL_NAME = "[sys].[sysftstops]";
        public const int ID = 0x55;
        public const string SCHEMA = "sys";
        public const string NAME = "sysftstops";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinals are 1-based and contiguous, 1 through 4.
        /// </summary>
        public const int STOPLISTID_COLUMN_ID = 1;
        public const int STOPWORD_COLUMN_ID = 2;
        public const int LCID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
    }
}
