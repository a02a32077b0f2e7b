/*
 * Public constants name one "S"-typed catalog object and give its ID, its flags and the ordinals
 * of five columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysftsemanticsdbTraits
    {
        public const string FULL_NAME = "[sys].[sysftsemanticsdb]";
        /// <summary>
        /// 0x54 is decimal 84.
        /// </summary>
        public const int ID = 0x54;
        public const string SCHEMA = "sys";
        public const string NAME = "sysftsemanticsdb";
        public const string TYPE = "S";
        /// <summary>
        /// All four flags are true here.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinals start at 1; FILEGUID at 5 is the highest.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int REGISTER_DATE_COLUMN_ID = 2;
        public const int REGISTERED_BY_COLUMN_ID = 3;
        public const int VERSION_COLUMN_ID = 4;
        public const int FILEGUID_COLUMN_ID = 5;
    }
}
