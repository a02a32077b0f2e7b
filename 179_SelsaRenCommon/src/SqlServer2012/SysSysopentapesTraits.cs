/*
 * Holds constant metadata for a TYPE "V" object: ID -208, all four flags false, and a single
 * column ordinal.
 */
namespace SelsaRen.Common.SqlServer2012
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
        /// OPENTAPE is the only column constant, at ordinal 1.
        /// </summary>
        public const int OPENTAPE_COLUMN_ID = 1;
    }
}
