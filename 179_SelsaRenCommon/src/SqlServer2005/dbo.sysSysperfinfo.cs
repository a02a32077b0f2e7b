/*
 * Describes the sysperfinfo view in the sys schema as compile-time constants: its bracket-quoted
 * two-part name, numeric ID, schema, bare name, type code "V", four object-kind flags that are all
 * false, and the 1-based ordinals of its five columns.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSysperfinfoTraits {
        public const string FULL_NAME = @"[sys].[sysperfinfo]";
        public const int ID = -209;
        public const string SCHEMA = @"sys";
        public const string NAME = @"sysperfinfo";
        public const string TYPE = @"V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals run from 1 to 5 in the view's column order, with no gaps.
        /// </summary>
        public const int OBJECT_NAME_COLUMN_ID = 1;
        public const int COUNTER_NAME_COLUMN_ID = 2;
        public const int INSTANCE_NAME_COLUMN_ID = 3;
        public const int CNTR_VALUE_COLUMN_ID = 4;
        public const int CNTR_TYPE_COLUMN_ID = 5;
    }
}
