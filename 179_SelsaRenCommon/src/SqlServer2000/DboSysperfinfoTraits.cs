/*
 * Holds compile-time constants that identify the [dbo].[sysperfinfo] object, flag what kind of
 * object it is, and give each of its five columns a numeric ordinal for callers that address
 * columns by number.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysperfinfoTraits
    {
        public const string FULL_NAME = "[dbo].[sysperfinfo]";
        public const int ID = 31;
        public const string SCHEMA = "dbo";
        public const string NAME = "sysperfinfo";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals start at 1 and rise by one with no gaps.
        /// </summary>
        public const int OBJECT_NAME_COLUMN_ID = 1;
        public const int COUNTER_NAME_COLUMN_ID = 2;
        public const int INSTANCE_NAME_COLUMN_ID = 3;
        public const int CNTR_VALUE_COLUMN_ID = 4;
        public const int CNTR_TYPE_COLUMN_ID = 5;
    }
}
