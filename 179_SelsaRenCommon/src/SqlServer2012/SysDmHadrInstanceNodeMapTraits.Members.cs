/*
 * Constants for dm_hadr_instance_node_map, a three-column view with AG_RESOURCE_ID, INSTANCE_NAME
 * and NODE_NAME at 1 to 3.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_hadr_instance_node_map]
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

        /// <summary>
        /// AG_RESOURCE_ID is at 1 here but at 3 in the name/id map class, because each class
        /// numbers only its own view.
        /// </summary>
        public const int AG_RESOURCE_ID_COLUMN_ID = 1;
        public const int INSTANCE_NAME_COLUMN_ID = 2;
        public const int NODE_NAME_COLUMN_ID = 3;
    }
}
