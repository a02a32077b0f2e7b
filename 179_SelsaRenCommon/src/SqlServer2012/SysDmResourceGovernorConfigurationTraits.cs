/*
 * Identity constants for the sys.dm_resource_governor_configuration view, plus column numbers 1
 * and 2 for its two columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmResourceGovernorConfigurationTraits
    {
        // Fields

        public const string FULL_NAME = "[sys].[dm_resource_governor_configuration]";
        /// <summary>
        /// A negative literal. As a const it is copied into callers at compile time, so an edit
        /// here needs those callers rebuilt.
        /// </summary>
        public const int ID = -422060983;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_resource_governor_configuration";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int CLASSIFIER_FUNCTION_ID_COLUMN_ID = 1;
        public const int IS_RECONFIGURATION_PENDING_COLUMN_ID = 2;
    }
}
