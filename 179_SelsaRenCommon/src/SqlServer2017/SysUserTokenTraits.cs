/*
 * Supplies constants for the SQL Server catalog view sys.user_token: its quoted full name, schema
 * and view name, identifier -651866945, type code V, four flags all false, and ordinals 1 to 5 for
 * its five columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-user-token-transact-sql?view=sql-server-ver16
    /// 
    /// Returns a row for each security identifier that the connection is aware of.
    /// </summary>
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
        /// <summary>
        /// PRINCIPAL_ID leads at 1 here, while SysTypesTraits puts a column of that name at 5 and
        /// SysTablesTraits at 3.
        /// </summary>
        public const int PRINCIPAL_ID_COLUMN_ID = 1;
        public const int SID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int TYPE_COLUMN_ID = 4;
        public const int USAGE_COLUMN_ID = 5;
    }
}
