/*
 * Holds constant metadata for the sys.security_policies view: the name pieces, a negative ID, type
 * V, the four kind flags set to false, and one-based positions for fourteen columns.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysSecurityPoliciesTraits
	{
		public const string FULL_NAME = "[sys].[security_policies]";
		public const int ID = -557;
		public const string SCHEMA = "sys";
		public const string NAME = "security_policies";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int NAME_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int SCHEMA_ID_COLUMN_ID = 4;
		public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int CREATE_DATE_COLUMN_ID = 8;
		public const int MODIFY_DATE_COLUMN_ID = 9;
		public const int IS_MS_SHIPPED_COLUMN_ID = 10;
		/// <summary>
		/// Positions 1 to 10 carry the same names and numbers as in the sequences traits. From 11
		/// on, the two layouts differ.
		/// </summary>
		public const int IS_ENABLED_COLUMN_ID = 11;
		public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 12;
		public const int USES_DATABASE_COLLATION_COLUMN_ID = 13;
		public const int IS_SCHEMA_BOUND_COLUMN_ID = 14;
	}

}
