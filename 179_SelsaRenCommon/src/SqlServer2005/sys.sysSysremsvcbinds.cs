/*
 * Holds sysremsvcbinds in the sys schema as an "S" object whose four flags are all true, together
 * with its quoted name, ID and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSysremsvcbindsTraits {
        public const string FULL_NAME = @"[sys].[sysremsvcbinds]";
        public const int ID = 67;
        public const string SCHEMA = @"sys";
        public const string NAME = @"sysremsvcbinds";
        public const string TYPE = @"S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// The ordinals run 1 to 5 in column order; ID_COLUMN_ID is the id column, not the object
        /// ID.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int SCID_COLUMN_ID = 3;
        public const int REMSVC_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
    }
}
