#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysAvailabilityReplicasTraits
	{
		/// <summary>
		/// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot; if
		/// any of the three strings changes, the others must be kept in step.
		/// </summary>
		public const string FULL_NAME = "[sys].[availability_replicas]";
		/// <summary>
		/// ID is held as a literal; no other member here is derived from it.
		/// </summary>
		public const int ID = -774096994;
		public const string SCHEMA = "sys";
		public const string NAME = "availability_replicas";
		/// <summary>
		/// "V" is the sys.objects type code for a view, which matches all four kind flags below
		/// being false.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Column ordinals start at 1 and rise by one in declared order with no gaps, ending at 21
		/// for SEEDING_MODE_DESC.
		/// </summary>
		public const int REPLICA_ID_COLUMN_ID = 1;
		public const int GROUP_ID_COLUMN_ID = 2;
		public const int REPLICA_METADATA_ID_COLUMN_ID = 3;
		public const int REPLICA_SERVER_NAME_COLUMN_ID = 4;
		public const int OWNER_SID_COLUMN_ID = 5;
		public const int ENDPOINT_URL_COLUMN_ID = 6;
		public const int AVAILABILITY_MODE_COLUMN_ID = 7;
		public const int AVAILABILITY_MODE_DESC_COLUMN_ID = 8;
		public const int FAILOVER_MODE_COLUMN_ID = 9;
		public const int FAILOVER_MODE_DESC_COLUMN_ID = 10;
		public const int SESSION_TIMEOUT_COLUMN_ID = 11;
		public const int PRIMARY_ROLE_ALLOW_CONNECTIONS_COLUMN_ID = 12;
		public const int PRIMARY_ROLE_ALLOW_CONNECTIONS_DESC_COLUMN_ID = 13;
		public const int SECONDARY_ROLE_ALLOW_CONNECTIONS_COLUMN_ID = 14;
		public const int SECONDARY_ROLE_ALLOW_CONNECTIONS_DESC_COLUMN_ID = 15;
		public const int CREATE_DATE_COLUMN_ID = 16;
		public const int MODIFY_DATE_COLUMN_ID = 17;
		public const int BACKUP_PRIORITY_COLUMN_ID = 18;
		public const int READ_ONLY_ROUTING_URL_COLUMN_ID = 19;
		public const int SEEDING_MODE_COLUMN_ID = 20;
		public const int SEEDING_MODE_DESC_COLUMN_ID = 21;
	} // class SysAvailabilityReplicasTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591
