/*
 * Gives the sys.column_store_segments view a fixed name and numbers its sixteen columns from 1
 * with no gaps.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysColumnStoreSegmentsTraits
    {
        public const string FULL_NAME = "[sys].[column_store_segments]";
        public const int ID = -518;
        public const string SCHEMA = "sys";
        public const string NAME = "column_store_segments";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int PARTITION_ID_COLUMN_ID = 1;
        public const int HOBT_ID_COLUMN_ID = 2;
        public const int COLUMN_ID_COLUMN_ID = 3;
        /// <summary>
        /// SEGMENT_ID takes position 4, where the dictionaries class has DICTIONARY_ID, and the
        /// columns on either side match in both classes.
        /// </summary>
        public const int SEGMENT_ID_COLUMN_ID = 4;
        public const int VERSION_COLUMN_ID = 5;
        public const int ENCODING_TYPE_COLUMN_ID = 6;
        public const int ROW_COUNT_COLUMN_ID = 7;
        public const int HAS_NULLS_COLUMN_ID = 8;
        public const int BASE_ID_COLUMN_ID = 9;
        public const int MAGNITUDE_COLUMN_ID = 10;
        /// <summary>
        /// The two dictionary id columns are 11 and 12, primary before secondary, so the zero-based
        /// position of SECONDARY_DICTIONARY_ID would be 11.
        /// </summary>
        public const int PRIMARY_DICTIONARY_ID_COLUMN_ID = 11;
        public const int SECONDARY_DICTIONARY_ID_COLUMN_ID = 12;
        public const int MIN_DATA_ID_COLUMN_ID = 13;
        public const int MAX_DATA_ID_COLUMN_ID = 14;
        public const int NULL_VALUE_COLUMN_ID = 15;
        /// <summary>
        /// ON_DISK_SIZE is last at 16, which equals the column count.
        /// </summary>
        public const int ON_DISK_SIZE_COLUMN_ID = 16;
    }
}
