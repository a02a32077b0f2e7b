/*
 * Constants for [sys].[dm_fts_parser], type code "IF" for an inline table-valued function, with
 * its bracketed and split names, four false flags and eight column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFtsParserTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_parser]";

        public const int ID = -970703799;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_fts_parser";

        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// KEYWORD is 1 and DISPLAY_TERM is 6 here, whereas the index-keywords classes put
        /// DISPLAY_TERM at 2, so ordinals must be taken from this class.
        /// </summary>
        public const Int32 KEYWORD_COLUMN_ID = 1;

        public const Int32 GROUP_ID_COLUMN_ID = 2;

        public const Int32 PHRASE_ID_COLUMN_ID = 3;

        public const Int32 OCCURRENCE_COLUMN_ID = 4;

        public const Int32 SPECIAL_TERM_COLUMN_ID = 5;

        public const Int32 DISPLAY_TERM_COLUMN_ID = 6;

        public const Int32 EXPANSION_TYPE_COLUMN_ID = 7;

        public const Int32 SOURCE_TERM_COLUMN_ID = 8;
    }
}
