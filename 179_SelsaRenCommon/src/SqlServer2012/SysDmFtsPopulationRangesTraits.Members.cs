/*
 * Constants for dm_fts_population_ranges: names, type code, flags and six column positions. All of
 * them can be used wherever C# needs a compile-time constant, such as switch case labels.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_fts_population_ranges]
    public static class SysDmFtsPopulationRangesTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_population_ranges]";
        public const int ID = -174643308;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_population_ranges";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Numbering starts at 1, not 0, so the six columns take positions 1 to 6.
        /// </summary>
        public const int MEMORY_ADDRESS_COLUMN_ID = 1;
        public const int PARENT_MEMORY_ADDRESS_COLUMN_ID = 2;
        public const int IS_RETRY_COLUMN_ID = 3;
        public const int SESSION_ID_COLUMN_ID = 4;
        public const int PROCESSED_ROW_COUNT_COLUMN_ID = 5;
        public const int ERROR_COUNT_COLUMN_ID = 6;
    }
}
