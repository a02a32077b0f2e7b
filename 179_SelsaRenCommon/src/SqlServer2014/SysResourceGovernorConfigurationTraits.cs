/*
 * Constants for the SQL Server 2014 view sys.resource_governor_configuration: its names, id, view
 * type code, flags and three column ordinals.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysResourceGovernorConfigurationTraits
    {
        public const string FULL_NAME = "[sys].[resource_governor_configuration]";
        public const int ID = -253;
        public const string SCHEMA = "sys";
        public const string NAME = "resource_governor_configuration";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int CLASSIFIER_FUNCTION_ID_COLUMN_ID = 1;
        public const int IS_ENABLED_COLUMN_ID = 2;
        /// <summary>
        /// Third and last column; none of the listed columns is a name or object id.
        /// </summary>
        public const int MAX_OUTSTANDING_IO_PER_VOLUME_COLUMN_ID = 3;
    }
}

#pragma warning restore CS1591
