/*
 * Holds constants for the [sys].[syslogins] view: its bracketed and split names, object ID -205,
 * type "V", four false flags, and column IDs 1 to 28.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysloginsTraits
	{
		public const string FULL_NAME = @"[sys].[syslogins]";
		public const int ID = -205;

		public const string SCHEMA = @"sys";

		public const string NAME = @"syslogins";

		public const string TYPE = @"V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// SID is column 1 here but column 3 in SysSysdbregTraits.
		/// </summary>
		public const int SID_COLUMN_ID = 1;

		public const int STATUS_COLUMN_ID = 2;

		public const int CREATEDATE_COLUMN_ID = 3;

		public const int UPDATEDATE_COLUMN_ID = 4;

		public const int ACCDATE_COLUMN_ID = 5;

		public const int TOTCPU_COLUMN_ID = 6;

		public const int TOTIO_COLUMN_ID = 7;

		public const int SPACELIMIT_COLUMN_ID = 8;

		public const int TIMELIMIT_COLUMN_ID = 9;

		public const int RESULTLIMIT_COLUMN_ID = 10;

		/// <summary>
		/// NAME is column 11 while LOGINNAME is column 28, and they are separate constants.
		/// </summary>
		public const int NAME_COLUMN_ID = 11;

		public const int DBNAME_COLUMN_ID = 12;

		public const int PASSWORD_COLUMN_ID = 13;

		public const int LANGUAGE_COLUMN_ID = 14;

		public const int DENYLOGIN_COLUMN_ID = 15;

		public const int HASACCESS_COLUMN_ID = 16;

		/// <summary>
		/// ISNTNAME, ISNTGROUP and ISNTUSER take IDs 17 to 19, just before SYSADMIN at 20.
		/// </summary>
		public const int ISNTNAME_COLUMN_ID = 17;

		public const int ISNTGROUP_COLUMN_ID = 18;

		public const int ISNTUSER_COLUMN_ID = 19;

		/// <summary>
		/// SYSADMIN through BULKADMIN take the consecutive IDs 20 to 27, which leaves LOGINNAME
		/// last at 28.
		/// </summary>
		public const int SYSADMIN_COLUMN_ID = 20;

		public const int SECURITYADMIN_COLUMN_ID = 21;

		public const int SERVERADMIN_COLUMN_ID = 22;

		public const int SETUPADMIN_COLUMN_ID = 23;

		public const int PROCESSADMIN_COLUMN_ID = 24;

		public const int DISKADMIN_COLUMN_ID = 25;

		public const int DBCREATOR_COLUMN_ID = 26;

		public const int BULKADMIN_COLUMN_ID = 27;

		public const int LOGINNAME_COLUMN_ID = 28;
	}
}
