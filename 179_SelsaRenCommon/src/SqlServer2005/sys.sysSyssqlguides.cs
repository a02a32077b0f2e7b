/*
 * Describes syssqlguides in the sys schema as an "S" object whose four flags are all true, with
 * its quoted full name, ID, schema, name, and the ordinals of its eight columns.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSyssqlguidesTraits {
        public const string FULL_NAME = @"[sys].[syssqlguides]";
        public const int ID = 96;
        public const string SCHEMA = @"sys";
        public const string NAME = @"syssqlguides";
        public const string TYPE = @"S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinal 1 is the id column, not the ID constant; scopetype and scopeid follow name at 3
        /// and 4.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int SCOPETYPE_COLUMN_ID = 3;
        public const int SCOPEID_COLUMN_ID = 4;
        public const int HASH_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
        /// <summary>
        /// CREATED and MODIFIED come last, at 7 and 8.
        /// </summary>
        public const int CREATED_COLUMN_ID = 7;
        public const int MODIFIED_COLUMN_ID = 8;
    }
}
