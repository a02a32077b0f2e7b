/*
 * Holds compile-time metadata for one TYPE "V" catalog object: its bracketed name, ID -207, every
 * flag false, and six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysoledbusersTraits
    {
        /// <summary>
        /// Must remain "[" + SCHEMA + "].[" + NAME + "]".
        /// </summary>
        public const string FULL_NAME = "[sys].[sysoledbusers]";
        public const int ID = -207;
        public const string SCHEMA = "sys";
        public const string NAME = "sysoledbusers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The three RMT ordinals take 1 to 3, then LOGINSID, STATUS and CHANGEDATE take 4 to 6.
        /// </summary>
        public const int RMTSRVID_COLUMN_ID = 1;
        public const int RMTLOGINAME_COLUMN_ID = 2;
        public const int RMTPASSWORD_COLUMN_ID = 3;
        public const int LOGINSID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int CHANGEDATE_COLUMN_ID = 6;
    }
}
