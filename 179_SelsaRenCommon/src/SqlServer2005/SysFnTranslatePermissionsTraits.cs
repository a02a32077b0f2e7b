/*
 * Holds compile-time constants for sys.fn_translate_permissions: its name parts, id, "IF" type
 * code, four false flags and ordinals 1 and 2 for its permission name and type columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysFnTranslatePermissionsTraits
    {
        public const string FULL_NAME = "[sys].[fn_translate_permissions]";
        public const int ID = -795025293;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_translate_permissions";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int PERMISSION_NAME_COLUMN_ID = 1;
        public const int TYPE_COLUMN_ID = 2;
    }
}
