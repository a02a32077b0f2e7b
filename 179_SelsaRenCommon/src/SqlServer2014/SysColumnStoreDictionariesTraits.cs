/*
 * Gives the sys.column_store_dictionaries view a fixed name and numbers its nine columns from 1.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysColumnStoreDictionariesTraits
    {
        public const string FULL_NAME = "[sys].[column_store_dictionaries]";
        public const int ID = -519;
        public const string SCHEMA = "sys";
        public const string NAME = "column_store_dictionaries";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int PARTITION_ID_COLUMN_ID = 1;
        public const int HOBT_ID_COLUMN_ID = 2;
        /// <summary>
        /// The constant for the COLUMN_ID column. Its value, 3, is a column number, not a count of
        /// columns.
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 3;
        public const int DICTIONARY_ID_COLUMN_ID = 4;
        public const int VERSION_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int LAST_ID_COLUMN_ID = 7;
        public const int ENTRY_COUNT_COLUMN_ID = 8;
        /// <summary>
        /// ON_DISK_SIZE is 9 here but 16 in SysColumnStoreSegmentsTraits, while PARTITION_ID,
        /// HOBT_ID, COLUMN_ID and VERSION match at 1, 2, 3 and 5.
        /// </summary>
        public const int ON_DISK_SIZE_COLUMN_ID = 9;
    }
}
