/*
 * Defines constant metadata for one "S"-typed catalog object: its bracketed name, ID 0x1B (decimal
 * 27), all four flags true, and ten column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysownersTraits
    {
        /// <summary>
        /// Kept equal to SCHEMA and NAME, each bracketed and joined by a dot.
        /// </summary>
        public const string FULL_NAME = "[sys].[sysowners]";
        public const int ID = 0x1B;
        public const string SCHEMA = "sys";
        public const string NAME = "sysowners";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinals are 1-based and contiguous up to DEFLANGUAGE at 10.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int SID_COLUMN_ID = 4;
        public const int PASSWORD_COLUMN_ID = 5;
        public const int DFLTSCH_COLUMN_ID = 6;
        public const int STATUS_COLUMN_ID = 7;
        public const int CREATED_COLUMN_ID = 8;
        public const int MODIFIED_COLUMN_ID = 9;
        public const int DEFLANGUAGE_COLUMN_ID = 10;
    }
}
