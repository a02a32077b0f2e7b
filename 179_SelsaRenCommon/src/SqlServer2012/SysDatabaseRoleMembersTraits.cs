/*
 * Holds constants for sys.database_role_members: its names, a fixed ID, view type "V" with all
 * flags false, and ordinals 1 and 2 for its two principal-id columns.
 */
namespace SelsaRen.Common.SqlServer2012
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
