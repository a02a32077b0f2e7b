/*
 * Gives the sys.index_resumable_operations view as constants: full name, schema, name, an ID, the
 * type code V with all four kind flags false, and the ordinals of its thirteen columns, numbered
 * from 1 without gaps.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysIndexResumableOperationsTraits
    {
        /// <summary>
        /// Must stay equal to SCHEMA and NAME, each wrapped in square brackets and joined by a dot.
        /// </summary>
        public const string FULL_NAME = "[sys].[index_resumable_operations]";
        public const int ID = -587;
        public const string SCHEMA = "sys";
        public const string NAME = "index_resumable_operations";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int INDEX_ID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int SQL_TEXT_COLUMN_ID = 4;
        public const int LAST_MAX_DOP_USED_COLUMN_ID = 5;
        public const int PARTITION_NUMBER_COLUMN_ID = 6;
        public const int STATE_COLUMN_ID = 7;
        public const int STATE_DESC_COLUMN_ID = 8;
        public const int START_TIME_COLUMN_ID = 9;
        public const int LAST_PAUSE_TIME_COLUMN_ID = 10;
        public const int TOTAL_EXECUTION_TIME_COLUMN_ID = 11;
        public const int PERCENT_COMPLETE_COLUMN_ID = 12;
        public const int PAGE_COUNT_COLUMN_ID = 13;
    }
}
