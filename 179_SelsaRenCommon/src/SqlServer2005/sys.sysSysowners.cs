/*
 * Records sysowners in the sys schema as an "S" object whose four flags are all true, with its
 * quoted name, ID and the ordinals of its nine columns.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSysownersTraits {
        public const string FULL_NAME = @"[sys].[sysowners]";
        /// <summary>
        /// ID is the object's own identifier; ID_COLUMN_ID below is a different value, the ordinal
        /// of a column named id.
        /// </summary>
        public const int ID = 27;
        public const string SCHEMA = @"sys";
        public const string NAME = @"sysowners";
        public const string TYPE = @"S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// The ordinals run from 1 to 9, with no gaps, in the order of the object's columns.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int SID_COLUMN_ID = 4;
        public const int PASSWORD_COLUMN_ID = 5;
        public const int DFLTSCH_COLUMN_ID = 6;
        public const int STATUS_COLUMN_ID = 7;
        public const int CREATED_COLUMN_ID = 8;
        public const int MODIFIED_COLUMN_ID = 9;
    }
}
