namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[sysusers]
    /// </summary>
	
    public static class SysSysusersTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[sysusers]
        /// </summary>
        public const string FULL_NAME = "[sys].[sysusers]";

        /// <summary>
        /// -140
        /// </summary>
        public const int ID = -140;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// sysusers
        /// </summary>
        public const string NAME = "sysusers";

        /// <summary>
        /// V
        /// </summary>
        public const string TYPE = "V";

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// 1
        /// </summary>
        public const int UID_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int STATUS_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int NAME_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int SID_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int ROLES_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int CREATEDATE_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int UPDATEDATE_COLUMN_ID = 7;

        /// <summary>
        /// 8
        /// </summary>
        public const int ALTUID_COLUMN_ID = 8;

        /// <summary>
        /// 9
        /// </summary>
        public const int PASSWORD_COLUMN_ID = 9;

        /// <summary>
        /// 10
        /// </summary>
        public const int GID_COLUMN_ID = 10;

        /// <summary>
        /// 11
        /// </summary>
        public const int ENVIRON_COLUMN_ID = 11;

        /// <summary>
        /// 12
        /// </summary>
        public const int HASDBACCESS_COLUMN_ID = 12;

        /// <summary>
        /// 13
        /// </summary>
        public const int ISLOGIN_COLUMN_ID = 13;

        /// <summary>
        /// 14
        /// </summary>
        public const int ISNTNAME_COLUMN_ID = 14;

        /// <summary>
        /// 15
        /// </summary>
        public const int ISNTGROUP_COLUMN_ID = 15;

        /// <summary>
        /// 16
        /// </summary>
        public const int ISNTUSER_COLUMN_ID = 16;

        /// <summary>
        /// 17
        /// </summary>
        public const int ISSQLUSER_COLUMN_ID = 17;

        /// <summary>
        /// 18
        /// </summary>
        public const int ISALIASED_COLUMN_ID = 18;

        /// <summary>
        /// 19
        /// </summary>
        public const int ISSQLROLE_COLUMN_ID = 19;

        /// <summary>
        /// 20
        /// </summary>
        public const int ISAPPROLE_COLUMN_ID = 20;

        #endregion
    }
}
