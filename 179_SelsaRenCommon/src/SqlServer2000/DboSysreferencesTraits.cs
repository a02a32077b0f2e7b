/*
 * Lists fixed metadata for [dbo].[sysreferences]: how to name it, its ID and type code, its kind
 * flags, and the 1-based position of each of its seven columns, so code can use names instead of
 * bare numbers.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysreferencesTraits
    {
        public const string FULL_NAME = "[dbo].[sysreferences]";
        public const int ID = 14;
        public const string SCHEMA = "dbo";
        public const string NAME = "sysreferences";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const int CONSTID_COLUMN_ID = 1;
        public const int FKEYID_COLUMN_ID = 2;
        public const int RKEYID_COLUMN_ID = 3;
        public const int RKEYINDID_COLUMN_ID = 4;
        public const int KEYCNT_COLUMN_ID = 5;
        public const int FORKEYS_COLUMN_ID = 6;
        public const int REFKEYS_COLUMN_ID = 7;
    }
}
