/*
 * Holds constants for the [sys].[syscomments] view: identity, four flags all false, and column
 * ordinals 1 to 10.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSyscommentsTraits
    {
        public const string FULL_NAME = "[sys].[syscomments]";
        public const int ID = -129;
        public const string SCHEMA = "sys";
        public const string NAME = "syscomments";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int ID_COLUMN_ID = 1;
        public const int NUMBER_COLUMN_ID = 2;
        public const int COLID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        /// <summary>
        /// CTEXT_COLUMN_ID (5) and TEXT_COLUMN_ID (10) refer to two different columns, just as
        /// ID_COLUMN_ID (1) differs from the object id ID (-129). Picking the wrong one reads
        /// another column.
        /// </summary>
        public const int CTEXT_COLUMN_ID = 5;
        public const int TEXTTYPE_COLUMN_ID = 6;
        public const int LANGUAGE_COLUMN_ID = 7;
        public const int ENCRYPTED_COLUMN_ID = 8;
        public const int COMPRESSED_COLUMN_ID = 9;
        public const int TEXT_COLUMN_ID = 10;
    }
}
