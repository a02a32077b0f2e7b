/*
 * Holds constants for the [sys].[fn_builtin_permissions] function: its full and split names,
 * object ID, object type code "IF", classification flags and the 1-based positions of its six
 * result columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnBuiltinPermissionsTraits
    {
        public const string FULL_NAME = "[sys].[fn_builtin_permissions]";
        public const int ID = -413116802;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_builtin_permissions";
        /// <summary>
        /// TYPE is the object type code and is unrelated to TYPE_COLUMN_ID, which gives the
        /// position of the result column named type.
        /// </summary>
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int CLASS_DESC_COLUMN_ID = 1;
        public const int PERMISSION_NAME_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int COVERING_PERMISSION_NAME_COLUMN_ID = 4;
        public const int PARENT_CLASS_DESC_COLUMN_ID = 5;
        public const int PARENT_COVERING_PERMISSION_NAME_COLUMN_ID =6;
    }
}
