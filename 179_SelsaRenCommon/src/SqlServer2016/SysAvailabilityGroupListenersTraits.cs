namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAvailabilityGroupListeners" />.
    /// </summary>
    public static class SysAvailabilityGroupListenersTraits
    {
        /// <summary>
        /// Equals to "[sys].[availability_group_listeners]"
        /// </summary>
        public const string FULL_NAME = "[sys].[availability_group_listeners]";
        /// <summary>
        /// Equals to -272908812
        /// </summary>
        public const int ID = -272908812;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "availability_group_listeners"
        /// </summary>
        public const string NAME = "availability_group_listeners";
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
        public const int GROUP_ID_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int LISTENER_ID_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int DNS_NAME_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int PORT_COLUMN_ID = 4;
        /// <summary>
        /// Equals to 5
        /// </summary>
        public const int IS_CONFORMANT_COLUMN_ID = 5;
        /// <summary>
        /// Equals to 6
        /// </summary>
        public const int IP_CONFIGURATION_STRING_FROM_CLUSTER_COLUMN_ID = 6;
    }
}
