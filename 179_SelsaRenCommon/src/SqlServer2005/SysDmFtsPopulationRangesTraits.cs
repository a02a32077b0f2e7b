/*
 * Holds constant metadata for sys.dm_fts_population_ranges: its quoted name, schema, fixed id,
 * view type code, flags and the 1-based positions of its six columns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_fts_population_ranges
    public static class SysDmFtsPopulationRangesTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_fts_population_ranges]";
        public const int ID = -174643308;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_population_ranges";
        /// <summary>
        /// "V" marks a view.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 6 have no gaps; ERROR_COUNT_COLUMN_ID 6 is ordinal 5 in a 0-based reader
        /// over all columns in order.
        /// </summary>
        public const int MEMORY_ADDRESS_COLUMN_ID = 1;
        public const int PARENT_MEMORY_ADDRESS_COLUMN_ID = 2;
        public const int IS_RETRY_COLUMN_ID = 3;
        public const int SESSION_ID_COLUMN_ID = 4;
        public const int PROCESSED_ROW_COUNT_COLUMN_ID = 5;
        public const int ERROR_COUNT_COLUMN_ID = 6;

        #endregion
    }
}
