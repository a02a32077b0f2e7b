/*
 * Holds constants for [sys].[syscscolsegments]: identity, four flags all true, and the positions 1
 * to 17 of its columns. HOBT_ID (1) and COLUMN_ID (2) match SysSyscsdictionariesTraits, but later
 * ones do not, for example ON_DISK_SIZE at 15 here and 9 there.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSyscscolsegmentsTraits
    {
        public const string FULL_NAME = "[sys].[syscscolsegments]";
        public const int ID = 62;
        public const string SCHEMA = "sys";
        public const string NAME = "syscscolsegments";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int HOBT_ID_COLUMN_ID = 1;
        /// <summary>
        /// COLUMN_ID_COLUMN_ID follows the same pattern as every other constant, a name followed by
        /// _COLUMN_ID, applied here to COLUMN_ID; its value 2 is a position like all the others.
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 2;
        public const int SEGMENT_ID_COLUMN_ID = 3;
        public const int VERSION_COLUMN_ID = 4;
        public const int ENCODING_TYPE_COLUMN_ID = 5;
        public const int ROW_COUNT_COLUMN_ID = 6;
        public const int STATUS_COLUMN_ID = 7;
        public const int BASE_ID_COLUMN_ID = 8;
        public const int MAGNITUDE_COLUMN_ID = 9;
        public const int PRIMARY_DICTIONARY_ID_COLUMN_ID = 10;
        public const int SECONDARY_DICTIONARY_ID_COLUMN_ID = 11;
        public const int MIN_DATA_ID_COLUMN_ID = 12;
        public const int MAX_DATA_ID_COLUMN_ID = 13;
        public const int NULL_VALUE_COLUMN_ID = 14;
        public const int ON_DISK_SIZE_COLUMN_ID = 15;
        public const int DATA_PTR_COLUMN_ID = 16;
        public const int CONTAINER_ID_COLUMN_ID = 17;
    }
}
