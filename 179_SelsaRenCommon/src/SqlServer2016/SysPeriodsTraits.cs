/*
 * Describes [sys].[periods] with constants: the bracketed name, the schema and short name, an ID,
 * the type code "V", four false flags, and six column positions.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysPeriodsTraits
    {
        public const string FULL_NAME = "[sys].[periods]";
        public const int ID = -561;
        public const string SCHEMA = "sys";
        public const string NAME = "periods";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int NAME_COLUMN_ID = 1;
        public const int PERIOD_TYPE_COLUMN_ID = 2;
        public const int PERIOD_TYPE_DESC_COLUMN_ID = 3;
        public const int OBJECT_ID_COLUMN_ID = 4;
        /// <summary>
        /// START_COLUMN_ID_COLUMN_ID and END_COLUMN_ID_COLUMN_ID are the positions, 5 and 6, of two
        /// columns whose own names end in COLUMN_ID.
        /// </summary>
        public const int START_COLUMN_ID_COLUMN_ID = 5;
        public const int END_COLUMN_ID_COLUMN_ID = 6;
    }
}
