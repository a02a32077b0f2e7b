/*
 * Gathers compile-time constants for the [sys].[dm_fts_index_keywords_by_property] object: its
 * quoted full name, its schema, name and type code, four flags, and the 1-based ids of its five
 * columns.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmFtsIndexKeywordsByPropertyTraits
    {
        /// <summary>
        /// Bracketed form of SCHEMA and NAME joined by a dot; edit all three together so they keep
        /// agreeing.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_fts_index_keywords_by_property]";
        public const int ID = -245696018;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_index_keywords_by_property";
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

        public const int DOCUMENT_ID_COLUMN_ID = 4;

        public const int PROPERTY_ID_COLUMN_ID = 5;
        #endregion
        
    }
}
