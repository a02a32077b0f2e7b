/*
 * Names [sys].[dm_io_cluster_valid_path_names] and gives ids 1 to 3 for path name, cluster owner
 * node and the cluster shared volume flag.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmIoClusterValidPathNamesTraits
    {
        public const string FULL_NAME = "[sys].[dm_io_cluster_valid_path_names]";
        /// <summary>
        /// As with every traits class here, a const int: a new value reaches other assemblies only
        /// after they recompile.
        /// </summary>
        public const int ID = -1000261946;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_cluster_valid_path_names";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        public const int PATH_NAME_COLUMN_ID = 1;

        public const int CLUSTER_OWNER_NODE_COLUMN_ID = 2;

        /// <summary>
        /// Highest id, 3, is also the column count.
        /// </summary>
        public const int IS_CLUSTER_SHARED_VOLUME_COLUMN_ID = 3;
        #endregion
        
    }
}
