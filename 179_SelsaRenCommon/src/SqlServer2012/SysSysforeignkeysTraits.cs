/*
 * Holds constant metadata for a TYPE "V" object: a negative ID, all four flags false, and column
 * ordinals 1 through 6.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysforeignkeysTraits
    {
        /// <summary>
        /// Built as "[" + SCHEMA + "].[" + NAME + "]", so these three constants must change
        /// together.
        /// </summary>
        public const string FULL_NAME = "[sys].[sysforeignkeys]";
        /// <summary>
        /// The "S" entries write their IDs in hex, but this one is a negative decimal.
        /// </summary>
        public const int ID = -131;
        public const string SCHEMA = "sys";
        public const string NAME = "sysforeignkeys";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int CONSTID_COLUMN_ID = 1;
        public const int FKEYID_COLUMN_ID = 2;
        public const int RKEYID_COLUMN_ID = 3;
        public const int FKEY_COLUMN_ID = 4;
        public const int RKEY_COLUMN_ID = 5;
        public const int KEYNO_COLUMN_ID = 6;
    }
}
