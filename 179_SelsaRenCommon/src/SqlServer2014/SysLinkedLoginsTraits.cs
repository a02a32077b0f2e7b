/*
 * Describes sys.linked_logins for SQL Server 2014 through constants for its names, id, view type,
 * flags and five column ordinals.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysLinkedLoginsTraits
    {
        public const string FULL_NAME = "[sys].[linked_logins]";
        public const int ID = -222;
        public const string SCHEMA = "sys";
        public const string NAME = "linked_logins";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int SERVER_ID_COLUMN_ID = 1;
        /// <summary>
        /// The order differs from SysRemoteLoginsTraits, where LOCAL_PRINCIPAL_ID is 3 and
        /// REMOTE_NAME is 2, so the two classes' ordinals are not interchangeable.
        /// </summary>
        public const int LOCAL_PRINCIPAL_ID_COLUMN_ID = 2;
        public const int USES_SELF_CREDENTIAL_COLUMN_ID = 3;
        public const int REMOTE_NAME_COLUMN_ID = 4;
        public const int MODIFY_DATE_COLUMN_ID = 5;
    }
}

#pragma warning restore CS1591
