/*
 * Holds compile-time constants for the sys.resource_governor_configuration view: names, an object
 * id, the type code "V", four false flags and two column ids.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.resource_governor_configuration
	/// This metadata describes the sys.resource_governor_configuration TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysResourceGovernorConfigurationTraits
	{
		/// <summary>
		/// Keep FULL_NAME, SCHEMA and NAME spelled the same.
		/// </summary>
		public const string FULL_NAME = "[sys].[resource_governor_configuration]";
		public const int ID = -252;

		public const string SCHEMA = "sys";
		public const string NAME = "resource_governor_configuration";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The two ids are 1-based, so IS_ENABLED_COLUMN_ID 2 is zero-based ordinal 1.
		/// </summary>
		public const int CLASSIFIER_FUNCTION_ID_COLUMN_ID = 1;
		public const int IS_ENABLED_COLUMN_ID = 2;
	}
}
