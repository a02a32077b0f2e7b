/*
 * Constants for [sys].[dm_fts_index_keywords], type code "IF", with ordinals for its four result
 * columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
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
		public const int KEYWORD_COLUMN_ID = 1;
		public const int DISPLAY_TERM_COLUMN_ID = 2;
		public const int COLUMN_ID_COLUMN_ID = 3;
		/// <summary>
		/// Ordinals 1 to 3 are shared with the by-document and by-property traits. Position 4 holds
		/// DOCUMENT_COUNT here.
		/// </summary>
		public const int DOCUMENT_COUNT_COLUMN_ID = 4;
	}
}
