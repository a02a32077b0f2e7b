/*
 * Constants for [sys].[sysprivs], object ID 29: seven columns with IDs 1 to 7 (CLASS, ID, SUBID,
 * GRANTEE, GRANTOR, TYPE and STATE), plus schema, name, type code and flags.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysprivsTraits
	{
		public const int CLASS_COLUMN_ID = 1;

		public const string FULL_NAME = "[sys].[sysprivs]";

		public const int GRANTEE_COLUMN_ID = 4;

		public const int GRANTOR_COLUMN_ID = 5;

		public const int ID = 29;

		public const int ID_COLUMN_ID = 2;

		public const bool IS_FAKE_TABLE = true;

		public const bool IS_SYSTEM_TABLE = true;

		public const bool IS_TABLE = true;

		public const bool IS_TABLE_FUNCTION = true;

		public const string NAME = "sysprivs";

		public const string SCHEMA = "sys";

		public const int STATE_COLUMN_ID = 7;

		public const int SUBID_COLUMN_ID = 3;

		/// <summary>
		/// TYPE is the table's object type code, while TYPE_COLUMN_ID is the position of a column
		/// named TYPE.
		/// </summary>
		public const string TYPE = "S";

		public const int TYPE_COLUMN_ID = 6;
	}
}
