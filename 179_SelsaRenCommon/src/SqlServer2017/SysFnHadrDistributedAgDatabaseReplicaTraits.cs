/*
 * Compile-time metadata for [sys].[fn_hadr_distributed_ag_database_replica], an IF function whose
 * single result column, GROUP_DATABASE_ID, has ordinal 1. Every value is a const, so callers see
 * changes only after recompiling.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnHadrDistributedAgDatabaseReplicaTraits
	{
		public const string FULL_NAME = "[sys].[fn_hadr_distributed_ag_database_replica]";
		public const int ID = -530876045;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_hadr_distributed_ag_database_replica";
		public const string TYPE = @"IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int GROUP_DATABASE_ID_COLUMN_ID = 1;
		#endregion
	}
	#endregion
}
