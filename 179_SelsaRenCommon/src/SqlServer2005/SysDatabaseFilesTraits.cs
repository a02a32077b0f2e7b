/*
 * Holds constants for the sys.database_files view: bracketed full name, schema, name, negative ID,
 * view type code, four flags and the 1-based positions of its twenty-nine columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysDatabaseFilesTraits
    {
        public const string FULL_NAME = "[sys].[database_files]";

        public const int ID = -448;

        public const string SCHEMA = "sys";

        public const string NAME = "database_files";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// FILE_ID leads here, and NAME comes only at 6, after TYPE, TYPE_DESC and DATA_SPACE_ID.
        /// SysDataSpacesTraits puts NAME first and TYPE at 3.
        /// </summary>
        public const int FILE_ID_COLUMN_ID = 1;

        public const int FILE_GUID_COLUMN_ID = 2;

        public const int TYPE_COLUMN_ID = 3;

        public const int TYPE_DESC_COLUMN_ID = 4;

        public const int DATA_SPACE_ID_COLUMN_ID = 5;

        public const int NAME_COLUMN_ID = 6;

        public const int PHYSICAL_NAME_COLUMN_ID = 7;

        public const int STATE_COLUMN_ID = 8;

        public const int STATE_DESC_COLUMN_ID = 9;

        /// <summary>
        /// SIZE, MAX_SIZE and GROWTH sit at 10 to 12, and IS_PERCENT_GROWTH at 16 is separated from
        /// them by the three read-only and sparse flags at 13 to 15.
        /// </summary>
        public const int SIZE_COLUMN_ID = 10;

        public const int MAX_SIZE_COLUMN_ID = 11;

        public const int GROWTH_COLUMN_ID = 12;

        public const int IS_MEDIA_READ_ONLY_COLUMN_ID = 13;

        public const int IS_READ_ONLY_COLUMN_ID = 14;

        public const int IS_SPARSE_COLUMN_ID = 15;

        public const int IS_PERCENT_GROWTH_COLUMN_ID = 16;

        public const int IS_NAME_RESERVED_COLUMN_ID = 17;

        /// <summary>
        /// The LSN, GUID and time positions run without gaps from CREATE_LSN at 18 to BACKUP_LSN at
        /// 29, the last position in this view.
        /// </summary>
        public const int CREATE_LSN_COLUMN_ID = 18;

        public const int DROP_LSN_COLUMN_ID = 19;

        public const int READ_ONLY_LSN_COLUMN_ID = 20;

        public const int READ_WRITE_LSN_COLUMN_ID = 21;

        public const int DIFFERENTIAL_BASE_LSN_COLUMN_ID = 22;

        public const int DIFFERENTIAL_BASE_GUID_COLUMN_ID = 23;

        public const int DIFFERENTIAL_BASE_TIME_COLUMN_ID = 24;

        public const int REDO_START_LSN_COLUMN_ID = 25;

        public const int REDO_START_FORK_GUID_COLUMN_ID = 26;

        public const int REDO_TARGET_LSN_COLUMN_ID = 27;

        public const int REDO_TARGET_FORK_GUID_COLUMN_ID = 28;

        public const int BACKUP_LSN_COLUMN_ID = 29;
    }
}
