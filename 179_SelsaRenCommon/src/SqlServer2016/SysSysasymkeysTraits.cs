/*
 * Describes the system table [sys].[sysasymkeys] with const identity values, type code S with all
 * four flags true, and the positions of its nine columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysSysasymkeysTraits
	{
		public const string FULL_NAME = @"[sys].[sysasymkeys]";
		public const int ID = 95;
		public const string SCHEMA = @"sys";
		public const string NAME = @"sysasymkeys";
		public const string TYPE = @"S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// The position, 1, of the table's id column, unrelated to the ID constant 95 above.
		/// </summary>
		public const int ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int THUMBPRINT_COLUMN_ID = 3;
		public const int BITLENGTH_COLUMN_ID = 4;
		public const int ALGORITHM_COLUMN_ID = 5;
		public const int MODIFIED_COLUMN_ID = 6;
		public const int PKEY_COLUMN_ID = 7;
		public const int ENCRTYPE_COLUMN_ID = 8;
		public const int PUKEY_COLUMN_ID = 9;
	}
}
