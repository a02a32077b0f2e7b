/*
 * Describes [dbo].[SYSREMOTE_COLUMN_PRIVILEGES] with constants: full bracketed name, ID, schema
 * and name, type code "S", four kind flags, and ordinals for ten columns numbered 1 to 10.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysremoteColumnPrivilegesTraits
    {
        public const string FULL_NAME = "[dbo].[SYSREMOTE_COLUMN_PRIVILEGES]";
        public const int ID = 1874105717;
        public const string SCHEMA = "dbo";
        public const string NAME = "SYSREMOTE_COLUMN_PRIVILEGES";
        public const string TYPE = "S";
        /// <summary>
        /// All four flags are true here, as in the other TYPE "S" classes beside it; the classes
        /// with TYPE "V" set all four to false.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const int GRANTOR_COLUMN_ID = 1;
        public const int GRANTEE_COLUMN_ID = 2;
        public const int TABLE_CATALOG_COLUMN_ID = 3;
        public const int TABLE_SCHEMA_COLUMN_ID = 4;
        public const int TABLE_NAME_COLUMN_ID = 5;
        public const int COLUMN_NAME_COLUMN_ID = 6;
        public const int COLUMN_GUID_COLUMN_ID = 7;
        public const int COLUMN_PROPID_COLUMN_ID = 8;
        public const int PRIVILEGE_TYPE_COLUMN_ID = 9;
        public const int IS_GRANTABLE_COLUMN_ID = 10;
    }
}
