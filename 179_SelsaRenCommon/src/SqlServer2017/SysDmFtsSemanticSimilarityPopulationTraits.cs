/*
 * Constants for the view [sys].[dm_fts_semantic_similarity_population]: its bracketed and split
 * names, type "V", four flags all false and twelve column ordinals from 1 to 12.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFtsSemanticSimilarityPopulationTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_semantic_similarity_population]";

        public const int ID = -404521279;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_fts_semantic_similarity_population";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 DATABASE_ID_COLUMN_ID = 1;

        public const Int32 CATALOG_ID_COLUMN_ID = 2;

        public const Int32 TABLE_ID_COLUMN_ID = 3;

        /// <summary>
        /// DOCUMENT_COUNT at 4 and DOCUMENT_PROCESSED_COUNT at 5 sit at adjacent ordinals.
        /// </summary>
        public const Int32 DOCUMENT_COUNT_COLUMN_ID = 4;

        public const Int32 DOCUMENT_PROCESSED_COUNT_COLUMN_ID = 5;

        /// <summary>
        /// COMPLETION_TYPE is 6 here, not the 13 it has in SysDmFtsIndexPopulationTraits, though
        /// its description still follows one ordinal higher at 7. STATUS at 9 and its description
        /// at 10 follow the same pattern.
        /// </summary>
        public const Int32 COMPLETION_TYPE_COLUMN_ID = 6;

        public const Int32 COMPLETION_TYPE_DESCRIPTION_COLUMN_ID = 7;

        public const Int32 WORKER_COUNT_COLUMN_ID = 8;

        public const Int32 STATUS_COLUMN_ID = 9;

        public const Int32 STATUS_DESCRIPTION_COLUMN_ID = 10;

        public const Int32 START_TIME_COLUMN_ID = 11;

        /// <summary>
        /// INCREMENTAL_TIMESTAMP is 12 here, against 19 in the index-population class.
        /// </summary>
        public const Int32 INCREMENTAL_TIMESTAMP_COLUMN_ID = 12;
    }
}
