/*
 * Names the sys.database_principal_aliases view and numbers its four columns 1 to 4; every member
 * is a constant, so the class only groups values.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDatabasePrincipalAliases object.
	/// </summary>
	public static class SysDatabasePrincipalAliasesTraits
	{
		/// <summary>
		/// FULL_NAME differs from NAME only by the sys schema prefix and the brackets around each
		/// part.
		/// </summary>
		public const string FULL_NAME = "[sys].[database_principal_aliases]";
		public const int ID = -427;
		public const string SCHEMA = "sys";
		public const string NAME = "database_principal_aliases";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		public const int NAME_COLUMN_ID = 1;
		public const int SID_COLUMN_ID = 2;
		public const int IS_WINDOWS_SID_COLUMN_ID = 3;
		public const int ALIAS_PRINCIPAL_ID_COLUMN_ID = 4;
		#endregion Column trait constants
	}
}
