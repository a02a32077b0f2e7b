/*
 * Constants describing [sys].[dm_fts_index_keywords_position_by_document]; the first four column
 * ids match those in the by-property traits, and only column 5 differs, holding a position instead
 * of a property id.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmFtsIndexKeywordsPositionByDocumentTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_index_keywords_position_by_document]";
        public const int ID = -710724260;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_index_keywords_position_by_document";
        public const string TYPE = "IF";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        /// <summary>
        /// Column ids run 1 to 5 without gaps, so the highest id is also the column count.
        /// </summary>
        public const int KEYWORD_COLUMN_ID = 1;

        public const int DISPLAY_TERM_COLUMN_ID = 2;

        public const int COLUMN_ID_COLUMN_ID = 3;

        public const int DOCUMENT_ID_COLUMN_ID = 4;

        public const int POSITION_COLUMN_ID = 5;
        #endregion
        
    }
}
