/*
 * Holds sysserefs in the sys schema as an "S" object whose four flags are all true, with its
 * quoted name, ID, and three column ordinals.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSysserefsTraits {
        public const string FULL_NAME = @"[sys].[sysserefs]";
        public const int ID = 26;
        public const string SCHEMA = @"sys";
        public const string NAME = @"sysserefs";
        public const string TYPE = @"S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinals 1 to 3 are class, depid and indepid.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int DEPID_COLUMN_ID = 2;
        public const int INDEPID_COLUMN_ID = 3;
    }
}
