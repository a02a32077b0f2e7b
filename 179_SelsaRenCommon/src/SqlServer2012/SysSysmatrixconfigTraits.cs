/*
 * Holds constant metadata for one "S"-typed catalog object: its bracketed name, ID 0x3D (decimal
 * 61), all four flags true, and four column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysmatrixconfigTraits
    {
        public const string FULL_NAME = "[sys].[sysmatrixconfig]";
        public const int ID = 0x3D;
        public const string SCHEMA = "sys";
        public const string NAME = "sysmatrixconfig";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// The PARAM_ ordinals run 1 to 4 with no gaps; the INT and STR value columns are 3 and 4.
        /// </summary>
        public const int PARAM_ID_COLUMN_ID = 1;
        public const int PARAM_TYPE_COLUMN_ID = 2;
        public const int PARAM_INT_VALUE_COLUMN_ID = 3;
        public const int PARAM_STR_VALUE_COLUMN_ID = 4;
    }
}
