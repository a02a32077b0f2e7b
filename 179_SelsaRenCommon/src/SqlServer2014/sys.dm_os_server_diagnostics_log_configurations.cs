/*
 * Gives compile-time constants for the [sys].[dm_os_server_diagnostics_log_configurations] view,
 * its identity and flags, and the numbers of its four columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsServerDiagnosticsLogConfigurationsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_server_diagnostics_log_configurations]";
        public const int ID = -1006059056;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_server_diagnostics_log_configurations";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// IS_ENABLED_COLUMN_ID is a column number, 1, and not a flag like the IS_ constants above.
        /// </summary>
        public const int IS_ENABLED_COLUMN_ID = 1;
        public const int PATH_COLUMN_ID = 2;
        public const int MAX_SIZE_COLUMN_ID = 3;
        public const int MAX_FILES_COLUMN_ID = 4;
    }
}
