/*
 * Constants for [sys].[sysftsemanticsdb]: ID 84, type "S", all flags true, and ordinals 1 to 5.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysftsemanticsdbTraits
	{
		public const string FULL_NAME = "[sys].[sysftsemanticsdb]";
		public const int ID = 84;
		public const string SCHEMA = "sys";
		public const string NAME = "sysftsemanticsdb";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		/// <summary>
		/// DATABASE_ID is 1 here but 3 in SysSysmatrixageforgetTraits, which declares a constant
		/// with the same name.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int REGISTER_DATE_COLUMN_ID = 2;
		public const int REGISTERED_BY_COLUMN_ID = 3;
		public const int VERSION_COLUMN_ID = 4;
		public const int FILEGUID_COLUMN_ID = 5;
	}
}
