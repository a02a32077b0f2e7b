/*
 * Gives the syssegments view in the sys schema as constants: its quoted name, ID, type "V", four
 * flags that are all false, and three column ordinals.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSyssegmentsTraits {
        public const string FULL_NAME = @"[sys].[syssegments]";
        public const int ID = -144;
        public const string SCHEMA = @"sys";
        public const string NAME = @"syssegments";
        public const string TYPE = @"V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals 1 to 3 are segment, name and status.
        /// </summary>
        public const int SEGMENT_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
    }
}
