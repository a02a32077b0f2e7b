/*
 * Holds constants naming [dbo].[sysusers] and giving its ID, type code, kind flags and ordinals
 * for its nine columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysusersTraits
    {
        public const string FULL_NAME = "[dbo].[sysusers]";
        public const int ID = 10;
        public const string SCHEMA = "dbo";
        public const string NAME = "sysusers";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals are per object: UID_COLUMN_ID is 1 here but 9 in DboSysprocessesTraits and 10
        /// in DboSystypesTraits, so one class's constant must not be used for another object.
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
    }
}
