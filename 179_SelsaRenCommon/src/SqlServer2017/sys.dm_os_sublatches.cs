/*
 * Holds compile-time constants for the sys.dm_os_sublatches view: its bracketed full name, a
 * negative object id, schema and name, the view type code "V", four false kind flags and column
 * ids 1 to 3.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmOsSublatchesTraits
	{
		public const string FULL_NAME = "[sys].[dm_os_sublatches]";
		public const int ID = -824946312;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_os_sublatches";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int SUPERLATCH_ADDRESS_COLUMN_ID = 1;
		public const int SUBLATCH_ADDRESS_COLUMN_ID = 2;
		public const int PARTITION_ID_COLUMN_ID = 3;
	}
}
