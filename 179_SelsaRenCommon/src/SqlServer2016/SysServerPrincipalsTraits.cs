/*
 * Holds static constants for the sys.server_principals view: bracketed and split names, a negative
 * ID, type V, false kind flags and thirteen one-based column positions.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysServerPrincipalsTraits
	{
		public const string FULL_NAME = "[sys].[server_principals]";
		public const int ID = -217;
		public const string SCHEMA = "sys";
		public const string NAME = "server_principals";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int NAME_COLUMN_ID = 1;
		/// <summary>
		/// Principal ID is position 2, behind name, unlike the credentials traits where it is
		/// position 1.
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 2;
		public const int SID_COLUMN_ID = 3;
		public const int TYPE_COLUMN_ID = 4;
		public const int TYPE_DESC_COLUMN_ID = 5;
		public const int IS_DISABLED_COLUMN_ID = 6;
		public const int CREATE_DATE_COLUMN_ID = 7;
		public const int MODIFY_DATE_COLUMN_ID = 8;
		public const int DEFAULT_DATABASE_NAME_COLUMN_ID = 9;
		public const int DEFAULT_LANGUAGE_NAME_COLUMN_ID = 10;
		/// <summary>
		/// Credential ID at 11 and owning principal ID at 12 come before the fixed-role flag, which
		/// is last at 13.
		/// </summary>
		public const int CREDENTIAL_ID_COLUMN_ID = 11;
		public const int OWNING_PRINCIPAL_ID_COLUMN_ID = 12;
		public const int IS_FIXED_ROLE_COLUMN_ID = 13;
	}

}
