/*
 * Constants for [sys].[sysopentapes], type "V" with ID -208 and all flags false, listing a single
 * column.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysSysopentapesTraits
    {
        public const string FULL_NAME = "[sys].[sysopentapes]";
        public const int ID = -208;
        public const string SCHEMA = "sys";
        public const string NAME = "sysopentapes";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// 1 is both the only column ID and the column count here.
        /// </summary>
        public const int OPENTAPE_COLUMN_ID = 1;
    }
}
