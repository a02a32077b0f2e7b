/*
 * Constants for the two-column sys.dm_clr_properties view, whose NAME and VALUE columns take ids 1
 * and 2.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmClrPropertiesTraits
	{
		public const string FULL_NAME = "[sys].[dm_clr_properties]";
		public const int ID = -828746209;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_clr_properties";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Both ids start at 1 and run in declaration order.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int VALUE_COLUMN_ID = 2;
	}
}
