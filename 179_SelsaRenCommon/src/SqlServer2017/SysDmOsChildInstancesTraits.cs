/*
 * Constants for an eight-column system view: its quoted and bare names, a fixed id, ordinals 1 to
 * 8, the V type code and four false flags, all const.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmOsChildInstancesTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_child_instances]";
        public const int ID = -592772559;

        public const int OWNING_PRINCIPAL_NAME_COLUMN_ID = 1;
        /// <summary>
        /// OWNING_PRINCIPAL_SID and OWNING_PRINCIPAL_SID_BINARY are distinct columns at 2 and 3, so
        /// using one in place of the other reads the wrong column.
        /// </summary>
        public const int OWNING_PRINCIPAL_SID_COLUMN_ID = 2;
        public const int OWNING_PRINCIPAL_SID_BINARY_COLUMN_ID = 3;
        public const int INSTANCE_NAME_COLUMN_ID = 4;
        public const int INSTANCE_PIPE_NAME_COLUMN_ID = 5;
        public const int OS_PROCESS_ID_COLUMN_ID = 6;
        public const int OS_PROCESS_CREATION_DATE_COLUMN_ID = 7;
        public const int HEART_BEAT_COLUMN_ID = 8;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_child_instances";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
