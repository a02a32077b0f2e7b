/*
 * Constants for the sys.configurations view: its names, the view type code, the kind flags and
 * nine column ordinals.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysConfigurationsTraits
	{
		public const string FULL_NAME = "[sys].[configurations]";
		public const int ID = -224;
		public const string SCHEMA = "sys";
		public const string NAME = "configurations";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CONFIGURATION_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		/// <summary>
		/// VALUE at 3 and VALUE_IN_USE at 6 are separate columns, with MINIMUM and MAXIMUM between
		/// them at 4 and 5.
		/// </summary>
		public const int VALUE_COLUMN_ID = 3;
		public const int MINIMUM_COLUMN_ID = 4;
		public const int MAXIMUM_COLUMN_ID = 5;
		public const int VALUE_IN_USE_COLUMN_ID = 6;
		public const int DESCRIPTION_COLUMN_ID = 7;
		public const int IS_DYNAMIC_COLUMN_ID = 8;
		/// <summary>
		/// IS_ADVANCED, at 9, is the last ordinal.
		/// </summary>
		public const int IS_ADVANCED_COLUMN_ID = 9;
	} // class SysConfigurationsTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591
