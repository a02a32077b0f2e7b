/*
 * Constants for [sys].[dm_fts_index_keywords_by_property], an object of type code "IF", with
 * ordinals for its five result columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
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
		public const int KEYWORD_COLUMN_ID = 1;
		public const int DISPLAY_TERM_COLUMN_ID = 2;
		public const int COLUMN_ID_COLUMN_ID = 3;
		/// <summary>
		/// Ordinals 1 to 4 match the by-document traits. Only the fifth column differs: PROPERTY_ID
		/// here, OCCURRENCE_COUNT there.
		/// </summary>
		public const int DOCUMENT_ID_COLUMN_ID = 4;
		public const int PROPERTY_ID_COLUMN_ID = 5;
	}
}
