/*
 * Holds compile-time constants for the sys.resource_governor_external_resource_pools view: name
 * parts, type code, four false kind flags and column ordinals 1 through 6.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysResourceGovernorExternalResourcePoolsTraits
	{
		public const string FULL_NAME = "[sys].[resource_governor_external_resource_pools]";
		public const int ID = -268;
		public const string SCHEMA = "sys";
		public const string NAME = "resource_governor_external_resource_pools";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;	

		public const int EXTERNAL_POOL_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		/// <summary>
		/// Holds ordinal 3, not a percentage; the same-named constant in
		/// SysResourceGovernorResourcePoolsTraits is 4.
		/// </summary>
		public const int MAX_CPU_PERCENT_COLUMN_ID = 3;
		public const int MAX_MEMORY_PERCENT_COLUMN_ID = 4;
		public const int MAX_PROCESSES_COLUMN_ID = 5;
		public const int VERSION_COLUMN_ID = 6;
	}
}
