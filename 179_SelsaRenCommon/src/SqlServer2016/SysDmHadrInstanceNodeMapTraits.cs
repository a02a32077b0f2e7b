/*
 * Constants for [sys].[dm_hadr_instance_node_map]: name, schema, type "V", flags, and ids 1 to 3
 * for the resource id, instance name and node name.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmHadrInstanceNodeMapTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_instance_node_map]";
        public const int ID = -1003894161;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_instance_node_map";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        /// <summary>
        /// AG_RESOURCE_ID is id 1 here but id 3 in the name/id map traits, so each class's own
        /// constant has to be used.
        /// </summary>
        public const int AG_RESOURCE_ID_COLUMN_ID = 1;

        public const int INSTANCE_NAME_COLUMN_ID = 2;

        public const int NODE_NAME_COLUMN_ID = 3;
        #endregion
        
    }
}
