/*
 * Holds constant metadata for sys.dm_os_child_instances: its quoted name, schema, fixed id, view
 * type code, flags and the 1-based positions of its eight columns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_os_child_instances
    public static class SysDmOsChildInstancesTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_os_child_instances]";
        public const int ID = -592772559;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_child_instances";
        /// <summary>
        /// "V" marks a view, queried by name.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 8 have no gaps. The two owning principal SID columns are at 2 and 3, so
        /// each needs its own constant; HEART_BEAT_COLUMN_ID 8 is ordinal 7 in a 0-based reader.
        /// </summary>
        public const int OWNING_PRINCIPAL_NAME_COLUMN_ID = 1;
        public const int OWNING_PRINCIPAL_SID_COLUMN_ID = 2;
        public const int OWNING_PRINCIPAL_SID_BINARY_COLUMN_ID = 3;
        public const int INSTANCE_NAME_COLUMN_ID = 4;
        public const int INSTANCE_PIPE_NAME_COLUMN_ID = 5;
        public const int OS_PROCESS_ID_COLUMN_ID = 6;
        public const int OS_PROCESS_CREATION_DATE_COLUMN_ID = 7;
        public const int HEART_BEAT_COLUMN_ID = 8;

        #endregion
    }
}
