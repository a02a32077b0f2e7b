/*
 * Names [dbo].[syssegments], gives its ID and type code "V" with all four kind flags false, and
 * numbers its three columns 1 to 3.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSyssegmentsTraits
    {
        public const string FULL_NAME = "[dbo].[syssegments]";
        public const int ID = 2121058592;
        public const string SCHEMA = "dbo";
        public const string NAME = "syssegments";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int SEGMENT_COLUMN_ID = 1;
        /// <summary>
        /// Ordinal 2; the NAME string above is the object's name, not this column.
        /// </summary>
        public const int NAME_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
    }
}
