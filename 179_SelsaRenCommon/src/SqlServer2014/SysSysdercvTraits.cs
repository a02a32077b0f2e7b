/*
 * Describes the SQL Server 2014 system table [sys].[sysdercv], object ID 73, with constants for
 * its quoted full name, schema, type S and classification flags. It also gives the ordinals of its
 * 27 columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysSysdercvTraits
	{
		public const string FULL_NAME = "[sys].[sysdercv]";
		public const int ID = 73;
		public const string SCHEMA = "sys";
		public const string NAME = "sysdercv";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// Ordinals run from DIAGID at 1 to PRIORITY at 27 in declaration order without gaps.
		/// </summary>
		public const int DIAGID_COLUMN_ID = 1;
		public const int INITIATOR_COLUMN_ID = 2;
		public const int HANDLE_COLUMN_ID = 3;
		public const int RCVSEQ_COLUMN_ID = 4;
		public const int RCVFRAG_COLUMN_ID = 5;
		public const int STATUS_COLUMN_ID = 6;
		public const int STATE_COLUMN_ID = 7;
		public const int LIFETIME_COLUMN_ID = 8;
		public const int CONTRACT_COLUMN_ID = 9;
		public const int SVCID_COLUMN_ID = 10;
		public const int CONVGROUP_COLUMN_ID = 11;
		public const int SYSSEQ_COLUMN_ID = 12;
		public const int ENDDLGSEQ_COLUMN_ID = 13;
		/// <summary>
		/// FIRSTOORDER, LASTOORDER and LASTOORDERFR take consecutive ordinals 14 to 16.
		/// </summary>
		public const int FIRSTOORDER_COLUMN_ID = 14;
		public const int LASTOORDER_COLUMN_ID = 15;
		public const int LASTOORDERFR_COLUMN_ID = 16;
		public const int DLGTIMER_COLUMN_ID = 17;
		public const int DLGOPENED_COLUMN_ID = 18;
		public const int PRINCID_COLUMN_ID = 19;
		/// <summary>
		/// OUTSESKEY and OUTSESKEYID at 20 and 21 and INSESKEY and INSESKEYID at 23 and 24 are
		/// separate columns, with FARPRINCID at 22 between the pairs.
		/// </summary>
		public const int OUTSESKEY_COLUMN_ID = 20;
		public const int OUTSESKEYID_COLUMN_ID = 21;
		public const int FARPRINCID_COLUMN_ID = 22;
		public const int INSESKEY_COLUMN_ID = 23;
		public const int INSESKEYID_COLUMN_ID = 24;
		public const int FARSVC_COLUMN_ID = 25;
		public const int FARBRKRINST_COLUMN_ID = 26;
		public const int PRIORITY_COLUMN_ID = 27;
	}
}
