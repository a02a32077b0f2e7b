/*
 * Public constants describe one "S"-typed catalog object: its bracketed name, ID, all four flags
 * true, and six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysmultiobjrefsTraits
    {
        public const string FULL_NAME = "[sys].[sysmultiobjrefs]";
        /// <summary>
        /// 0x4B is decimal 75.
        /// </summary>
        public const int ID = 0x4B;
        public const string SCHEMA = "sys";
        public const string NAME = "sysmultiobjrefs";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int CLASS_COLUMN_ID = 1;
        /// <summary>
        /// DEPID and DEPSUBID take 2 and 3, and INDEPID and INDEPSUBID take 4 and 5, between CLASS
        /// at 1 and STATUS at 6.
        /// </summary>
        public const int DEPID_COLUMN_ID = 2;
        public const int DEPSUBID_COLUMN_ID = 3;
        public const int INDEPID_COLUMN_ID = 4;
        public const int INDEPSUBID_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
    }
}
