/*
 * Holds constant metadata for sys.dm_fts_index_keywords_by_document, type code "IF", with five
 * column positions. The first three match SysDmFtsIndexKeywordsTraits.
 */
namespace SelsaRen.Common.SqlServer2012
{
	/// <summary>
	/// Common metadata for entities within sys.dm_fts_index_keywords_by_document
	/// </summary>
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

		#region Columns

		public const int KEYWORD_COLUMN_ID = 1;
		public const int DISPLAY_TERM_COLUMN_ID = 2;
		public const int COLUMN_ID_COLUMN_ID = 3;
		/// <summary>
		/// DOCUMENT_ID at 4 and OCCURRENCE_COUNT at 5 take the place of the single DOCUMENT_COUNT
		/// column, which the plain keywords class puts at 4.
		/// </summary>
		public const int DOCUMENT_ID_COLUMN_ID = 4;
		public const int OCCURRENCE_COUNT_COLUMN_ID = 5;

		#endregion
	}
}
