namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Names sys.availability_read_only_routing_lists and numbers its three columns 1 to 3 for
    /// lookup by ordinal.
    /// </summary>
    public static class SysAvailabilityReadOnlyRoutingListsTraits
    {
        public const string FULL_NAME = "[sys].[availability_read_only_routing_lists]";
        public const int ID = -921856217;
        public const string SCHEMA = "sys";
        public const string NAME = "availability_read_only_routing_lists";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// REPLICA_ID and READ_ONLY_REPLICA_ID are separate columns, 1 and 3, with ROUTING_PRIORITY
        /// between them.
        /// </summary>
        public const int REPLICA_ID_COLUMN_ID = 1;
        public const int ROUTING_PRIORITY_COLUMN_ID = 2;
        public const int READ_ONLY_REPLICA_ID_COLUMN_ID = 3;
    }
}
