/*
 * Holds compile-time constants for the sys.dm_resource_governor_configuration view: identity
 * strings, a negative object id, type code "V", four false kind flags and three column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmResourceGovernorConfigurationTraits
	{
		public const string FULL_NAME = "[sys].[dm_resource_governor_configuration]";
		public const int ID = -422060983;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_resource_governor_configuration";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ordinals run 1 to 3 in declaration order.
		/// </summary>
		public const int CLASSIFIER_FUNCTION_ID_COLUMN_ID = 1;
		public const int IS_RECONFIGURATION_PENDING_COLUMN_ID = 2;
		public const int MAX_OUTSTANDING_IO_PER_VOLUME_COLUMN_ID = 3;
	}
}
