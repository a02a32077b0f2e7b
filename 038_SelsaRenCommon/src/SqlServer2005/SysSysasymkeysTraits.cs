/*
 * Constants describing the system table [sys].[sysasymkeys]: object ID 95, schema, name, type code
 * and four flags. It also gives the column ID of each of its nine columns, numbered 1 to 9 without
 * gaps.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysasymkeysTraits
	{
		public const int ALGORITHM_COLUMN_ID = 5;

		public const int BITLENGTH_COLUMN_ID = 4;

		public const int ENCRTYPE_COLUMN_ID = 8;

		/// <summary>
		/// Equals SCHEMA and NAME, each in brackets, joined by a dot.
		/// </summary>
		public const string FULL_NAME = "[sys].[sysasymkeys]";

		public const int ID = 95;

		public const int ID_COLUMN_ID = 1;

		public const bool IS_FAKE_TABLE = true;

		public const bool IS_SYSTEM_TABLE = true;

		public const bool IS_TABLE = true;

		public const bool IS_TABLE_FUNCTION = true;

		public const int MODIFIED_COLUMN_ID = 6;

		public const string NAME = "sysasymkeys";

		public const int NAME_COLUMN_ID = 2;

		public const int PKEY_COLUMN_ID = 7;

		public const int PUKEY_COLUMN_ID = 9;

		public const string SCHEMA = "sys";

		public const int THUMBPRINT_COLUMN_ID = 3;

		public const string TYPE = "S";
	}
}
