/*
 * Constants for dm_io_cluster_shared_drives, a view with one column, DRIVENAME at 1, so 1 is the
 * only valid position here.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_io_cluster_shared_drives]
    public static class SysDmIoClusterSharedDrivesTraits
    {
        public const string FULL_NAME = "[sys].[dm_io_cluster_shared_drives]";
        public const int ID = -112737190;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_cluster_shared_drives";
        /// <summary>
        /// The same "V" type code and all-false flags as the other view classes.
        /// </summary>
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DRIVENAME_COLUMN_ID = 1;
    }
}
