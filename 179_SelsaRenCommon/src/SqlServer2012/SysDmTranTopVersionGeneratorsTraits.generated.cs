/*
 * Provides constants for the SQL Server view [sys].[dm_tran_top_version_generators]: its identity,
 * type code V, object-kind flags and positions 1 to 3 for its three columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
	public static class SysDmTranTopVersionGeneratorsTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_top_version_generators]";
		public const int ID = -905518681;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_top_version_generators";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE        = false;
		public const bool IS_FAKE_TABLE   = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int ROWSET_ID_COLUMN_ID = 2;
		public const int AGGREGATED_RECORD_LENGTH_IN_BYTES_COLUMN_ID = 3;
	}
}
