/*
 * Constants for [sys].[dm_hadr_auto_page_repair]: its name parts, ID, view type code, four false
 * flags and six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmHadrAutoPageRepairTraits
	{
		/// <summary>
		/// Joins the bracketed SCHEMA and NAME with a dot.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_hadr_auto_page_repair]";
		public const int ID = -629792996;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_hadr_auto_page_repair";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run 1 to 6 without gaps.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int FILE_ID_COLUMN_ID = 2;
		public const int PAGE_ID_COLUMN_ID = 3;
		public const int ERROR_TYPE_COLUMN_ID = 4;
		public const int PAGE_STATUS_COLUMN_ID = 5;
		public const int MODIFICATION_TIME_COLUMN_ID = 6;
	}
}
