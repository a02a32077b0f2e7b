/*
 * Constants for [dbo].[SYSREMOTE_PRIMARY_KEYS]: its full bracketed name, ID, schema and name, type
 * code and flags, and ordinals for seven columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysremotePrimaryKeysTraits
    {
        public const string FULL_NAME = "[dbo].[SYSREMOTE_PRIMARY_KEYS]";
        public const int ID = 1890105774;
        public const string SCHEMA = "dbo";
        public const string NAME = "SYSREMOTE_PRIMARY_KEYS";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// The first six ordinals repeat the numbers of the same-named columns in
        /// DboSysremoteColumnsTraits, 1 to 6; ORDINAL_COLUMN_ID then takes 7.
        /// </summary>
        public const int TABLE_CATALOG_COLUMN_ID = 1;
        public const int TABLE_SCHEMA_COLUMN_ID = 2;
        public const int TABLE_NAME_COLUMN_ID = 3;
        public const int COLUMN_NAME_COLUMN_ID = 4;
        public const int COLUMN_GUID_COLUMN_ID = 5;
        public const int COLUMN_PROPID_COLUMN_ID = 6;
        public const int ORDINAL_COLUMN_ID = 7;
    }
}
