/*
 * Constants for [sys].[dm_fts_parser], type code "IF", with the ordinals of its eight result
 * columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmFtsParserTraits
	{
		/// <summary>
		/// Equals the bracketed SCHEMA and NAME joined by a dot.
		/// </summary>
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
		/// Ordinals run 1 to 8. KEYWORD is at 1 and DISPLAY_TERM at 6 here, whereas the keyword
		/// traits classes put DISPLAY_TERM at 2.
		/// </summary>
		public const int KEYWORD_COLUMN_ID = 1;
		public const int GROUP_ID_COLUMN_ID = 2;
		public const int PHRASE_ID_COLUMN_ID = 3;
		public const int OCCURRENCE_COLUMN_ID = 4;
		public const int SPECIAL_TERM_COLUMN_ID = 5;
		public const int DISPLAY_TERM_COLUMN_ID = 6;
		public const int EXPANSION_TYPE_COLUMN_ID = 7;
		public const int SOURCE_TERM_COLUMN_ID = 8;
	}
}
