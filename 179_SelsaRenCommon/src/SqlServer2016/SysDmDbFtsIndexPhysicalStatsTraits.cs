using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the view [sys].[dm_db_fts_index_physical_stats].
    /// </summary>
    public static class SysDmDbFtsIndexPhysicalStatsTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_db_fts_index_physical_stats]";
         /// <summary> View id. </summary>
        public const int ID = -103402673;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_db_fts_index_physical_stats";
         /// <summary> Type. </summary>
        public const string TYPE = "V";
         /// <summary> Is system view. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is plain table. This is false for a view.
        /// </summary>
        public const bool IS_TABLE = false;
         /// <summary> Is fake view. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is table function view. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column positions are 1-based and consecutive from 1 to 4. OBJECT_ID comes first, and the
        /// three page counts follow at 2 to 4.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int FULLTEXT_INDEX_PAGE_COUNT_COLUMN_ID = 2;
        public const int KEYPHRASE_INDEX_PAGE_COUNT_COLUMN_ID = 3;
        public const int SIMILARITY_INDEX_PAGE_COUNT_COLUMN_ID = 4;
    }
}
