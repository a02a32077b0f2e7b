/*
 * Holds compile-time constants for the sys.resource_governor_resource_pools view: names, an object
 * id, the type code "V", four false flags and ids for six columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.resource_governor_resource_pools
	/// This metadata describes the sys.resource_governor_resource_pools TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysResourceGovernorResourcePoolsTraits
	{
		/// <summary>
		/// FULL_NAME must stay equal to "[" + SCHEMA + "].[" + NAME + "]".
		/// </summary>
		public const string FULL_NAME = "[sys].[resource_governor_resource_pools]";
		public const int ID = -254;

		public const string SCHEMA = "sys";
		public const string NAME = "resource_governor_resource_pools";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ids are contiguous from 1. MAX_MEMORY_PERCENT_COLUMN_ID 6 is zero-based ordinal 5, and
		/// MIN_CPU_PERCENT_COLUMN_ID 3 is ordinal 2.
		/// </summary>
		public const int POOL_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int MIN_CPU_PERCENT_COLUMN_ID = 3;
		public const int MAX_CPU_PERCENT_COLUMN_ID = 4;
		public const int MIN_MEMORY_PERCENT_COLUMN_ID = 5;
		public const int MAX_MEMORY_PERCENT_COLUMN_ID = 6;
	}
}
