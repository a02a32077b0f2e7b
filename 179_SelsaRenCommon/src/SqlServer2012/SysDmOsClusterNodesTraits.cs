/*
 * Compile-time constants for [sys].[dm_os_cluster_nodes], type code "V", with its names, ID, four
 * false flags and four 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{

	/// <summary>Static metadata and traits for [sys].[dm_os_cluster_nodes]</summary>
	public static class SysDmOsClusterNodesTraits
	{
		public const string FULL_NAME = @"[sys].[dm_os_cluster_nodes]";
		public const int ID = -39192848;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_cluster_nodes";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// NODENAME is ordinal 1, and IS_CURRENT_OWNER at 4 is the highest here.
		/// </summary>
		public const int NODENAME_COLUMN_ID = 1;
		public const int STATUS_COLUMN_ID = 2;
		public const int STATUS_DESCRIPTION_COLUMN_ID = 3;
		public const int IS_CURRENT_OWNER_COLUMN_ID = 4;
	}
}
