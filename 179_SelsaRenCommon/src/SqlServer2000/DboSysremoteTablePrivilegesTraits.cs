/*
 * Holds constants for [dbo].[SYSREMOTE_TABLE_PRIVILEGES]: its name forms, ID, type code, four kind
 * flags, and ordinals for seven columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysremoteTablePrivilegesTraits
    {
        public const string FULL_NAME = "[dbo].[SYSREMOTE_TABLE_PRIVILEGES]";
        public const int ID = 1858105660;
        public const string SCHEMA = "dbo";
        public const string NAME = "SYSREMOTE_TABLE_PRIVILEGES";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// The first five ordinals match DboSysremoteColumnPrivilegesTraits, but PRIVILEGE_TYPE and
        /// IS_GRANTABLE are 6 and 7 here against 9 and 10 there.
        /// </summary>
        public const int GRANTOR_COLUMN_ID = 1;
        public const int GRANTEE_COLUMN_ID = 2;
        public const int TABLE_CATALOG_COLUMN_ID = 3;
        public const int TABLE_SCHEMA_COLUMN_ID = 4;
        public const int TABLE_NAME_COLUMN_ID = 5;
        public const int PRIVILEGE_TYPE_COLUMN_ID = 6;
        public const int IS_GRANTABLE_COLUMN_ID = 7;
    }
}
