/*
 * Holds constants for [dbo].[SYSREMOTE_FOREIGN_KEYS]: how it is named, its ID, type code and kind
 * flags, and ordinals for fifteen columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysremoteForeignKeysTraits
    {
        public const string FULL_NAME = "[dbo].[SYSREMOTE_FOREIGN_KEYS]";
        public const int ID = 1906105831;
        public const string SCHEMA = "dbo";
        public const string NAME = "SYSREMOTE_FOREIGN_KEYS";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals 1 to 6 cover the PK_ columns and 7 to 12 the FK_ columns in the same order
        /// (catalog, schema, table, column, GUID, propid), so each FK_ ordinal is its PK_
        /// counterpart plus 6, e.g. FK_TABLE_NAME 9 = PK_TABLE_NAME 3 + 6.
        /// </summary>
        public const int PK_TABLE_CATALOG_COLUMN_ID = 1;
        public const int PK_TABLE_SCHEMA_COLUMN_ID = 2;
        public const int PK_TABLE_NAME_COLUMN_ID = 3;
        public const int PK_COLUMN_NAME_COLUMN_ID = 4;
        public const int PK_COLUMN_GUID_COLUMN_ID = 5;
        public const int PK_COLUMN_PROPID_COLUMN_ID = 6;
        public const int FK_TABLE_CATALOG_COLUMN_ID = 7;
        public const int FK_TABLE_SCHEMA_COLUMN_ID = 8;
        public const int FK_TABLE_NAME_COLUMN_ID = 9;
        public const int FK_COLUMN_NAME_COLUMN_ID = 10;
        public const int FK_COLUMN_GUID_COLUMN_ID = 11;
        public const int FK_COLUMN_PROPID_COLUMN_ID = 12;
        public const int ORDINAL_COLUMN_ID = 13;
        public const int UPDATE_RULE_COLUMN_ID = 14;
        public const int DELETE_RULE_COLUMN_ID = 15;
    }
}
