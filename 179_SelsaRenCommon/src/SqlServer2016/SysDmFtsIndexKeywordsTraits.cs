/*
 * Names [sys].[dm_fts_index_keywords] and numbers its four columns; it shares ids 1 to 3 with the
 * other keyword traits, while id 4 holds a document count.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmFtsIndexKeywordsTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_index_keywords]";
        public const int ID = -813060674;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_index_keywords";
        public const string TYPE = "IF";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        public const int KEYWORD_COLUMN_ID = 1;

        public const int DISPLAY_TERM_COLUMN_ID = 2;

        public const int COLUMN_ID_COLUMN_ID = 3;

        /// <summary>
        /// Highest id here is 4, one fewer than in the by-document and by-property variants.
        /// </summary>
        public const int DOCUMENT_COUNT_COLUMN_ID = 4;
        #endregion
        
    }
}
