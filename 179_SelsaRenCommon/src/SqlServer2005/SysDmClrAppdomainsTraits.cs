/*
 * Gathers constants for the sys.dm_clr_appdomains view, naming it in bracketed and split form and
 * numbering its 11 columns from 1 to 11.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDmClrAppdomains object.
	/// </summary>
	public static class SysDmClrAppdomainsTraits
	{
		public const string FULL_NAME = "[sys].[dm_clr_appdomains]";
		public const int ID = -255517258;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_clr_appdomains";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		/// <summary>
		/// A constant of this same name is ordinal 2 in SysDmClrLoadedAssembliesTraits and ordinal
		/// 3 in SysDmClrTasksTraits. Ordinals differ per view, so each one must be read from its
		/// own class.
		/// </summary>
		public const int APPDOMAIN_ADDRESS_COLUMN_ID = 1;
		public const int APPDOMAIN_ID_COLUMN_ID = 2;
		public const int APPDOMAIN_NAME_COLUMN_ID = 3;
		public const int CREATION_TIME_COLUMN_ID = 4;
		public const int DB_ID_COLUMN_ID = 5;
		public const int USER_ID_COLUMN_ID = 6;
		public const int STATE_COLUMN_ID = 7;
		public const int STRONG_REFCOUNT_COLUMN_ID = 8;
		public const int WEAK_REFCOUNT_COLUMN_ID = 9;
		public const int COST_COLUMN_ID = 10;
		public const int VALUE_COLUMN_ID = 11;
		#endregion Column trait constants
	}
}
