/*
 * Constants for [sys].[dm_io_cluster_shared_drives], type "V", whose single column DRIVENAME has
 * id 1.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmIoClusterSharedDrivesTraits
    {
        /// <summary>
        /// Joins SCHEMA and NAME in square brackets.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_io_cluster_shared_drives]";
        public const int ID = -112737190;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_cluster_shared_drives";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        /// <summary>
        /// Only column id here; with 1-based numbering, a 0-based reader ordinal for it would be 0.
        /// </summary>
        public const int DRIVENAME_COLUMN_ID = 1;
        #endregion
        
    }
}
