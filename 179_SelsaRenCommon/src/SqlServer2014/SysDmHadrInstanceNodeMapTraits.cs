namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_hadr_instance_node_map] table
    /// </summary>
    public static class SysDmHadrInstanceNodeMapTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_hadr_instance_node_map]";
        /// <summary>
        /// Negative object id, as for all system objects. Callers compile this const into their own
        /// code, so changing it requires rebuilding them.
        /// </summary>
        public const int ID = -1003894161;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_hadr_instance_node_map";
        /// <summary>
        /// Object type
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// Is system table
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is SQL table
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// Is fake table
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// Is table valued function
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Columns are 1-based and consecutive. AG_RESOURCE_ID is first here but third in
        /// dm_hadr_name_id_map, so the same name does not imply the same position across views.
        /// </summary>
        public const int AG_RESOURCE_ID_COLUMN_ID = 1;
        public const int INSTANCE_NAME_COLUMN_ID = 2;
        public const int NODE_NAME_COLUMN_ID = 3;
    }
}
