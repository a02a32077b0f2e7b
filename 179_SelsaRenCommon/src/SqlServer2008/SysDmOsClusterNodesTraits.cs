/*
 * Names the view [sys].[dm_os_cluster_nodes] and gives its single column position, 1, so the only
 * thing to keep in step is FULL_NAME matching SCHEMA and NAME.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysDmOsClusterNodesTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_cluster_nodes]";
        public const int ID = -39192848;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_cluster_nodes";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NODENAME_COLUMN_ID = 1;
    }
}
