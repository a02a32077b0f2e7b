/*
 * Holds constants for the sys.credentials view: bracketed full name, schema, name, negative ID,
 * view type code, four flags and positions 1 through 5 of its columns, with CREDENTIAL_ID first
 * and the create and modify dates last.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysCredentialsTraits
    {
        public const string FULL_NAME = "[sys].[credentials]";

        public const int ID = -240;

        public const string SCHEMA = "sys";

        public const string NAME = "credentials";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int CREDENTIAL_ID_COLUMN_ID = 1;

        public const int NAME_COLUMN_ID = 2;

        public const int CREDENTIAL_IDENTITY_COLUMN_ID = 3;

        public const int CREATE_DATE_COLUMN_ID = 4;

        public const int MODIFY_DATE_COLUMN_ID = 5;
    }
}
