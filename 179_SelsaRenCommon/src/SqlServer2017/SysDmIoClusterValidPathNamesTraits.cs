/*
 * Constants for the SQL Server 2017 view sys.dm_io_cluster_valid_path_names, with name and type
 * values, flags and three column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

    public static class SysDmIoClusterValidPathNamesTraits
    {
        public const string FULL_NAME = "[sys].[dm_io_cluster_valid_path_names]";
        public const int ID = -1000261946;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_cluster_valid_path_names";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        /// <summary>
        /// Ordinals 1 to 3 follow the view's column order with no gaps and end at
        /// IS_CLUSTER_SHARED_VOLUME.
        /// </summary>
        public const int PATH_NAME_COLUMN_ID = 1;
        public const int CLUSTER_OWNER_NODE_COLUMN_ID = 2;
        public const int IS_CLUSTER_SHARED_VOLUME_COLUMN_ID = 3;

        #endregion
    }

    #endregion
}
