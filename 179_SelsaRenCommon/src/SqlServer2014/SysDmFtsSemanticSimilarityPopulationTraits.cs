/*
 * Constants for [sys].[dm_fts_semantic_similarity_population]: its bracketed name and parts, an
 * ID, the view type code, four false flags and twelve column ordinals used to address this view's
 * columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmFtsSemanticSimilarityPopulationTraits
	{
		/// <summary>
		/// Composed of SCHEMA and NAME in brackets. Nothing recomputes it, so keep it in step by
		/// hand.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_fts_semantic_similarity_population]";
		public const int ID = -404521279;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_fts_semantic_similarity_population";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run from 1 to 12.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int CATALOG_ID_COLUMN_ID = 2;
		public const int TABLE_ID_COLUMN_ID = 3;
		public const int DOCUMENT_COUNT_COLUMN_ID = 4;
		public const int DOCUMENT_PROCESSED_COUNT_COLUMN_ID = 5;
		/// <summary>
		/// Code columns sit next to their _DESCRIPTION columns: 6 and 7, and 9 and 10.
		/// </summary>
		public const int COMPLETION_TYPE_COLUMN_ID = 6;
		public const int COMPLETION_TYPE_DESCRIPTION_COLUMN_ID = 7;
		public const int WORKER_COUNT_COLUMN_ID = 8;
		public const int STATUS_COLUMN_ID = 9;
		public const int STATUS_DESCRIPTION_COLUMN_ID = 10;
		public const int START_TIME_COLUMN_ID = 11;
		public const int INCREMENTAL_TIMESTAMP_COLUMN_ID = 12;
	}
}
