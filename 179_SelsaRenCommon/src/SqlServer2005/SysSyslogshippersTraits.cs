/*
 * Defines constants for the [sys].[syslogshippers] system table: its names, object ID 39, type
 * "S", four true flags, and column IDs 1 to 10.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSyslogshippersTraits
	{
		public const string FULL_NAME = @"[sys].[syslogshippers]";
		public const int ID = 39;

		public const string SCHEMA = @"sys";

		public const string NAME = @"syslogshippers";

		public const string TYPE = @"S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int NAME_COLUMN_ID = 1;

		public const int PSRV_COLUMN_ID = 2;

		public const int SSRV_COLUMN_ID = 3;

		/// <summary>
		/// The SEQUENCE columns do not always sit next to their partners: SAFETYSEQUENCE (7)
		/// follows SAFETY (6), but STATUSSEQUENCE (10) is far from STATUS (4).
		/// </summary>
		public const int STATUS_COLUMN_ID = 4;

		public const int ROLESEQUENCE_COLUMN_ID = 5;

		public const int SAFETY_COLUMN_ID = 6;

		public const int SAFETYSEQUENCE_COLUMN_ID = 7;

		public const int LOGSHIPPINGID_COLUMN_ID = 8;

		public const int FAMILYID_COLUMN_ID = 9;

		public const int STATUSSEQUENCE_COLUMN_ID = 10;
	}
}
