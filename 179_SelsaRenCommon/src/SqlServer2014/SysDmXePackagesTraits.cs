/*
 * Holds the name parts, an ID, the view type code "V" and four false flags for sys.dm_xe_packages,
 * plus position numbers for its seven columns so callers avoid bare literals.
 */
namespace SelsaRen.Common.SqlServer2014{
	public static class SysDmXePackagesTraits  {
		public const string FULL_NAME = "[sys].[dm_xe_packages]";
		public const int ID = -66559004;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xe_packages";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The column numbers run 1 to 7 with no gaps, in the order they are declared here;
		/// reordering them changes which column each constant refers to.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int GUID_COLUMN_ID = 2;
		public const int DESCRIPTION_COLUMN_ID = 3;
		public const int CAPABILITIES_COLUMN_ID = 4;
		public const int CAPABILITIES_DESC_COLUMN_ID = 5;
		public const int MODULE_GUID_COLUMN_ID = 6;
		public const int MODULE_ADDRESS_COLUMN_ID = 7;
	}
}
