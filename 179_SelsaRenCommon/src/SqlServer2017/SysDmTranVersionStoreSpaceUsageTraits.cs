/*
 * Holds catalog constants for the view [sys].[dm_tran_version_store_space_usage]: quoted name,
 * object id, schema, name, view type code, four false kind flags, and the 1-based positions of its
 * 3 columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmTranVersionStoreSpaceUsageTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_version_store_space_usage]";
		public const int ID = -488195291;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_version_store_space_usage";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int RESERVED_PAGE_COUNT_COLUMN_ID = 2;
		public const int RESERVED_SPACE_KB_COLUMN_ID = 3;
	}
}
