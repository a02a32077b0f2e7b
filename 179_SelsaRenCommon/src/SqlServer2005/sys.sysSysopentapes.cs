/*
 * Holds the quoted name, ID, schema, name, type "V" and false flags for the sysopentapes view.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSysopentapesTraits {
        public const string FULL_NAME = @"[sys].[sysopentapes]";
        public const int ID = -208;
        public const string SCHEMA = @"sys";
        public const string NAME = @"sysopentapes";
        public const string TYPE = @"V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// This view has one column, so its ordinal is 1.
        /// </summary>
        public const int OPENTAPE_COLUMN_ID = 1;
    }
}
