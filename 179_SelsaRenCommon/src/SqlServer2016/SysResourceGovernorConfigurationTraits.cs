/*
 * Holds constants for [sys].[resource_governor_configuration]: its names, an ID, the type code
 * "V", four false category flags, and three column positions numbered 1 to 3.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysResourceGovernorConfigurationTraits
    {
        /// <summary>
        /// FULL_NAME must stay equal to SCHEMA and NAME in brackets joined by a dot; it is a
        /// literal, not built from them.
        /// </summary>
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
        public const int MAX_OUTSTANDING_IO_PER_VOLUME_COLUMN_ID = 3;
    }
}
