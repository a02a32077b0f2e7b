/*
 * Constants for [sys].[database_scoped_credentials]: its bracketed and split name, identifier
 * -572, type code V, false flags, and eight column ordinals. These ordinals equal those in
 * SysDatabaseCredentialsTraits, which differs only in its name constants and identifier -569.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDatabaseScopedCredentialsTraits
    {
        public const string FULL_NAME = "[sys].[database_scoped_credentials]";
        public const int ID = -572;
        public const string SCHEMA = "sys";
        public const string NAME = "database_scoped_credentials";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals run from NAME at 1 to TARGET_ID at 8 without gaps. Compared with
        /// SysCredentialsTraits, PRINCIPAL_ID at 2 pushes later columns down by one, so CREATE_DATE
        /// is 5 here but 4 there.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int PRINCIPAL_ID_COLUMN_ID = 2;
        public const int CREDENTIAL_ID_COLUMN_ID = 3;
        public const int CREDENTIAL_IDENTITY_COLUMN_ID = 4;
        public const int CREATE_DATE_COLUMN_ID = 5;
        public const int MODIFY_DATE_COLUMN_ID = 6;
        public const int TARGET_TYPE_COLUMN_ID = 7;
        public const int TARGET_ID_COLUMN_ID = 8;
    }
}
