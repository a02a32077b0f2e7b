using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_os_cluster_nodes]
    /// </summary>
    public static class SysDmOsClusterNodesTraits
    {
        /// <summary>
        /// [sys].[dm_os_cluster_nodes] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_cluster_nodes]";
        /// <summary>
        /// [sys].[dm_os_cluster_nodes] ID.
        /// </summary>
        public const int ID = -39192848;
        /// <summary>
        /// [sys].[dm_os_cluster_nodes] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_os_cluster_nodes.
        /// </summary>
        public const string NAME = "dm_os_cluster_nodes";
        /// <summary>
        /// V.
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// NodeName.
        /// </summary>
        public const int NODENAME_COLUMN_ID = 1;
        /// <summary>
        /// status.
        /// </summary>
        public const int STATUS_COLUMN_ID = 2;
        /// <summary>
        /// status_description.
        /// </summary>
        public const int STATUS_DESCRIPTION_COLUMN_ID = 3;
        /// <summary>
        /// is_current_owner.
        /// </summary>
        public const int IS_CURRENT_OWNER_COLUMN_ID = 4;
    }
}
