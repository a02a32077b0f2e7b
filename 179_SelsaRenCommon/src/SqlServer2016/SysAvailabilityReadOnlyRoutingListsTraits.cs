namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAvailabilityReadOnlyRoutingLists" />.
    /// </summary>
    public static class SysAvailabilityReadOnlyRoutingListsTraits
    {
        /// <summary>
        /// Equals to "[sys].[availability_read_only_routing_lists]"
        /// </summary>
        public const string FULL_NAME = "[sys].[availability_read_only_routing_lists]";
        /// <summary>
        /// Equals to -921856217
        /// </summary>
        public const int ID = -921856217;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "availability_read_only_routing_lists"
        /// </summary>
        public const string NAME = "availability_read_only_routing_lists";
        /// <summary>
        /// Equals to "V"
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Equals to 1
        /// </summary>
        public const int REPLICA_ID_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int ROUTING_PRIORITY_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int READ_ONLY_REPLICA_ID_COLUMN_ID = 3;
    }
}
