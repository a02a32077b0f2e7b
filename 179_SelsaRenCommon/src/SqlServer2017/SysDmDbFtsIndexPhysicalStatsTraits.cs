/*
 * Lists the full-text index physical-stats view in the sys schema with its name parts, "V" type
 * code, four false flags and the positions of its four columns, which run 1 to 4.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbFtsIndexPhysicalStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_fts_index_physical_stats]";

        public const int ID = -103402673;

        public const string SCHEMA = "sys";
    
        public const string NAME = @"dm_db_fts_index_physical_stats";
    
        public const string TYPE = @"V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The object id comes first, followed by three page counts at positions 2, 3 and 4 for the
        /// full-text, keyphrase and similarity indexes.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;

        public const int FULLTEXT_INDEX_PAGE_COUNT_COLUMN_ID = 2;

        public const int KEYPHRASE_INDEX_PAGE_COUNT_COLUMN_ID = 3;

        public const int SIMILARITY_INDEX_PAGE_COUNT_COLUMN_ID = 4;

    } /* SysDmDbFtsIndexPhysicalStatsTraits */

} /* SelsaRen.Common.SqlServer2017 */
