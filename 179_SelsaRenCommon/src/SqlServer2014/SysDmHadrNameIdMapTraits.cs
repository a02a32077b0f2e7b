namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_hadr_name_id_map] table
    /// </summary>
    public static class SysDmHadrNameIdMapTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_hadr_name_id_map]";
        /// <summary>
        /// Negative system object id. Because it is a const, callers keep the old value until they
        /// are recompiled.
        /// </summary>
        public const int ID = -851643926;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_hadr_name_id_map";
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
        /// Four 1-based columns in result order. Zero-based reader index is the id minus one; for
        /// example AG_GROUP_ID at 4 is read at index 3.
        /// </summary>
        public const int AG_NAME_COLUMN_ID = 1;
        public const int AG_ID_COLUMN_ID = 2;
        public const int AG_RESOURCE_ID_COLUMN_ID = 3;
        public const int AG_GROUP_ID_COLUMN_ID = 4;
    }
}
