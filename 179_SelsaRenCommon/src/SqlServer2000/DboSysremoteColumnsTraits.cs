/*
 * Fixes the identity and column layout of [dbo].[SYSREMOTE_COLUMNS] as constants: a bracket-quoted
 * full name, an ID, schema, name, type code and four kind flags, then one ordinal for each of its
 * 28 columns. Nothing here holds state or runs code, so the class needs no setup before use.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysremoteColumnsTraits
    {
        /// <summary>
        /// Built from SCHEMA "dbo" and NAME "SYSREMOTE_COLUMNS" as [dbo].[SYSREMOTE_COLUMNS]; keep
        /// the three in step by hand.
        /// </summary>
        public const string FULL_NAME = "[dbo].[SYSREMOTE_COLUMNS]";
        public const int ID = 1794105432;
        public const string SCHEMA = "dbo";
        public const string NAME = "SYSREMOTE_COLUMNS";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals count up from 1 in steps of one, so DESCRIPTION_COLUMN_ID at 28 is also the
        /// column count.
        /// </summary>
        public const int TABLE_CATALOG_COLUMN_ID = 1;
        public const int TABLE_SCHEMA_COLUMN_ID = 2;
        public const int TABLE_NAME_COLUMN_ID = 3;
        public const int COLUMN_NAME_COLUMN_ID = 4;
        public const int COLUMN_GUID_COLUMN_ID = 5;
        public const int COLUMN_PROPID_COLUMN_ID = 6;
        public const int ORDINAL_POSITION_COLUMN_ID = 7;
        public const int COLUMN_HASDEFAULT_COLUMN_ID = 8;
        public const int COLUMN_DEFAULT_COLUMN_ID = 9;
        public const int COLUMN_FLAGS_COLUMN_ID = 10;
        /// <summary>
        /// IS_NULLABLE_COLUMN_ID is an int column ordinal like its neighbours, not a bool flag like
        /// IS_TABLE.
        /// </summary>
        public const int IS_NULLABLE_COLUMN_ID = 11;
        public const int DATA_TYPE_COLUMN_ID = 12;
        public const int TYPE_GUID_COLUMN_ID = 13;
        public const int CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 14;
        public const int CHARACTER_OCTET_LENGTH_COLUMN_ID = 15;
        public const int NUMERIC_PRECISION_COLUMN_ID = 16;
        public const int NUMERIC_SCALE_COLUMN_ID = 17;
        public const int DATETIME_PRECISION_COLUMN_ID = 18;
        public const int CHARACTER_SET_CATALOG_COLUMN_ID = 19;
        public const int CHARACTER_SET_SCHEMA_COLUMN_ID = 20;
        public const int CHARACTER_SET_NAME_COLUMN_ID = 21;
        public const int COLLATION_CATALOG_COLUMN_ID = 22;
        public const int COLLATION_SCHEMA_COLUMN_ID = 23;
        public const int COLLATION_NAME_COLUMN_ID = 24;
        public const int DOMAIN_CATALOG_COLUMN_ID = 25;
        public const int DOMAIN_SCHEMA_COLUMN_ID = 26;
        public const int DOMAIN_NAME_COLUMN_ID = 27;
        public const int DESCRIPTION_COLUMN_ID = 28;
    }
}
