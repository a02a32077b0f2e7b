/*
 * Holds constants for the [sys].[sysfiles1] system table: its names, object ID 8, type "S", four
 * true flags, and column IDs 1 to 4.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysfiles1Traits
	{
		public const string FULL_NAME = @"[sys].[sysfiles1]";
		public const int ID = 8;

		public const string SCHEMA = @"sys";

		public const string NAME = @"sysfiles1";

		public const string TYPE = @"S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// STATUS is column 1 here but column 6 in SysSysfilesTraits.
		/// </summary>
		public const int STATUS_COLUMN_ID = 1;

		public const int FILEID_COLUMN_ID = 2;

		public const int NAME_COLUMN_ID = 3;

		public const int FILENAME_COLUMN_ID = 4;
	}
}
