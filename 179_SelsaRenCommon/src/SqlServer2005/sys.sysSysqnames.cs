/*
 * Records sysqnames in the sys schema as an "S" object whose four flags are all true, with its
 * quoted name, ID, and ordinals for four columns.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSysqnamesTraits {
        public const string FULL_NAME = @"[sys].[sysqnames]";
        public const int ID = 90;
        public const string SCHEMA = @"sys";
        public const string NAME = @"sysqnames";
        public const string TYPE = @"S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinals 1 to 4 are qid, hash, nid and name, in that order.
        /// </summary>
        public const int QID_COLUMN_ID = 1;
        public const int HASH_COLUMN_ID = 2;
        public const int NID_COLUMN_ID = 3;
        public const int NAME_COLUMN_ID = 4;
    }
}
