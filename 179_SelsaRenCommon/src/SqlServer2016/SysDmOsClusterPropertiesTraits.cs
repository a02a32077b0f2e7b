using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_os_cluster_properties]
    /// </summary>
    public static class SysDmOsClusterPropertiesTraits
    {
        /// <summary>
        /// [sys].[dm_os_cluster_properties] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_cluster_properties]";
        /// <summary>
        /// [sys].[dm_os_cluster_properties] ID.
        /// </summary>
        public const int ID = -593859324;
        /// <summary>
        /// [sys].[dm_os_cluster_properties] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_os_cluster_properties.
        /// </summary>
        public const string NAME = "dm_os_cluster_properties";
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
        /// VerboseLogging.
        /// </summary>
        public const int VERBOSELOGGING_COLUMN_ID = 1;
        /// <summary>
        /// SqlDumperDumpFlags.
        /// </summary>
        public const int SQLDUMPERDUMPFLAGS_COLUMN_ID = 2;
        /// <summary>
        /// SqlDumperDumpPath.
        /// </summary>
        public const int SQLDUMPERDUMPPATH_COLUMN_ID = 3;
        /// <summary>
        /// SqlDumperDumpTimeout.
        /// </summary>
        public const int SQLDUMPERDUMPTIMEOUT_COLUMN_ID = 4;
        /// <summary>
        /// FailureConditionLevel.
        /// </summary>
        public const int FAILURECONDITIONLEVEL_COLUMN_ID = 5;
        /// <summary>
        /// HealthCheckTimeout.
        /// </summary>
        public const int HEALTHCHECKTIMEOUT_COLUMN_ID = 6;
    }
}
