/*
 * Compile-time metadata for [sys].[fn_hadr_distributed_ag_replica], an IF function with one result
 * column, GROUP_ID, at ordinal 1. As consts, the values are copied into callers when they compile.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnHadrDistributedAgReplicaTraits
	{
		public const string FULL_NAME = "[sys].[fn_hadr_distributed_ag_replica]";
		public const int ID = -319485775;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_hadr_distributed_ag_replica";
		public const string TYPE = @"IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int GROUP_ID_COLUMN_ID = 1;
		#endregion
	}
	#endregion
}
