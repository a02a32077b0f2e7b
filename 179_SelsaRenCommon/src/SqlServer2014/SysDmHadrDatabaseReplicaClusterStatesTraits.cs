/*
 * Constants for [sys].[dm_hadr_database_replica_cluster_states]: its bracketed name and parts, an
 * ID, the view type code, four false flags and eight column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmHadrDatabaseReplicaClusterStatesTraits
	{
		/// <summary>
		/// Equals "[" + SCHEMA + "].[" + NAME + "]". Change it together with SCHEMA and NAME.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_hadr_database_replica_cluster_states]";
		public const int ID = -208573699;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_hadr_database_replica_cluster_states";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run from 1 to 8 without gaps.
		/// </summary>
		public const int REPLICA_ID_COLUMN_ID = 1;
		public const int GROUP_DATABASE_ID_COLUMN_ID = 2;
		public const int DATABASE_NAME_COLUMN_ID = 3;
		/// <summary>
		/// The three IS_ flags occupy ordinals 4 to 6, and the two LSN columns follow at 7 and 8.
		/// </summary>
		public const int IS_FAILOVER_READY_COLUMN_ID = 4;
		public const int IS_PENDING_SECONDARY_SUSPEND_COLUMN_ID = 5;
		public const int IS_DATABASE_JOINED_COLUMN_ID = 6;
		public const int RECOVERY_LSN_COLUMN_ID = 7;
		public const int TRUNCATION_LSN_COLUMN_ID = 8;
	}
}
