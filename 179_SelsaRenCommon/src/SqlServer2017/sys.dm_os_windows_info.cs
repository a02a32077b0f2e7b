/*
 * Holds compile-time constants for the sys.dm_os_windows_info view: identity strings, a negative
 * object id, type code "V", four false kind flags and four column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmOsWindowsInfoTraits
	{
		public const string FULL_NAME = "[sys].[dm_os_windows_info]";
		public const int ID = -39745214;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_os_windows_info";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ordinals run 1 to 4 in order.
		/// </summary>
		public const int WINDOWS_RELEASE_COLUMN_ID = 1;
		public const int WINDOWS_SERVICE_PACK_LEVEL_COLUMN_ID = 2;
		public const int WINDOWS_SKU_COLUMN_ID = 3;
		public const int OS_LANGUAGE_VERSION_COLUMN_ID = 4;
	}
}
