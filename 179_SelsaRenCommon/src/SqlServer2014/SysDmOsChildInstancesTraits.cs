namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_os_child_instances] table
    /// </summary>
    public static class SysDmOsChildInstancesTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_child_instances]";
        /// <summary>
        /// Negative system object id. Its TYPE is "V". Because it is a const, its value is compiled
        /// into referencing code.
        /// </summary>
        public const int ID = -592772559;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_os_child_instances";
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
        /// Eight 1-based consecutive columns. The SID appears in two forms at adjacent ids, 2 and
        /// 3.
        /// </summary>
        public const int OWNING_PRINCIPAL_NAME_COLUMN_ID = 1;
        public const int OWNING_PRINCIPAL_SID_COLUMN_ID = 2;
        public const int OWNING_PRINCIPAL_SID_BINARY_COLUMN_ID = 3;
        public const int INSTANCE_NAME_COLUMN_ID = 4;
        public const int INSTANCE_PIPE_NAME_COLUMN_ID = 5;
        public const int OS_PROCESS_ID_COLUMN_ID = 6;
        public const int OS_PROCESS_CREATION_DATE_COLUMN_ID = 7;
        public const int HEART_BEAT_COLUMN_ID = 8;
    }
}
