/*
 * Gathers constants for the [dbo].[syspermissions] object: its quoted name, ID, schema, name, type
 * code, four kind flags and 1-based ordinals for eleven columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSyspermissionsTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]", but because it is its own literal it must be
        /// edited by hand whenever either part changes.
        /// </summary>
        public const string FULL_NAME = "[dbo].[syspermissions]";
        public const int ID = 9;
        public const string SCHEMA = "dbo";
        public const string NAME = "syspermissions";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const int ID_COLUMN_ID = 1;
        public const int GRANTEE_COLUMN_ID = 2;
        public const int GRANTOR_COLUMN_ID = 3;
        public const int ACTADD_COLUMN_ID = 4;
        public const int ACTMOD_COLUMN_ID = 5;
        public const int SELADD_COLUMN_ID = 6;
        public const int SELMOD_COLUMN_ID = 7;
        public const int UPDADD_COLUMN_ID = 8;
        public const int UPDMOD_COLUMN_ID = 9;
        public const int REFADD_COLUMN_ID = 10;
        public const int REFMOD_COLUMN_ID = 11;
    }
}
