/*
 * Constants for the SQL Server 2017 view sys.dm_io_cluster_shared_drives: identity values, four
 * false flags and one column ordinal.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

    public static class SysDmIoClusterSharedDrivesTraits
    {
        public const string FULL_NAME = "[sys].[dm_io_cluster_shared_drives]";
        public const int ID = -112737190;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_cluster_shared_drives";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        /// <summary>
        /// The view has a single column, so its ordinal is 1 and it is also the last.
        /// </summary>
        public const int DRIVENAME_COLUMN_ID = 1;

        #endregion
    }

    #endregion
}
