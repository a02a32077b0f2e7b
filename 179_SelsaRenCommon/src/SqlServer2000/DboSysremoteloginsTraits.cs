/*
 * Constants for [dbo].[sysremotelogins]: full name, ID, schema and name, type code "V", four kind
 * flags, and ordinals for five columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysremoteloginsTraits
    {
        public const string FULL_NAME = "[dbo].[sysremotelogins]";
        public const int ID = 1977058079;
        public const string SCHEMA = "dbo";
        public const string NAME = "sysremotelogins";
        /// <summary>
        /// With TYPE "V", all four kind flags below are false, unlike the "S" classes where all
        /// four are true.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int REMOTESERVERID_COLUMN_ID = 1;
        public const int REMOTEUSERNAME_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
        public const int SID_COLUMN_ID = 4;
        public const int CHANGEDATE_COLUMN_ID = 5;
    }
}
