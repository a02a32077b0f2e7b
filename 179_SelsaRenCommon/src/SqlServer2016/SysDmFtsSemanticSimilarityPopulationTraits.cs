/*
 * Names [sys].[dm_fts_semantic_similarity_population] and lists its twelve columns as ids 1 to 12.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmFtsSemanticSimilarityPopulationTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]": here "sys" and
        /// "dm_fts_semantic_similarity_population" give this exact string, so a change to either
        /// part must be repeated here.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_fts_semantic_similarity_population]";
        public const int ID = -404521279;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_semantic_similarity_population";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        public const int DATABASE_ID_COLUMN_ID = 1;

        public const int CATALOG_ID_COLUMN_ID = 2;

        public const int TABLE_ID_COLUMN_ID = 3;

        public const int DOCUMENT_COUNT_COLUMN_ID = 4;

        public const int DOCUMENT_PROCESSED_COUNT_COLUMN_ID = 5;

        /// <summary>
        /// Completion type, its description, status and its description use ids 6, 7, 9 and 10
        /// here, whereas the index population traits put the same names at 13, 14, 11 and 12.
        /// </summary>
        public const int COMPLETION_TYPE_COLUMN_ID = 6;

        public const int COMPLETION_TYPE_DESCRIPTION_COLUMN_ID = 7;

        public const int WORKER_COUNT_COLUMN_ID = 8;

        public const int STATUS_COLUMN_ID = 9;

        public const int STATUS_DESCRIPTION_COLUMN_ID = 10;

        public const int START_TIME_COLUMN_ID = 11;

        public const int INCREMENTAL_TIMESTAMP_COLUMN_ID = 12;
        #endregion
        
    }
}
