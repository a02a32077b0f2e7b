/*
 * Describes one catalog object through public constants: the bracketed two-part name, a numeric
 * ID, the "S" type code with all four flags set true, and twelve column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysfosTraits
    {
        public const string FULL_NAME = "[sys].[sysfos]";
        /// <summary>
        /// 0x59 is decimal 89.
        /// </summary>
        public const int ID = 0x59;
        public const string SCHEMA = "sys";
        public const string NAME = "sysfos";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinals are 1-based and contiguous up to 12, so inserting a column means renumbering
        /// every constant after it.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int TGID_COLUMN_ID = 2;
        public const int LOW_COLUMN_ID = 3;
        public const int HIGH_COLUMN_ID = 4;
        public const int ROWCNT_COLUMN_ID = 5;
        public const int SIZE_COLUMN_ID = 6;
        public const int CSN_COLUMN_ID = 7;
        public const int EPOCH_COLUMN_ID = 8;
        public const int STATUS_COLUMN_ID = 9;
        public const int HISTORY_COLUMN_ID = 10;
        public const int CREATED_COLUMN_ID = 11;
        public const int MODIFIED_COLUMN_ID = 12;
    }
}
