/*
 * Constants for the view [sys].[dm_fts_index_population]: its bracketed and split names, type "V",
 * four flags all false and nineteen 1-based column ordinals in declaration order.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFtsIndexPopulationTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_index_population]";

        public const int ID = -596959306;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_fts_index_population";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The first three ordinals, DATABASE_ID, CATALOG_ID and TABLE_ID, are laid out the same
        /// way in SysDmFtsOutstandingBatchesTraits and SysDmFtsSemanticSimilarityPopulationTraits.
        /// </summary>
        public const Int32 DATABASE_ID_COLUMN_ID = 1;

        public const Int32 CATALOG_ID_COLUMN_ID = 2;

        public const Int32 TABLE_ID_COLUMN_ID = 3;

        public const Int32 MEMORY_ADDRESS_COLUMN_ID = 4;

        /// <summary>
        /// Each coded column is followed by a _DESCRIPTION column one ordinal higher: population
        /// type at 5 and 6, status at 11 and 12, completion type at 13 and 14, queued population
        /// type at 16 and 17.
        /// </summary>
        public const Int32 POPULATION_TYPE_COLUMN_ID = 5;

        public const Int32 POPULATION_TYPE_DESCRIPTION_COLUMN_ID = 6;

        public const Int32 IS_CLUSTERED_INDEX_SCAN_COLUMN_ID = 7;

        public const Int32 RANGE_COUNT_COLUMN_ID = 8;

        public const Int32 COMPLETED_RANGE_COUNT_COLUMN_ID = 9;

        public const Int32 OUTSTANDING_BATCH_COUNT_COLUMN_ID = 10;

        public const Int32 STATUS_COLUMN_ID = 11;

        public const Int32 STATUS_DESCRIPTION_COLUMN_ID = 12;

        public const Int32 COMPLETION_TYPE_COLUMN_ID = 13;

        public const Int32 COMPLETION_TYPE_DESCRIPTION_COLUMN_ID = 14;

        public const Int32 WORKER_COUNT_COLUMN_ID = 15;

        public const Int32 QUEUED_POPULATION_TYPE_COLUMN_ID = 16;

        public const Int32 QUEUED_POPULATION_TYPE_DESCRIPTION_COLUMN_ID = 17;

        public const Int32 START_TIME_COLUMN_ID = 18;

        /// <summary>
        /// INCREMENTAL_TIMESTAMP at 19 is the last ordinal, with START_TIME just before it at 18.
        /// </summary>
        public const Int32 INCREMENTAL_TIMESTAMP_COLUMN_ID = 19;
    }
}
