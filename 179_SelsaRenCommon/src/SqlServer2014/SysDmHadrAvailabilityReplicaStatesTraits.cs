/*
 * Collects compile-time constants for [sys].[dm_hadr_availability_replica_states]: the bracketed
 * name and its parts, an ID, the view type code, four flags that are all false, and sixteen column
 * ordinals. Code reading this view can pick columns by these names. Because they are consts,
 * callers hold copies that change only when they are recompiled.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmHadrAvailabilityReplicaStatesTraits
	{
		/// <summary>
		/// Equals "[" + SCHEMA + "].[" + NAME + "]", giving
		/// "[sys].[dm_hadr_availability_replica_states]".
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_hadr_availability_replica_states]";
		public const int ID = -744484871;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_hadr_availability_replica_states";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run from 1 to 16 without gaps. REPLICA_ID and GROUP_ID are at 1 and 2 here,
		/// while the replica cluster states traits put GROUP_ID at 3.
		/// </summary>
		public const int REPLICA_ID_COLUMN_ID = 1;
		public const int GROUP_ID_COLUMN_ID = 2;
		public const int IS_LOCAL_COLUMN_ID = 3;
		/// <summary>
		/// From ROLE onward, each code column is followed by its _DESC companion: 4 and 5, 6 and 7,
		/// 8 and 9, 10 and 11, and 12 and 13.
		/// </summary>
		public const int ROLE_COLUMN_ID = 4;
		public const int ROLE_DESC_COLUMN_ID = 5;
		public const int OPERATIONAL_STATE_COLUMN_ID = 6;
		public const int OPERATIONAL_STATE_DESC_COLUMN_ID = 7;
		public const int CONNECTED_STATE_COLUMN_ID = 8;
		public const int CONNECTED_STATE_DESC_COLUMN_ID = 9;
		public const int RECOVERY_HEALTH_COLUMN_ID = 10;
		public const int RECOVERY_HEALTH_DESC_COLUMN_ID = 11;
		public const int SYNCHRONIZATION_HEALTH_COLUMN_ID = 12;
		public const int SYNCHRONIZATION_HEALTH_DESC_COLUMN_ID = 13;
		/// <summary>
		/// The three last-connect-error columns take the final ordinals, 14 to 16.
		/// </summary>
		public const int LAST_CONNECT_ERROR_NUMBER_COLUMN_ID = 14;
		public const int LAST_CONNECT_ERROR_DESCRIPTION_COLUMN_ID = 15;
		public const int LAST_CONNECT_ERROR_TIMESTAMP_COLUMN_ID = 16;
	}
}
