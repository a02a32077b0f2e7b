/*
 * Constants for [sys].[sysfiles1]: ID 8, type "S", all flags true, and ordinals for four columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysfiles1Traits
	{
		public const string FULL_NAME = "[sys].[sysfiles1]";
		public const int ID = 8;
		public const string SCHEMA = "sys";
		public const string NAME = "sysfiles1";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int STATUS_COLUMN_ID = 1;
		/// <summary>
		/// SysSysfilesTraits has columns with the same names at other positions (FILEID 1, NAME 8,
		/// FILENAME 9), so ordinals from one class do not carry over to the other.
		/// </summary>
		public const int FILEID_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int FILENAME_COLUMN_ID = 4;
	}
}
