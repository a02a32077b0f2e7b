/*
 * Constants for [sys].[sysfulltextcatalogs]: type "V", ID -133, all flags false, and four column
 * ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysfulltextcatalogsTraits
	{
		public const string FULL_NAME = "[sys].[sysfulltextcatalogs]";
		public const int ID = -133;
		public const string SCHEMA = "sys";
		public const string NAME = "sysfulltextcatalogs";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// As in every class here, the ordinals start at 1 rather than 0 and rise by one per line.
		/// </summary>
		public const int FTCATID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int STATUS_COLUMN_ID = 3;
		public const int PATH_COLUMN_ID = 4;
	}
}
