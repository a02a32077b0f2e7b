/*
 * Holds constants for sys.database_principals: the bracketed full name built from SCHEMA and NAME,
 * a fixed ID, type code "V" with all four kind flags false, and ordinals for its 14 columns,
 * numbered 1 to 14 in view order.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDatabasePrincipalsTraits
    {
        public const string FULL_NAME = "[sys].[database_principals]";
        public const int ID = -426;
        public const string SCHEMA = "sys";
        public const string NAME = "database_principals";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;


        public const int NAME_COLUMN_ID = 1;
        public const int PRINCIPAL_ID_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int TYPE_DESC_COLUMN_ID = 4;
        public const int DEFAULT_SCHEMA_NAME_COLUMN_ID = 5;
        public const int CREATE_DATE_COLUMN_ID = 6;
        public const int MODIFY_DATE_COLUMN_ID = 7;
        public const int OWNING_PRINCIPAL_ID_COLUMN_ID = 8;
        public const int SID_COLUMN_ID = 9;
        public const int IS_FIXED_ROLE_COLUMN_ID = 10;
        public const int AUTHENTICATION_TYPE_COLUMN_ID = 11;
        public const int AUTHENTICATION_TYPE_DESC_COLUMN_ID = 12;
        /// <summary>
        /// Here DEFAULT_LANGUAGE_NAME (13) comes before DEFAULT_LANGUAGE_LCID (14). In
        /// sys.databases the order is reversed, with LCID at 59 and NAME at 60, so look each
        /// constant up by name.
        /// </summary>
        public const int DEFAULT_LANGUAGE_NAME_COLUMN_ID = 13;
        public const int DEFAULT_LANGUAGE_LCID_COLUMN_ID = 14;
    }
}
