/*
 * Supplies fixed values for [dbo].[SYSREMOTE_SCHEMATA]: its quoted full name, ID, schema, name,
 * type code, kind flags and ordinals for six columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysremoteSchemataTraits
    {
        public const string FULL_NAME = "[dbo].[SYSREMOTE_SCHEMATA]";
        public const int ID = 1746105261;
        public const string SCHEMA = "dbo";
        public const string NAME = "SYSREMOTE_SCHEMATA";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const int CATALOG_NAME_COLUMN_ID = 1;
        /// <summary>
        /// SCHEMA_NAME_COLUMN_ID is a column position; SCHEMA above is the schema of the object
        /// itself, "dbo".
        /// </summary>
        public const int SCHEMA_NAME_COLUMN_ID = 2;
        public const int SCHEMA_OWNER_COLUMN_ID = 3;
        public const int DEFAULT_CHARACTER_SET_CATALOG_COLUMN_ID = 4;
        public const int DEFAULT_CHARACTER_SET_SCHEMA_COLUMN_ID = 5;
        public const int DEFAULT_CHARACTER_SET_NAME_COLUMN_ID = 6;
    }
}
