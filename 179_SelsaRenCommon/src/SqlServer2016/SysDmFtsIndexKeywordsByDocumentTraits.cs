/*
 * Holds constants for sys.dm_fts_index_keywords_by_document, type code IF (inline table-valued
 * function). They cover the quoted name, an integer ID, schema and name, four flags and five
 * gapless 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2016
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
	public const int KEYWORD_COLUMN_ID = 1;
	public const int DISPLAY_TERM_COLUMN_ID = 2;
	/// <summary>
	/// Ordinal 3. The doubled suffix comes from the same NAME plus _COLUMN_ID pattern every ordinal
	/// constant here follows.
	/// </summary>
	public const int COLUMN_ID_COLUMN_ID = 3;
	public const int DOCUMENT_ID_COLUMN_ID = 4;
	public const int OCCURRENCE_COUNT_COLUMN_ID = 5;
}

}
