/*
 * Gathers constant metadata for the catalog view [sys].[syslogins] into one static class built
 * from two partial declarations: its bracketed full name, id, schema, name, type code and kind
 * flags, followed by a 1-based ordinal for each of its 28 columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysloginsTraits
    {
        public const string FULL_NAME = "[sys].[syslogins]";
        /// <summary>
        /// This value and every other one here is const, so it is copied into calling assemblies at
        /// compile time, and changing it means rebuilding those callers.
        /// </summary>
        public const int ID = -205;

        public const string SCHEMA = "sys";
        public const string NAME = "syslogins";

        /// <summary>
        /// Type code V marks a view, so each IS_ flag below is false.
        /// </summary>
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysloginsTraits
    {
        /// <summary>
        /// Column ordinals run from 1 to 28 with no gaps, with SID first and LOGINNAME last.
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
        /// NAME at 11 and LOGINNAME at 28 are two separate columns, each with its own ordinal.
        /// </summary>
        public const int NAME_COLUMN_ID = 11;
        public const int DBNAME_COLUMN_ID = 12;
        public const int PASSWORD_COLUMN_ID = 13;
        public const int LANGUAGE_COLUMN_ID = 14;
        public const int DENYLOGIN_COLUMN_ID = 15;
        public const int HASACCESS_COLUMN_ID = 16;
        public const int ISNTNAME_COLUMN_ID = 17;
        public const int ISNTGROUP_COLUMN_ID = 18;
        public const int ISNTUSER_COLUMN_ID = 19;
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
    #endregion

} // SelsaRen.Common.SqlServer2008
