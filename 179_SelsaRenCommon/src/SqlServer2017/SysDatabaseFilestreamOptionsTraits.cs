/*
 * Describes [sys].[database_filestream_options] through constants: its quoted and split name,
 * identifier -265, view type code, false flags, and four column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDatabaseFilestreamOptionsTraits
    {
        public const string FULL_NAME = "[sys].[database_filestream_options]";
        public const int ID = -265;
        public const string SCHEMA = "sys";
        public const string NAME = "database_filestream_options";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// DATABASE_ID at 1 leads, the non-transacted access code and description follow at 2 and
        /// 3, and DIRECTORY_NAME comes last at 4.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int NON_TRANSACTED_ACCESS_COLUMN_ID = 2;
        public const int NON_TRANSACTED_ACCESS_DESC_COLUMN_ID = 3;
        public const int DIRECTORY_NAME_COLUMN_ID = 4;
    }
}
