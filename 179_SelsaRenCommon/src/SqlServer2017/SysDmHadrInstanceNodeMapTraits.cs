/*
 * Constants for the SQL Server 2017 view sys.dm_hadr_instance_node_map: identity values, false
 * flags and three column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

    public static class SysDmHadrInstanceNodeMapTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_instance_node_map]";
        public const int ID = -1003894161;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_instance_node_map";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        /// <summary>
        /// AG_RESOURCE_ID is first here but third in SysDmHadrNameIdMapTraits, so a shared column
        /// name does not mean a shared ordinal.
        /// </summary>
        public const int AG_RESOURCE_ID_COLUMN_ID = 1;
        public const int INSTANCE_NAME_COLUMN_ID = 2;
        public const int NODE_NAME_COLUMN_ID = 3;

        #endregion
    }

    #endregion
}
