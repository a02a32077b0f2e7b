/*
 * Holds constant metadata for sys.dm_fts_index_population: its quoted name, schema, fixed id, view
 * type code, four flags and the 1-based positions of its 19 columns. All members are const, so
 * their values are compiled into callers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_fts_index_population
    public static class SysDmFtsIndexPopulationTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_fts_index_population]";
        public const int ID = -596959306;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_index_population";
        /// <summary>
        /// "V" is the view type code.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 19 have no gaps. DATABASE_ID and CATALOG_ID sit at 1 and 2 here, the same
        /// as in SysDmFtsActiveCatalogsTraits, but MEMORY_ADDRESS is at 4 here and at 3 there.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int CATALOG_ID_COLUMN_ID = 2;
        public const int TABLE_ID_COLUMN_ID = 3;
        public const int MEMORY_ADDRESS_COLUMN_ID = 4;
        /// <summary>
        /// Each code column is followed by its description: 5 and 6 for population type, 11 and 12
        /// for status, 13 and 14 for completion type, and 16 and 17 for the queued population type.
        /// </summary>
        public const int POPULATION_TYPE_COLUMN_ID = 5;
        public const int POPULATION_TYPE_DESCRIPTION_COLUMN_ID = 6;
        public const int IS_CLUSTERED_INDEX_SCAN_COLUMN_ID = 7;
        public const int RANGE_COUNT_COLUMN_ID = 8;
        public const int COMPLETED_RANGE_COUNT_COLUMN_ID = 9;
        public const int OUTSTANDING_BATCH_COUNT_COLUMN_ID = 10;
        public const int STATUS_COLUMN_ID = 11;
        public const int STATUS_DESCRIPTION_COLUMN_ID = 12;
        public const int COMPLETION_TYPE_COLUMN_ID = 13;
        public const int COMPLETION_TYPE_DESCRIPTION_COLUMN_ID = 14;
        public const int WORKER_COUNT_COLUMN_ID = 15;
        public const int QUEUED_POPULATION_TYPE_COLUMN_ID = 16;
        public const int QUEUED_POPULATION_TYPE_DESCRIPTION_COLUMN_ID = 17;
        public const int START_TIME_COLUMN_ID = 18;
        public const int INCREMENTAL_TIMESTAMP_COLUMN_ID = 19;

        #endregion
    }
}
