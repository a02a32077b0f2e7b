/*
 * Constants for [sys].[dm_fts_index_keywords], type "IF", giving its names, four false flags and
 * four column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFtsIndexKeywordsTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_index_keywords]";

        public const int ID = -813060674;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_fts_index_keywords";

        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 KEYWORD_COLUMN_ID = 1;

        public const Int32 DISPLAY_TERM_COLUMN_ID = 2;

        public const Int32 COLUMN_ID_COLUMN_ID = 3;

        /// <summary>
        /// DOCUMENT_COUNT takes ordinal 4, where the by-document classes place DOCUMENT_ID.
        /// </summary>
        public const Int32 DOCUMENT_COUNT_COLUMN_ID = 4;
    }
}
