/*
 * Constants for [INFORMATION_SCHEMA].[COLUMN_PRIVILEGES]: full bracketed name, ID, schema and
 * name, type code "V" with all four kind flags false, and ordinals for eight columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class InformationSchemaColumnPrivilegesTraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[COLUMN_PRIVILEGES]";
        public const int ID = 1694629080;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "COLUMN_PRIVILEGES";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Same column order as DboSysremoteColumnPrivilegesTraits without its GUID and PROPID
        /// columns, so PRIVILEGE_TYPE and IS_GRANTABLE are 7 and 8 here instead of 9 and 10.
        /// </summary>
        public const int GRANTOR_COLUMN_ID = 1;
        public const int GRANTEE_COLUMN_ID = 2;
        public const int TABLE_CATALOG_COLUMN_ID = 3;
        public const int TABLE_SCHEMA_COLUMN_ID = 4;
        public const int TABLE_NAME_COLUMN_ID = 5;
        public const int COLUMN_NAME_COLUMN_ID = 6;
        public const int PRIVILEGE_TYPE_COLUMN_ID = 7;
        public const int IS_GRANTABLE_COLUMN_ID = 8;
    }
}
