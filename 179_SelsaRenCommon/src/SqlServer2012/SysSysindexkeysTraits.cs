/*
 * Holds constant metadata for a TYPE "V" object: a negative ID, all four flags false, and four
 * column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysindexkeysTraits
    {
        /// <summary>
        /// Must match "[" + SCHEMA + "].[" + NAME + "]".
        /// </summary>
        public const string FULL_NAME = "[sys].[sysindexkeys]";
        public const int ID = -135;
        public const string SCHEMA = "sys";
        public const string NAME = "sysindexkeys";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals 1 to 4, contiguous.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int INDID_COLUMN_ID = 2;
        public const int COLID_COLUMN_ID = 3;
        public const int KEYNO_COLUMN_ID = 4;
    }
}
