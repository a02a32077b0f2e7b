/*
 * Describes the two-column sys.dm_clr_properties view, with NAME at ordinal 1 and VALUE at ordinal
 * 2, plus the same name, ID, type and flag constants as its sibling classes.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDmClrProperties object.
	/// </summary>
	public static class SysDmClrPropertiesTraits
	{
		/// <summary>
		/// Written out in full, since the compiler does not build it from SCHEMA and NAME.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_clr_properties]";
		public const int ID = -828746209;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_clr_properties";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		public const int NAME_COLUMN_ID = 1;
		public const int VALUE_COLUMN_ID = 2;
		#endregion Column trait constants
	}
}
