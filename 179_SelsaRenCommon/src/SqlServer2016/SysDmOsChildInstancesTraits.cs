using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_os_child_instances]
    /// </summary>
    public static class SysDmOsChildInstancesTraits
    {
        /// <summary>
        /// [sys].[dm_os_child_instances] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_child_instances]";
        /// <summary>
        /// [sys].[dm_os_child_instances] ID.
        /// </summary>
        public const int ID = -592772559;
        /// <summary>
        /// [sys].[dm_os_child_instances] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_os_child_instances.
        /// </summary>
        public const string NAME = "dm_os_child_instances";
        /// <summary>
        /// V.
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// owning_principal_name.
        /// </summary>
        public const int OWNING_PRINCIPAL_NAME_COLUMN_ID = 1;
        /// <summary>
        /// owning_principal_sid.
        /// </summary>
        public const int OWNING_PRINCIPAL_SID_COLUMN_ID = 2;
        /// <summary>
        /// owning_principal_sid_binary.
        /// </summary>
        public const int OWNING_PRINCIPAL_SID_BINARY_COLUMN_ID = 3;
        /// <summary>
        /// instance_name.
        /// </summary>
        public const int INSTANCE_NAME_COLUMN_ID = 4;
        /// <summary>
        /// instance_pipe_name.
        /// </summary>
        public const int INSTANCE_PIPE_NAME_COLUMN_ID = 5;
        /// <summary>
        /// os_process_id.
        /// </summary>
        public const int OS_PROCESS_ID_COLUMN_ID = 6;
        /// <summary>
        /// os_process_creation_date.
        /// </summary>
        public const int OS_PROCESS_CREATION_DATE_COLUMN_ID = 7;
        /// <summary>
        /// heart_beat.
        /// </summary>
        public const int HEART_BEAT_COLUMN_ID = 8;
    }
}
