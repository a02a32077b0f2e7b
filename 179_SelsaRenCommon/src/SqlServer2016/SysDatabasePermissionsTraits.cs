/*
 * Constants that name the catalog view [sys].[database_permissions] and give its ten column
 * positions, from 1 for class to 10 for state_desc.
 */
namespace SelsaRen.Common.SqlServer2016
{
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
		public const int CLASS_COLUMN_ID = 1;
		public const int CLASS_DESC_COLUMN_ID = 2;
		public const int MAJOR_ID_COLUMN_ID = 3;
		public const int MINOR_ID_COLUMN_ID = 4;
		/// <summary>
		/// The grantee and grantor principal ids are at positions 5 and 6. TYPE_COLUMN_ID at 7 is
		/// the position of a column and is separate from the TYPE constant.
		/// </summary>
		public const int GRANTEE_PRINCIPAL_ID_COLUMN_ID = 5;
		public const int GRANTOR_PRINCIPAL_ID_COLUMN_ID = 6;
		public const int TYPE_COLUMN_ID = 7;
		public const int PERMISSION_NAME_COLUMN_ID = 8;
		public const int STATE_COLUMN_ID = 9;
		public const int STATE_DESC_COLUMN_ID = 10;
	}
}
