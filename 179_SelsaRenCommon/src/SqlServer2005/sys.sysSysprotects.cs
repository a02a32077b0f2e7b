/*
 * Holds the quoted name, ID, schema, name, type "V", false flags and six column ordinals for the
 * sysprotects view.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSysprotectsTraits {
        public const string FULL_NAME = @"[sys].[sysprotects]";
        public const int ID = -137;
        public const string SCHEMA = @"sys";
        public const string NAME = @"sysprotects";
        public const string TYPE = @"V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// ID_COLUMN_ID is the ordinal of the id column, not the object's ID; uid and action follow
        /// at 2 and 3.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int UID_COLUMN_ID = 2;
        public const int ACTION_COLUMN_ID = 3;
        public const int PROTECTTYPE_COLUMN_ID = 4;
        /// <summary>
        /// COLUMNS_COLUMN_ID is the ordinal of a column that is itself named columns.
        /// </summary>
        public const int COLUMNS_COLUMN_ID = 5;
        public const int GRANTOR_COLUMN_ID = 6;
    }
}
