/*
 * Holds compile-time metadata for one TYPE "V" catalog object: its bracketed name, ID -206, every
 * flag false, and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysmessagesTraits
    {
        /// <summary>
        /// Stays equal to SCHEMA and NAME, each bracketed and joined by a dot.
        /// </summary>
        public const string FULL_NAME = "[sys].[sysmessages]";
        public const int ID = -206;
        public const string SCHEMA = "sys";
        public const string NAME = "sysmessages";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals run 1 to 5.
        /// </summary>
        public const int ERROR_COLUMN_ID = 1;
        public const int SEVERITY_COLUMN_ID = 2;
        public const int DLEVEL_COLUMN_ID = 3;
        public const int DESCRIPTION_COLUMN_ID = 4;
        public const int MSGLANGID_COLUMN_ID = 5;
    }
}
