/*
 * Gives the sys.database_permissions view a name, an ID, a type code, four false kind flags and
 * 1-based ordinals for its 10 columns, all as compile-time constants.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDatabasePermissions object.
	/// </summary>
	public static class SysDatabasePermissionsTraits
	{
		public const string FULL_NAME = "[sys].[database_permissions]";
		public const int ID = -429;
		public const string SCHEMA = "sys";
		public const string NAME = "database_permissions";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		/// <summary>
		/// Each _DESC column directly follows the column it describes: CLASS at 1 with CLASS_DESC
		/// at 2, and STATE at 9 with STATE_DESC at 10.
		/// </summary>
		public const int CLASS_COLUMN_ID = 1;
		public const int CLASS_DESC_COLUMN_ID = 2;
		public const int MAJOR_ID_COLUMN_ID = 3;
		public const int MINOR_ID_COLUMN_ID = 4;
		public const int GRANTEE_PRINCIPAL_ID_COLUMN_ID = 5;
		public const int GRANTOR_PRINCIPAL_ID_COLUMN_ID = 6;
		public const int TYPE_COLUMN_ID = 7;
		public const int PERMISSION_NAME_COLUMN_ID = 8;
		public const int STATE_COLUMN_ID = 9;
		public const int STATE_DESC_COLUMN_ID = 10;
		#endregion Column trait constants
	}
}
