/*
 * Holds fixed metadata for the sysobjvalues object in the sys schema: its quoted full name,
 * numeric ID, schema, name, type code "S", four flags that are all true, and ordinals 1 to 6 for
 * its columns.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSysobjvaluesTraits {
        public const string FULL_NAME = @"[sys].[sysobjvalues]";
        public const int ID = 60;
        public const string SCHEMA = @"sys";
        public const string NAME = @"sysobjvalues";
        public const string TYPE = @"S";
        /// <summary>
        /// For this "S" entry, all four flags are true, while the "V" entries in this namespace
        /// have all four false.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int VALCLASS_COLUMN_ID = 1;
        public const int OBJID_COLUMN_ID = 2;
        public const int SUBOBJID_COLUMN_ID = 3;
        public const int VALNUM_COLUMN_ID = 4;
        public const int VALUE_COLUMN_ID = 5;
        public const int IMAGEVAL_COLUMN_ID = 6;
    }
}
