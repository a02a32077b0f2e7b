/*
 * Constant metadata for the SQL Server system view
 * [sys].[dm_os_server_diagnostics_log_configurations]: its name parts, identifier, type code, kind
 * flags and its four column positions.
 */
namespace SelsaRen.Common.SqlServer2016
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
		/// Only positions 1 to 4 exist, and IS_ENABLED comes first.
		/// </summary>
		public const int IS_ENABLED_COLUMN_ID = 1;
		public const int PATH_COLUMN_ID = 2;
		public const int MAX_SIZE_COLUMN_ID = 3;
		public const int MAX_FILES_COLUMN_ID = 4;
	}
}
