/*
 * Holds constant metadata for sys.dm_io_cluster_shared_drives: its quoted name, schema, fixed id,
 * view type code, flags and the position of its only column.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_io_cluster_shared_drives
    public static class SysDmIoClusterSharedDrivesTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_io_cluster_shared_drives]";
        public const int ID = -112737190;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_cluster_shared_drives";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// This is the only column, so in a 0-based reader it is ordinal 0.
        /// </summary>
        public const int DRIVENAME_COLUMN_ID = 1;

        #endregion
    }
}
