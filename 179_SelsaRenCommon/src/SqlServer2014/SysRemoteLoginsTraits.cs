/*
 * Constants for the SQL Server 2014 view sys.remote_logins: its names, id, view type code, flags
 * and four column ordinals.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysRemoteLoginsTraits
    {
        public const string FULL_NAME = "[sys].[remote_logins]";
        public const int ID = -221;
        public const string SCHEMA = "sys";
        public const string NAME = "remote_logins";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int SERVER_ID_COLUMN_ID = 1;
        /// <summary>
        /// REMOTE_NAME comes before LOCAL_PRINCIPAL_ID here, the opposite order to
        /// SysLinkedLoginsTraits, which puts them at 4 and 2.
        /// </summary>
        public const int REMOTE_NAME_COLUMN_ID = 2;
        public const int LOCAL_PRINCIPAL_ID_COLUMN_ID = 3;
        public const int MODIFY_DATE_COLUMN_ID = 4;
    }
}

#pragma warning restore CS1591
