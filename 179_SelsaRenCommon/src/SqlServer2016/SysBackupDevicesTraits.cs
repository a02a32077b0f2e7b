/*
 * Constants naming the sys.backup_devices view, with its type code and flags and the 1-based
 * ordinals of its four columns, from NAME through PHYSICAL_NAME.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysBackupDevicesTraits
	{
		public const string FULL_NAME = "[sys].[backup_devices]";
		public const int ID = -215;
		public const string SCHEMA = "sys";
		public const string NAME = "backup_devices";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// NAME_COLUMN_ID is a column ordinal; it is separate from the NAME constant above, which
		/// holds the view's own name.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int TYPE_COLUMN_ID = 2;
		public const int TYPE_DESC_COLUMN_ID = 3;
		public const int PHYSICAL_NAME_COLUMN_ID = 4;
	} // class SysBackupDevicesTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591
