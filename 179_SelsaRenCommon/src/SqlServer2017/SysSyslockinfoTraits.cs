/*
 * Constants for [sys].[syslockinfo]: type "V", ID -204, all flags false, and ordinals for 18
 * columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSyslockinfoTraits
	{
		public const string FULL_NAME = "[sys].[syslockinfo]";
		public const int ID = -204;
		public const string SCHEMA = "sys";
		public const string NAME = "syslockinfo";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The RSC_ columns hold ordinals 1 to 8 and the REQ_ columns hold 9 to 18, so each prefix
		/// forms one block with no gaps.
		/// </summary>
		public const int RSC_TEXT_COLUMN_ID = 1;
		public const int RSC_BIN_COLUMN_ID = 2;
		public const int RSC_VALBLK_COLUMN_ID = 3;
		public const int RSC_DBID_COLUMN_ID = 4;
		public const int RSC_INDID_COLUMN_ID = 5;
		public const int RSC_OBJID_COLUMN_ID = 6;
		public const int RSC_TYPE_COLUMN_ID = 7;
		public const int RSC_FLAG_COLUMN_ID = 8;
		public const int REQ_MODE_COLUMN_ID = 9;
		public const int REQ_STATUS_COLUMN_ID = 10;
		public const int REQ_REFCNT_COLUMN_ID = 11;
		public const int REQ_CRYREFCNT_COLUMN_ID = 12;
		public const int REQ_LIFETIME_COLUMN_ID = 13;
		/// <summary>
		/// REQ_SPID_COLUMN_ID 14 is the sixth REQ_ entry: the 8 RSC_ columns plus 6 gives 14.
		/// </summary>
		public const int REQ_SPID_COLUMN_ID = 14;
		public const int REQ_ECID_COLUMN_ID = 15;
		public const int REQ_OWNERTYPE_COLUMN_ID = 16;
		public const int REQ_TRANSACTIONID_COLUMN_ID = 17;
		public const int REQ_TRANSACTIONUOW_COLUMN_ID = 18;
	}
}
