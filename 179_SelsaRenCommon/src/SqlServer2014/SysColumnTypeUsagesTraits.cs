/*
 * Gives the sys.column_type_usages view a fixed name and numbers its three columns from 1, for
 * code that reads that view by column number.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysColumnTypeUsagesTraits
    {
        public const string FULL_NAME = "[sys].[column_type_usages]";
        public const int ID = -479;
        public const string SCHEMA = "sys";
        public const string NAME = "column_type_usages";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// The constant for the COLUMN_ID column. Its value, 2, is a column number, not a count.
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 2;
        public const int USER_TYPE_ID_COLUMN_ID = 3;
    }
}
