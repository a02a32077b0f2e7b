/*
 * Constants for [sys].[sysindexkeys]: type "V", ID -135, all flags false, and ordinals 1 to 4 for
 * ID, INDID, COLID and KEYNO.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysindexkeysTraits
	{
		public const string FULL_NAME = "[sys].[sysindexkeys]";
		public const int ID = -135;
		public const string SCHEMA = "sys";
		public const string NAME = "sysindexkeys";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int ID_COLUMN_ID = 1;
		public const int INDID_COLUMN_ID = 2;
		public const int COLID_COLUMN_ID = 3;
		/// <summary>
		/// KEYNO is 4 here and 6 in SysSysforeignkeysTraits.
		/// </summary>
		public const int KEYNO_COLUMN_ID = 4;
	}
}
