/*
 * Constants for [sys].[dm_hadr_availability_replica_cluster_nodes]: its name parts, ID, view type
 * code, four false flags and three column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmHadrAvailabilityReplicaClusterNodesTraits
	{
		/// <summary>
		/// Built from the bracketed SCHEMA and NAME.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_hadr_availability_replica_cluster_nodes]";
		public const int ID = -534160742;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_hadr_availability_replica_cluster_nodes";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run 1 to 3.
		/// </summary>
		public const int GROUP_NAME_COLUMN_ID = 1;
		public const int REPLICA_SERVER_NAME_COLUMN_ID = 2;
		public const int NODE_NAME_COLUMN_ID = 3;
	}
}
