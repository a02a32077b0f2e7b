/*
 * Constants for [sys].[dm_hadr_availability_group_states]: its name parts, ID, view type code,
 * four false flags and eight column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmHadrAvailabilityGroupStatesTraits
	{
		/// <summary>
		/// Equals "[" + SCHEMA + "].[" + NAME + "]".
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_hadr_availability_group_states]";
		public const int ID = -683019598;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_hadr_availability_group_states";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int GROUP_ID_COLUMN_ID = 1;
		public const int PRIMARY_REPLICA_COLUMN_ID = 2;
		/// <summary>
		/// Each health column is followed by its _DESC companion: 3 and 4, 5 and 6, and 7 and 8.
		/// </summary>
		public const int PRIMARY_RECOVERY_HEALTH_COLUMN_ID = 3;
		public const int PRIMARY_RECOVERY_HEALTH_DESC_COLUMN_ID = 4;
		public const int SECONDARY_RECOVERY_HEALTH_COLUMN_ID = 5;
		public const int SECONDARY_RECOVERY_HEALTH_DESC_COLUMN_ID = 6;
		public const int SYNCHRONIZATION_HEALTH_COLUMN_ID = 7;
		public const int SYNCHRONIZATION_HEALTH_DESC_COLUMN_ID = 8;
	}
}
