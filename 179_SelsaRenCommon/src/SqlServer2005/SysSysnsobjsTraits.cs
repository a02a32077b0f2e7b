/*
 * Supplies constants for the [sys].[sysnsobjs] system table: its names, object ID 44, type "S",
 * four true flags, and column IDs 1 to 8.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysnsobjsTraits
	{
		public const string FULL_NAME = @"[sys].[sysnsobjs]";
		public const int ID = 44;

		public const string SCHEMA = @"sys";

		public const string NAME = @"sysnsobjs";

		public const string TYPE = @"S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// CLASS then ID at 1 and 2 matches the order in SysSysguidrefsTraits and
		/// SysSysobjkeycryptsTraits.
		/// </summary>
		public const int CLASS_COLUMN_ID = 1;

		public const int ID_COLUMN_ID = 2;

		public const int NAME_COLUMN_ID = 3;

		public const int NSID_COLUMN_ID = 4;

		public const int STATUS_COLUMN_ID = 5;

		public const int INTPROP_COLUMN_ID = 6;

		public const int CREATED_COLUMN_ID = 7;

		public const int MODIFIED_COLUMN_ID = 8;
	}
}
