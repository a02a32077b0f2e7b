/*
 * Names the sys.server_permissions view and numbers its ten columns. The securable is identified
 * by class at 1, class description at 2, major ID at 3 and minor ID at 4.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysServerPermissionsTraits
	{
		public const string FULL_NAME = "[sys].[server_permissions]";
		public const int ID = -219;
		public const string SCHEMA = "sys";
		public const string NAME = "server_permissions";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int CLASS_COLUMN_ID = 1;
		public const int CLASS_DESC_COLUMN_ID = 2;
		public const int MAJOR_ID_COLUMN_ID = 3;
		public const int MINOR_ID_COLUMN_ID = 4;
		/// <summary>
		/// Grantee and grantor principals are at 5 and 6. Permission type, name, state and state
		/// description follow at 7 to 10.
		/// </summary>
		public const int GRANTEE_PRINCIPAL_ID_COLUMN_ID = 5;
		public const int GRANTOR_PRINCIPAL_ID_COLUMN_ID = 6;
		public const int TYPE_COLUMN_ID = 7;
		public const int PERMISSION_NAME_COLUMN_ID = 8;
		public const int STATE_COLUMN_ID = 9;
		public const int STATE_DESC_COLUMN_ID = 10;
	}

}
