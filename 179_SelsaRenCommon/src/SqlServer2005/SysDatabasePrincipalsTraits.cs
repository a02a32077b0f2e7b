/*
 * Constant metadata for the sys.database_principals view: its quoted name and its parts, an ID,
 * type "V", four false flags, and ordinals 1 to 10 for its columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDatabasePrincipals object.
	/// </summary>
	public static class SysDatabasePrincipalsTraits
	{
		public const string FULL_NAME = "[sys].[database_principals]";
		public const int ID = -426;
		public const string SCHEMA = "sys";
		public const string NAME = "database_principals";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		/// <summary>
		/// These numbers are positions, not keys: if two values were swapped, every reader using
		/// them would get the other column.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int PRINCIPAL_ID_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int TYPE_DESC_COLUMN_ID = 4;
		public const int DEFAULT_SCHEMA_NAME_COLUMN_ID = 5;
		public const int CREATE_DATE_COLUMN_ID = 6;
		public const int MODIFY_DATE_COLUMN_ID = 7;
		public const int OWNING_PRINCIPAL_ID_COLUMN_ID = 8;
		public const int SID_COLUMN_ID = 9;
		public const int IS_FIXED_ROLE_COLUMN_ID = 10;
		#endregion Column trait constants
	}
}
