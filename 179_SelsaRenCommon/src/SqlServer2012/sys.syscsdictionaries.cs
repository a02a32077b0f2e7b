/*
 * Constants for [sys].[syscsdictionaries]: the quoted full name, object id, schema, name, type "S"
 * with all kind flags true, and the ids of its ten columns.
 */
namespace SelsaRen.Common.SqlServer2012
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
        
        /// <summary>
        /// The first two columns, HOBT_ID and COLUMN_ID, take ids 1 and 2, the same as in the
        /// syscscolsegments traits. The remaining ids run on to 10.
        /// </summary>
        public const int HOBT_ID_COLUMN_ID = 1;
        public const int COLUMN_ID_COLUMN_ID = 2;
        public const int DICTIONARY_ID_COLUMN_ID = 3;
        public const int VERSION_COLUMN_ID = 4;
        public const int TYPE_COLUMN_ID = 5;
        public const int FLAGS_COLUMN_ID = 6;
        public const int LAST_ID_COLUMN_ID = 7;
        public const int ENTRY_COUNT_COLUMN_ID = 8;
        public const int ON_DISK_SIZE_COLUMN_ID = 9;
        public const int DATA_PTR_COLUMN_ID = 10;
    }
}
