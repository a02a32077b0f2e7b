/*
 * Gives one SQL Server view's bracketed and split names, an ID, a type code, four false flags and
 * seven column positions from 1 to 7.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFulltextIndexFragmentsTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[fulltext_index_fragments]";
        public const int ID = -503;

        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_index_fragments";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions start at 1, so ROW_COUNT at 7 is zero-based index 6.
        /// </summary>
        public const int TABLE_ID_COLUMN_ID = 1;
        public const int FRAGMENT_ID_COLUMN_ID = 2;
        public const int FRAGMENT_OBJECT_ID_COLUMN_ID = 3;
        public const int TIMESTAMP_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int DATA_SIZE_COLUMN_ID = 6;
        /// <summary>
        /// The highest position, 7, equals the column count.
        /// </summary>
        public const int ROW_COUNT_COLUMN_ID = 7;
#endregion
    }
}
