/*
 * Constants for dm_fts_parser: names, type code, four flags and eight column positions, in the
 * same shape as the view classes beside it.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_fts_parser]
    public static class SysDmFtsParserTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_parser]";
        public const int ID = -970703799;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_parser";
        /// <summary>
        /// "IF" rather than the "V" of the view classes; the four IS_ flags below are set
        /// separately and are all false.
        /// </summary>
        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int KEYWORD_COLUMN_ID = 1;
        public const int GROUP_ID_COLUMN_ID = 2;
        public const int PHRASE_ID_COLUMN_ID = 3;
        public const int OCCURRENCE_COLUMN_ID = 4;
        public const int SPECIAL_TERM_COLUMN_ID = 5;
        public const int DISPLAY_TERM_COLUMN_ID = 6;
        public const int EXPANSION_TYPE_COLUMN_ID = 7;
        public const int SOURCE_TERM_COLUMN_ID = 8;
    }
}
