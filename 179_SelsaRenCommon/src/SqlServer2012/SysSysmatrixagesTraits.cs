/*
 * Public constants describe one "S"-typed catalog object: its bracketed name, ID, all flags true,
 * and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysmatrixagesTraits
    {
        public const string FULL_NAME = "[sys].[sysmatrixages]";
        /// <summary>
        /// 0x10 is decimal 16.
        /// </summary>
        public const int ID = 0x10;
        public const string SCHEMA = "sys";
        public const string NAME = "sysmatrixages";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinals run 1 to 5 with no gaps.
        /// </summary>
        public const int AGE_COLUMN_ID = 1;
        public const int AGE_ROW_NUMBER_COLUMN_ID = 2;
        public const int AGE_ISSUE_TIME_COLUMN_ID = 3;
        public const int AGE_CONTENT_VERSION_COLUMN_ID = 4;
        /// <summary>
        /// AGE_CONTENTS at 5 is last.
        /// </summary>
        public const int AGE_CONTENTS_COLUMN_ID = 5;
    }
}
