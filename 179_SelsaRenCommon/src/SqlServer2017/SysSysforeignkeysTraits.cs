/*
 * Constants for [sys].[sysforeignkeys]: type "V", ID -131, all flags false, and ordinals for six
 * columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysforeignkeysTraits
	{
		public const string FULL_NAME = "[sys].[sysforeignkeys]";
		public const int ID = -131;
		public const string SCHEMA = "sys";
		public const string NAME = "sysforeignkeys";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// FKEY and RKEY (4 and 5) are separate ordinals from FKEYID and RKEYID (2 and 3), even
		/// though the names differ only by the ID suffix.
		/// </summary>
		public const int CONSTID_COLUMN_ID = 1;
		public const int FKEYID_COLUMN_ID = 2;
		public const int RKEYID_COLUMN_ID = 3;
		public const int FKEY_COLUMN_ID = 4;
		public const int RKEY_COLUMN_ID = 5;
		public const int KEYNO_COLUMN_ID = 6;
	}
}
