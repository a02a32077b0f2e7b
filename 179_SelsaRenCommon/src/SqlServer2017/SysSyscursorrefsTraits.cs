/*
 * Holds constants for the [sys].[syscursorrefs] view: identity, four flags all false, and
 * positions 1 to 3. Unlike the other cursor classes, its handle column comes last
 * (CURSOR_HANDL_COLUMN_ID, 3) rather than first.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSyscursorrefsTraits
    {
        public const string FULL_NAME = "[sys].[syscursorrefs]";
        public const int ID = -199;
        public const string SCHEMA = "sys";
        public const string NAME = "syscursorrefs";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int REFERENCE_NAME_COLUMN_ID = 1;
        public const int CURSOR_SCOPE_COLUMN_ID = 2;
        public const int CURSOR_HANDL_COLUMN_ID = 3;
    }
}
