/*
 * Holds constant metadata for sys.dm_fts_active_catalogs: its quoted name, schema, fixed id, view
 * type code, flags and the 1-based positions of its 15 columns. All members are const, so a change
 * requires rebuilding the code that uses them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_fts_active_catalogs
    public static class SysDmFtsActiveCatalogsTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_fts_active_catalogs]";
        public const int ID = -529134704;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_active_catalogs";
        /// <summary>
        /// "V" marks a view that is queried by name with no arguments.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions run from 1 to 15 in column order; in a 0-based reader over all columns,
        /// NAME_COLUMN_ID 4 is ordinal 3.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int CATALOG_ID_COLUMN_ID = 2;
        public const int MEMORY_ADDRESS_COLUMN_ID = 3;
        public const int NAME_COLUMN_ID = 4;
        public const int IS_PAUSED_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
        /// <summary>
        /// Each status code column is directly followed by its description column: 6 then 7 for the
        /// current status, and 8 then 9 for the previous one.
        /// </summary>
        public const int STATUS_DESCRIPTION_COLUMN_ID = 7;
        public const int PREVIOUS_STATUS_COLUMN_ID = 8;
        public const int PREVIOUS_STATUS_DESCRIPTION_COLUMN_ID = 9;
        public const int WORKER_COUNT_COLUMN_ID = 10;
        public const int ACTIVE_FTS_INDEX_COUNT_COLUMN_ID = 11;
        public const int AUTO_POPULATION_COUNT_COLUMN_ID = 12;
        public const int MANUAL_POPULATION_COUNT_COLUMN_ID = 13;
        public const int FULL_INCREMENTAL_POPULATION_COUNT_COLUMN_ID = 14;
        public const int ROW_COUNT_IN_THOUSANDS_COLUMN_ID = 15;

        #endregion
    }
}
