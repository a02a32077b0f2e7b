/*
 * Describes the sys.database_mirroring catalog view for positional reads: identity constants, then
 * 21 ordinals numbered 1 to 21 with no gaps. Every column name except DATABASE_ID starts with
 * MIRRORING_.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDatabaseMirroringTraits
	{
		public const string FULL_NAME                = "[sys].[database_mirroring]";
		public const int    ID                       = -241;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "database_mirroring";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		public const int DATABASE_ID_COLUMN_ID                             = 1;
		public const int MIRRORING_GUID_COLUMN_ID                         = 2;
		/// <summary>
		/// State, role, safety level and witness state each appear as a coded column followed by
		/// its _DESC column, at 3/4, 5/6, 8/9 and 14/15.
		/// </summary>
		public const int MIRRORING_STATE_COLUMN_ID                        = 3;
		public const int MIRRORING_STATE_DESC_COLUMN_ID                  = 4;
		public const int MIRRORING_ROLE_COLUMN_ID                         = 5;
		public const int MIRRORING_ROLE_DESC_COLUMN_ID                   = 6;
		/// <summary>
		/// Each sequence column sits right after the pair that shares its name, ROLE_SEQUENCE at 7
		/// and SAFETY_SEQUENCE at 10, so adding a column to either group shifts every later
		/// position.
		/// </summary>
		public const int MIRRORING_ROLE_SEQUENCE_COLUMN_ID               = 7;
		public const int MIRRORING_SAFETY_LEVEL_COLUMN_ID                 = 8;
		public const int MIRRORING_SAFETY_LEVEL_DESC_COLUMN_ID           = 9;
		public const int MIRRORING_SAFETY_SEQUENCE_COLUMN_ID             = 10;
		public const int MIRRORING_PARTNER_NAME_COLUMN_ID                = 11;
		public const int MIRRORING_PARTNER_INSTANCE_COLUMN_ID            = 12;
		public const int MIRRORING_WITNESS_NAME_COLUMN_ID                = 13;
		public const int MIRRORING_WITNESS_STATE_COLUMN_ID               = 14;
		public const int MIRRORING_WITNESS_STATE_DESC_COLUMN_ID         = 15;
		/// <summary>
		/// FAILOVER_LSN at 16 is separated from the two LSN columns at 20 and 21 by the timeout and
		/// redo-queue columns at 17 to 19.
		/// </summary>
		public const int MIRRORING_FAILOVER_LSN_COLUMN_ID                = 16;
		public const int MIRRORING_CONNECTION_TIMEOUT_COLUMN_ID          = 17;
		public const int MIRRORING_REDO_QUEUE_COLUMN_ID                 = 18;
		public const int MIRRORING_REDO_QUEUE_TYPE_COLUMN_ID             = 19;
		public const int MIRRORING_END_OF_LOG_LSN_COLUMN_ID             = 20;
		public const int MIRRORING_REPLICATION_LSN_COLUMN_ID            = 21;
	}
}
