/*
 * Holds the quoted name, parts and type code of [sys].[dm_fts_parser] together with ids 1 to 8 for
 * its columns.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmFtsParserTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_parser]";
        public const int ID = -970703799;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_parser";
        public const string TYPE = "IF";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        /// <summary>
        /// KEYWORD is id 1 here as in the index keyword traits, but DISPLAY_TERM is id 6 rather
        /// than 2, so ids for same-named columns cannot be carried across these classes.
        /// </summary>
        public const int KEYWORD_COLUMN_ID = 1;

        public const int GROUP_ID_COLUMN_ID = 2;

        public const int PHRASE_ID_COLUMN_ID = 3;

        public const int OCCURRENCE_COLUMN_ID = 4;

        public const int SPECIAL_TERM_COLUMN_ID = 5;

        public const int DISPLAY_TERM_COLUMN_ID = 6;

        public const int EXPANSION_TYPE_COLUMN_ID = 7;

        public const int SOURCE_TERM_COLUMN_ID = 8;
        #endregion
        
    }
}
