/*
 * Constants for [sys].[dm_fts_index_keywords_by_property], type "IF", with its names, four false
 * flags and five 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFtsIndexKeywordsByPropertyTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_index_keywords_by_property]";

        public const int ID = -245696018;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_fts_index_keywords_by_property";

        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 KEYWORD_COLUMN_ID = 1;

        public const Int32 DISPLAY_TERM_COLUMN_ID = 2;

        public const Int32 COLUMN_ID_COLUMN_ID = 3;

        public const Int32 DOCUMENT_ID_COLUMN_ID = 4;

        /// <summary>
        /// Ordinals 1 to 4 match the by-document class; only ordinal 5 differs, with PROPERTY_ID
        /// here in place of OCCURRENCE_COUNT.
        /// </summary>
        public const Int32 PROPERTY_ID_COLUMN_ID = 5;
    }
}
