/*
 * Gives sysoledbusers in the sys schema as constants: its full bracketed name, ID, schema, name
 * and view type "V", four flags all false, and six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSysoledbusersTraits {
        /// <summary>
        /// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot, so
        /// the three strings must be edited together.
        /// </summary>
        public const string FULL_NAME = @"[sys].[sysoledbusers]";
        public const int ID = -207;
        public const string SCHEMA = @"sys";
        public const string NAME = @"sysoledbusers";
        public const string TYPE = @"V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The six ordinals run from 1 to 6 in column order.
        /// </summary>
        public const int RMTSRVID_COLUMN_ID = 1;
        public const int RMTLOGINAME_COLUMN_ID = 2;
        public const int RMTPASSWORD_COLUMN_ID = 3;
        public const int LOGINSID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int CHANGEDATE_COLUMN_ID = 6;
    }
}
