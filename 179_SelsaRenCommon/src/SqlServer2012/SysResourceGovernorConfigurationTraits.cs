/*
 * Defines constants for the [sys].[resource_governor_configuration] view: its naming values, ID,
 * type code "V", four flags that are all false, and two column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[resource_governor_configuration] view. 
	/// </summary>
	public static class SysResourceGovernorConfigurationTraits {

		public const string FULL_NAME = "[sys].[resource_governor_configuration]";
		public const int ID = -253;

		public const string SCHEMA = "sys";
		public const string NAME = "resource_governor_configuration";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Only two ordinals exist: CLASSIFIER_FUNCTION_ID at 1 and IS_ENABLED at 2.
		/// </summary>
		public const int CLASSIFIER_FUNCTION_ID_COLUMN_ID = 1;
		public const int IS_ENABLED_COLUMN_ID = 2;
	}
}
