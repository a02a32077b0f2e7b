/*
 * Holds the name, ID, type code, four flags and three column ordinals of the
 * sys.dm_clr_loaded_assemblies view.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDmClrLoadedAssemblies object.
	/// </summary>
	public static class SysDmClrLoadedAssembliesTraits
	{
		public const string FULL_NAME = "[sys].[dm_clr_loaded_assemblies]";
		public const int ID = -4281319;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_clr_loaded_assemblies";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		public const int ASSEMBLY_ID_COLUMN_ID = 1;
		/// <summary>
		/// This is ordinal 2 here, while the same-named constant in SysDmClrAppdomainsTraits is 1,
		/// so use the class that matches the view being read.
		/// </summary>
		public const int APPDOMAIN_ADDRESS_COLUMN_ID = 2;
		public const int LOAD_TIME_COLUMN_ID = 3;
		#endregion Column trait constants
	}
}
