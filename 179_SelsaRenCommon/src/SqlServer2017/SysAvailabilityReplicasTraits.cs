namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Describes sys.availability_replicas with constants for its quoted and split names, object
    /// id, view type code and the ordinals of its twenty-one columns. Several columns come as a
    /// numeric code followed at once by a _DESC text column, so code that reads one of these pairs
    /// finds the text at the code's ordinal plus one.
    /// </summary>
    public static class SysAvailabilityReplicasTraits
    {
        public const string FULL_NAME = "[sys].[availability_replicas]";
        public const int ID = -774096994;
        public const string SCHEMA = "sys";
        public const string NAME = "availability_replicas";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals run 1 to 21 with no gaps.
        /// </summary>
        public const int REPLICA_ID_COLUMN_ID = 1;
        public const int GROUP_ID_COLUMN_ID = 2;
        public const int REPLICA_METADATA_ID_COLUMN_ID = 3;
        public const int REPLICA_SERVER_NAME_COLUMN_ID = 4;
        public const int OWNER_SID_COLUMN_ID = 5;
        public const int ENDPOINT_URL_COLUMN_ID = 6;
        /// <summary>
        /// Mode code and description pairs sit at 7 and 8 and at 9 and 10. For example,
        /// FAILOVER_MODE is 9, so FAILOVER_MODE_DESC is 10.
        /// </summary>
        public const int AVAILABILITY_MODE_COLUMN_ID = 7;
        public const int AVAILABILITY_MODE_DESC_COLUMN_ID = 8;
        public const int FAILOVER_MODE_COLUMN_ID = 9;
        public const int FAILOVER_MODE_DESC_COLUMN_ID = 10;
        public const int SESSION_TIMEOUT_COLUMN_ID = 11;
        /// <summary>
        /// The connection-permission pairs are 12 and 13 for the primary role and 14 and 15 for the
        /// secondary role.
        /// </summary>
        public const int PRIMARY_ROLE_ALLOW_CONNECTIONS_COLUMN_ID = 12;
        public const int PRIMARY_ROLE_ALLOW_CONNECTIONS_DESC_COLUMN_ID = 13;
        public const int SECONDARY_ROLE_ALLOW_CONNECTIONS_COLUMN_ID = 14;
        public const int SECONDARY_ROLE_ALLOW_CONNECTIONS_DESC_COLUMN_ID = 15;
        public const int CREATE_DATE_COLUMN_ID = 16;
        public const int MODIFY_DATE_COLUMN_ID = 17;
        public const int BACKUP_PRIORITY_COLUMN_ID = 18;
        public const int READ_ONLY_ROUTING_URL_COLUMN_ID = 19;
        /// <summary>
        /// SEEDING_MODE at 20 and SEEDING_MODE_DESC at 21 close the list as the last code and text
        /// pair.
        /// </summary>
        public const int SEEDING_MODE_COLUMN_ID = 20;
        public const int SEEDING_MODE_DESC_COLUMN_ID = 21;
    }
}
