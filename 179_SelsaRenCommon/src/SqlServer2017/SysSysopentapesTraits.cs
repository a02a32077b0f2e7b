/*
 * Constants for the [sys].[sysopentapes] view: object ID -208, type code "V" with all four flags
 * false, and a single column, OPENTAPE, at ordinal 1.
 */
namespace SelsaRen.Common.SqlServer2017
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
        public const int OPENTAPE_COLUMN_ID = 1;
    }
}
