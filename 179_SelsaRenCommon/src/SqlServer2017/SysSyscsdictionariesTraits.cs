/*
 * Holds constants for [sys].[syscsdictionaries]: identity, four flags all true, and column
 * positions 1 to 11.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSyscsdictionariesTraits
    {
        public const string FULL_NAME = "[sys].[syscsdictionaries]";
        public const int ID = 63;
        public const string SCHEMA = "sys";
        public const string NAME = "syscsdictionaries";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int HOBT_ID_COLUMN_ID = 1;
        public const int COLUMN_ID_COLUMN_ID = 2;
        public const int DICTIONARY_ID_COLUMN_ID = 3;
        public const int VERSION_COLUMN_ID = 4;
        /// <summary>
        /// TYPE_COLUMN_ID (5) is a column position, not the class-level TYPE code "S".
        /// </summary>
        public const int TYPE_COLUMN_ID = 5;
        public const int FLAGS_COLUMN_ID = 6;
        public const int LAST_ID_COLUMN_ID = 7;
        public const int ENTRY_COUNT_COLUMN_ID = 8;
        public const int ON_DISK_SIZE_COLUMN_ID = 9;
        /// <summary>
        /// DATA_PTR (10) and CONTAINER_ID (11) are the last two columns here, whereas
        /// SysSyscscolsegmentsTraits puts the same names at 16 and 17.
        /// </summary>
        public const int DATA_PTR_COLUMN_ID = 10;
        public const int CONTAINER_ID_COLUMN_ID = 11;
    }
}
