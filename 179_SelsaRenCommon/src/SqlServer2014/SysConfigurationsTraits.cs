/*
 * Holds constants that locate the sys.configurations catalog view, by bracketed full name or by
 * schema and name, plus a negative numeric ID and the 1-based ordinals of its nine columns,
 * numbered consecutively in view order.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysConfigurationsTraits
	{
		public const string FULL_NAME                = "[sys].[configurations]";
		public const int    ID                       = -224;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "configurations";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		public const int CONFIGURATION_ID_COLUMN_ID              = 1;
		public const int NAME_COLUMN_ID                          = 2;
		/// <summary>
		/// Positions 3 to 6 hold four distinct values; VALUE and VALUE_IN_USE are not adjacent,
		/// because MINIMUM and MAXIMUM sit between them.
		/// </summary>
		public const int VALUE_COLUMN_ID                         = 3;
		public const int MINIMUM_COLUMN_ID                       = 4;
		public const int MAXIMUM_COLUMN_ID                       = 5;
		public const int VALUE_IN_USE_COLUMN_ID                  = 6;
		public const int DESCRIPTION_COLUMN_ID                   = 7;
		public const int IS_DYNAMIC_COLUMN_ID                    = 8;
		public const int IS_ADVANCED_COLUMN_ID                   = 9;
	}
}
