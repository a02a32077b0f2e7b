/*
 * Constants for [sys].[sysprivs]: object ID 29, type code "S" with all four flags true, and
 * ordinals 1 to 7 from CLASS to STATE.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysprivsTraits
    {
        public const string FULL_NAME = "[sys].[sysprivs]";
        public const int ID = 29;
        public const string SCHEMA = "sys";
        public const string NAME = "sysprivs";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int CLASS_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int SUBID_COLUMN_ID = 3;
        /// <summary>
        /// GRANTEE and GRANTOR sit at 4 and 5 here, unlike [sys].[syspermissions], which has them
        /// at 2 and 3.
        /// </summary>
        public const int GRANTEE_COLUMN_ID = 4;
        public const int GRANTOR_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int STATE_COLUMN_ID = 7;
    }
}
