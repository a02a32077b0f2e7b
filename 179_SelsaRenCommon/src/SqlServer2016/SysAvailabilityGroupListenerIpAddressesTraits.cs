namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAvailabilityGroupListenerIpAddresses" />.
    /// </summary>
    public static class SysAvailabilityGroupListenerIpAddressesTraits
    {
        /// <summary>
        /// Equals to "[sys].[availability_group_listener_ip_addresses]"
        /// </summary>
        public const string FULL_NAME = "[sys].[availability_group_listener_ip_addresses]";
        /// <summary>
        /// Equals to -107098490
        /// </summary>
        public const int ID = -107098490;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "availability_group_listener_ip_addresses"
        /// </summary>
        public const string NAME = "availability_group_listener_ip_addresses";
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
        public const int LISTENER_ID_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int IP_ADDRESS_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int IP_SUBNET_MASK_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int IS_DHCP_COLUMN_ID = 4;
        /// <summary>
        /// Equals to 5
        /// </summary>
        public const int NETWORK_SUBNET_IP_COLUMN_ID = 5;
        /// <summary>
        /// Equals to 6
        /// </summary>
        public const int NETWORK_SUBNET_PREFIX_LENGTH_COLUMN_ID = 6;
        /// <summary>
        /// Equals to 7
        /// </summary>
        public const int NETWORK_SUBNET_IPV4_MASK_COLUMN_ID = 7;
        /// <summary>
        /// Equals to 8
        /// </summary>
        public const int STATE_COLUMN_ID = 8;
        /// <summary>
        /// Equals to 9
        /// </summary>
        public const int STATE_DESC_COLUMN_ID = 9;
    }
}
