/*
 * Constants for [sys].[dm_fts_index_keywords_position_by_document], type "IF": its full and split
 * names, four false flags and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFtsIndexKeywordsPositionByDocumentTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_index_keywords_position_by_document]";

        public const int ID = -710724260;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_fts_index_keywords_position_by_document";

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
        /// POSITION takes ordinal 5, the slot that holds OCCURRENCE_COUNT in the by-document class
        /// and PROPERTY_ID in the by-property class; ordinals 1 to 4 are shared by all three.
        /// </summary>
        public const Int32 POSITION_COLUMN_ID = 5;
    }
}
