/*
 * Constants naming the SQL Server 2014 view sys.login_token and giving its id, type code, flags
 * and the ordinals of its five columns.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysLoginTokenTraits
    {
        public const string FULL_NAME = "[sys].[login_token]";
        /// <summary>
        /// Kept as given; like the other IDs shown here it is negative and fits in an int.
        /// </summary>
        public const int ID = -77438453;
        public const string SCHEMA = "sys";
        public const string NAME = "login_token";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int PRINCIPAL_ID_COLUMN_ID = 1;
        public const int SID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int TYPE_COLUMN_ID = 4;
        public const int USAGE_COLUMN_ID = 5;
    }
}

#pragma warning restore CS1591
