/*
 * Constants for [INFORMATION_SCHEMA].[TABLE_PRIVILEGES]: name parts, ID, type code, four false
 * flags and seven column positions counted from 1.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [INFORMATION_SCHEMA].[TABLE_PRIVILEGES]
    /// </summary>
    public static class INfOrMaTiOnSChEmATAbLePRiViLeGeSTraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[TABLE_PRIVILEGES]";
        public const int ID = -1072372588;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "TABLE_PRIVILEGES";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// GRANTOR and GRANTEE take positions 1 and 2, so TABLE_CATALOG is 3 here. In TABLES it is
        /// 1, and in TABLE_CONSTRAINTS it is 4.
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
