/*
 * Constants for the SQL Server 2017 view sys.dm_hadr_cluster_networks, giving its identity values,
 * flags and six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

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

        #region column IDs

        /// <summary>
        /// MEMBER_NAME has ordinal 1 here, the same as in SysDmHadrClusterMembersTraits.
        /// </summary>
        public const int MEMBER_NAME_COLUMN_ID = 1;
        public const int NETWORK_SUBNET_IP_COLUMN_ID = 2;
        public const int NETWORK_SUBNET_IPV4_MASK_COLUMN_ID = 3;
        public const int NETWORK_SUBNET_PREFIX_LENGTH_COLUMN_ID = 4;
        /// <summary>
        /// The two IS_ columns sit together at 5 and 6, after the subnet columns, and IS_IPV4 is
        /// the last column.
        /// </summary>
        public const int IS_PUBLIC_COLUMN_ID = 5;
        public const int IS_IPV4_COLUMN_ID = 6;

        #endregion
    }

    #endregion
}
