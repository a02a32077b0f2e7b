/*
 * Holds constant metadata for sys.dm_fts_index_keywords, type code "IF", and four column positions
 * from KEYWORD at 1 to DOCUMENT_COUNT at 4.
 */
namespace SelsaRen.Common.SqlServer2012
{
	/// <summary>
	/// Common metadata for entities within sys.dm_fts_index_keywords
	/// </summary>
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

		#region Columns

		public const int KEYWORD_COLUMN_ID = 1;
		public const int DISPLAY_TERM_COLUMN_ID = 2;
		/// <summary>
		/// This is the position, 3, of a column named column_id. It follows the same naming pattern
		/// as the other constants and carries no further meaning.
		/// </summary>
		public const int COLUMN_ID_COLUMN_ID = 3;
		public const int DOCUMENT_COUNT_COLUMN_ID = 4;

		#endregion
	}
}
