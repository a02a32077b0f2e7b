/*
 * Records sysprivs in the sys schema as an "S" object whose four flags are all true, together with
 * its quoted name, ID and the ordinals 1 to 7 of its columns.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSysprivsTraits {
        public const string FULL_NAME = @"[sys].[sysprivs]";
        public const int ID = 29;
        public const string SCHEMA = @"sys";
        public const string NAME = @"sysprivs";
        public const string TYPE = @"S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int CLASS_COLUMN_ID = 1;
        /// <summary>
        /// ID_COLUMN_ID is the ordinal of the id column and is unrelated to the ID constant above.
        /// </summary>
        public const int ID_COLUMN_ID = 2;
        public const int SUBID_COLUMN_ID = 3;
        public const int GRANTEE_COLUMN_ID = 4;
        public const int GRANTOR_COLUMN_ID = 5;
        /// <summary>
        /// TYPE_COLUMN_ID is the ordinal of a column named type, while TYPE holds this object's own
        /// type code.
        /// </summary>
        public const int TYPE_COLUMN_ID = 6;
        public const int STATE_COLUMN_ID = 7;
    }
}
