/*
 * Constants for the [sys].[syspermissions] view: object ID -136, type code "V" with all four flags
 * false, and ordinals 1 to 11 for its columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSyspermissionsTraits
    {
        public const string FULL_NAME = "[sys].[syspermissions]";
        public const int ID = -136;
        public const string SCHEMA = "sys";
        public const string NAME = "syspermissions";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int ID_COLUMN_ID = 1;
        public const int GRANTEE_COLUMN_ID = 2;
        public const int GRANTOR_COLUMN_ID = 3;
        /// <summary>
        /// From here on the columns pair up. Each ADD ordinal is even and its MOD partner follows
        /// at one more, running from ACTADD 4 and ACTMOD 5 through REFADD 10 and REFMOD 11.
        /// </summary>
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
