/*
 * Holds compile-time constants for the sys.dm_resource_governor_external_resource_pool_affinity
 * view: identity strings, a negative object id, type code "V", four false kind flags and three
 * column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmResourceGovernorExternalResourcePoolAffinityTraits
	{
		public const string FULL_NAME = "[sys].[dm_resource_governor_external_resource_pool_affinity]";
		public const int ID = -812293857;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_resource_governor_external_resource_pool_affinity";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ordinals run 1 to 3 contiguously, pool id first.
		/// </summary>
		public const int EXTERNAL_POOL_ID_COLUMN_ID = 1;
		public const int PROCESSOR_GROUP_COLUMN_ID = 2;
		public const int CPU_MASK_COLUMN_ID = 3;
	}
}
