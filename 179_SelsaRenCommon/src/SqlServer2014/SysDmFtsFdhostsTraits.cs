/*
 * Constants for [sys].[dm_fts_fdhosts]: its name parts, ID, view type code, four false flags and
 * six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmFtsFdhostsTraits
	{
		/// <summary>
		/// Equals the bracketed SCHEMA and NAME joined by a dot.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_fts_fdhosts]";
		public const int ID = -900213070;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_fts_fdhosts";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run 1 to 6 with no gaps.
		/// </summary>
		public const int FDHOST_ID_COLUMN_ID = 1;
		public const int FDHOST_NAME_COLUMN_ID = 2;
		public const int FDHOST_PROCESS_ID_COLUMN_ID = 3;
		public const int FDHOST_TYPE_COLUMN_ID = 4;
		public const int MAX_THREAD_COLUMN_ID = 5;
		public const int BATCH_COUNT_COLUMN_ID = 6;
	}
}
