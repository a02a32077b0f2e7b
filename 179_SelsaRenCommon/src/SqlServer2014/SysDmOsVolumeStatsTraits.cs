/*
 * Keeps the naming strings, type code, kind flags and thirteen column ids for
 * [sys].[dm_os_volume_stats] as constants. Like the other traits classes shown here it has no
 * methods, but its TYPE is "IF" rather than "V".
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsVolumeStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_volume_stats]";
        public const int ID = -638989397;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_volume_stats";
        /// <summary>
        /// Among SQL Server's sys.objects type codes, "IF" marks an inline table-valued function,
        /// where "V" marks a view.
        /// </summary>
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int VOLUME_MOUNT_POINT_COLUMN_ID = 3;
        public const int VOLUME_ID_COLUMN_ID = 4;
        public const int LOGICAL_VOLUME_NAME_COLUMN_ID = 5;
        public const int FILE_SYSTEM_TYPE_COLUMN_ID = 6;
        public const int TOTAL_BYTES_COLUMN_ID = 7;
        public const int AVAILABLE_BYTES_COLUMN_ID = 8;
        public const int SUPPORTS_COMPRESSION_COLUMN_ID = 9;
        public const int SUPPORTS_ALTERNATE_STREAMS_COLUMN_ID = 10;
        public const int SUPPORTS_SPARSE_FILES_COLUMN_ID = 11;
        public const int IS_READ_ONLY_COLUMN_ID = 12;
        public const int IS_COMPRESSED_COLUMN_ID = 13;
    }
}
