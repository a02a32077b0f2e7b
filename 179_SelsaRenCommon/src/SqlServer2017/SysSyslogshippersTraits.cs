/*
 * Constants for [sys].[syslogshippers]: ID 39, type "S", all flags true, and ordinals 1 to 11.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSyslogshippersTraits
	{
		public const string FULL_NAME = "[sys].[syslogshippers]";
		public const int ID = 39;
		public const string SCHEMA = "sys";
		public const string NAME = "syslogshippers";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		/// <summary>
		/// NAME is ordinal 1 here, while SysSysendptsTraits and SysSysfiles1Traits put NAME at 2
		/// and 3.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int PSRV_COLUMN_ID = 2;
		public const int SSRV_COLUMN_ID = 3;
		public const int STATUS_COLUMN_ID = 4;
		/// <summary>
		/// ROLESEQUENCE, SAFETYSEQUENCE, STATUSSEQUENCE and WITNESSSEQUENCE are at 5, 7, 10 and 11,
		/// and each is a separate column.
		/// </summary>
		public const int ROLESEQUENCE_COLUMN_ID = 5;
		public const int SAFETY_COLUMN_ID = 6;
		public const int SAFETYSEQUENCE_COLUMN_ID = 7;
		public const int LOGSHIPPINGID_COLUMN_ID = 8;
		public const int FAMILYID_COLUMN_ID = 9;
		public const int STATUSSEQUENCE_COLUMN_ID = 10;
		public const int WITNESSSEQUENCE_COLUMN_ID = 11;
	}
}
