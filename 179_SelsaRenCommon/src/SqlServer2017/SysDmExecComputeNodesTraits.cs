/*
 * Constants that identify the SQL Server 2017 view sys.dm_exec_compute_nodes and number its four
 * columns 1 to 4.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecComputeNodesTraits
    {

        public const string FULL_NAME = "[sys].[dm_exec_compute_nodes]";
        public const int ID = -407809822;
        public const string SCHEMA  =  "sys";
        public const string NAME  =  "dm_exec_compute_nodes";
        public const string TYPE  =  "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Only four IDs; COMPUTE_NODE_ID leads at 1, matching the node status class.
        /// </summary>
        public const int COMPUTE_NODE_ID_COLUMN_ID = 1;
        public const int TYPE_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int ADDRESS_COLUMN_ID = 4;
    }
}
