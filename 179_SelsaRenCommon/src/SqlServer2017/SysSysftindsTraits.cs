/*
 * Constants for [sys].[sysftinds]: ID 25, type "S", all flags true, and 1-based ordinals for its
 * fifteen columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysftindsTraits
	{
		public const string FULL_NAME = "[sys].[sysftinds]";
		public const int ID = 25;
		public const string SCHEMA = "sys";
		public const string NAME = "sysftinds";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int ID_COLUMN_ID = 1;
		/// <summary>
		/// ID and INDID take 1 and 2 here, as in SysSysidxstatsTraits and SysSysindexkeysTraits.
		/// STATUS differs, though: it is 3 here and 4 in SysSysidxstatsTraits.
		/// </summary>
		public const int INDID_COLUMN_ID = 2;
		public const int STATUS_COLUMN_ID = 3;
		public const int CRTYPE_COLUMN_ID = 4;
		public const int CRSTART_COLUMN_ID = 5;
		public const int CREND_COLUMN_ID = 6;
		public const int CRROWS_COLUMN_ID = 7;
		public const int CRERRORS_COLUMN_ID = 8;
		public const int CRSCHVER_COLUMN_ID = 9;
		public const int CRTSNEXT_COLUMN_ID = 10;
		public const int SENSITIVITY_COLUMN_ID = 11;
		public const int BXVTDOCIDUSEBASET_COLUMN_ID = 12;
		public const int BATCHSIZE_COLUMN_ID = 13;
		public const int NEXTDOCID_COLUMN_ID = 14;
		/// <summary>
		/// FGID ends the list at 15, the highest ordinal in this class.
		/// </summary>
		public const int FGID_COLUMN_ID = 15;
	}
}
