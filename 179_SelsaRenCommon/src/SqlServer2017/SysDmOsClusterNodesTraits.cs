/*
 * Constants for a four-column system view: its quoted and bare names, a fixed id, ordinals 1 to 4,
 * the V type code and four false flags.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmOsClusterNodesTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_cluster_nodes]";
        public const int ID = -39192848;

        public const int NODENAME_COLUMN_ID = 1;
        /// <summary>
        /// STATUS at 2 and STATUS_DESCRIPTION at 3 are separate columns.
        /// </summary>
        public const int STATUS_COLUMN_ID = 2;
        public const int STATUS_DESCRIPTION_COLUMN_ID = 3;
        public const int IS_CURRENT_OWNER_COLUMN_ID = 4;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_cluster_nodes";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
