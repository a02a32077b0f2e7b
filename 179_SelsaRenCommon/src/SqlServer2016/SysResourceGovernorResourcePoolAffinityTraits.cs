/*
 * Static constants identify the sys.resource_governor_resource_pool_affinity catalog view by
 * bracketed name, schema, name, a negative ID and type code V. All four kind flags are false, and
 * its three columns are numbered from 1.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysResourceGovernorResourcePoolAffinityTraits
	{
		public const string FULL_NAME = "[sys].[resource_governor_resource_pool_affinity]";
		public const int ID = -266;
		public const string SCHEMA = "sys";
		public const string NAME = "resource_governor_resource_pool_affinity";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int POOL_ID_COLUMN_ID = 1;
		public const int PROCESSOR_GROUP_COLUMN_ID = 2;
		public const int SCHEDULER_MASK_COLUMN_ID = 3;
	}

}
