/*
 * Constants for [sys].[dm_fts_outstanding_batches]: its bracketed name and parts, an ID, the view
 * type code, four false flags and thirteen column ordinals, for code that reads this view's
 * columns by position.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmFtsOutstandingBatchesTraits
	{
		/// <summary>
		/// Built from SCHEMA and NAME in brackets. Edit all three together.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_fts_outstanding_batches]";
		public const int ID = -968503520;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_fts_outstanding_batches";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run from 1 to 13 without gaps.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int CATALOG_ID_COLUMN_ID = 2;
		public const int TABLE_ID_COLUMN_ID = 3;
		public const int BATCH_ID_COLUMN_ID = 4;
		/// <summary>
		/// The three address columns occupy consecutive ordinals, 5 to 7.
		/// </summary>
		public const int MEMORY_ADDRESS_COLUMN_ID = 5;
		public const int CRAWL_MEMORY_ADDRESS_COLUMN_ID = 6;
		public const int MEMREGION_MEMORY_ADDRESS_COLUMN_ID = 7;
		public const int HR_BATCH_COLUMN_ID = 8;
		public const int IS_RETRY_BATCH_COLUMN_ID = 9;
		/// <summary>
		/// RETRY_HINTS at 10 is followed by its description at 11.
		/// </summary>
		public const int RETRY_HINTS_COLUMN_ID = 10;
		public const int RETRY_HINTS_DESCRIPTION_COLUMN_ID = 11;
		public const int DOC_FAILED_COLUMN_ID = 12;
		public const int BATCH_TIMESTAMP_COLUMN_ID = 13;
	}
}
