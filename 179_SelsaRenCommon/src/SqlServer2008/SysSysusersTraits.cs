/*
 * Supplies constants for the view [sys].[sysusers]: its full and split names, object id -140, type
 * "V" with every flag false, and the 1-based ordinals of its 20 columns, which run without gaps.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysSysusersTraits
    {
        public const string FULL_NAME = "[sys].[sysusers]";

        public const int ID = -140;

        public const string SCHEMA = "sys";

        public const string NAME = "sysusers";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// UID is at ordinal 1 here but at 10 in SysSystypesTraits; the same constant name has a
        /// different value in each class.
        /// </summary>
        public const int UID_COLUMN_ID = 1;

        public const int STATUS_COLUMN_ID = 2;

        public const int NAME_COLUMN_ID = 3;

        public const int SID_COLUMN_ID = 4;

        public const int ROLES_COLUMN_ID = 5;

        public const int CREATEDATE_COLUMN_ID = 6;

        public const int UPDATEDATE_COLUMN_ID = 7;

        public const int ALTUID_COLUMN_ID = 8;

        public const int PASSWORD_COLUMN_ID = 9;

        public const int GID_COLUMN_ID = 10;

        public const int ENVIRON_COLUMN_ID = 11;

        public const int HASDBACCESS_COLUMN_ID = 12;

        public const int ISLOGIN_COLUMN_ID = 13;

        public const int ISNTNAME_COLUMN_ID = 14;

        public const int ISNTGROUP_COLUMN_ID = 15;

        public const int ISNTUSER_COLUMN_ID = 16;

        public const int ISSQLUSER_COLUMN_ID = 17;

        public const int ISALIASED_COLUMN_ID = 18;

        public const int ISSQLROLE_COLUMN_ID = 19;

        /// <summary>
        /// Ordinals run without gaps up to 20, so the view has 20 columns and ISAPPROLE sits at
        /// zero-based index 19.
        /// </summary>
        public const int ISAPPROLE_COLUMN_ID = 20;
    }
}
