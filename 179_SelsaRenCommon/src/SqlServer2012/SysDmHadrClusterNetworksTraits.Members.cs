/*
 * Constants for dm_hadr_cluster_networks: names, type code, four flags and six column positions.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_hadr_cluster_networks]
    public static class SysDmHadrClusterNetworksTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_cluster_networks]";
        public const int ID = -471580126;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_cluster_networks";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// This has the same name and value, 1, as MEMBER_NAME_COLUMN_ID in the cluster members
        /// class. The two constants are still separate, so either can change without the other.
        /// </summary>
        public const int MEMBER_NAME_COLUMN_ID = 1;
        public const int NETWORK_SUBNET_IP_COLUMN_ID = 2;
        public const int NETWORK_SUBNET_IPV4_MASK_COLUMN_ID = 3;
        public const int NETWORK_SUBNET_PREFIX_LENGTH_COLUMN_ID = 4;
        /// <summary>
        /// The two IS_ columns, IS_PUBLIC and IS_IPV4, close the list at 5 and 6.
        /// </summary>
        public const int IS_PUBLIC_COLUMN_ID = 5;
        public const int IS_IPV4_COLUMN_ID = 6;
    }
}
