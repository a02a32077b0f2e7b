/*
 * Constants for [sys].[database_role_members]: its bracketed and split name, identifier -428, type
 * code V, false flags, and two column ordinals, with the role principal identifier at 1 and the
 * member principal identifier at 2.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDatabaseRoleMembersTraits
    {
        public const string FULL_NAME = "[sys].[database_role_members]";
        public const int ID = -428;
        public const string SCHEMA = "sys";
        public const string NAME = "database_role_members";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int ROLE_PRINCIPAL_ID_COLUMN_ID = 1;
        public const int MEMBER_PRINCIPAL_ID_COLUMN_ID = 2;
    }
}
