/*
 * Constants for [sys].[sysowners], object ID 27, giving IDs 1 to 9 for its nine columns, from ID
 * and NAME through CREATED and MODIFIED. It also holds schema, name, type code and the four flags,
 * all of which are true.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysownersTraits
	{
		public const int CREATED_COLUMN_ID = 8;

		public const int DFLTSCH_COLUMN_ID = 6;

		public const string FULL_NAME = "[sys].[sysowners]";

		public const int ID = 27;

		public const int ID_COLUMN_ID = 1;

		public const bool IS_FAKE_TABLE = true;

		public const bool IS_SYSTEM_TABLE = true;

		public const bool IS_TABLE = true;

		public const bool IS_TABLE_FUNCTION = true;

		public const int MODIFIED_COLUMN_ID = 9;

		public const string NAME = "sysowners";

		public const int NAME_COLUMN_ID = 2;

		public const int PASSWORD_COLUMN_ID = 5;

		public const string SCHEMA = "sys";

		public const int SID_COLUMN_ID = 4;

		public const int STATUS_COLUMN_ID = 7;

		public const string TYPE = "S";

		public const int TYPE_COLUMN_ID = 3;
	}
}
