/*
 * Constant description of [dbo].[SYSREMOTE_TABLES]: bracketed full name, ID, schema and name, type
 * code "S" with four kind flags, and ordinals for its six columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysremoteTablesTraits
    {
        public const string FULL_NAME = "[dbo].[SYSREMOTE_TABLES]";
        public const int ID = 1762105318;
        public const string SCHEMA = "dbo";
        public const string NAME = "SYSREMOTE_TABLES";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const int TABLE_CATALOG_COLUMN_ID = 1;
        public const int TABLE_SCHEMA_COLUMN_ID = 2;
        public const int TABLE_NAME_COLUMN_ID = 3;
        /// <summary>
        /// TABLE_TYPE_COLUMN_ID is a column position and is separate from the object's own TYPE
        /// code.
        /// </summary>
        public const int TABLE_TYPE_COLUMN_ID = 4;
        public const int TABLE_GUID_COLUMN_ID = 5;
        public const int DESCRIPTION_COLUMN_ID = 6;
    }
}
