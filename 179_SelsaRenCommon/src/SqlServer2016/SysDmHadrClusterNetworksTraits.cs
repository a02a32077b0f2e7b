/*
 * Constants for [sys].[dm_hadr_cluster_networks] and its six columns, numbered 1 to 6.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmHadrClusterNetworksTraits
    {
        /// <summary>
        /// Square brackets keep each part quoted as one identifier in T-SQL.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_hadr_cluster_networks]";
        public const int ID = -471580126;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_cluster_networks";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        public const int MEMBER_NAME_COLUMN_ID = 1;

        /// <summary>
        /// Subnet address, IPv4 mask and prefix length sit at 2, 3 and 4; the IS_PUBLIC and IS_IPV4
        /// columns close the list at 5 and 6.
        /// </summary>
        public const int NETWORK_SUBNET_IP_COLUMN_ID = 2;

        public const int NETWORK_SUBNET_IPV4_MASK_COLUMN_ID = 3;

        public const int NETWORK_SUBNET_PREFIX_LENGTH_COLUMN_ID = 4;

        public const int IS_PUBLIC_COLUMN_ID = 5;

        public const int IS_IPV4_COLUMN_ID = 6;
        #endregion
        
    }
}
