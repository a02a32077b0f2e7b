/*
 * Constants for the view [sys].[dm_fts_active_catalogs]: its bracketed and split names, type "V",
 * four false flags and sixteen 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFtsActiveCatalogsTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_active_catalogs]";

        public const int ID = -529134704;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_fts_active_catalogs";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 DATABASE_ID_COLUMN_ID = 1;

        public const Int32 CATALOG_ID_COLUMN_ID = 2;

        public const Int32 MEMORY_ADDRESS_COLUMN_ID = 3;

        public const Int32 NAME_COLUMN_ID = 4;

        public const Int32 IS_PAUSED_COLUMN_ID = 5;

        /// <summary>
        /// Status columns come in code-then-description pairs: STATUS at 6 with STATUS_DESCRIPTION
        /// at 7, and PREVIOUS_STATUS at 8 with PREVIOUS_STATUS_DESCRIPTION at 9.
        /// </summary>
        public const Int32 STATUS_COLUMN_ID = 6;

        public const Int32 STATUS_DESCRIPTION_COLUMN_ID = 7;

        public const Int32 PREVIOUS_STATUS_COLUMN_ID = 8;

        public const Int32 PREVIOUS_STATUS_DESCRIPTION_COLUMN_ID = 9;

        public const Int32 WORKER_COUNT_COLUMN_ID = 10;

        /// <summary>
        /// Counts sit at 10 to 14: workers and active indexes, then auto, manual and
        /// full/incremental population counts.
        /// </summary>
        public const Int32 ACTIVE_FTS_INDEX_COUNT_COLUMN_ID = 11;

        public const Int32 AUTO_POPULATION_COUNT_COLUMN_ID = 12;

        public const Int32 MANUAL_POPULATION_COUNT_COLUMN_ID = 13;

        public const Int32 FULL_INCREMENTAL_POPULATION_COUNT_COLUMN_ID = 14;

        /// <summary>
        /// ROW_COUNT_IN_THOUSANDS at 15 is named for a scaled value, but the constant itself is
        /// only the column position.
        /// </summary>
        public const Int32 ROW_COUNT_IN_THOUSANDS_COLUMN_ID = 15;

        public const Int32 IS_IMPORTING_COLUMN_ID = 16;
    }
}
