/*
 * Holds constant metadata for one "S"-typed catalog object: its bracketed name, ID 0x2C (decimal
 * 44), all four flags true, and eight column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysnsobjsTraits
    {
        public const string FULL_NAME = "[sys].[sysnsobjs]";
        public const int ID = 0x2C;
        public const string SCHEMA = "sys";
        public const string NAME = "sysnsobjs";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// CLASS takes ordinal 1, so ID_COLUMN_ID is 2.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int NSID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int INTPROP_COLUMN_ID = 6;
        /// <summary>
        /// CREATED and MODIFIED close the 1-based run at 7 and 8.
        /// </summary>
        public const int CREATED_COLUMN_ID = 7;
        public const int MODIFIED_COLUMN_ID = 8;
    }
}
