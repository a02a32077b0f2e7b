/*
 * Holds constant metadata for sys.dm_fts_index_keywords_by_property, type code "IF", with five
 * column positions. The first four match SysDmFtsIndexKeywordsByDocumentTraits.
 */
namespace SelsaRen.Common.SqlServer2012
{
	/// <summary>
	/// Common metadata for entities within sys.dm_fts_index_keywords_by_property
	/// </summary>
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

		#region Columns

		public const int KEYWORD_COLUMN_ID = 1;
		public const int DISPLAY_TERM_COLUMN_ID = 2;
		public const int COLUMN_ID_COLUMN_ID = 3;
		public const int DOCUMENT_ID_COLUMN_ID = 4;
		/// <summary>
		/// PROPERTY_ID takes position 5, where the by-document class has OCCURRENCE_COUNT, so code
		/// shared by the two views cannot treat position 5 alike.
		/// </summary>
		public const int PROPERTY_ID_COLUMN_ID = 5;

		#endregion
	}
}
