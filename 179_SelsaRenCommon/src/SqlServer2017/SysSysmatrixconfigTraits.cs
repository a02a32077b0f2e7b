/*
 * Holds compile-time constants for the [sys].[sysmatrixconfig] object: its full name, object ID
 * 61, schema and name, type code "S" with all four flags true, and the 1-based ordinals of its
 * four PARAM columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysmatrixconfigTraits
    {
        public const string FULL_NAME = "[sys].[sysmatrixconfig]";
        public const int ID = 61;
        public const string SCHEMA = "sys";
        public const string NAME = "sysmatrixconfig";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int PARAM_ID_COLUMN_ID = 1;
        public const int PARAM_TYPE_COLUMN_ID = 2;
        public const int PARAM_INT_VALUE_COLUMN_ID = 3;
        public const int PARAM_STR_VALUE_COLUMN_ID = 4;
    }
}
