/*
 * Constants for dm_fts_semantic_similarity_population: names, type code, four flags and twelve
 * column positions, ending with INCREMENTAL_TIMESTAMP at 12.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_fts_semantic_similarity_population]
    public static class SysDmFtsSemanticSimilarityPopulationTraits
    {
        /// <summary>
        /// Matches "[" + SCHEMA + "].[" + NAME + "]": "sys" plus this NAME gives exactly this
        /// string.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_fts_semantic_similarity_population]";
        public const int ID = -404521279;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_semantic_similarity_population";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int CATALOG_ID_COLUMN_ID = 2;
        public const int TABLE_ID_COLUMN_ID = 3;
        public const int DOCUMENT_COUNT_COLUMN_ID = 4;
        public const int DOCUMENT_PROCESSED_COUNT_COLUMN_ID = 5;
        /// <summary>
        /// Coded and description columns come in adjacent pairs: 6 with 7, and 9 with 10 below.
        /// </summary>
        public const int COMPLETION_TYPE_COLUMN_ID = 6;
        public const int COMPLETION_TYPE_DESCRIPTION_COLUMN_ID = 7;
        public const int WORKER_COUNT_COLUMN_ID = 8;
        public const int STATUS_COLUMN_ID = 9;
        public const int STATUS_DESCRIPTION_COLUMN_ID = 10;
        public const int START_TIME_COLUMN_ID = 11;
        public const int INCREMENTAL_TIMESTAMP_COLUMN_ID = 12;
    }
}
