/*
 * Constants for [sys].[syslanguages]: type "V", ID -194, all flags false, and ordinals 1 to 11.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSyslanguagesTraits
	{
		public const string FULL_NAME = "[sys].[syslanguages]";
		public const int ID = -194;
		public const string SCHEMA = "sys";
		public const string NAME = "syslanguages";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Each ordinal is one more than the line above it, so inserting a column in the middle
		/// means renumbering every later constant. For example, a new column after NAME would push
		/// ALIAS to 7 and MSGLANGID to 12.
		/// </summary>
		public const int LANGID_COLUMN_ID = 1;
		public const int DATEFORMAT_COLUMN_ID = 2;
		public const int DATEFIRST_COLUMN_ID = 3;
		public const int UPGRADE_COLUMN_ID = 4;
		public const int NAME_COLUMN_ID = 5;
		public const int ALIAS_COLUMN_ID = 6;
		public const int MONTHS_COLUMN_ID = 7;
		public const int SHORTMONTHS_COLUMN_ID = 8;
		public const int DAYS_COLUMN_ID = 9;
		public const int LCID_COLUMN_ID = 10;
		public const int MSGLANGID_COLUMN_ID = 11;
	}
}
