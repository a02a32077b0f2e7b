/*
 * Constants for the three-column sys.dm_clr_loaded_assemblies view: its name parts, id and type
 * code, plus ids 1 to 3 for its columns.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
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
		/// <summary>
		/// ASSEMBLY_ID comes first, which puts APPDOMAIN_ADDRESS at id 2 in this view.
		/// </summary>
		public const int ASSEMBLY_ID_COLUMN_ID = 1;
		public const int APPDOMAIN_ADDRESS_COLUMN_ID = 2;
		public const int LOAD_TIME_COLUMN_ID = 3;
	}
}
