/*
 * Constant description of [dbo].[sysprotects]: its quoted full name, ID, schema, name, type code
 * "S" with four flags set true, and ordinals 1 through 6 for its columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysprotectsTraits
    {
        public const string FULL_NAME = "[dbo].[sysprotects]";
        public const int ID = 23;
        public const string SCHEMA = "dbo";
        public const string NAME = "sysprotects";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// ID_COLUMN_ID is the position of the first column; it is not the object ID constant
        /// above.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int UID_COLUMN_ID = 2;
        public const int ACTION_COLUMN_ID = 3;
        public const int PROTECTTYPE_COLUMN_ID = 4;
        public const int COLUMNS_COLUMN_ID = 5;
        public const int GRANTOR_COLUMN_ID = 6;
    }
}
