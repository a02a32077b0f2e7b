/*
 * Constants for [sys].[dm_fts_index_keywords_by_document], whose type code "IF" is SQL Server's
 * code for an inline table-valued function. The class gives the ordinals of its five result
 * columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmFtsIndexKeywordsByDocumentTraits
	{
		public const string FULL_NAME = "[sys].[dm_fts_index_keywords_by_document]";
		public const int ID = -323699844;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_fts_index_keywords_by_document";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The first three ordinals match those in the keywords and keywords-by-property traits.
		/// </summary>
		public const int KEYWORD_COLUMN_ID = 1;
		public const int DISPLAY_TERM_COLUMN_ID = 2;
		/// <summary>
		/// Ordinal of the column named column_id, which is position 3.
		/// </summary>
		public const int COLUMN_ID_COLUMN_ID = 3;
		public const int DOCUMENT_ID_COLUMN_ID = 4;
		public const int OCCURRENCE_COUNT_COLUMN_ID = 5;
	}
}
