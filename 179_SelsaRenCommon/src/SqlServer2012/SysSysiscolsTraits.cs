/*
 * Defines constant metadata for one "S"-typed catalog object, including its name parts, ID, flags
 * and eight column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysiscolsTraits
    {
        public const string FULL_NAME = "[sys].[sysiscols]";
        /// <summary>
        /// 0x37 is decimal 55.
        /// </summary>
        public const int ID = 0x37;
        public const string SCHEMA = "sys";
        public const string NAME = "sysiscols";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Numbering starts at 1 here.
        /// </summary>
        public const int IDMAJOR_COLUMN_ID = 1;
        public const int IDMINOR_COLUMN_ID = 2;
        public const int SUBID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int INTPROP_COLUMN_ID = 5;
        /// <summary>
        /// The three TINYPROP ordinals are consecutive, 6 to 8, and end the 1-based sequence.
        /// </summary>
        public const int TINYPROP1_COLUMN_ID = 6;
        public const int TINYPROP2_COLUMN_ID = 7;
        public const int TINYPROP3_COLUMN_ID = 8;
    }
}
