/*
 * Holds compile-time constants for the view [sys].[user_token]: its quoted full name, schema,
 * name, type code, object id, kind flags, and the 1-based ordinals of its five columns, from
 * principal id through usage.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysUserTokenTraits
    {
        public const string FULL_NAME = "[sys].[user_token]";
        public const int ID = -651866945;
        public const string SCHEMA = "sys";
        public const string NAME = "user_token";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
        public const int PRINCIPAL_ID_COLUMN_ID = 1;
        public const int SID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int TYPE_COLUMN_ID = 4;
        public const int USAGE_COLUMN_ID = 5;
    }
}
