/*
 * Holds compile-time constants for sys.fn_helpcollations: its name parts, id, "IF" type code, four
 * false flags and the ordinals of its two result columns, numbered from 1.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysFnHelpcollationsTraits
    {
        public const string FULL_NAME = "[sys].[fn_helpcollations]";
        public const int ID = -852794453;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_helpcollations";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int NAME_COLUMN_ID = 1;
        public const int DESCRIPTION_COLUMN_ID = 2;
    }
}
