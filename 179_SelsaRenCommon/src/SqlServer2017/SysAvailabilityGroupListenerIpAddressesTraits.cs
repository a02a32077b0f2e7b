/*
 * Describes sys.availability_group_listener_ip_addresses with constants for its names, object id,
 * view type code and the ordinals of its nine columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysAvailabilityGroupListenerIpAddressesTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]"; the bracket quoting lets the value be dropped
        /// straight into T-SQL text.
        /// </summary>
        public const string FULL_NAME = "[sys].[availability_group_listener_ip_addresses]";
        public const int ID = -107098490;
        public const string SCHEMA = "sys";
        public const string NAME = "availability_group_listener_ip_addresses";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals are 1-based and contiguous up to 9. STATE at 8 and STATE_DESC at 9 sit next to
        /// each other as a code and text pair.
        /// </summary>
        public const int LISTENER_ID_COLUMN_ID = 1;
        public const int IP_ADDRESS_COLUMN_ID = 2;
        public const int IP_SUBNET_MASK_COLUMN_ID = 3;
        public const int IS_DHCP_COLUMN_ID = 4;
        public const int NETWORK_SUBNET_IP_COLUMN_ID = 5;
        public const int NETWORK_SUBNET_PREFIX_LENGTH_COLUMN_ID = 6;
        public const int NETWORK_SUBNET_IPV4_MASK_COLUMN_ID = 7;
        public const int STATE_COLUMN_ID = 8;
        public const int STATE_DESC_COLUMN_ID = 9;
    }
}
